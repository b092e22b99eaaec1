/*
 * Declares the record-level writes against one table identified by a TableKey: inserting rows, and
 * deleting or updating the rows that a condition matches.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKRecordService
    {
        /// <summary>
        /// Each record is a string array, and the signature fixes no column order or array length.
        /// </summary>
        Task InsertRecords(TableKey tableKey, IList<string[]> records);
        Task DeleteRecords(TableKey tableKey, ConditionDto condition);
        Task UpdateRecords(TableKey tableKey, ConditionDto condition, IList<AssigmentDto> assigments);
    }
}
