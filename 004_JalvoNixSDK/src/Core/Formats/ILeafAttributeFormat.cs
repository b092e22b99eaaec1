using System.Globalization;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Formats
{
    /// <summary>
    /// Defines a custom format for a leaf attribute
    /// </summary>
    [ComVisible(true)]
    public interface ILeafAttributeFormat
    {
        /// <summary>
        /// The pattern that describes the format
        /// </summary>
        string Pattern { get; }

        /// <summary>
        /// The culture with which the format was created
        /// </summary>
        CultureInfo Culture { get; }
    }
}
