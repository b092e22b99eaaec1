/*
 * Builds a two-sheet workbook in a temporary file, then drives the Excel file database through a
 * connection test, table and column listing, a restore through DatabaseJob, row reads of selected
 * columns, a user-added cell range read as a view, and a connection to a path that does not exist.
 * The file name is fresh for each test instance, and Dispose removes the file afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ClosedXML.Excel;
using PrinoNex.Implementation;
using Xunit;

namespace PrinoNex.Tests
{
    public class ExcelFileDatabaseTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives the GUID as 32 hex digits without hyphens, so the name is unique
        /// and needs no escaping.
        /// </summary>
        private readonly string m_strFilename = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

        public void Dispose()
        {
            File.Delete(m_strFilename);
        }

        [Fact]
        public void XlsxFile_JobRuns()
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet customers = workbook.AddWorksheet("Customers");
                customers.Cell(1, 1).Value = "Name";
                customers.Cell(2, 1).Value = "Smith";
                IXLWorksheet orders = workbook.AddWorksheet("Orders");
                orders.Cell(1, 1).Value = "Id";
                orders.Cell(1, 2).Value = "Customer";
                orders.Cell(1, 3).Value = "Amount";
                // The Amount column mixes a double with integers, and the name O'Neil has an
                // apostrophe; the row asserts below check both come back unchanged as text.
                object[][] values = { new object[] { 10, "Smith", 12.5 }, new object[] { 11, "Miller", 7 }, new object[] { 12, "O'Neil", 30 } };
                for (int r = 0; r < values.Length; r++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        orders.Cell(r + 2, c + 1).Value = values[r][c];
                    }
                }
                // The workbook is saved and disposed before the database opens the file.
                workbook.SaveAs(m_strFilename);
            }

            IPrinoNex database = PrinoNexFactory.CreateExcelFileDatabase(m_strFilename);
            Assert.True(database.TestConnection());

            List<TableInfo> tables = new List<TableInfo>();
            // A null catalog is passed, and the sheets come back in workbook order.
            Assert.True(database.ReadDataTables(null, ref tables, false));
            Assert.Equal(new[] { "Customers", "Orders" }, DatabaseJob.TableNames(tables));

            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, null, "Orders", null));
            Assert.Equal(new[] { "Id", "Customer", "Amount" }, columns.ConvertAll(c => c.ColumnName));

            IPrinoNex restored = DatabaseJob.Restore(database, ProviderType.MSExcel);
            DataTable schema;
            // Indices 1 and 2 pick Customer and Amount, so the schema holds two rows and each of
            // the three data rows holds two values, with numbers returned as strings such as
            // "12.5".
            List<object[]> rows = DatabaseJob.ReadAllRows(restored, DatabaseJob.Query("Orders"), null, null, new List<int> { 1, 2 }, out schema);
            Assert.Equal(2, schema.Rows.Count);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new object[] { "Smith", "12.5" }, rows[0]);
            Assert.Equal(new object[] { "O'Neil", "30" }, rows[2]);

            // A range the user adds on the active sheet is listed as a view and reads only its cells.
            ((IZExcelFileDatabase)restored).ExcelReader.AddRange(new RangeInformation { DisplayName = "A1:A2" });
            List<TableInfo> views = new List<TableInfo>();
            Assert.True(restored.ReadDataViews(null, ref views, false));
            // The range A1:A2 yields its header cell "Name" as the column and only A2 as data, so
            // column index 0 gives a single row.
            rows = DatabaseJob.ReadAllRows(restored, DatabaseJob.Query(views[0].DataTableName), null, null, new List<int> { 0 }, out schema);
            Assert.Equal("Name", schema.Rows[0][0]);
            Assert.Equal(new object[] { "Smith" }, Assert.Single(rows));

            // The ".missing" suffix names a file that was never written, so the connection must
            // fail and leave an error text.
            IPrinoNex missing = PrinoNexFactory.CreateExcelFileDatabase(m_strFilename + ".missing");
            Assert.False(missing.TestConnection());
            Assert.False(string.IsNullOrEmpty(missing.GetLastError()));
        }
    }
}
