/*
 * Declares lookups and lifetime operations for tables and infoscapes. It creates and removes
 * tables; lists table classes, tables and a table's attributes; creates and removes infoscapes
 * over a table; and reads three record counts per infoscape.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKService
    {
        /// <summary>
        /// The key GUID is passed as a string. The TableKey returned here is the value that
        /// RemoveTable, GetAttributes and CreateInfoscape take.
        /// </summary>
        Task<TableKey> CreateTable(string tableName, string description, string tableClass, string tableKeyGuid);
        Task RemoveTable(TableKey tableKey);
        Task<IEnumerable<string>> GetTableClasses();
        Task<IEnumerable<TableDto>> GetTables();
        Task<IEnumerable<AttributeDto>> GetAttributes(TableKey tableKey);
        Task<long> GetRecordCount(InfoscapeKey infoscapeKey);
        Task<long> GetQualifiedRecordCount(InfoscapeKey infoscapeKey);
        Task<long> GetSelectedRecordCount(InfoscapeKey infoscapeKey);
        /// <summary>
        /// The InfoscapeKey returned here feeds the three count methods and RemoveInfoscape.
        /// </summary>
        Task<InfoscapeKey> CreateInfoscape(TableKey tableKey);
        Task RemoveInfoscape(InfoscapeKey infoscapeKey);
    }
}
