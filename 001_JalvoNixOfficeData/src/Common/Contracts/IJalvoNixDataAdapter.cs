using System.Collections.Generic;
using System.Data;

namespace JalvoNix.Office.Common.Contracts
{
    /// <summary>
    /// The data of a JalvoNix server as the Office programs read it: the tables' schemas, a
    /// table's records and the distinct values of some of its fields.
    /// </summary>
    public interface IJalvoNixDataAdapter
    {
        /// <summary>
        /// One DataTable per table of the server, named after it, with a row per field
        /// (columns ColumnName and ImportName).
        /// </summary>
        IEnumerable<DataTable> GetTableSchemas();

        /// <summary>
        /// Every record of the table, a column per field.
        /// </summary>
        DataTable GetTableData(string tableName);

        /// <summary>
        /// Each distinct combination of the values of the given fields once.
        /// </summary>
        DataTable GetDistinctValues(string tableName, IEnumerable<string> fields);

        /// <summary>
        /// As GetDistinctValues, with the fields given by their import names.
        /// </summary>
        DataTable GetDistinctValuesFromImportNames(string tableName, IEnumerable<string> importNames);
    }
}
