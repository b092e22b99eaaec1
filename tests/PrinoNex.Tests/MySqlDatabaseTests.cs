using System.Collections.Specialized;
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
        }
    }
}
