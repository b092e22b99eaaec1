using System;
using System.IO;
using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// SQL Server, Access and Oracle run on Windows only (no SQL Server here, no OleDb in Mono): what
    /// runs without their server is the failing connection test, the literals of their SQL dialect
    /// and restoring a saved source.
    /// </summary>
    public class WindowsOnlyDatabaseTests
    {
        private static readonly DateTime s_dtm = new DateTime(2020, 1, 15, 13, 5, 0);

        private static void AssertFailsToConnect(IPrinoNex database)
        {
            Assert.False(database.TestConnection());
            Assert.False(string.IsNullOrEmpty(database.GetLastError()));
        }

        [Fact]
        public void SqlServer_WithoutServer()
        {
            // Port 1 of this machine: nothing listens there.
            IPrinoNex database = PrinoNexFactory.CreateSqlServerDatabase(SqlServerAuthenticationMode.SqlServerAuthentication, "localhost,1", "sa", "secret", 2);
            AssertFailsToConnect(database);
            Assert.Equal("'O''Neil'", database.FormatString("O'Neil"));
            Assert.Equal(" CONVERT (datetime, '15.01.2020 13:05:00', 104) ", database.FormatDateTime(s_dtm));
            Assert.Equal("1234.5", database.FormatDouble(1234.5));
            Assert.Equal("1", database.FormatBool(true));
            Assert.Equal("secret", DatabaseJob.Restore(database, ProviderType.MSSqlServer).GetConnectInfo(true)["Password"]);
        }

        [Fact]
        public void MSAccess_WithoutOleDb()
        {
            IPrinoNex database = PrinoNexFactory.CreateMSAccessDatabase(Path.Combine(Path.GetTempPath(), "missing.mdb"), "secret");
            AssertFailsToConnect(database);
            Assert.Equal("'O''Neil'", database.FormatString("O'Neil"));
            Assert.Equal("#2020-01-15#", database.FormatDateTime(s_dtm));
            Assert.Equal("12.25", database.FormatDecimal(12.25m));
            Assert.True(DatabaseJob.Restore(database, ProviderType.MSAccess).NeedPassword());
        }

        [Fact]
        public void Oracle_WithoutOleDb()
        {
            IPrinoNex database = PrinoNexFactory.CreateOracleDatabase("ORCL", "scott", "tiger", 2);
            AssertFailsToConnect(database);
            Assert.Equal("'O''Neil'", database.FormatString("O'Neil"));
            Assert.Equal("'1/15/2020 1:05:00 PM'", database.FormatDateTime(s_dtm));
            Assert.Equal("0", database.FormatBool(false));
            Assert.Equal("tiger", DatabaseJob.Restore(database, ProviderType.Oracle).GetConnectInfo(true)["Password"]);
        }
    }
}
