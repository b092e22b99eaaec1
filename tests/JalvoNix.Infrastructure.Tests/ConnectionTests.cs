/*
 * Runs TcpConnection and the generated proxies against ServerHost on a loopback port chosen by
 * FreePort. The tests cover the connect and disconnect events, detecting a lost server through
 * Faulted, and one round trip for each proxy family. They also cover events pushed by the server
 * and the two ways a connect can be refused. Proxies are built on a bus and reach the server only
 * through the connection made on that same bus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.MessageBus.Proxies;
using JalvoNixServer;
using Xunit;

namespace JalvoNix.Infrastructure.Tests
{
    /// <summary>
    /// The real TcpConnection and proxies against the stand-in server on a free loopback port.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Upper bound for every network wait in these tests.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped at once so ServerHost
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ConnectsWithTheWindowsIdentityDisconnectsAndRaisesTheEvents()
        {
            var server = new ServerHost(FreePort());
            server.Open();
            var events = new List<string>();
            var connection = new TcpConnection(new MessageBus.MessageBus());
            connection.Connected += () => events.Add("Connected");
            connection.Disconnected += () => events.Add("Disconnected");

            // With null as the second argument the client connects with the Windows identity,
            // which the last test shows a server can refuse.
            Assert.True(connection.Connect(server.Address, null).Wait(Wait));
            Assert.True(connection.Disconnect().Wait(Wait));
            // Each event fires once, in order.
            Assert.Equal(new[] { "Connected", "Disconnected" }, events);

            var bus = new MessageBus.MessageBus();
            var lost = new TcpConnection(bus);
            var faulted = new ManualResetEventSlim();
            lost.Faulted += faulted.Set;
            Assert.True(lost.Connect(server.Address, null).Wait(Wait));
            // Disposing the server drops the live connection; the loop below keeps sending
            // requests until Faulted fires.
            server.Dispose();
            // The socket may take the first message after the server has gone; a later one fails.
            var catalog = new CatalogProxy(bus);
            // Up to 20 tries, each waiting half a second for Faulted, so detection gets about ten
            // seconds before the assertion.
            for (int i = 0; i < 20 && !faulted.Wait(500); i++)
            {
                try
                {
                    catalog.GetCatalogItems();
                }
                catch (Exception)
                {
                    // A channel already faulted refuses the send at once.
                }
            }
            Assert.True(faulted.IsSet);
        }

        [Fact]
        public void EveryProxyFamilyIsAnsweredOverTheConnection()
        {
            using (var server = new ServerHost(FreePort()))
            {
                var key = new InfoscapeKey(Guid.NewGuid(), new TableKey(Guid.NewGuid()));
                // Answers NavigateForward with no response and pushes three events carrying the
                // same key; the families without requests must raise these.
                server.Handle<INavigationService_NavigateForwardMessage>((message, session) =>
                {
                    session.Push(new ITableInfoService_TotalRecordCountChangedEventMessage { Arg1 = message.InfoscapeKey, Arg2 = 7 });
                    session.Push(new ISDKNotificationService_SelectionChangedEventMessage { Obj = message.InfoscapeKey });
                    session.Push(new INavigationService_NavigationCompletedEventMessage { Obj = message.InfoscapeKey });
                    return null;
                });
                server.Open();
                // The ordered bus numbers the requests, so the server numbers its answers.
                var bus = new OrderedMessageBus();
                Assert.True(new TcpConnection(bus).Connect(server.Address, null).Wait(Wait));

                // Every proxy type in SDKProxy's namespace. The fixed count of 24 fails the test
                // if a family is added or removed.
                List<Type> families = typeof(SDKProxy).Assembly.GetTypes()
                    .Where(t => t.Namespace == typeof(SDKProxy).Namespace && t.Name.EndsWith("Proxy")).ToList();
                Assert.Equal(24, families.Count);
                foreach (Type family in families)
                {
                    // The first Task-returning method serves as the family's sample call. The
                    // proxy is still constructed for families without one, which are then skipped.
                    MethodInfo call = family.GetMethods().FirstOrDefault(m => typeof(Task).IsAssignableFrom(m.ReturnType));
                    object proxy = Activator.CreateInstance(family, bus);
                    if (call == null)
                        continue;
                    object[] arguments = call.GetParameters()
                        .Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                    // The failing family and method name appear in the assertion message.
                    Assert.True(((Task)call.Invoke(proxy, arguments)).Wait(Wait), family.Name + "." + call.Name);
                }

                // The families without requests: navigation sends one-way, table info and
                // notifications only receive what the server pushes.
                var pushed = new CountdownEvent(3);
                var tableInfo = new TableInfoProxy(bus);
                // Each handler signals only for the key that was sent, so stray events are not
                // counted.
                tableInfo.TotalRecordCountChanged += (k, count) => { if (k == key && count == 7) pushed.Signal(); };
                var notifications = new SDKNotificationProxy(bus);
                notifications.SelectionChanged += k => { if (k == key) pushed.Signal(); };
                var navigation = new NavigationProxy(bus);
                navigation.NavigationCompleted += k => { if (k == key) pushed.Signal(); };
                // Sent one-way; the three pushes from the handler above complete the countdown.
                navigation.NavigateForward(key, 1);
                Assert.True(pushed.Wait(Wait));
            }
        }

        [Fact]
        public void ARefusedConnectReachesTheCaller()
        {
            // A server one compatibility version ahead refuses the connect.
            var newer = new ContractCompatibilityVersion { VersionNumber = CompatibilityVersion.VersionNumber + 1 };
            using (var server = new ServerHost(FreePort(), newer))
            {
                server.Open();
                var connect = new TcpConnection(new MessageBus.MessageBus()).Connect(server.Address, null);
                // Connect returns a task, so Wait wraps the failure in AggregateException, whose
                // inner JalvoNixServerException carries the server's error.
                var refused = Assert.IsType<JalvoNixServerException>(Assert.Throws<AggregateException>(() => connect.Wait(Wait)).InnerException);
                Assert.IsType<CompatibilityVersionError>(refused.Error);
            }
            // With the Windows identity turned off, the connect fails with a ConnectionException
            // instead.
            using (var server = new ServerHost(FreePort()) { AcceptsWindowsIdentity = false })
            {
                server.Open();
                var connect = new TcpConnection(new MessageBus.MessageBus()).Connect(server.Address, null);
                Assert.IsType<ConnectionException>(Assert.Throws<AggregateException>(() => connect.Wait(Wait)).InnerException);
            }
        }
    }
}
