using System.Globalization;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Formats
{
    /// <summary>
    /// Makes a date/time format from a pattern and the culture the pattern is written for.
    /// </summary>
    [ComVisible(true)]
    public class DateTimeFormat : IDateTimeFormat
    {
        /// <summary>
        /// Creates a date/time format with the current culture
        /// </summary>
        /// <param name="pattern">The pattern that describes the format</param>
        public DateTimeFormat(string pattern)
            : this(pattern, CultureInfo.CurrentCulture)
        {
        }

        /// <summary>
        /// Creates a date/time format
        /// </summary>
        /// <param name="pattern">The pattern that describes the format</param>
        /// <param name="culture">The culture the pattern is written for</param>
        public DateTimeFormat(string pattern, CultureInfo culture)
        {
            Pattern = pattern;
            Culture = culture;
        }

        public string Pattern { get; private set; }
        public CultureInfo Culture { get; private set; }
    }
}
