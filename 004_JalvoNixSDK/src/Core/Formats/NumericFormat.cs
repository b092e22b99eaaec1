using System.Globalization;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Formats
{
    /// <summary>
    /// Makes a numeric format from a pattern and the culture the pattern is written for.
    /// </summary>
    [ComVisible(true)]
    public class NumericFormat : INumericFormat
    {
        /// <summary>
        /// Creates a numeric format with the current culture
        /// </summary>
        /// <param name="pattern">The pattern that describes the format</param>
        public NumericFormat(string pattern)
            : this(pattern, CultureInfo.CurrentCulture)
        {
        }

        /// <summary>
        /// Creates a numeric format
        /// </summary>
        /// <param name="pattern">The pattern that describes the format</param>
        /// <param name="culture">The culture the pattern is written for</param>
        public NumericFormat(string pattern, CultureInfo culture)
        {
            Pattern = pattern;
            Culture = culture;
        }

        public string Pattern { get; private set; }
        public CultureInfo Culture { get; private set; }
    }
}
