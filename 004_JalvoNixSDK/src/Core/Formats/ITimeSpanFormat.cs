using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Formats
{
    /// <summary>
    /// A custom format for a time span attribute (for example "hh\:mm\:ss")
    /// </summary>
    [ComVisible(true)]
    public interface ITimeSpanFormat : ILeafAttributeFormat
    {
    }
}
