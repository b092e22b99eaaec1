using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// A group of attributes or attribute groups; passed as parent when creating attributes.
    /// </summary>
    [ComVisible(true)]
    public interface IAttributeGroup : IAttribute
    {
    }
}
