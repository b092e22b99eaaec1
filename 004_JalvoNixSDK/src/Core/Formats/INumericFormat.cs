using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Formats
{
    /// <summary>
    /// A custom format for a numeric attribute (for example "#,##0.00")
    /// </summary>
    [ComVisible(true)]
    public interface INumericFormat : ILeafAttributeFormat
    {
    }
}
