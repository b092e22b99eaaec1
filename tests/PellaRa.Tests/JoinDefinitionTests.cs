/*
 * Tests the join designer and SQL generator against a fixed two-table MySQL definition.
 * CreateSource and AddTable register a source and its tables with the manager, and BuildDefinition
 * joins and filters them before CreateQueryInfoList turns the designer state into
 * DataQueryInfoList. The tests read queries from that list for SQL generation, link reversal,
 * cloning and a serializer round trip. xUnit builds a new class instance for each test, so every
 * test starts with its own empty m_mngr.
 */
using System;
using System.Collections.Generic;
using PrinoNex;
using PellaRa.DataLayer;
using Xunit;

namespace PellaRa.Tests
{
    /// <summary>
    /// A join definition as the designer builds it: two tables of one MySQL source, their columns
    /// as the database reports them, a left join over one key pair and a filter on the second
    /// table.
    /// </summary>
    public class JoinDefinitionTests
    {
        /// <summary>
        /// Shared by the helpers below; tables, joins and queries of one test all live in this
        /// manager.
        /// </summary>
        private readonly IJoinDesignerManager m_mngr = PellaRaFactory.CreateJoinDesignerManager(true, false);

        /// <summary>
        /// Registers a table whose name serves as both name and display name; the order of calls
        /// sets the DataTableInfoList index, which the tests later use as 0 for orders and 1 for
        /// customers.
        /// </summary>
        private IDataTableInfo AddTable(IDataSourceInfo _source, string _strName, params ColumnInfo[] _columns)
        {
            IDataTableInfo table = PellaRaFactory.CreateDataTableInfo(m_mngr, _source);
            table.DataTableName = _strName;
            table.DisplayName = _strName;
            table.DataColumnInfoList = PellaRaFactory.CreateDataColumnInfoList(m_mngr, table, new List<ColumnInfo>(_columns));
            m_mngr.AddDataTableInfo(table);
            return table;
        }

        private static ColumnInfo Column(string _strName, ColumnDataType _type)
        {
            ColumnInfo column = new ColumnInfo();
            column.ColumnName = _strName;
            column.DataType = _type;
            return column;
        }

        private IDataSourceInfo CreateSource()
        {
            // The backtick quote characters are why every table, alias and column in the expected
            // SQL appears in backticks.
            IPrinoNex database = PrinoNexFactory.CreateMySQLDatabase("localhost", "3306", "reader", "secret",
                SqlCreationFlags.SpecifyTableQuoteChar | SqlCreationFlags.SpecifyColumnQuoteChar | SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix,
                SelectMaxRowsMode.Limit, "`", "`", "`", "`");

            IDataSourceInfo source = PellaRaFactory.CreateDataSourceInfo(m_mngr);
            source.Database = database;
            source.ProviderType = ProviderType.MySQL;
            source.CatalogName = "shop";
            source.DisplayName = "shop";
            // The connect wizard's column page starts the column order of a new source.
            source.DataColumnInfoOrderList = new List<Guid>();
            return source;
        }

        private void BuildDefinition()
        {
            IDataSourceInfo source = CreateSource();
            IDataTableInfo orders = AddTable(source, "orders",
                Column("id", ColumnDataType.Int32), Column("customer_id", ColumnDataType.Int32), Column("amount", ColumnDataType.Decimal));
            IDataTableInfo customers = AddTable(source, "customers",
                Column("id", ColumnDataType.Int32), Column("city", ColumnDataType.String));

            IDataJoinInfo join;
            // The test expects false for a pair that has no join yet; the returned join only joins
            // the manager's list at the Add below, after its type and key pair are set.
            Assert.False(m_mngr.GetOrCreateJoin(orders, customers, out join));
            join.JoinType = JoinType.Left;
            join.JoinInfoItems.Add(new DataJoinInfoItem
            {
                KeyColumnPrimary = orders.FindDataColumnByName("customer_id"),
                KeyColumnSecondary = customers.FindDataColumnByName("id"),
            });
            m_mngr.DataJoinInfoList.Add(join);

            // The filter belongs to customers, so its WHERE clause uses that table's alias t2.
            IDataFilterInfo filter = PellaRaFactory.CreateDataFilterInfo(m_mngr, customers);
            filter.ColumnFilter = customers.FindDataColumnByName("city");
            filter.FilterOperation1 = FilterOperation.Equal;
            filter.FilterValue1 = "Berlin";
            customers.DataFilterInfo = filter;

            // Must run last, after tables, join and filter are in place, because SQL generation
            // reads only DataQueryInfoList; LastError becomes the failure message.
            Assert.True(m_mngr.CreateQueryInfoList(), m_mngr.LastError);
        }

        /// <summary>
        /// Tables get aliases t1 and t2 in the order they were added, columns follow table order
        /// then column order, lines are split by CRLF and the string value is single-quoted inside
        /// parentheses.
        /// </summary>
        private const string c_strExpectedSql =
            "SELECT `t1`.`id`, `t1`.`customer_id`, `t1`.`amount`, `t2`.`id`, `t2`.`city`\r\n" +
            "FROM `orders` `t1` LEFT JOIN `customers` `t2` ON `t1`.`customer_id` = `t2`.`id`\r\n" +
            "WHERE (`t2`.`city` = 'Berlin')";

