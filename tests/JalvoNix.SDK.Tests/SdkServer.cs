using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Infrastructure;
using JalvoNixServer;
using JalvoNixServer.Sdk;
using Xunit;

namespace JalvoNix.SDK.Tests
{
    /// <summary>
    /// Each property becomes one attribute of the Sales table in CreateSales.
    /// </summary>
    public class Sale
    {
        public string Product { get; set; }
        public int Quantity { get; set; }
        public double Price { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// The stand-in server with its SDK services on a free loopback port, and a caller's
    /// JalvoNixConnection to it.
    /// </summary>
    internal sealed class SdkServer : IDisposable
    {
        /// <summary>
        /// One limit for every wait, so a call that hangs fails its test after 20 seconds instead
        /// of blocking the run.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

        public static readonly Sale[] Sales =
        {
            new Sale { Product = "Apple", Quantity = 3, Price = 0.5, Date = new DateTime(2024, 3, 1) },
            new Sale { Product = "Pear", Quantity = 7, Price = 0.8, Date = new DateTime(2024, 3, 2) },
            new Sale { Product = "Apple", Quantity = 12, Price = 0.45, Date = new DateTime(2024, 4, 5) },
            new Sale { Product = "Plum", Quantity = 5, Price = 1.25, Date = new DateTime(2024, 4, 9) },
        };

        public SdkServer(bool connect = true)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Host = new ServerHost(port);
            SdkServices.Register(Host);
            Host.Open();
            Connection = new JalvoNixConnection(Host.Address.ToString());
            if (connect)
                Wait(Connection.Connect());
        }

        public ServerHost Host { get; private set; }
        public JalvoNixConnection Connection { get; private set; }

        public static void Wait(Task task)
        {
            Assert.True(task.Wait(Timeout));
        }

        public static T Wait<T>(Task<T> task)
        {
            // Task.Wait throws an AggregateException for a faulted task, so a failing call
            // surfaces here rather than as a false assertion.
            Assert.True(task.Wait(Timeout));
            return task.Result;
        }

        /// <summary>The exception a task faults with.</summary>
        public static Exception Fault(Task task)
        {
            // A task that completes normally, or still runs at the timeout, makes Wait return
            // without throwing, so Assert.Throws fails the test; otherwise the first inner
            // exception is returned.
            return Assert.Throws<AggregateException>(() => task.Wait(Timeout)).InnerException;
        }

        /// <summary>A table "Sales" with an attribute per property of Sale, holding the four sales.</summary>
        public ITable<Sale> CreateSales(out ILeafAttribute<string> product, out ILeafAttribute<int> quantity, out ILeafAttribute<DateTime> date)
        {
            var table = Wait(Connection.CreateTable<Sale>("Sales"));
            var importer = table.CreateImporter();
            product = Wait(importer.CreateAttribute(x => x.Product));
            quantity = Wait(importer.CreateAttribute(x => x.Quantity));
            Wait(importer.CreateAttribute(x => x.Price));
            date = Wait(importer.CreateAttribute(x => x.Date));
            // The attributes are created as Product, Quantity, Price and Date, in that order,
            // before the four records are imported.
            Wait(importer.Import(Sales));
            return table;
        }

        public void Dispose()
        {
            // Disconnect is skipped when a test already closed or lost the connection, and it is
            // waited on without an assertion.
            if (Connection.IsConnected)
                Connection.Disconnect().Wait(Timeout);
            Host.Dispose();
        }
    }
}
