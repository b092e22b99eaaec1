using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// The Progress source. No OpenEdge server is here: the MariaDB stands in for it, through the
    /// MariaDB ODBC driver registered under a Progress OpenEdge driver name.
    /// </summary>
    public class ProgressDatabaseTests
    {
        [Fact]
        public void Progress_JobRuns()
        {
            IPrinoNex wrong = PrinoNexFactory.CreateProgressDatabase(MariaDbSource.Server, MariaDbSource.Port, MariaDbSource.Catalog, MariaDbSource.UserId, "wrong");
            Assert.False(wrong.TestConnection());
            Assert.False(string.IsNullOrEmpty(wrong.GetLastError()));

            IPrinoNex database = PrinoNexFactory.CreateProgressDatabase(MariaDbSource.Server, MariaDbSource.Port, MariaDbSource.Catalog, MariaDbSource.UserId, MariaDbSource.Password);
            Assert.True(database.TestConnection(), database.GetLastError());

            IPrinoNex restored = DatabaseJob.Restore(database, ProviderType.Progress);
            Assert.Equal(3, restored.ReadTableNumberOfRows(null, "customers"));
            MariaDbSource.ReadCustomers(restored, null);
        }
    }
}
