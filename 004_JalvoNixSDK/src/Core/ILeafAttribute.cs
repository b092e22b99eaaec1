using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// An attribute that holds values, as opposed to an attribute group.
    /// </summary>
    [ComVisible(true)]
    public interface ILeafAttribute : IAttribute
    {
        /// <summary>
        /// Zoom state of the attribute
        /// </summary>
        AttributeZoomState ZoomState { get; }
    }

    /// <summary>
    /// A leaf attribute whose values are of type TValue; the type picks the condition builder and
    /// lets value assignments be checked at compile time.
    /// </summary>
    /// <typeparam name="TValue">Type of a single value</typeparam>
    [ComVisible(true)]
    public interface ILeafAttribute<TValue> : ILeafAttribute
    {
    }
}
