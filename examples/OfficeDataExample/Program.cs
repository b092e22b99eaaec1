/*
 * Makes sure the server named by the JalvoNixServerAddress setting of App.config has a table
 * Customers, then reads it back through JalvoNixDataAdapter. ImportCustomersIfMissing connects
 * through the SDK, creates and fills the table only when no table of that name exists, and
 * disconnects again before the adapter is created. The adapter's schemas, the Customers data and
 * two distinct-value queries, one by column path and one by import names, are then printed by
 * Print.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using JalvoNix.Office.Data;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Infrastructure;

namespace OfficeDataExample
{
    /// <summary>
    /// Plays an Office program's part: reads the server that App.config names through the Office
    /// data adapter. A table Customers is imported through the SDK first when the server has none.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Every SDK call in the import is waited on, so the table exists before the adapter
            // reads.
            ImportCustomersIfMissing(ConfigurationManager.AppSettings["JalvoNixServerAddress"]);

            var adapter = new JalvoNixDataAdapter();
            foreach (DataTable schema in adapter.GetTableSchemas())
            {
                Console.WriteLine("Table {0}: {1}", schema.TableName,
                    string.Join(", ", schema.Rows.Cast<DataRow>().Select(row => row["ColumnName"] + " (import name " + row["ImportName"] + ")")));
            }
            Print(adapter.GetTableData("Customers"), "Data of Customers");
            Print(adapter.GetDistinctValues("Customers", new[] { "Address.Country" }), "Distinct values of Address.Country");
            Print(adapter.GetDistinctValuesFromImportNames("Customers", new[] { "Country", "City" }), "Distinct values of the import names Country, City");
        }

        private static void Print(DataTable table, string title)
        {
            Console.WriteLine("{0}: {1}", title, string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
            }
        }

        private static void ImportCustomersIfMissing(string address)
        {
            var connection = new JalvoNixConnection(address);
            connection.Connect().Wait();
            // Only the name is checked: an existing Customers table is kept as it is and gets no
            // new rows.
            if (!connection.GetTables().Result.Any(t => t.Name == "Customers"))
            {
                ITable<StringArrayRecord> table = connection.CreateTable("Customers").Result;
                ITableImporter<StringArrayRecord> importer = table.CreateImporter();
                // The index picks the field of the split line: for "Ann,Bern,CH" it gives Name
                // Ann, City Bern and Country CH.
                importer.CreateAttribute(r => r.Data, 0, "Name").Wait();
                IAttributeGroup group = importer.CreateAttributeGroup("Address").Result;
                importer.CreateAttribute(r => r.Data, 1, "City", parent: group).Wait();
                importer.CreateAttribute(r => r.Data, 2, "Country", parent: group).Wait();
                importer.Import(new[] { "Ann,Bern,CH", "Ben,Basel,CH", "Cleo,Bern,CH", "Dan,Lyon,FR" }
                    .Select(line => new StringArrayRecord { Data = line.Split(',') })).Wait();
            }
            connection.Disconnect().Wait();
        }
    }
}
