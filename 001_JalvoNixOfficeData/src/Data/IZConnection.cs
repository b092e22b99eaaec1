using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.Data
{
    /// <summary>
    /// The schemas of the tables of the JalvoNix server the program's configuration names.
    /// </summary>
    public class IZConnection
    {
        private readonly List<DataTable> _schemaTables = new List<DataTable>();

        /// <summary>
        /// One DataTable per table of the server, named after it, with a row per field: its
        /// ColumnName (the name the data of IZCommand carries) and its ImportName (the name the
        /// attribute was created with). Filled by Open.
        /// </summary>
        public IEnumerable<DataTable> SchemaTables
        {
            get { return _schemaTables; }
        }

        /// <summary>
        /// Connects to the configured server and reads the schema of every table; the session ends
        /// when they are read.
        /// </summary>
        public void Open()
        {
            List<DataTable> schemaTables = ConfiguredServer.Run(connection =>
                connection.GetTables().GetAwaiter().GetResult()
                          .Select(tableInfo => CreateSchemaTable(connection, tableInfo))
                          .ToList());
            _schemaTables.Clear();
            _schemaTables.AddRange(schemaTables);
        }

        private static DataTable CreateSchemaTable(IJalvoNixConnection connection, TableInfo tableInfo)
        {
            var schemaTable = new DataTable(tableInfo.Name);
            schemaTable.Columns.Add("ColumnName", typeof(string));
            schemaTable.Columns.Add("ImportName", typeof(string));
            foreach (Field field in ConfiguredServer.GetFields(ConfiguredServer.GetTable(connection, tableInfo.Key)))
            {
                schemaTable.Rows.Add(field.ColumnName, field.ImportName);
            }
            return schemaTable;
        }
    }
}
