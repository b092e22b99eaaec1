using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Attribute value assignments for updating records, as collected by an
    /// <see cref="IAssignmentBuilder{TRecord}"/> and passed to <see cref="ITableRecords{TRecord}.UpdateRecords"/>.
    /// </summary>
    [ComVisible(true)]
    public interface IAssignments
    {
    }
}
