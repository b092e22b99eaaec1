/*
 * Reads tables through IZConnection and IZCommand into ADO.NET DataTables: whole tables, distinct
 * values of chosen fields, or distinct values of fields named by import names. Import names are
 * turned into column names by looking them up in the schema table returned for the table, so the
 * distinct-values path first enumerates the schemas and then runs the command.
 */
using System.Collections.Generic;
using JalvoNix.Office.Common.Contracts;

namespace JalvoNix.Office.Data
{
    using System;
    using System.Data;
    using System.Linq;
    using JalvoNix.Data;

    /// <summary>
    /// An implementation of IJalvoNixDataAdapter using ADO.NET (System.Data)-types
    /// </summary>
    public class JalvoNixDataAdapter : IJalvoNixDataAdapter
    {
        /// <summary>
        /// This is an iterator, so the connection is only created and opened when the caller starts
        /// enumerating, and again for every new enumeration.
        /// </summary>
        public IEnumerable<DataTable> GetTableSchemas()
        {
            var conn = new IZConnection();
            conn.Open();
            foreach (var table in conn.SchemaTables)
            {
                yield return table;
            }
        }

        public DataTable GetTableData(string tableName)
        {
            var cmd = new IZCommand(tableName);
            var result = new DataTable(tableName);
            using (var reader = cmd.ExecuteReader())
            {
                result.Load(reader);
            }
            return result;
        }

        public DataTable GetDistinctValues(string tableName, IEnumerable<string> fields)
        {
            var cmd = new IZCommand(tableName);
            cmd.FieldNames = fields.ToArray();
            cmd.GetDistinctValues = true;
            var result = new DataTable(tableName);
            using (var reader = cmd.ExecuteReader())
            {
                result.Load(reader);
            }
            return result;
        }

        public DataTable GetDistinctValuesFromImportNames(string tableName, IEnumerable<string> importNames)
        {
            var cmd = new IZCommand(tableName);
            // ToArray forces the lazy name lookup here, so the schemas are read before the
            // distinct query runs; an unknown table gives an empty field list.
            cmd.FieldNames = GetFieldNames(tableName, importNames).ToArray();
            cmd.GetDistinctValues = true;
            var result = new DataTable(tableName);
            using (var reader = cmd.ExecuteReader())
            {
                result.Load(reader);
            }
            return result;
        }

        private IEnumerable<string> GetFieldNames(string tableName, IEnumerable<string> importNames)
        {
            // Matches the schema table by exact, case-sensitive name and takes the first match.
            var table = this.GetTableSchemas().Where(x => x.TableName == tableName).FirstOrDefault();

            if (table == null)
            {
                yield break;
            }

            foreach (var importName in importNames)
            {
                var name = GetName(table, importName);
                yield return name;
            }
        }

        /// <summary>
        /// Each schema row maps an ImportName to a ColumnName; for example, import "Cust" on a row
        /// with ColumnName "CustomerId" returns "CustomerId".
        /// </summary>
        internal string GetName(DataTable table, string importName)
        {
            var name = table.Rows.Cast<DataRow>()
                .Select(row => new {row, colName = row["ColumnName"] as string})
                .Select(x => new {x, import = x.row["ImportName"] as string})
                .Where(x => x.import == importName)
                .Select(x => x.x.colName)
                .FirstOrDefault();

            // With no matching row, or an empty column name, the import name itself is used as the
            // field name.
            if (String.IsNullOrEmpty(name))
            {
                return importName;
            }

            return name;
        }
    }
}
