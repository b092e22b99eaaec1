using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Formats
{
    /// <summary>
    /// A custom format for a date/time attribute (for example "dd.MM.yyyy HH:mm:ss")
    /// </summary>
    [ComVisible(true)]
    public interface IDateTimeFormat : ILeafAttributeFormat
    {
    }
}
