using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JalvoNix.SDK.Core.Conditions;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Inserts, deletes and updates records of one table. Delete and update act on every record
    /// matching a condition node, so one call may touch many records or none; each operation
    /// returns a task the caller must await to see failures.
    /// </summary>
    [ComVisible(true)]
    public interface ITableRecords<TRecord>
    {
        /// <summary>
        /// Inserts one or more records into the table
        /// </summary>
        /// <param name="records">Records to insert</param>
        Task InsertRecords(IList<TRecord> records);

        /// <summary>
        /// Deletes one or more records that match the supplied condition from the table
        /// </summary>
        /// <param name="condition">Used to select the records to delete</param>
        Task DeleteRecords(RecordConditionNode condition);

        /// <summary>
        /// Updates one or more records that match the supplied condition
        /// </summary>
        /// <param name="condition">Selects the records to update</param>
        /// <param name="assignments">Attribute value assignments</param>
        Task UpdateRecords(RecordConditionNode condition, IAssignments assignments);
    }
}
