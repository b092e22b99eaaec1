using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.Layout;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Core.Notifications;
using JalvoNix.SDK.Infrastructure;
using Xunit;
using static JalvoNix.SDK.Tests.SdkServer;

namespace JalvoNix.SDK.Tests
{
    /// <summary>
    /// The SDK jobs of a connection, each from a caller through IJalvoNixConnection against the
    /// stand-in server: connection, tables, infoscapes, selection, zoom, search, notifications and
    /// the main window layout.
    /// </summary>
    public class ConnectionJobTests
    {
        [Fact]
        public void ConnectsDisconnectsAndRaisesTheConnectionEvents()
        {
            // connect: false leaves the connection closed, so Connected is raised by the test's
            // own Connect call below.
            using (var server = new SdkServer(connect: false))
            {
                IJalvoNixConnection connection = server.Connection;
                var events = new List<string>();
                connection.Connected += (s, e) => events.Add("Connected");
                connection.Disconnected += (s, e) => events.Add("Disconnected");
                var faulted = new ManualResetEventSlim();
                // The fault is observed through a wait handle that the loop below polls.
                connection.ConnectionFaulted += (s, e) => faulted.Set();

                Wait(connection.Connect(TimeSpan.FromSeconds(10)));
                Assert.True(connection.IsConnected);
                Assert.False(connection.IsConnecting);
                Wait(connection.Disconnect());
                Assert.False(connection.IsConnected);
                // The list holds exactly these two events in order, so neither call raised an
                // event twice.
                Assert.Equal(new[] { "Connected", "Disconnected" }, events);

                // A server that goes away faults the connection on one of the next calls.
                Wait(connection.Connect());
                server.Host.Dispose();
                // At most 20 rounds of up to 500 ms, about ten seconds, of calls to the server,
                // since the fault shows only once a call finds the host gone.
                for (int i = 0; i < 20 && !faulted.Wait(500); i++)
                {
                    try
                    {
                        connection.GetTables();
                    }
                    catch (Exception)
                    {
                        // A channel already faulted refuses the send at once.
                    }
                }
                Assert.True(faulted.IsSet);
                Assert.False(connection.IsConnected);
            }
        }

        [Fact]
        public void ConnectsAndDisconnectsTwelveTimesInARow()
        {
            using (var server = new SdkServer(connect: false))
            {
                // Twelve rounds on the same connection object check that Connect works again after
                // each Disconnect.
                for (int i = 0; i < 12; i++)
                {
                    Wait(server.Connection.Connect());
                    Wait(server.Connection.Disconnect());
                }
            }
        }

        [Fact]
        public void ListsTablesAndClassesAndGetsATableByKey()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                // CreateSales gives Sales no class, and both Stock and Orders have Inventory, so
                // GetTableClasses below returns that one class once.
                var sales = server.CreateSales(out product, out quantity, out date);
                Wait(server.Connection.CreateTable("Stock", "Goods on hand", "Inventory"));
                Wait(server.Connection.CreateTable("Orders", "", "Inventory"));

                Assert.Equal(new[] { "Inventory" }, Wait(server.Connection.GetTableClasses()));
                Assert.Equal(new[] { "Sales", "Stock", "Orders" }, Wait(server.Connection.GetTables()).Select(t => t.Name));
                Assert.Equal("Goods on hand", Wait(server.Connection.GetTables()).Single(t => t.Name == "Stock").Description);

                ITable<Sale> typed = Wait(server.Connection.GetTable<Sale>(sales.TableKey));
                Assert.Equal("Sales", typed.Name);
                // The attributes come back in the order CreateSales created them, Price included,
                // although CreateSales does not hand Price out.
                Assert.Equal(new[] { "Product", "Quantity", "Price", "Date" }, typed.Attributes.Select(a => a.Name));
                Assert.Equal(quantity.AttributeKey, typed.MapAttribute(x => x.Quantity).AttributeKey);

