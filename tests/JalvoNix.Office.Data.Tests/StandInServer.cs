using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using JalvoNix.Office.Common.Contracts;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Infrastructure;
using JalvoNixServer;
using JalvoNixServer.Sdk;

namespace JalvoNix.Office.Data.Tests
{
    /// <summary>
    /// The stand-in server on a free loopback port, filled through the SDK with a table Customers
    /// (Name, and City and Country in the group Address) and a table Orders; and the adapter as an
    /// Office program holds it: in an application domain of its own, whose configuration file
    /// points the setting at the server.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly ServerHost _server;
        private readonly string _configurationFile;
        private readonly AppDomain _program;

        public StandInServer()
        {
            _server = new ServerHost(FreePort());
            // The SDK services are registered on the host before it opens, and Fill then reaches
            // them over a JalvoNixConnection.
            SdkServices.Register(_server);
            _server.Open();
            Fill(_server.Address);

            // A fresh Guid names the file, so two fixtures in the temp directory never share one.
            _configurationFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(_configurationFile,
                "<configuration><appSettings><add key=\"JalvoNixServerAddress\" value=\"" + _server.Address + "\" /></appSettings></configuration>");
            // ApplicationBase is the test's own base directory, so the new domain can load the
            // assembly that holds ProgramAdapter.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _configurationFile };
            _program = AppDomain.CreateDomain("Office program", null, setup);
            // ProgramAdapter derives from MarshalByRefObject, so this returns a proxy and every
            // adapter call runs inside the program's domain.
            Adapter = (IJalvoNixDataAdapter)_program.CreateInstanceAndUnwrap(typeof(ProgramAdapter).Assembly.FullName, typeof(ProgramAdapter).FullName);
        }

        public IJalvoNixDataAdapter Adapter { get; private set; }

        private static void Fill(Uri address)
        {
            // Each SDK call is waited on before the next, so the attributes exist before the
            // import and all rows are stored before the constructor returns.
            var connection = new JalvoNixConnection(address);
            connection.Connect().Wait();

            ITable<StringArrayRecord> customers = connection.CreateTable("Customers").Result;
            ITableImporter<StringArrayRecord> importer = customers.CreateImporter();
            // The numbers index the record's Data array: Name reads element 0, City 1 and Country
            // 2, so Record("Dan", "Lyon", "FR") gives Name Dan, City Lyon and Country FR.
            importer.CreateAttribute(r => r.Data, 0, "Name").Wait();
            IAttributeGroup group = importer.CreateAttributeGroup("Address").Result;
            importer.CreateAttribute(r => r.Data, 1, "City", parent: group).Wait();
            importer.CreateAttribute(r => r.Data, 2, "Country", parent: group).Wait();
            importer.Import(new[]
            {
                Record("Ann", "Bern", "CH"),
                Record("Ben", "Basel", "CH"),
                Record("Cleo", "Bern", "CH"),
                Record("Dan", "Lyon", "FR")
            }).Wait();

            // Orders gets the single attribute Number and no rows.
            ITable<StringArrayRecord> orders = connection.CreateTable("Orders").Result;
            orders.CreateImporter().CreateAttribute(r => r.Data, 0, "Number").Wait();

            connection.Disconnect().Wait();
        }

        private static StringArrayRecord Record(params string[] values)
        {
            return new StringArrayRecord { Data = values };
        }

        private static int FreePort()
        {
            // Port 0 makes the operating system choose a free loopback port, and the listener is
            // stopped at once so the server host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Teardown runs in reverse of construction: the program domain first, then its
            // configuration file, then the server.
            AppDomain.Unload(_program);
            File.Delete(_configurationFile);
            _server.Dispose();
        }
    }

    /// <summary>
    /// The adapter inside the program's application domain; the tables come back by value.
    /// </summary>
    public class ProgramAdapter : MarshalByRefObject, IJalvoNixDataAdapter
    {
        private readonly JalvoNixDataAdapter _adapter = new JalvoNixDataAdapter();

        public IEnumerable<DataTable> GetTableSchemas()
        {
            // ToList fills a List inside the program's domain, so the caller receives the schemas
            // themselves rather than a deferred query.
            return _adapter.GetTableSchemas().ToList();
        }

        public DataTable GetTableData(string tableName)
        {
            return _adapter.GetTableData(tableName);
        }

        public DataTable GetDistinctValues(string tableName, IEnumerable<string> fields)
        {
            return _adapter.GetDistinctValues(tableName, fields);
        }

        public DataTable GetDistinctValuesFromImportNames(string tableName, IEnumerable<string> importNames)
        {
            return _adapter.GetDistinctValuesFromImportNames(tableName, importNames);
        }
    }
}
