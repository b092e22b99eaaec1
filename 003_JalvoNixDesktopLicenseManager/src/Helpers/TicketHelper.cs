/*
 * Reads a ticket-shaped value from clipboard text and masks a ticket for display.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.Helpers
{
    internal static class TicketHelper
    {
        public static string GetTicketFromClipboard()
        {
            if (!Clipboard.ContainsText(TextDataFormat.Text))
            {
                return null;
            }

            string text = Clipboard.GetText(TextDataFormat.Text).Trim();

            // Takes the first run of five dash-separated groups of five word characters anywhere
            // in the text, so surrounding words are ignored; if there is no such run, the result
            // is null.
            Match match = Regex.Match(text, @"\w{5}-\w{5}-\w{5}-\w{5}-\w{5}");

            if (!match.Success)
            {
                return null;
            }

            return match.Value;
        }

        public static string Obfuscate(string ticket)
        {            
            if (string.IsNullOrEmpty(ticket))
            {
                return string.Empty;
            }

            // Keeps the first five characters and replaces the other four groups with a fixed
            // masked tail.
            return ticket.Substring(0, 5) + "-xxxxx-xxxxx-xxxxx-xxxxx";
        }
    }
}
