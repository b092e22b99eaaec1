/*
 * Checks the adapter's schema, data and distinct-value calls on the Customers and Orders data of
 * the StandInServer fixture. Xunit creates that fixture once and shares it with every test in the
 * class. Rows and Columns flatten a DataTable into string arrays, so a whole table can be compared
 * in one Assert.Equal.
 */
using System.Data;
using System.Linq;
using JalvoNix.Office.Common.Contracts;
using Xunit;

namespace JalvoNix.Office.Data.Tests
{
    /// <summary>
    /// The adapter's jobs against the stand-in server, which the program's setting points at.
    /// </summary>
    public class JalvoNixDataAdapterTests : IClassFixture<StandInServer>
    {
        private readonly IJalvoNixDataAdapter _adapter;

        public JalvoNixDataAdapterTests(StandInServer server)
        {
            _adapter = server.Adapter;
        }

        private static string[][] Rows(DataTable table)
        {
            // Casts every cell to string, so it only fits tables whose values are all strings.
            return table.Rows.Cast<DataRow>().Select(row => row.ItemArray.Cast<string>().ToArray()).ToArray();
        }

        private static string[] Columns(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray();
        }

        [Fact]
        public void TableSchemasListEveryTableWithTheColumnAndImportNameOfEachField()
        {
            // Keyed by TableName; each schema row pairs a field name with its import name.
            var schemas = _adapter.GetTableSchemas().ToDictionary(table => table.TableName);

            Assert.Equal(new[] { "Customers", "Orders" }, schemas.Keys.OrderBy(name => name));
            Assert.Equal(new[]
            {
                new[] { "Name", "Name" },
                new[] { "Address.City", "City" },
                new[] { "Address.Country", "Country" }
            }, Rows(schemas["Customers"]));
            Assert.Equal(new[] { new[] { "Number", "Number" } }, Rows(schemas["Orders"]));
        }

        [Fact]
        public void TableDataHasEveryRecordWithAColumnPerField()
        {
            DataTable data = _adapter.GetTableData("Customers");

            Assert.Equal("Customers", data.TableName);
            Assert.Equal(new[] { "Name", "Address.City", "Address.Country" }, Columns(data));
            Assert.Equal(new[]
            {
                new[] { "Ann", "Bern", "CH" },
                new[] { "Ben", "Basel", "CH" },
                new[] { "Cleo", "Bern", "CH" },
                new[] { "Dan", "Lyon", "FR" }
            }, Rows(data));
        }

        [Fact]
        public void DistinctValuesByFieldNamesGiveEachCombinationOnce()
        {
            // Columns follow the requested order and rows follow first appearance: CH/Bern from
            // Ann, CH/Basel from Ben, FR/Lyon from Dan. Cleo's CH/Bern repeats and is dropped.
            DataTable data = _adapter.GetDistinctValues("Customers", new[] { "Address.Country", "Address.City" });

            Assert.Equal(new[] { "Address.Country", "Address.City" }, Columns(data));
            Assert.Equal(new[]
            {
                new[] { "CH", "Bern" },
                new[] { "CH", "Basel" },
                new[] { "FR", "Lyon" }
            }, Rows(data));
        }

        [Fact]
        public void DistinctValuesByImportNamesMapThemToFieldsAndPassUnknownNamesOn()
        {
            // "Country" is an import name; "Address.City" is none and is taken as the field name.
            DataTable data = _adapter.GetDistinctValuesFromImportNames("Customers", new[] { "Country", "Address.City" });

            Assert.Equal(new[] { "Address.Country", "Address.City" }, Columns(data));
            // The same three combinations as the lookup by field names.
            Assert.Equal(3, data.Rows.Count);
        }
    }
}
