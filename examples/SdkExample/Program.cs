// A caller of the SDK: connects to the server whose address it is given, e.g.
// "mono SdkExample.exe net.tcp://127.0.0.1:8733/", and does one thing per SDK job, printing what
// comes back.
using System;
using System.Linq;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Core.Conditions;
using JalvoNix.SDK.Infrastructure;

namespace SdkExample
{
    /// <summary>
    /// Each public property is turned into an attribute by one CreateAttribute call below, and the
    /// exporter hands records back as Sale objects.
    /// </summary>
    public class Sale
    {
        public string Product { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public DateTime Date { get; set; }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument, the server address, is accepted; any other count prints the
            // usage to standard error and returns 2.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SdkExample.exe net.tcp://HOST:PORT/");
                return 2;
            }
            var connection = new JalvoNixConnection(args[0]);
            // The handlers are attached before Connect, so the connection made below can already
            // be reported.
            connection.Connected += (s, e) => Console.WriteLine("connected");
            connection.Disconnected += (s, e) => Console.WriteLine("disconnected");
            connection.Connect().Wait();

            var table = connection.CreateTable<Sale>("Sales", "Sales of the example", "Examples").Result;
            var importer = table.CreateImporter();
            // The attribute results are kept for the selection, zoom, update and export calls; the
            // Date attribute is only awaited.
            var product = importer.CreateAttribute(x => x.Product).Result;
            var quantity = importer.CreateAttribute(x => x.Quantity).Result;
            var price = importer.CreateAttribute(x => x.Price).Result;
            importer.CreateAttribute(x => x.Date).Wait();
            // Of these four records three have Quantity >= 5 (7, 12 and 5), two have a product
            // starting with P (Pear, Plum), and Apple occurs twice.
            importer.Import(new[]
            {
                new Sale { Product = "Apple", Quantity = 3, Price = 0.5m, Date = new DateTime(2024, 3, 1) },
                new Sale { Product = "Pear", Quantity = 7, Price = 0.8m, Date = new DateTime(2024, 3, 2) },
                new Sale { Product = "Apple", Quantity = 12, Price = 0.45m, Date = new DateTime(2024, 3, 5) },
                new Sale { Product = "Plum", Quantity = 5, Price = 1.2m, Date = new DateTime(2024, 3, 9) },
            }).Wait();
            Console.WriteLine("tables: {0}", string.Join(", ", connection.GetTables().Result.Select(t => t.Name)));

            var infoscape = table.CreateInfoscape().Result;
            var notifications = infoscape.GetNotifications();
            notifications.SelectionChanged += i => Console.WriteLine("  notification: selection changed");
            notifications.Zoomed += i => Console.WriteLine("  notification: zoomed ({0})", i.ZoomType);
            // The notification carries only an attribute key, so its name is looked up among
            // table.Attributes.
            notifications.AttributeZoomStateChanged += i => Console.WriteLine("  notification: {0} is {1}", table.Attributes.First(a => a.Key == i.AttributeKey).Name, i.ZoomState);
            notifications.Warning += i => Console.WriteLine("  notification: warning '{0}'", i.Message);
            notifications.Reset += i => Console.WriteLine("  notification: reset");

            Console.WriteLine("select Quantity >= 5");
            infoscape.Select(quantity, q => q >= 5).Wait();
            Console.WriteLine("zoom in on Product starting with P");
            infoscape.ZoomIn(product, p => p.StartsWith("P")).Wait();
            PrintCounts(infoscape);
            Console.WriteLine("search 'plum': {0}", infoscape.Search("plum", SearchOptions.EntireCell, true).Result);
            PrintCounts(infoscape);

            Console.WriteLine("update the price of the Pear records to 0.95");
            // The update goes through table.GetRecords, not the infoscape: every record whose
            // Product equals Pear, one in the data above, gets Price 0.95.
            var assignments = new AssignmentBuilder<Sale>(table);
            assignments.Add(x => x.Price, 0.95m);
            table.GetRecords().UpdateRecords(
                new BooleanOperationRecordConditionNode<string>(product.AttributeKey, "Pear", BooleanOperationConditionNodeType.Equals),
                assignments.GetAssignments()).Wait();

            Console.WriteLine("reset");
            // Reset comes before the export, and the counts printed after it can be compared with
            // those after the selection and zoom.
            infoscape.Reset().Wait();
            PrintCounts(infoscape);
            var exporter = infoscape.CreateExporter();
            // Each exported record prints on one line: product left-aligned in 6 characters,
            // quantity and price right-aligned in 3 and 5.
            exporter.RecordExported += (s, e) => Console.WriteLine("  {0,-6} {1,3} {2,5} {3:yyyy-MM-dd}", e.Record.Product, e.Record.Quantity, e.Record.Price, e.Record.Date);
            Console.WriteLine("exported records:");
            exporter.ExportRecords().Wait();
            Console.WriteLine("value list of Product:");
            foreach (var item in exporter.ExportValueList(product).Result)
                Console.WriteLine("  {0} x{1}", item.Value, item.Frequency);
            // ProjectOn with an identity projection gives the Price values themselves.
            Console.WriteLine("prices: {0}", string.Join(", ", exporter.ProjectOn(price, p => p).Result));

            connection.Disconnect().Wait();
            return 0;
        }

        /// <summary>
        /// The three counts are awaited one after another, each through Result.
        /// </summary>
        private static void PrintCounts(IInfoscape<Sale> infoscape)
        {
            Console.WriteLine("  records {0}, qualified {1}, selected {2}",
                infoscape.GetRecordCount().Result, infoscape.GetQualifiedRecordCount().Result, infoscape.GetSelectedRecordCount().Result);
        }
    }
}
