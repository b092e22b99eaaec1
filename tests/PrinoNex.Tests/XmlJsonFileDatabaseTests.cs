/*
 * Checks the XML and JSON file sources through one shared job, each on a file with the same three
 * order records in its own temporary folder. RunJob lists the table and its columns, restores the
 * source, reads its records in pages through a mocked query and counts them, then deletes the file
 * to see the connection test fail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PrinoNex.Implementation;
using PrinoNex.Implementation.Xml;
using Xunit;

namespace PrinoNex.Tests
{
    public class XmlJsonFileDatabaseTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, which Dispose removes with everything in it.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public XmlJsonFileDatabaseTests()
        {
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        /// <summary>
        /// Connects, lists the one table and its columns, reads the records in pages, counts them and
        /// restores the source from its connect info; a missing file fails the test of the connection.
        /// </summary>
        private void RunJob(IPrinoNex database, ProviderType providerType, string tableName)
        {
            Assert.True(database.TestConnection(), database.GetLastError());

            List<TableInfo> tables = new List<TableInfo>();
            Assert.True(database.ReadDataTables(null, ref tables, false));
            Assert.Equal(new[] { tableName }, DatabaseJob.TableNames(tables));

            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, null, tableName, null));
            Assert.Equal(new[] { "id", "customer", "amount" }, columns.ConvertAll(c => c.ColumnName));

            IPrinoNex restored = DatabaseJob.Restore(database, providerType);
            DataTable schema;
            // The visible column indexes are null, so the columns come from the mocked query's
            // table info: customer, then amount.
            List<object[]> rows = DatabaseJob.ReadAllRows(restored, DatabaseJob.Query(tableName, "customer", "amount"),
                                                          null, null, null, out schema);
            // Each schema row holds a column name in its first field.
            Assert.Equal(new[] { "customer", "amount" }, new[] { (string)schema.Rows[0][0], (string)schema.Rows[1][0] });
            Assert.Equal(3, rows.Count);
            // Numbers come back as strings, so 12.5 reads as "12.5".
            Assert.Equal(new object[] { "Smith", "12.5" }, rows[0]);
            Assert.Equal(new object[] { "O'Neil", "30" }, rows[2]);

            // The restored copy is cast to whichever interface it implements, since each file type
            // has its own count method.
            int? count = restored is IZJsonFileDatabase ? ((IZJsonFileDatabase)restored).GetRecordsCount()
                                                        : ((IZXmlFileDatabase)restored).GetRecordsCount();
            Assert.Equal(3, count);

            // The original source still names the file, so once the file is deleted that source
            // fails its test.
            File.Delete(database.Filename);
            Assert.False(database.TestConnection());
            Assert.False(string.IsNullOrEmpty(database.GetLastError()));
        }

        [Fact]
        public void XmlFile_JobRuns()
        {
            string strFilename = Path.Combine(m_strFolder, "orders.xml");
            File.WriteAllText(strFilename,
                "<orders>" +
                "<order><id>1</id><customer>Smith</customer><amount>12.5</amount></order>" +
                "<order><id>2</id><customer>Miller</customer><amount>7</amount></order>" +
                "<order><id>3</id><customer>O'Neil</customer><amount>30</amount></order>" +
                "</orders>");

            RunJob(PrinoNexFactory.CreateXmlFileDatabase(strFilename, false, SqlCreationFlags.None), ProviderType.XmlFile, "orders");
        }

        [Fact]
        public void JsonFile_IsConvertedAndRead()
        {
            string strFilename = Path.Combine(m_strFolder, "orders.json");
            // The JSON holds numbers where the XML holds text, yet the asserts expect the same
            // string values from both.
            File.WriteAllText(strFilename,
                "[{\"id\": 1, \"customer\": \"Smith\", \"amount\": 12.5}," +
                " {\"id\": 2, \"customer\": \"Miller\", \"amount\": 7}," +
                " {\"id\": 3, \"customer\": \"O'Neil\", \"amount\": 30}]");

            RunJob(PrinoNexFactory.CreateJsonFileDatabase(strFilename), ProviderType.JsonFile, "orders");
        }
    }
}
