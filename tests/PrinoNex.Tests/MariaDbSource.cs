using System.Collections.Generic;
using System.Data;
using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// The MariaDB that .ci/services starts on localhost: database prinonex_test with the tables
    /// customers (3 rows, one NULL city) and orders (3 rows) and the view customer_orders, the user
    /// prinonex, and the DSN PrinoNexTest.
    /// </summary>
    internal static class MariaDbSource
    {
        public const string Server = "localhost";
        public const string Port = "3306";
        public const string Catalog = "prinonex_test";
        public const string UserId = "prinonex";
        public const string Password = "prinonex-pw";
        public const string Dsn = "DSN=PrinoNexTest";

        /// <summary>
        /// The paged read of the customers, filtered with the source's own literals, and the row
        /// count through the SQL 007 sends for it.
        /// </summary>
        public static void ReadCustomers(IPrinoNex database, string catalog)
        {
            DataTable schema;
            string sql = "SELECT id, name, city FROM customers WHERE name <> " + database.FormatString("Nobody")
                       + " AND id < " + database.FormatDecimal(10.5m) + " ORDER BY id";
            List<object[]> rows = DatabaseJob.ReadAllRows(database, null, sql, catalog, null, out schema);
            Assert.Equal(3, schema.Rows.Count);
            Assert.Equal(3, rows.Count);
            Assert.Equal("Smith", rows[0][1]);
            Assert.Equal("Boston", rows[0][2]);
            Assert.Equal(System.DBNull.Value, rows[1][2]);

            DataTable filtered = database.ExecuteSqlStatement(
                "SELECT name FROM customers WHERE name = " + database.FormatString("O'Neil"), catalog);
            Assert.True(filtered != null, database.GetLastError());
            Assert.Equal("O'Neil", filtered.Rows[0][0]);

            DataTable count = database.ExecuteSqlStatement("SELECT COUNT(*) AS CalculatedNumRows FROM orders", catalog);
            Assert.Equal(3, System.Convert.ToInt32(count.Rows[0]["CalculatedNumRows"]));

            // Finishing one prepared query leaves another one that is still open readable.
            int first = database.PreExecuteSqlStatement(null, "SELECT id FROM orders", catalog, null, out schema);
            int second = database.PreExecuteSqlStatement(null, "SELECT id FROM customers", catalog, null, out schema);
            Assert.True(first != 0 && second != 0, database.GetLastError());
            database.PostExecuteSqlStatement(first, null);
            DataRecordTable page = database.ExecuteSqlStatement(second, null, 0, 10);
            Assert.True(page != null, database.GetLastError());
            Assert.Equal(3, page.RowCount);
            database.PostExecuteSqlStatement(second, null);
        }
    }
}
