/*
 * Checks the CSV source on a temporary file, once set up through its properties and once rebuilt
 * from a connect-info hashtable. Each test writes the file, checks the column names and inferred
 * types, then pages through the rows with DatabaseJob.ReadAllRows, which passes the visible column
 * indexes and gets the values back as strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using PrinoNex;
using Xunit;

namespace PrinoNex.Tests
{
    public class CsvFileDatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty temporary
        /// file.
        /// </summary>
        private readonly string m_strFilename = Path.GetTempFileName();

        public void Dispose()
        {
            // The first test deletes the file itself, and File.Delete does not throw when the file
            // is already gone.
            File.Delete(m_strFilename);
        }

        [Fact]
        public void DelimitedFile_WithTextQualifierAndHeader_IsRead()
        {
            // The quoted fields hold the delimiter, a line break and a doubled quote; the asserts
            // below expect each of them as one field, so the file still has three records.
            File.WriteAllText(m_strFilename,
                "Name;City;Amount\r\n" +
                "\"Smith; John\";\"New\r\nYork\";12\r\n" +
                "\"O\"\"Neil\";Boston;7\r\n" +
                "Miller;Paris;30\r\n", Encoding.UTF8);

            // As the connect wizard does: the file, then the settings of the CSV properties page.
            IZCsvFileDatabase database = (IZCsvFileDatabase)PrinoNexFactory.CreateCsvFileDatabase(m_strFilename);
            database.CsvDelimiterChar = ';';
            database.CsvQuoteChar = '"';
            database.SpecificRowHasHeader = true;
            database.UseSpecificSkipHeaderRows = true;
            database.SkipHeaderRows = 1;
            database.SkipDataRows = 2;

            Assert.True(database.TestConnection());
            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, null, "data", null));
            Assert.Equal(new[] { "Name", "City", "Amount" }, columns.ConvertAll(c => c.ColumnName));
            Assert.Equal(ColumnDataType.String, columns[0].DataType);
            Assert.Equal(ColumnDataType.Int32, columns[2].DataType);

            DataTable schema;
            // Indexes 0 and 2 pick Name and Amount, so the schema has two rows and each row has
            // two values; the Int32 column still comes back as the string "12".
            List<object[]> rows = DatabaseJob.ReadAllRows(database, null, "SELECT * FROM data", null, new List<int> { 0, 2 }, out schema);

            Assert.Equal(2, schema.Rows.Count);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new object[] { "Smith; John", "12" }, rows[0]);
            Assert.Equal(new object[] { "O\"Neil", "7" }, rows[1]);
            Assert.Equal(new object[] { "Miller", "30" }, rows[2]);
            Assert.False(database.DataDoesNotMatchSchema);

            // The row count 007 asks for, and a file that went missing.
            DataTable count = database.ExecuteSqlStatement("SELECT COUNT(*) AS CalculatedNumRows FROM data", null);
            // The comparison is made as object, so the count must be an Int32, since a boxed long
            // 3 would not equal it.
            Assert.Equal(3, count.Rows[0]["CalculatedNumRows"]);
            File.Delete(m_strFilename);
            Assert.False(database.TestConnection());
            Assert.StartsWith("[CSV]", database.GetLastError());
        }

        [Fact]
        public void FixedWidthFile_IsRead()
        {
            File.WriteAllText(m_strFilename,
                "ID  NAME      PRICE\n" +
                "1   Apple      1.50\n" +
                "22  Pear      12.00\n", Encoding.UTF8);

            // As a saved source is restored: from the connect info its GetConnectInfo wrote.
            Hashtable connectInfo = new IZCsvFileDatabase(m_strFilename).GetConnectInfo(false);
            // The widths are stored as a count key plus one indexed key per column.
            connectInfo["CsvQuoteChar"] = ' ';
            connectInfo["FirstRowHasHeader"] = true;
            connectInfo["SkipDataRows"] = 0;
            connectInfo["FixedWidthColumns"] = true;
            connectInfo["NumFixedColumnWidths"] = 3;
            connectInfo["FixedColumnWidths0"] = 4;
            connectInfo["FixedColumnWidths1"] = 10;
            connectInfo["FixedColumnWidths2"] = 5;
            IPrinoNex database = PrinoNexFactory.CreateDatabase(ProviderType.CsvFile, connectInfo);

            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, null, "data", null));
            Assert.Equal(new[] { "ID", "NAME", "PRICE" }, columns.ConvertAll(c => c.ColumnName));
            Assert.Equal(ColumnDataType.Int32, columns[0].DataType);
            Assert.Equal(ColumnDataType.Double, columns[2].DataType);

            DataTable schema;
            List<object[]> rows = DatabaseJob.ReadAllRows(database, null, "SELECT * FROM data", null, new List<int> { 0, 1, 2 }, out schema);

            // The row "1   Apple      1.50" is cut into 4, 10 and 5 characters, giving "1   ",
            // "Apple     " and " 1.50"; the asserts expect them trimmed.
            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { "1", "Apple", "1.50" }, rows[0]);
            Assert.Equal(new object[] { "22", "Pear", "12.00" }, rows[1]);
        }
    }
}
