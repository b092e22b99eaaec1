using JalvoNix.SDK.Core;
using JalvoNix.Infrastructure.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Infrastructure
{
    /// <summary>
    /// Represents a connection to an JalvoNix database.
    /// </summary>
    [ComVisible(true)]
    public interface IJalvoNixConnection
    {
        /// <summary>
        /// Connects to the configured server. Has to be called before any operation.
        /// </summary>
        Task Connect();

        /// <summary>
        /// Connects to the configured server with the specified timeout. Has to be called before any operation.
        /// </summary>
        /// <param name="timeout">The timeout</param>
        Task Connect(TimeSpan timeout);

        /// <summary>
        /// Connects to the configured server with the specified user name and password. Has to be called before any operation.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        Task Connect(string userName, string password);

        /// <summary>
        /// Connects to the configured server with the specified user name, password and timeout. Has to be called before any operation.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="timeout">The timeout</param>
        Task Connect(string userName, string password, TimeSpan timeout);

        /// <summary>
        /// Gets or sets the port used for authentication. It is exposed separately from the server
        /// address, so it can be changed before Connect is called.
        /// </summary>
        int AuthenticationPort { get; set; }

        /// <summary>
        /// Disconnects all resources from the jalvonix server.
        /// </summary>
        Task Disconnect();

        /// <summary>
        /// Disconnects all resources from the jalvonix server with the specified timeout.
        /// </summary>
        /// <param name="timeout">The timeout</param>
        Task Disconnect(TimeSpan timeout);

        /// <summary>
        /// Creates a new table with the specified name.
        /// </summary>
        /// <typeparam name="TRecord">Type of the records to import</typeparam>
        /// <param name="name"></param>
        Task<ITable<TRecord>> CreateTable<TRecord>(string name) where TRecord : new();

        /// <summary>
        /// Creates a new table with the specified name and description.
        /// </summary>
        /// <typeparam name="TRecord">Type of the records to import</typeparam>
        /// <param name="name"></param>
        /// <param name="description"></param>
        Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description) where TRecord : new();

        /// <summary>
        /// Creates a new table with the specified name, description and tableClass.
        /// </summary>
        /// <typeparam name="TRecord">Type of the records to import</typeparam>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="tableClass"></param>
        Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass) where TRecord : new();

        /// <summary>
        /// Creates a new table with the specified name, description, tableClass and tableKeyGuid.
        /// </summary>
        /// <typeparam name="TRecord">Type of the records to import</typeparam>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="tableClass"></param>
        /// <param name="tableKeyGuid"></param>
        Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass, string tableKeyGuid) where TRecord : new();

        /// <summary>
        /// Creates a new table with the specified name.
        /// </summary>
        /// <param name="name"></param>
        Task<ITable<StringArrayRecord>> CreateTable(string name);

        /// <summary>
        /// Creates a new table with the specified name and description.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        Task<ITable<StringArrayRecord>> CreateTable(string name, string description);

        /// <summary>
        /// Creates a new table with the specified name, description and tableClass.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="tableClass"></param>
        Task<ITable<StringArrayRecord>> CreateTable(string name, string description, string tableClass);

        /// <summary>
        /// Creates a new table with the specified name, description, tableClass and tableKeyGuid.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="tableClass"></param>
        /// <param name="tableKeyGuid"></param>
        Task<ITable<StringArrayRecord>> CreateTable(string name, string description, string tableClass, string tableKeyGuid);

        /// <summary>
        /// Removes the specified table from the server.
        /// </summary>
        /// <typeparam name="TRecord">Type of the records to import</typeparam>
        /// <param name="table"></param>
        Task RemoveTable<TRecord>(ITable<TRecord> table) where TRecord : new();

        /// <summary>
        /// Loads the table with the specified table key.
        /// </summary>
        /// <typeparam name="TRecord">Type of the records to import</typeparam>
        /// <param name="tableKey"></param>
        Task<ITable<TRecord>> GetTable<TRecord>(TableKey tableKey) where TRecord : new();

        /// <summary>
        /// Loads the table with the specified table key.
        /// </summary>
        /// <param name="tableKey"></param>
        Task<ITable<StringArrayRecord>> GetTable(TableKey tableKey);

        /// <summary>
        /// Loads information about all tables on the server.
        /// </summary>
        Task<IEnumerable<TableInfo>> GetTables();

        /// <summary>
        /// Gets the available table classes.
        /// </summary>
        Task<IEnumerable<string>> GetTableClasses();

        /// <summary>
        /// Gets the a value indicating whether this instance is connected to the server.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected this instance is connected to the server; otherwise, <c>false</c>.
        /// </value>
        bool IsConnected { get; }

        /// <summary>
        /// Gets or sets the HTTP security mode.
        /// </summary>
        /// <value>
        /// The HTTP security mode.
        /// </value>
        HttpSecurityMode HttpSecurityMode { get; set; }

        /// <summary>
        /// Gets a value indicating whether the connection is being established with the JalvoNix server.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connecting; otherwise, <c>false</c>.
        /// </value>
        bool IsConnecting { get; }


        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <value>
        /// The application.
        /// </value>
        IApplication Application { get; }


        /// <summary>
        /// Raised when the pooled connection to the JalvoNix server has failed.
        /// </summary>
        event EventHandler ConnectionFaulted;

        /// <summary>
        /// Raised when the connection to the JalvoNix server has been established.
        /// </summary>
        event EventHandler Connected;

        /// <summary>
        /// Raised when the connection to the JalvoNix server has been closed.
        /// </summary>
        event EventHandler Disconnected;

    }

    /// <summary>
    /// Represents a string array record
    /// </summary>
    [ComVisible(true)]
    public struct StringArrayRecord
    {
        /// <summary>
        /// This is a public field, not a property, so it is visible to COM. It is one string per
        /// column, and it is null in a default-constructed struct.
        /// </summary>
        public string[] Data;
    }

    /// <summary>
    /// Represents an object array record
    /// </summary>
    [ComVisible(true)]
    public struct ObjectArrayRecord
    {
        /// <summary>
        /// Same layout as StringArrayRecord, but with untyped values. It is also null in a
        /// default-constructed struct.
        /// </summary>
        public object[] Data;
    }

    /// <summary>
    /// Specifies the security mode an HTTP endpoint will use.
    /// </summary>
    [ComVisible(true)]
    public enum HttpSecurityMode
    {
        /// <summary>
        /// Appending members keeps the existing values 0 and 1 unchanged for COM callers.
        /// </summary>
        None, // no security is used
        Message
    };
}
