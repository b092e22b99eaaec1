using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace IZLocalization
{
    /// <summary>
    /// Texts and cursors of the JalvoNix programs. The texts come from the English string table
    /// Localization/Resources/Strings.resx that ships inside this assembly; a key reads as
    /// "Area.Name", for example "Database.ConnectionError". Texts whose key ends in X0 (or holds
    /// X0) carry a {0} placeholder that the caller fills with string.Format.
    /// </summary>
    public static class IZResourceManager
    {
        private static readonly ResourceManager s_resourceManager =
            new ResourceManager("IZLocalization.Localization.Resources.Strings", typeof(IZResourceManager).Assembly);

        /// <summary>
        /// Returns the text of a key in the current UI culture (English is the only table, and
        /// every culture falls back to it).
        /// </summary>
        /// <exception cref="KeyNotFoundException">
        /// The key has no entry in the string table. A missing text is a fault of the caller or of
        /// the table, so it is thrown rather than shown as a blank.
        /// </exception>
        public static string GetString(string _strKey)
        {
            string strText = s_resourceManager.GetString(_strKey);
            if (strText == null)
                throw new KeyNotFoundException("The string table of IZLocalization has no text for the key '" + _strKey + "'.");

            return strText;
        }

        /// <summary>
        /// Returns the cursor of a cursor file name that the forms ask for. The cursor files are
        /// stood in for by the standard cursors of the same purpose: "Check.cur" over the check
        /// box area of a column list, "Join.cur" over a column that can be dragged to a join.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The name is no known cursor.</exception>
        public static Cursor GetCursor(string _strName)
        {
            switch (_strName)
            {
                case "Check.cur":
                    return Cursors.Hand;
                case "Join.cur":
                    return Cursors.Cross;
                default:
                    throw new KeyNotFoundException("IZLocalization has no cursor named '" + _strName + "'.");
            }
        }
    }
}