                ITable<StringArrayRecord> rows = Wait(server.Connection.GetTable(sales.TableKey));
                // On the untyped table, element 0 of Data named Product maps to the same key as
                // the typed Product attribute.
                Assert.Equal(product.AttributeKey, rows.MapAttribute<string>(x => x.Data, 0, "Product").AttributeKey);
                // An unknown table key faults with ArgumentException, not with the
                // JalvoNixServerException that server refusals give.
                Assert.IsType<ArgumentException>(Fault(server.Connection.GetTable(new TableKey(Guid.NewGuid()))));
            }
        }

        [Fact]
        public void CreatesTablesWithEachOverloadAndRemovesOne()
        {
            using (var server = new SdkServer())
            {
                IJalvoNixConnection connection = server.Connection;
                string guid = Guid.NewGuid().ToString();
                // Seven overloads are called in turn, four typed on Sale and three on raw string
                // records; the eighth, H, is kept whole so it can be removed later.
                var created = new[]
                {
                    Wait(connection.CreateTable<Sale>("A")).TableKey,
                    Wait(connection.CreateTable<Sale>("B", "typed")).TableKey,
                    Wait(connection.CreateTable<Sale>("C", "typed", "Sales")).TableKey,
                    Wait(connection.CreateTable<Sale>("D", "typed", "Sales", guid)).TableKey,
                    Wait(connection.CreateTable("E")).TableKey,
                    Wait(connection.CreateTable("F", "rows")).TableKey,
                    Wait(connection.CreateTable("G", "rows", "Raw")).TableKey,
                };
                var raw = Wait(connection.CreateTable("H", "rows", "Raw", Guid.NewGuid().ToString()));

                // The overload that takes a guid string uses it as the table key, so parsing the
                // same string gives created[3].
                Assert.Equal(new TableKey(Guid.Parse(guid)), created[3]);
                var tables = Wait(connection.GetTables()).ToList();
                Assert.Equal(created.Concat(new[] { raw.TableKey }), tables.Select(t => t.Key));
                // An omitted description comes back as an empty string, and GetTableClasses lists
                // only Sales and Raw because A, B, E and F have no class.
                Assert.Equal(new[] { "", "typed", "typed", "typed", "", "rows", "rows", "rows" }, tables.Select(t => t.Description));
                Assert.Equal(new[] { "Sales", "Raw" }, Wait(connection.GetTableClasses()));

                Wait(connection.RemoveTable(raw));
                Assert.DoesNotContain(raw.TableKey, Wait(connection.GetTables()).Select(t => t.Key));
            }
        }

        [Fact]
        public void OpensAnInfoscapeCountsItsRecordsAndClosesIt()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var sales = server.CreateSales(out product, out quantity, out date);

                var infoscape = Wait(sales.CreateInfoscape());
                Assert.Equal(sales.TableKey, infoscape.InfoscapeKey.TableKey);
                // The new infoscape holds all four sales, all qualified and none selected.
                Assert.Equal(4, Wait(infoscape.GetRecordCount()));
                Assert.Equal(4, Wait(infoscape.GetQualifiedRecordCount()));
                Assert.Equal(0, Wait(infoscape.GetSelectedRecordCount()));

                Wait(sales.RemoveInfoscape(infoscape.InfoscapeKey));
                // Once the infoscape is removed the server refuses calls on it, and the task
                // faults with JalvoNixServerException.
                Assert.IsType<JalvoNixServerException>(Fault(infoscape.GetRecordCount()));
            }
        }

        [Fact]
        public void ARequestTheServerRefusesFaultsWithItsError()
        {
            using (var server = new SdkServer())
            {
                string guid = Guid.NewGuid().ToString();
                Wait(server.Connection.CreateTable("Once", "", "", guid));

                // A second table under a key already in use is refused: the error message names
                // the key, and the first table stays the only one.
                var refused = Assert.IsType<JalvoNixServerException>(Fault(server.Connection.CreateTable("Twice", "", "", guid)));
                Assert.Contains(guid, refused.Error.Message);
                Assert.Single(Wait(server.Connection.GetTables()));
            }
        }

        [Fact]
        public void SelectsAndZoomsWithConditions()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var infoscape = Wait(server.CreateSales(out product, out quantity, out date).CreateInfoscape());
                // Each check reads the qualified count first and the selected count second.
                Func<long[]> counts = () => new[] { Wait(infoscape.GetQualifiedRecordCount()), Wait(infoscape.GetSelectedRecordCount()) };

                // Quantities 7, 12 and 3 match and Plum's 5 does not, giving 4 qualified and 3
                // selected.
                Wait(infoscape.Select(quantity, q => q.In(7, 12) | q < 4));
                Assert.Equal(new long[] { 4, 3 }, counts());
                // Zooming to Apple keeps the two Apple sales, both already selected.
                Wait(infoscape.ZoomIn(product, p => p == "Apple"));
                Assert.Equal(new long[] { 2, 2 }, counts());
                // Excluding dates from 1 April 2024 drops the Apple sale of 5 April and leaves the
                // one of 1 March.
                Wait(infoscape.ZoomExclude(date, d => d >= new DateTime(2024, 4, 1)));
                Assert.Equal(new long[] { 1, 1 }, counts());
                // Zooming out of Product lifts only the Apple zoom while the date exclusion stays,
                // so the March sales of Apple and Pear return, both still selected.
                Wait(infoscape.ZoomOut(product));
                Assert.Equal(new long[] { 2, 2 }, counts());
                Wait(infoscape.ClearSelection());
                Assert.Equal(new long[] { 2, 0 }, counts());
                // Of the two March sales only Pear is among Pear and Plum, and the selection
                // cleared before stays empty.
                Wait(infoscape.ZoomIn(product, p => p.In("Pear", "Plum")));
                Assert.Equal(new long[] { 1, 0 }, counts());
                // The negated StartsWith selects Pear, the one qualified sale; Reset then brings
                // back all four with no selection.
                Wait(infoscape.Select(product, p => !p.StartsWith("Ap")));
                Assert.Equal(new long[] { 1, 1 }, counts());
                Wait(infoscape.Reset());
                Assert.Equal(new long[] { 4, 0 }, counts());
            }
        }

        [Fact]
        public void SearchesTextAndRegularExpressions()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var infoscape = Wait(server.CreateSales(out product, out quantity, out date).CreateInfoscape());

                // With the last argument true, the lower-case text matches Pear's cell and selects
                // that one sale; with false the same search finds nothing.
                Assert.Equal(SearchResult.Succeeded, Wait(infoscape.Search("pear", SearchOptions.EntireCell, true)));
                Assert.Equal(1, Wait(infoscape.GetSelectedRecordCount()));
                Assert.Equal(SearchResult.NoMatches, Wait(infoscape.Search("pear", SearchOptions.EntireCell, false)));
                // The pattern matches Plum by name and the sale with quantity 12, giving two
                // selected records; the lone parenthesis is not a valid expression.
                Assert.Equal(SearchResult.Succeeded, Wait(infoscape.SearchWithRegEx("^P.*m$|^1\\d$", SearchOptions.Anywhere, false)));
                Assert.Equal(2, Wait(infoscape.GetSelectedRecordCount()));
                Assert.Equal(SearchResult.NotValid, Wait(infoscape.SearchWithRegEx("(", SearchOptions.Anywhere, false)));
            }
        }

        [Fact]
        public void RaisesTheNotificationsTheServerPushes()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var sales = server.CreateSales(out product, out quantity, out date);
                var infoscape = Wait(sales.CreateInfoscape());
                var seen = new List<string>();
                IInfoscapeNotifications notifications = infoscape.GetNotifications();
                // Every handler appends a short tag, so the final list shows which notifications
                // the server pushed and in what order.
                notifications.SelectionChanged += i => seen.Add("selection");
                notifications.AttributeSelectionChanged += i => seen.Add("attributes " + string.Join(",", i.SelectedAttributes.Select(k => k == quantity.AttributeKey ? "Quantity" : "?")));
                notifications.Zoomed += i => seen.Add("zoomed " + i.ZoomType);
                notifications.AttributeZoomStateChanged += i => seen.Add((i.AttributeKey == product.AttributeKey ? "Product " : "? ") + i.ZoomState);
                notifications.Warning += i => seen.Add("warning");
                notifications.Reset += i => seen.Add("reset");
                notifications.Error += i => seen.Add("error " + i.Message.Contains("attribute"));

                Wait(infoscape.Select(quantity, q => q > 4));
                Wait(infoscape.ZoomIn(product, p => p == "Pear"));
                Wait(infoscape.ZoomExclude(product, p => p == "Pear"));
                Wait(infoscape.Reset());
                // other is a Quantity attribute of the new table Other, so selecting on it through
                // the Sales infoscape is refused, and the error notification's message mentions an
                // attribute.
                var other = Wait(Wait(server.Connection.CreateTable<Sale>("Other")).CreateImporter().CreateAttribute(x => x.Quantity));
                Assert.IsType<JalvoNixServerException>(Fault(infoscape.Select(other, q => q > 4)));

                // Each call adds its tags in turn: Select gives selection and the attribute
                // change, each zoom gives its zoom type and Product's zoom state, the exclusion
                // adds a warning, Reset gives reset and Product back to NotZoomed, and the refused
                // Select gives an error.
                Assert.Equal(new[]
                {
                    "selection", "attributes Quantity",
                    "zoomed ZoomIn", "Product ZoomedOnOneValue",
                    "zoomed ZoomExclude", "Product ZoomedOnSeveralValues", "warning",
                    "reset", "Product NotZoomed",
                    "error True",
                }, seen);
            }
        }

        [Fact]
        public void GetsAndSetsTheMainWindowLayout()
        {
            using (var server = new SdkServer())
            {
                IApplication application = server.Connection.Application;
                // Before any set, the server already reports a layout with a relative window size.
                Assert.NotNull(Wait(application.GetMainWindowLayout()).WindowLayout.RelativeWindowSize);

                Wait(application.SetMainWindowLayout(new MainWindowLayout
                {
                    WindowLayout = new RelativeWindowLayout
                    {
                        RelativeWindowPosition = new Core.WindowPosition { Left = 0.25, Top = 0.5 },
                        RelativeWindowSize = new Core.WindowSize { Width = 0.5, Height = 0.4 }
                    },
                    WindowState = WindowState.Maximized
                }));

                MainWindowLayout layout = Wait(application.GetMainWindowLayout());
                Assert.Equal(WindowState.Maximized, layout.WindowState);
                // The four fractions set above come back unchanged, position first and size
                // second.
                Assert.Equal(new[] { 0.25, 0.5, 0.5, 0.4 }, new[]
                {
                    layout.WindowLayout.RelativeWindowPosition.Left, layout.WindowLayout.RelativeWindowPosition.Top,
                    layout.WindowLayout.RelativeWindowSize.Width, layout.WindowLayout.RelativeWindowSize.Height
                });
            }
        }
    }
}
