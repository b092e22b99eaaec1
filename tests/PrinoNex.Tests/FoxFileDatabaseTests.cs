/*
 * Checks the tab-separated file source from end to end: ATTRIBUTE lines give each column a name
 * and a type, the DATA line starts the records, and the table takes the file's name. The test
 * reads the tables and columns from the new source, then restores it from its connect info and
 * pages through the records of the restored copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PrinoNex.Implementation;
using Xunit;

namespace PrinoNex.Tests
{
    public class FoxFileDatabaseTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps the files of separate runs apart and makes that GUID the expected
        /// table name.
        /// </summary>
        private readonly string m_strFilename = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fox");

        public void Dispose()
        {
            File.Delete(m_strFilename);
        }

        [Fact]
        public void FoxFile_JobRuns()
        {
            File.WriteAllText(m_strFilename,
                "ATTRIBUTE a1\tCustomer\tString\t\n" +
                "ATTRIBUTE a2\tAmount\tDouble\t0.00\n" +
                "ATTRIBUTE a3\tOrdered\tDate\t\n" +
                "DATA\n" +
                "Smith\t12.5\t2020-01-15\n" +
                "Miller\t7\t2021-06-30\n" +
                "O'Neil\t30\t2022-11-02\n");

            IPrinoNex database = PrinoNexFactory.CreateFoxFileDatabase(m_strFilename, SqlCreationFlags.None);
            Assert.True(database.TestConnection());

            List<TableInfo> tables = new List<TableInfo>();
            Assert.True(database.ReadDataTables(null, ref tables, false));
            Assert.Equal(new[] { Path.GetFileNameWithoutExtension(m_strFilename) }, DatabaseJob.TableNames(tables));

            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, null, tables[0].DataTableName, null));
            Assert.Equal(new[] { "Customer", "Amount", "Ordered" }, columns.ConvertAll(c => c.ColumnName));
            Assert.Equal(new List<ColumnDataType> { ColumnDataType.String, ColumnDataType.Double, ColumnDataType.Date }, columns.ConvertAll(c => c.DataType));

            IPrinoNex restored = DatabaseJob.Restore(database, ProviderType.JalvoNixFox);
            DataTable schema;
            // A null SQL still reads all three records, and indexes 0 and 1 give a schema of two
            // rows.
            List<object[]> rows = DatabaseJob.ReadAllRows(restored, null, null, null, new List<int> { 0, 1 }, out schema);
            Assert.Equal(2, schema.Rows.Count);
            Assert.Equal(3, rows.Count);
            Assert.Equal("Smith", rows[0][0]);
            Assert.Equal("O'Neil", rows[2][0]);
            Assert.Equal(3, ((IZFoxFileDatabase)restored).GetRecordsCount());

            // Only the file is gone, so the first source object now fails its test and reports an
            // error.
            File.Delete(m_strFilename);
            Assert.False(database.TestConnection());
            Assert.False(string.IsNullOrEmpty(database.GetLastError()));
        }
    }
}
