using System;
using System.IO;

namespace IZLocalization
{
    /// <summary>
    /// Locations of the JalvoNix help for the forms' HelpProviders. The help pages lie below the
    /// program folder under the site paths the forms name ("/hlp/iz/all/....htm#anchor"); the
    /// page of a form is named after its type. The help file sits in the program folder.
    /// </summary>
    public static class IZHelpManager
    {
        private const string c_strHelpFileName = "JalvoNix.chm";
        private const string c_strHelpPageFolder = "/hlp/iz/all/";

        private static string HelpFolder => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>URL of a help page given by its site path, anchor included.</summary>
        public static string GetJalvoNixHelpUrl(string _strPage)
        {
            return new Uri(HelpFolder).AbsoluteUri + _strPage.TrimStart('/');
        }

        /// <summary>URL of the help page of a form or page type.</summary>
        public static string GetJalvoNixHelpUrl(Type _type)
        {
            return GetJalvoNixHelpUrl(GetJalvoNixHelpKeyword(_type));
        }

        /// <summary>The help file, with the program folder when <paramref name="_fWithPath"/> is true.</summary>
        public static string GetJalvoNixHelpFileName(bool _fWithPath)
        {
            return _fWithPath ? Path.Combine(HelpFolder, c_strHelpFileName) : c_strHelpFileName;
        }

        /// <summary>The help topic (site path of the help page) of a form or page type.</summary>
        public static string GetJalvoNixHelpKeyword(Type _type)
        {
            return c_strHelpPageFolder + _type.Name + ".htm";
        }
    }
}
