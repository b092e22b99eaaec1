using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Moq;
using PellaRa.DataLayer;
using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// The steps 007 takes with every data source: the paged read, and restoring a saved source.
    /// </summary>
    internal static class DatabaseJob
    {
        /// <summary>
        /// The query 007 passes along: the first table with its name and visible columns.
        /// </summary>
        public static IDataQueryInfo Query(string tableName, params string[] visibleColumns)
        {
            StringCollection columns = new StringCollection();
            columns.AddRange(visibleColumns);
            Mock<IDataTableInfo> table = new Mock<IDataTableInfo>();
            table.Setup(t => t.DataTableName).Returns(tableName);
            table.Setup(t => t.GetVisibleColumnNames(true)).Returns(columns);
            Mock<IDataQueryInfo> query = new Mock<IDataQueryInfo>();
            query.Setup(q => q.DataTableInfoList[0]).Returns(table.Object);
            return query.Object;
        }

        /// <summary>
        /// Pre-executes, reads pages of two rows until an empty page, and post-executes.
        /// </summary>
        public static List<object[]> ReadAllRows(IPrinoNex database, IDataQueryInfo query, string sql, string catalog,
                                                 List<int> visibleColumns, out DataTable schema)
        {
            int nHandle = database.PreExecuteSqlStatement(query, sql, catalog, visibleColumns, out schema);
            Assert.True(nHandle != 0, database.GetLastError());

            List<object[]> rows = new List<object[]>();
            DataRecordTable page;
            do
            {
                page = database.ExecuteSqlStatement(nHandle, query, rows.Count, 2);
                Assert.True(page != null, database.GetLastError());
                rows.AddRange(page);
            }
            while (page.RowCount > 0);
            database.PostExecuteSqlStatement(nHandle, query);
            return rows;
        }

        /// <summary>
        /// A saved source is restored from the connect info it wrote.
        /// </summary>
        public static IPrinoNex Restore(IPrinoNex database, ProviderType providerType)
        {
            IPrinoNex restored = PrinoNexFactory.CreateDatabase(providerType, database.GetConnectInfo(true));
            Assert.NotNull(restored);
            Assert.Equal(database.GetDisplayInfo(null, false), restored.GetDisplayInfo(null, false));
            return restored;
        }

        public static List<string> TableNames(List<TableInfo> tables)
        {
            return tables.ConvertAll(t => t.DataTableName);
        }
    }
}
