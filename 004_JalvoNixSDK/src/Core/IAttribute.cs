using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// An attribute (column) or attribute group of a table, known by its key and name.
    /// </summary>
    [ComVisible(true)]
    public interface IAttribute
    {
        /// <summary>
        /// Key of the attribute
        /// </summary>
        AttributeKey AttributeKey { get; }

        /// <summary>
        /// Name of the attribute
        /// </summary>
        string Name { get; }
    }
}
