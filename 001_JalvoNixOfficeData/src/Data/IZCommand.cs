using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.Data
{
    /// <summary>
    /// Reads the records of one table of the JalvoNix server the program's configuration names.
    /// </summary>
    public class IZCommand
    {
        private readonly string _tableName;

        public IZCommand(string tableName)
        {
            _tableName = tableName;
        }

        /// <summary>
        /// The fields to read, by their column names (see IZConnection.SchemaTables), in this
        /// order; null or empty reads every field.
        /// </summary>
        public string[] FieldNames { get; set; }

        /// <summary>
        /// When true, each distinct combination of the fields' values is read once, in the order
        /// of the records it first appears in.
        /// </summary>
        public bool GetDistinctValues { get; set; }

        /// <summary>
        /// Exports the records of the table through the SDK and hands them out as text values, a
        /// column per field. A table or field the server does not know throws ArgumentException.
        /// </summary>
        public IDataReader ExecuteReader()
        {
            DataTable data = ConfiguredServer.Run(ReadTable);
            return data.CreateDataReader();
        }

        private DataTable ReadTable(IJalvoNixConnection connection)
        {
            // Table names compare with ordinal, case-sensitive equality, as the adapter compares them.
            TableInfo tableInfo = connection.GetTables().GetAwaiter().GetResult().FirstOrDefault(t => t.Name == _tableName);
            if (tableInfo == null)
            {
                throw new ArgumentException(string.Format("The server has no table named {0}.", _tableName));
            }

            ITable<StringArrayRecord> table = ConfiguredServer.GetTable(connection, tableInfo.Key);
            IList<Field> fields = ChooseFields(ConfiguredServer.GetFields(table));
            List<ILeafAttribute> attributes = fields
                .Select((field, index) => (ILeafAttribute)table.MapAttribute<string>(r => r.Data, index, field.Attribute.Key))
                .ToList();

            var data = new DataTable(_tableName);
            foreach (Field field in fields)
            {
                data.Columns.Add(field.ColumnName, typeof(string));
            }
            IEnumerable<string[]> rows = ExportRows(table, attributes);
            if (GetDistinctValues)
            {
                rows = rows.Distinct(new ValuesComparer());
            }
            foreach (string[] values in rows)
            {
                data.Rows.Add(values);
            }
            return data;
        }

        private IList<Field> ChooseFields(IList<Field> fields)
        {
            if (FieldNames == null || FieldNames.Length == 0)
            {
                return fields;
            }

            var chosen = new List<Field>();
            foreach (string fieldName in FieldNames)
            {
                Field field = fields.FirstOrDefault(f => f.ColumnName == fieldName);
                if (field == null)
                {
                    throw new ArgumentException(string.Format("The table {0} has no field named {1}.", _tableName, fieldName));
                }
                chosen.Add(field);
            }
            return chosen;
        }

        /// <summary>
        /// Every record of the table with the values of the given attributes, through an infoscape
        /// opened for the export and closed after it.
        /// </summary>
        private static List<string[]> ExportRows(ITable<StringArrayRecord> table, IEnumerable<ILeafAttribute> attributes)
        {
            IInfoscape<StringArrayRecord> infoscape = table.CreateInfoscape().GetAwaiter().GetResult();
            try
            {
                var rows = new List<string[]>();
                ITableExporter exporter = infoscape.CreateTableExporter();
                exporter.StringRecordExported += (sender, e) =>
                {
                    lock (rows)
                    {
                        rows.Add(e.Values);
                    }
                };
                exporter.ExportRecordsAsStringArray(attributes, RecordChoiceType.All).GetAwaiter().GetResult();
                lock (rows)
                {
                    return rows;
                }
            }
            finally
            {
                table.RemoveInfoscape(infoscape.InfoscapeKey).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Two records are equal when their values are, field by field (ordinal).
        /// </summary>
        private class ValuesComparer : IEqualityComparer<string[]>
        {
            public bool Equals(string[] x, string[] y)
            {
                return x.SequenceEqual(y, StringComparer.Ordinal);
            }

            public int GetHashCode(string[] values)
            {
                int hash = 17;
                foreach (string value in values)
                {
                    hash = hash * 31 + (value == null ? 0 : StringComparer.Ordinal.GetHashCode(value));
                }
                return hash;
            }
        }
    }
}