        [Fact]
        public void SqlGenerator_TwoJoinedTablesWithFilter()
        {
            BuildDefinition();
            // Both tables are linked by the join, so they form one query rather than two.
            Assert.Equal(1, m_mngr.DataQueryInfoList.Count);

            // The statement PreExecuteQuery sends to the database.
            string strSql = SqlGenerator.GenerateSQLStatementForQuery(m_mngr.DataQueryInfoList[0], SqlCreationFlags.CreateForDataAccessLayer);

            Assert.Equal(c_strExpectedSql, strSql);

            // Reversing the link gives a mirrored copy and leaves the definition's own link as it is.
            IDataJoinInfo join = m_mngr.DataJoinInfoList[0];
            // Mirroring a left join turns it into a right join and swaps the key columns, so the
            // primary key becomes customers.id.
            IDataJoinInfo reversed = join.Reverse();
            Assert.Equal(JoinType.Right, reversed.JoinType);
            Assert.Equal("id", reversed.JoinInfoItems[0].KeyColumnPrimary.ColumnName);
            Assert.Equal("customer_id", join.JoinInfoItems[0].KeyColumnPrimary.ColumnName);

            // A copy of a table has its own filter.
            IDataTableInfo customers = m_mngr.DataTableInfoList[1];
            // Changing the clone's filter value must leave the original filter at its old value,
            // so the clone holds a separate filter.
            customers.Clone().DataFilterInfo.FilterValue1 = "Rome";
            Assert.Equal("Berlin", customers.DataFilterInfo.FilterValue1);

            // Without a column order the list goes table by table; a table without visible columns adds no comma.
            foreach (IDataColumnInfo column in m_mngr.DataTableInfoList[0].DataColumnInfoList)
                column.VisibleInJalvoNix = false;
            // Replaces the empty order list set in CreateSource, which sends generation down the
            // table-by-table path; with every orders column hidden, the list holds only the t2
            // columns and starts without a stray comma.
            m_mngr.DataQueryInfoList[0].DataSourceInfo.DataColumnInfoOrderList = null;
            Assert.StartsWith("SELECT `t2`.`id`, `t2`.`city`\r\nFROM", SqlGenerator.GenerateSQLStatementForQuery(m_mngr.DataQueryInfoList[0], SqlCreationFlags.CreateForDataAccessLayer));
        }

        [Fact]
        public void SqlInjectionDetector_BooleanFilterIsOneWholeValue()
        {
            // A single boolean literal passes, while an expression joined by OR is rejected.
            Assert.True(SqlInjectionDetector.IsValidBooleanFilter("True"));
            Assert.False(SqlInjectionDetector.IsValidBooleanFilter("1 OR city <> ''"));
        }

        [Fact]
        public void SqlGenerator_DateFilterInTheDefaultDateFormat()
        {
            // A single table from a new source gets alias t1.
            IDataTableInfo customers = AddTable(CreateSource(), "customers", Column("joined", ColumnDataType.Date));
            IDataFilterInfo filter = PellaRaFactory.CreateDataFilterInfo(m_mngr, customers);
            filter.ColumnFilter = customers.FindDataColumnByName("joined");
            filter.FilterOperation1 = FilterOperation.Equal;
            filter.FilterValue1 = new DateTime(2024, 5, 7);
            customers.DataFilterInfo = filter;
            Assert.True(m_mngr.CreateQueryInfoList(), m_mngr.LastError);

            string strSql = SqlGenerator.GenerateSQLStatementForQuery(m_mngr.DataQueryInfoList[0], SqlCreationFlags.CreateForDataAccessLayer);

            // The date value comes out as a quoted year-month-day string with zero-padded month
            // and day.
            Assert.EndsWith("WHERE (`t1`.`joined` = '2024-05-07')", strSql);
        }

        [Fact]
        public void Serializer_WritesJoinDefinitionAndReadsItBack()
        {
            BuildDefinition();

            string strSerialized = Serializer.Serialize(m_mngr, true, null);
            Assert.False(string.IsNullOrEmpty(strSerialized));

            // A fresh manager makes sure everything checked below comes from the serialized text,
            // not from objects shared with m_mngr.
            IJoinDesignerManager mngrRead = PellaRaFactory.CreateJoinDesignerManager(true, false);
            Assert.True(Serializer.Deserialize(mngrRead, strSerialized));

            Assert.Equal(1, mngrRead.DataQueryInfoList.Count);
            IDataQueryInfo query = mngrRead.DataQueryInfoList[0];
            Assert.Equal(2, query.DataTableInfoList.Count);
            Assert.Equal("orders", query.DataTableInfoList[0].DataTableName);
            Assert.Equal("customers", query.DataTableInfoList[1].DataTableName);

            Assert.Equal(1, query.DataJoinInfoList.Count);
            IDataJoinInfo join = query.DataJoinInfoList[0];
            Assert.Equal(JoinType.Left, join.JoinType);
            Assert.Equal("customer_id", join.JoinInfoItems[0].KeyColumnPrimary.ColumnName);
            Assert.Equal("id", join.JoinInfoItems[0].KeyColumnSecondary.ColumnName);

            IDataFilterInfo filter = query.DataTableInfoList[1].DataFilterInfo;
            Assert.Equal("city", filter.ColumnFilter.ColumnName);
            Assert.Equal(FilterOperation.Equal, filter.FilterOperation1);
            Assert.Equal("Berlin", filter.FilterValue1);

            // The database connection is rebuilt as an IZMySQLDatabase when the definition is read
            // back.
            Assert.IsType<IZMySQLDatabase>(query.DataSourceInfo.Database);
            // Producing the same SQL as the original definition shows the round trip kept tables,
            // columns, join and filter.
            Assert.Equal(c_strExpectedSql, SqlGenerator.GenerateSQLStatementForQuery(query, SqlCreationFlags.CreateForDataAccessLayer));
        }
    }
}
