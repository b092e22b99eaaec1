using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// How far an attribute is zoomed: not at all, on several of its values, or on one value.
    /// </summary>
    [ComVisible(true)]
    public enum AttributeZoomState
    {
        NotZoomed,
        ZoomedOnSeveralValues,
        ZoomedOnOneValue
    }
}
