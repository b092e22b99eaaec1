/*
 * Shows message boxes titled with the product name and runs an async action behind the shared
 * progress form, turning its failures into error boxes. Also picks a singular or plural format
 * string by count.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.UI;

namespace JalvoNix.Desktop.LicenseManager.Helpers
{
    internal static class UIHelper
    {        
        public static void ShowError(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(Exception error)
        {
            MessageBox.Show(error.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInformation(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static bool ShowQuestion(string question, MessageBoxButtons buttons = MessageBoxButtons.OKCancel)
        {
            DialogResult result = MessageBox.Show(question, Application.ProductName, buttons, MessageBoxIcon.Question);

            // OK and Yes both count as acceptance, so the default OKCancel buttons and a YesNo
            // question work the same way; any other result is false.
            return result == DialogResult.OK || result == DialogResult.Yes;
        }

        public static async Task InvokeOrShowErrorAsync(Func<Task> action, string progressStatus = null)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }            

            ProgressForm.ShowProgress(progressStatus);

            // Progress is hidden on both paths before any error box appears, and the exception is
            // not rethrown after it is shown, so awaiting callers do not see it.
            try
            {
                await action();

                ProgressForm.HideProgress();
            }
            catch (Exception ex)
            {                
                ProgressForm.HideProgress();
                
                ShowError(ex);
            }            
        }

        public static string Pluralize(int count, string singleFormat, string pluralFormat)
        {            
            // Only a count of exactly one picks the singular format; zero and negatives use the
            // plural, and both formats receive the count as argument {0}.
            if (count == 1)
            {
                return string.Format(singleFormat, count);
            }

            return string.Format(pluralFormat, count);
        }
    }
}
