/*
 * Runs the MySQL source against the shared MariaDB. A wrong password fails with the server's
 * access-denied message, the right one lists the test catalog, and a copy restored from the
 * connect info runs the shared customer reads and a filter on a date literal.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// The MySQL source, through the MariaDB ODBC driver registered under a MySQL driver name.
    /// </summary>
    public class MySqlDatabaseTests
    {
        [Fact]
        public void MySql_JobRuns()
        {
            IPrinoNex wrong = PrinoNexFactory.CreateMySQLDatabase(MariaDbSource.Server, MariaDbSource.Port, MariaDbSource.UserId, "wrong");
            Assert.False(wrong.TestConnection());
            Assert.Contains("Access denied", wrong.GetLastError());

            IPrinoNex database = PrinoNexFactory.CreateMySQLDatabase(MariaDbSource.Server, MariaDbSource.Port, MariaDbSource.UserId, MariaDbSource.Password);
            Assert.True(database.TestConnection(), database.GetLastError());

            StringCollection catalogs = null;
            Assert.True(database.ReadCatalogs(ref catalogs), database.GetLastError());
            Assert.True(catalogs.Contains(MariaDbSource.Catalog));

            IPrinoNex restored = DatabaseJob.Restore(database, ProviderType.MySQL);
            MariaDbSource.ReadCustomers(restored, MariaDbSource.Catalog);

            // FormatDateTime builds the date in this source's own literal syntax, and it must
            // match the joined column of Smith's row.
            DataTable joined = restored.ExecuteSqlStatement(
                "SELECT name FROM customers WHERE joined = " + restored.FormatDateTime(new DateTime(2020, 1, 15)), MariaDbSource.Catalog);
            Assert.True(joined != null, restored.GetLastError());
            Assert.Equal("Smith", joined.Rows[0][0]);
        }
    }
}
