/*
 * Runs the generic ODBC source against a MariaDB reached through a DSN. A wrong password must fail
 * with an error message, then the right credentials list catalogs, tables, views and columns, and
 * a restored instance reads the customers. A file DSN written to the temp folder must reach the
 * same four columns. Each check passes GetLastError as the assertion message so a failure shows
 * the driver's text.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Xunit;

namespace PrinoNex.Tests
{
    /// <summary>
    /// The generic ODBC source through the DSN of the MariaDB. Mono's OdbcConnection.GetSchema
    /// throws, so catalogs, tables and columns come through the OdbcWrapper route.
    /// </summary>
    public class OdbcDatabaseTests
    {
        [Fact]
        public void Odbc_JobRuns()
        {
            // The cast to IZOdbcDatabase is what exposes SetCredentials.
            IZOdbcDatabase wrong = (IZOdbcDatabase)PrinoNexFactory.CreateOdbcDatabase(MariaDbSource.Dsn);
            wrong.SetCredentials(MariaDbSource.UserId, "wrong");
            // The driver would ask for the login in its dialog; with none here it fails.
            Assert.False(wrong.TestConnection());
            Assert.False(string.IsNullOrEmpty(wrong.GetLastError()));

            IZOdbcDatabase database = (IZOdbcDatabase)PrinoNexFactory.CreateOdbcDatabase(MariaDbSource.Dsn);
            database.SetCredentials(MariaDbSource.UserId, MariaDbSource.Password);
            Assert.True(database.TestConnection(), database.GetLastError());

            // The collection starts null and is filled through the ref argument.
            StringCollection catalogs = null;
            Assert.True(database.ReadCatalogs(ref catalogs), database.GetLastError());
            Assert.Contains(MariaDbSource.Catalog, ToArray(catalogs));

            List<TableInfo> tables = null;
            Assert.True(database.ReadDataTables(MariaDbSource.Catalog, ref tables, false), database.GetLastError());
            Assert.Equal(new[] { "customers", "orders" }, DatabaseJob.TableNames(tables));
            List<TableInfo> views = null;
            Assert.True(database.ReadDataViews(MariaDbSource.Catalog, ref views, false), database.GetLastError());
            Assert.Equal(new[] { "customer_orders" }, DatabaseJob.TableNames(views));

            List<ColumnInfo> columns = null;
            Assert.True(database.ReadDataColumns(ref columns, MariaDbSource.Catalog, "customers", null), database.GetLastError());
            Assert.Equal(new[] { "id", "name", "city", "joined" }, columns.ConvertAll(c => c.ColumnName));
            // The fourth column, joined, must map to ColumnDataType.Date.
            Assert.Equal(ColumnDataType.Date, columns[3].DataType);

            IPrinoNex restored = DatabaseJob.Restore(database, ProviderType.ODBC);
            MariaDbSource.ReadCustomers(restored, MariaDbSource.Catalog);

            // A file DSN names the driver and the server itself.
            string fileDsn = Path.Combine(Path.GetTempPath(), "prinonex_test.dsn");
            // The file holds no login, so SetCredentials below supplies the user and password.
            File.WriteAllText(fileDsn, "[ODBC]\nDRIVER=MySQL ODBC 5.3 UNICODE Driver\nSERVER=" + MariaDbSource.Server + "\nDATABASE=" + MariaDbSource.Catalog + "\n");
            IZOdbcDatabase fromFile = (IZOdbcDatabase)PrinoNexFactory.CreateOdbcDatabase("FILEDSN=" + fileDsn);
            fromFile.SetCredentials(MariaDbSource.UserId, MariaDbSource.Password);
            Assert.True(fromFile.TestConnection(), fromFile.GetLastError());
            // The columns list from the earlier read is passed in again, and the count of 4
            // matches id, name, city and joined.
            Assert.True(fromFile.ReadDataColumns(ref columns, MariaDbSource.Catalog, "customers", null), fromFile.GetLastError());
            Assert.Equal(4, columns.Count);
        }

        /// <summary>
        /// StringCollection is not a generic string sequence, so it is copied into an array that
        /// Assert.Contains can search.
        /// </summary>
        private static string[] ToArray(StringCollection collection)
        {
            string[] array = new string[collection.Count];
            collection.CopyTo(array, 0);
            return array;
        }
    }
}
