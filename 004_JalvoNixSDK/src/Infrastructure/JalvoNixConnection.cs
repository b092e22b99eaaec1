/*
 * Only the server address lives for the object's whole life; every Connect calls CreateSession,
 * which builds a fresh bus, transport connection, proxies, table factory and Application and
 * replaces the previous ones. Disconnect, the table methods and Application need a Connect first,
 * because their fields are set only by CreateSession. The connecting and connected flags are
 * updated by the Connect continuation and by the connection's Connected, Disconnected and Faulted
 * callbacks, which also raise this class's events. Table calls are forwarded to the session's
 * table factory or SDK service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Proxies;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Core.Internal;

namespace JalvoNix.SDK.Infrastructure
{
    /// <summary>
    /// The connection to one JalvoNix server. Each Connect opens a new session: a message bus that
    /// numbers its messages, the connection over it (TCP, or HTTP for an http address) and the
    /// service proxies on it; tables, infoscapes and the application of that session use them.
    /// </summary>
    public class JalvoNixConnection : IJalvoNixConnection
    {
        private readonly Uri _address;

        /// <summary>
        /// These hold the current session; they are null until the first Connect and are replaced
        /// at each later one.
        /// </summary>
        private IConnection _connection;
        private ISDKService _sdkService;
        private ITableFactory _tableFactory;
        /// <summary>
        /// Volatile because they are written in task continuations and connection callbacks and may
        /// be read on other threads.
        /// </summary>
        private volatile bool _isConnected;
        private volatile bool _isConnecting;

        /// <summary>
        /// Takes the server's address, e.g. "net.tcp://server:8000/".
        /// </summary>
        public JalvoNixConnection(string address)
            : this(new Uri(address))
        {
        }

        public JalvoNixConnection(Uri address)
        {
            _address = address;
            // 443 is the standard HTTPS port; Message security is the default for HTTP addresses.
            AuthenticationPort = 443;
            HttpSecurityMode = HttpSecurityMode.Message;
        }

        public event EventHandler ConnectionFaulted = delegate { };
        public event EventHandler Connected = delegate { };
        public event EventHandler Disconnected = delegate { };

        /// <summary>
        /// The HTTPS port on the server's host that authenticates a user name and password.
        /// </summary>
        public int AuthenticationPort { get; set; }

        /// <summary>
        /// The security of an HTTP connection; it applies from the next Connect.
        /// </summary>
        public HttpSecurityMode HttpSecurityMode { get; set; }

        public bool IsConnected
        {
            get { return _isConnected; }
        }

        public bool IsConnecting
        {
            get { return _isConnecting; }
        }

        public IApplication Application { get; private set; }

        #region Connect and disconnect

        public Task Connect()
        {
            // AuthenticationAddress is built when Connect is called, so a change of
            // AuthenticationPort before Connect takes effect.
            return Connect(connection => connection.Connect(_address, AuthenticationAddress));
        }

        public Task Connect(TimeSpan timeout)
        {
            return Connect(connection => connection.Connect(_address, AuthenticationAddress, timeout));
        }

        /// <summary>
        /// The user is authenticated at the authentication port before the connect.
        /// </summary>
        public Task Connect(string userName, string password)
        {
            return Connect(connection => connection.Connect(_address, AuthenticationAddress, userName, password));
        }

        public Task Connect(string userName, string password, TimeSpan timeout)
        {
            return Connect(connection => connection.Connect(_address, AuthenticationAddress, userName, password, timeout));
        }

        public Task Disconnect()
        {
            return _connection.Disconnect();
        }

        public Task Disconnect(TimeSpan timeout)
        {
            return _connection.Disconnect(timeout);
        }

        private Uri AuthenticationAddress
        {
            get { return new UriBuilder(Uri.UriSchemeHttps, _address.Host, AuthenticationPort).Uri; }
        }

        private Task Connect(Func<IConnection, Task> connect)
        {
            // Set before the session is built, so IsConnecting reads true from the moment Connect
            // is entered.
            _isConnecting = true;
            // Must come first: the connect delegate is handed _connection, which only
            // CreateSession assigns.
            CreateSession();
            Task t;
            try
            {
                t = connect(_connection);
            }
            catch
            {
                // A synchronous throw from the delegate never reaches the continuation, so the
                // flag is cleared here before rethrowing.
                _isConnecting = false;
                throw;
            }
            return t.ContinueWith(task =>
            {
                _isConnecting = false;
                // GetResult rethrows the connect's exception, so the returned task faults with it
                // instead of completing normally.
                task.GetAwaiter().GetResult();
            });
        }

        /// <summary>
        /// A new bus per session: the server numbers its messages from 1 for each session.
        /// </summary>
        private void CreateSession()
        {
            IMessageBus messageBus = new OrderedMessageBus();

            ConnectionBase connection;
            // Both http and https select the HTTP transport; any other scheme, such as net.tcp,
            // uses TCP.
            if (_address.Scheme == Uri.UriSchemeHttp || _address.Scheme == Uri.UriSchemeHttps)
            {
                connection = new HttpConnection(messageBus)
                {
                    SecurityMode = HttpSecurityMode == HttpSecurityMode.None ? WSDualHttpSecurityMode.None : WSDualHttpSecurityMode.Message
                };
            }
            else
            {
                connection = new TcpConnection(messageBus);
            }
            connection.Connected += OnConnected;
            connection.Disconnected += OnDisconnected;
            connection.Faulted += OnFaulted;

            // Every proxy is built on the same bus, so all of a session's calls share one message
            // numbering.
            var sdkService = new SDKProxy(messageBus);
            var sdkImportService = new SDKImportProxy(messageBus);
            var sdkRecordService = new SDKRecordProxy(messageBus);
            var infoscapeFactory = new InfoscapeFactory(sdkService,
                                                        new SDKSelectionProxy(messageBus),
                                                        new SDKZoomProxy(messageBus),
                                                        new SDKExportProxy(messageBus),
                                                        new SDKNotificationProxy(messageBus),
                                                        new SDKSearchProxy(messageBus));

            // The fields are assigned only after all session objects exist, so the previous
            // session stays in place if a constructor above throws.
            _connection = connection;
            _sdkService = sdkService;
            _tableFactory = new TableFactory(messageBus, sdkService, sdkImportService, sdkRecordService, infoscapeFactory);
            Application = new Application(new LayoutProxy(messageBus));
        }

        private void OnConnected()
        {
            _isConnected = true;
            // The events start with an empty delegate, so raising them needs no null check.
            Connected(this, EventArgs.Empty);
        }

        private void OnDisconnected()
        {
            _isConnected = false;
            Disconnected(this, EventArgs.Empty);
        }

        private void OnFaulted()
        {
            _isConnected = false;
            ConnectionFaulted(this, EventArgs.Empty);
        }

        #endregion

        #region Tables

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name) where TRecord : new()
        {
            return _tableFactory.CreateTable<TRecord>(name);
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description) where TRecord : new()
        {
            return _tableFactory.CreateTable<TRecord>(name, description);
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass) where TRecord : new()
        {
            return _tableFactory.CreateTable<TRecord>(name, description, tableClass);
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass, string tableKeyGuid) where TRecord : new()
        {
            return _tableFactory.CreateTable<TRecord>(name, description, tableClass, tableKeyGuid);
        }

        public Task<ITable<StringArrayRecord>> CreateTable(string name)
        {
            return WithStringArrayRecords(_tableFactory.CreateTable<StringArrayRecord>(name));
        }

        public Task<ITable<StringArrayRecord>> CreateTable(string name, string description)
        {
            return WithStringArrayRecords(_tableFactory.CreateTable<StringArrayRecord>(name, description));
        }

        public Task<ITable<StringArrayRecord>> CreateTable(string name, string description, string tableClass)
        {
            return WithStringArrayRecords(_tableFactory.CreateTable<StringArrayRecord>(name, description, tableClass));
        }

        public Task<ITable<StringArrayRecord>> CreateTable(string name, string description, string tableClass, string tableKeyGuid)
        {
            return WithStringArrayRecords(_tableFactory.CreateTable<StringArrayRecord>(name, description, tableClass, tableKeyGuid));
        }

        public Task RemoveTable<TRecord>(ITable<TRecord> table) where TRecord : new()
        {
            return _sdkService.RemoveTable(table.TableKey);
        }

        /// <summary>
        /// The table's name and description are those the server lists for the key; a key the
        /// server does not list faults the task with an ArgumentException.
        /// </summary>
        public Task<ITable<TRecord>> GetTable<TRecord>(TableKey tableKey) where TRecord : new()
        {
            // The whole table list is fetched and the first entry whose key equals tableKey is
            // taken; Unwrap turns the nested task from the factory into a single task.
            return GetTables().ContinueWith(task =>
            {
                TableInfo tableInfo = task.GetAwaiter().GetResult().FirstOrDefault(x => x.Key == tableKey);
                if (tableInfo == null)
                {
                    throw new ArgumentException(string.Format("The server has no table with the key {0}.", tableKey));
                }
                return _tableFactory.GetTable<TRecord>(tableKey, tableInfo.Name, tableInfo.Description);
            }).Unwrap();
        }

        public Task<ITable<StringArrayRecord>> GetTable(TableKey tableKey)
        {
            return WithStringArrayRecords(GetTable<StringArrayRecord>(tableKey));
        }

        public Task<IEnumerable<TableInfo>> GetTables()
        {
            // The cast lets the continuation return the declared IEnumerable type; ToList converts
            // the server's result once, so later enumeration does not repeat the conversion.
            return _sdkService.GetTables().ContinueWith(task => (IEnumerable<TableInfo>)task.GetAwaiter().GetResult().ToTableInfos().ToList());
        }

        public Task<IEnumerable<string>> GetTableClasses()
        {
            return _sdkService.GetTableClasses();
        }

        /// <summary>
        /// A string array record is created with room for every list index mapped to its Data.
        /// </summary>
        private static Task<ITable<StringArrayRecord>> WithStringArrayRecords(Task<ITable<StringArrayRecord>> tableTask)
        {
            return tableTask.ContinueWith(task =>
            {
                var table = task.GetAwaiter().GetResult();
                var mappings = ((ISDKTable<StringArrayRecord>)table).Mappings;
                // The function reads the mappings at each record it creates, so list items mapped
                // after the table was returned still count. E.g. list item indexes 0, 2 and 5 give
                // Max(1, 3, 6) = 6 slots; with no list item mapping, DefaultIfEmpty(0) gives an
                // empty array.
                mappings.CreateRecordFunction = () => new StringArrayRecord
                {
                    Data = new string[mappings.Mappings.Values.Where(m => m.Kind == MappingKind.ListItem)
                                                              .Select(m => m.Index + 1)
                                                              .DefaultIfEmpty(0)
                                                              .Max()]
                };
                return table;
            });
        }

        #endregion
    }
}
