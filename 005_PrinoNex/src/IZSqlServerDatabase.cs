/*
 * Wraps ADO.NET SqlClient access to a Microsoft SQL Server host behind the IPrinoNex interface. It
 * builds connection strings from host, credentials, catalog and timeout, keeps one SqlConnection
 * per instance in m_conn, runs queries, non-queries and stored procedures, and reads catalog,
 * table, view, column and foreign-key metadata. Most public operations follow the same sequence:
 * OpenConnection(GetConnectionString(catalog)), do the work, store any exception message in
 * m_strLastError, then CloseConnection in a finally block. While m_transaction is set,
 * OpenConnection reuses the existing connection and CloseConnection leaves it open, so every
 * command joins the transaction. Row streaming is a three-call protocol: PreExecuteSqlStatement
 * opens a reader and returns an integer handle kept in static tables shared by all instances,
 * ExecuteSqlStatement(handle, ...) pulls batches, and PostExecuteSqlStatement closes the reader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using PrinoNex.Model;
using PellaRa.DataLayer;
using IZLocalization;

namespace PrinoNex
{
    /// <summary>
    /// interface to SQL Server Databases
    /// </summary>
    public class IZSqlServerDatabase : IPrinoNex
    {
        /// <summary>
        /// Maps each execute handle issued by PreExecuteSqlStatement to its open IDataReader. The
        /// table is static, so handles from every instance share one key space, and a reader can be
        /// fetched by a handle no matter which instance created it. PostExecuteSqlStatement sets
        /// the entry to null instead of removing it.
        /// </summary>
        static Hashtable s_htExecuteReader = new Hashtable();
        /// <summary>
        /// Holds the GetSchemaTable result for each execute handle, stored under the same key as
        /// the reader in s_htExecuteReader.
        /// </summary>
        static Hashtable s_htExecuteSchema = new Hashtable();
        /// <summary>
        /// Holds the last issued handle. PreExecuteSqlStatement increments it before use, so the
        /// first handle is 1 and a returned 0 can only mean that the call failed.
        /// </summary>
        static int s_nExecuteHandle = 0;

        /// <summary>
        /// UnscramblePassword XORs every character code with this key. Because XOR with the same
        /// key twice restores the value, a string scrambled with this key comes back unchanged.
        /// </summary>
        private const int IZS_SCRAMBLE_KEY = 52171;

        /// <summary>
        /// Holds the message of the most recently caught exception, returned by GetLastError. A
        /// successful call does not clear it, so it can describe an earlier failure.
        /// </summary>
        protected string m_strLastError = string.Empty;
        /// <summary>
        /// True when m_strPassword holds the scrambled form set through SetCredentials. The
        /// constructors and RemovePasswords set it false. GetConnectionString reads it to decide
        /// whether to unscramble the password first.
        /// </summary>
        private bool m_fPasswordIsScrambled;

        /// <summary>
        /// Backing field for DataDoesNotMatchSchema. It keeps the default false unless something
        /// assigns it.
        /// </summary>
        bool m_bDataDoesNotMatchSchema;

        /// <summary>
        /// constructs the interface object fro SQL Server Database
        /// </summary>
        public IZSqlServerDatabase(SqlServerAuthenticationMode _modeAuthentication, string _strHost, string _strUserId, string _strPassword, int _nTimeout)
        {
            // The short constructors store only the connection settings, and the password is taken
            // as plain text. Creation flags, max-rows mode and the quote characters keep their
            // field initialisers, so table and column names are quoted with square brackets.
            m_modeAuthentication = _modeAuthentication;
            m_strHost = _strHost;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_nTimeout = _nTimeout;
            m_fPasswordIsScrambled = false;
        }

        /// <summary>
        /// constructs the interface object fro SQL Server Database
        /// </summary>
        public IZSqlServerDatabase(string _strAuthenticationMode, string _strHost, string _strUserId, string _strPassword, int _nTimeout)
        {
            // Enum.Parse accepts a member name or a numeric string. Any other text throws
            // ArgumentException out of the constructor before any field is set.
            m_modeAuthentication = (SqlServerAuthenticationMode)Enum.Parse(typeof(SqlServerAuthenticationMode), _strAuthenticationMode);
            m_strHost = _strHost;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_nTimeout = _nTimeout;
            m_fPasswordIsScrambled = false;
        }

        /// <summary>
        /// constructs the interface object fro SQL Server Database
        /// </summary>
        public IZSqlServerDatabase(SqlServerAuthenticationMode _modeAuthentication,
                                   string _strHost,
                                   string _strUserId,
                                   string _strPassword,
                                   int _nTimeout,
                                   SqlCreationFlags _flagsSqlCreation,
                                   SelectMaxRowsMode _selectMaxRowsMode,
                                   string _strTableBeginQuoteChar,
                                   string _strTableEndQuoteChar,
                                   string _strColumnBeginQuoteChar,
                                   string _strColumnEndQuoteChar)
        {
            // Same as the short constructor, with the same plain-text password handling, but every
            // SQL generation setting comes from the caller.
            m_modeAuthentication = _modeAuthentication;
            m_strHost = _strHost;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_nTimeout = _nTimeout;
            m_fPasswordIsScrambled = false;

            // These assignments go through the public properties, which only store the values. The
            // constructor order does not matter here.
            SqlCreationFlags = _flagsSqlCreation;
            SelectMaxRowsMode = _selectMaxRowsMode;

            TableBeginQuoteChar = _strTableBeginQuoteChar;
            TableEndQuoteChar = _strTableEndQuoteChar;
            ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
            ColumnEndQuoteChar = _strColumnEndQuoteChar;
        }

        /// <summary>
        /// constructs the interface object fro SQL Server Database
        /// </summary>
        public IZSqlServerDatabase(string _strAuthenticationMode,
                                   string _strHost,
                                   string _strUserId,
                                   string _strPassword,
                                   int _nTimeout,
                                   SqlCreationFlags _flagsSqlCreation,
                                   SelectMaxRowsMode _selectMaxRowsMode,
                                   string _strTableBeginQuoteChar,
                                   string _strTableEndQuoteChar,
                                   string _strColumnBeginQuoteChar,
                                   string _strColumnEndQuoteChar)
        {
            // The string form of the authentication mode pairs with GetConnectInfo, which saves
            // the mode as its enum name. A saved hashtable can therefore be fed back through this
            // constructor.
            m_modeAuthentication = (SqlServerAuthenticationMode)Enum.Parse(typeof(SqlServerAuthenticationMode), _strAuthenticationMode);
            m_strHost = _strHost;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_nTimeout = _nTimeout;
            m_fPasswordIsScrambled = false;

            SqlCreationFlags = _flagsSqlCreation;
            SelectMaxRowsMode = _selectMaxRowsMode;

            TableBeginQuoteChar = _strTableBeginQuoteChar;
            TableEndQuoteChar = _strTableEndQuoteChar;
            ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
            ColumnEndQuoteChar = _strColumnEndQuoteChar;
        }

        /// <summary>
        /// get the connect info in an hash table, which can be saved later
        /// </summary>
        /// <param name="_fIncludePassword">must the password be included in the info or not</param>
        /// <returns>hashtable with the information</returns>
        public Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            // Hashtable.Add throws on a duplicate key. Each key appears once, so the method cannot
            // throw for that reason. Only AuthenticationMode is stored as a name string; the other
            // enums are boxed as values. The password is stored exactly as held, which means its
            // scrambled form if SetCredentials supplied it.
            Hashtable ht = new Hashtable();
            ht.Add("AuthenticationMode", Enum.GetName(typeof(SqlServerAuthenticationMode), AuthenticationMode));
            ht.Add("Host", this.Host);
            ht.Add("UserId", this.UserId);
            if (_fIncludePassword)
            {
                ht.Add("Password", this.Password);
            }
            ht.Add("Timeout", this.Timeout);
            ht.Add("SqlCreationFlags", this.SqlCreationFlags);
            ht.Add("SelectMaxRowsMode", this.SelectMaxRowsMode);
            ht.Add("TableBeginQuoteChar", this.TableBeginQuoteChar);
            ht.Add("TableEndQuoteChar", this.TableEndQuoteChar);
            ht.Add("ColumnBeginQuoteChar", this.ColumnBeginQuoteChar);
            ht.Add("ColumnEndQuoteChar", this.ColumnEndQuoteChar);
            return ht;
        }

        /// <summary>
        /// display info
        /// </summary>
        public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            // Never includes the password. For example, host "db1", catalog "Sales" and user "u"
            // under SQL authentication give "MS-SQL-Server (Host='db1',  Catalog='Sales',
            // UserID='u')". The short form gives "MS-SQL-Server (Host='db1')". A null or empty
            // catalog leaves out the Catalog part.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("MS-SQL-Server (Host='{0}'", Host);
            if (_fShortInfoOnly)
            {
                sb.Append(")");
            }
            else
            {
                sb.Append(",  ");
                if (!string.IsNullOrEmpty(_strCatalog))
                {
                    sb.AppendFormat("Catalog='{0}',  ", _strCatalog);
                }
                if (AuthenticationMode == SqlServerAuthenticationMode.WindowsAuthentication)
                {
                    sb.Append("WindowsAuthentication)");
                }
                else
                {
                    sb.AppendFormat("UserID='{0}')", UserId);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// passwords need to be set before executing queries
        /// </summary>
        /// <returns></returns>
        public bool NeedPassword()
        {
            // Only SQL Server authentication sends a uid and pwd in the connection string. The
            // Windows branch of GetConnectionString uses integrated security and never reads the
            // password.
            return AuthenticationMode == SqlServerAuthenticationMode.SqlServerAuthentication;
        }

        /// <summary>
        /// clears all passwords cached for this database
        /// </summary>
        public void RemovePasswords()
        {
            // Resetting the flag keeps GetConnectionString from running the empty string through
            // UnscramblePassword as if it were scrambled.
            Password = string.Empty;
            m_fPasswordIsScrambled = false;
        }


        /// <summary>
        /// sets user credentials
        /// </summary>
        /// <param name="_strUserId">user-id</param>
        /// <param name="_strPassword">scrambled password</param>
        public void SetCredentials(string _strUserId, string _strPassword)
        {
            // The password must already be scrambled with IZS_SCRAMBLE_KEY. Setting the flag makes
            // GetConnectionString unscramble it each time it builds a connection string, while the
            // field keeps the scrambled form.
            UserId = _strUserId;
            Password = _strPassword;
            m_fPasswordIsScrambled = true;
        }



        /// <summary>
        /// gets access string
        /// </summary>
        /// <param name="_strCatalog">catalog name</param>
        /// <returns>gives the connection string</returns>
        public string GetConnectionString(string _strCatalog)
        {

            // Builds one of two keyword formats depending on AuthenticationMode. With SQL
            // authentication, host "h", catalog "c", user "u", password "p" and timeout 15 give
            // "Server=h; Database=c; uid=u; pwd=p;Connection Timeout=15;". The Database part is
            // left out when the catalog is null or empty, so ReadCatalogs, which passes null,
            // connects without naming one.
            string strConnection = string.Empty;

            if (AuthenticationMode == SqlServerAuthenticationMode.SqlServerAuthentication)
            {
                strConnection = "Server=";
                strConnection += m_strHost;

                if (!string.IsNullOrEmpty(_strCatalog))
                {
                    strConnection += "; Database=";
                    strConnection += _strCatalog;
                }

                strConnection += "; uid=";
                strConnection += m_strUserId;
                strConnection += "; pwd=";
                if (m_fPasswordIsScrambled)
                {
                    // The password is unscrambled only at this point. m_strPassword itself stays
                    // scrambled between calls.
                    strConnection += UnscramblePassword(m_strPassword);
                }
                else
                {
                    strConnection += m_strPassword;
                }
                strConnection += ";";

                strConnection += "Connection Timeout=";
                strConnection += m_nTimeout.ToString();
                strConnection += ";";
            }
            else
            {
                // In the Windows branch the initial catalog entry is written even when _strCatalog
                // is null or empty, unlike the Database entry in the SQL branch.
                strConnection = "data source=";
                strConnection += m_strHost;

                strConnection += "; initial catalog=";
                strConnection += _strCatalog;

                strConnection += "; integrated security=SSPI";
                strConnection += "; persist security info=False";
                strConnection += "; Trusted_Connection=Yes";
                strConnection += ";Connection Timeout=";
                strConnection += m_nTimeout.ToString();
                strConnection += ";";
            }

            return strConnection;
        }

        /// <summary>
        /// undo the scrambling of the password
        /// </summary>
        /// <param name="_strPassword">scrambled password</param>
        /// <returns>unscrambled password</returns>
        string UnscramblePassword(string _strPassword)
        {
            // Rebuilds the string one character at a time: char code XOR key, converted back to a
            // char. For example, 'A' (65) XOR 52171 is 52106, and 52106 XOR 52171 is 65 again. Any
            // character whose conversion throws is dropped silently, so the result can be shorter
            // than the input.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < _strPassword.Length; i++)
            {
                try
                {
                    sb.Append(System.Convert.ToChar(System.Convert.ToInt32(_strPassword[i]) ^ IZS_SCRAMBLE_KEY));
                }
                catch (System.Exception)
                {
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// test the connection
        /// </summary>
        /// <returns></returns>
        public bool TestConnection()
        {
            // Connects to the "master" catalog rather than a user catalog, so only server
            // reachability and credentials are tested. On success the connection is closed
            // directly through Connection.Close. A failure is logged, its message stored, and
            // false returned rather than thrown.
            bool fSuccess = false;
            try
            {
                OpenConnection(GetConnectionString("master"));
                fSuccess = (Connection.State == ConnectionState.Open);
                if (fSuccess)
                {
                    Connection.Close();
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);
                m_strLastError = e.Message;
            }

            return fSuccess;
        }


        /// <summary>
        /// returns the last error message
        /// </summary>
        /// <returns></returns>
        public string GetLastError()
        {
            return m_strLastError;
        }


        /// <summary>
        /// Constant capability answers for the IPrinoNex interface. This source accepts SQL text,
        /// can list several catalogs, and can perform filtering.
        /// </summary>
        public bool CanUnderstandSql
        {
            get
            {
                return true;
            }
        }


        public bool HasMultipleCatalogs
        {
            get
            {
                return true;
            }
        }

        public bool CanPerformFilter
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Exposes m_bDataDoesNotMatchSchema read-only.
        /// </summary>
        public bool DataDoesNotMatchSchema
        {
            get
            {
                return m_bDataDoesNotMatchSchema;
            }
        }

        /// <summary>
        /// Date and time filters are to be written in the SQL Server style of syntax.
        /// </summary>
        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
        {
            get
            {
                return DateTimeFilterSyntaxMode.SqlServerLike;
            }
        }

        /// <summary>
        /// False: the caller is not required to declare column data types or formats for this
        /// source.
        /// </summary>
        public bool MustSpecifyDataTypes
        {
            get
            {
                return false;
            }
        }

        public bool MustSpecifyDataFormats
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A server database, not a file. Filename below therefore has no meaningful value.
        /// </summary>
        public bool IsFileDatabase
        {
            get
            {
                return false;
            }
        }

        public bool NeedVisibleColumnInfo
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reading returns null and writing throws InvalidOperationException, so code that sets a
        /// file name should first check IsFileDatabase.
        /// </summary>
        public string Filename
        {
            get
            {
                return null;
            }

            set
            {
                throw new InvalidOperationException("Database is not a file source");
            }
        }

        /// <summary>
        /// execute a simple SQL Statement and returns a filled datatable
        /// </summary>
        /// <param name="_strSql">sql-statement</param>
        /// <param name="_strCatalog">catalog-name to work on</param>
        /// <returns>datatable</returns>
        public DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            // Opens a connection for the catalog and fills a DataTable through the adapter from
            // GetDataAdapter. The table is named after the catalog, not after the query. Fill
            // leaves an already open connection open, so the finally block is what closes it. It
            // returns null on any failure, with the message in m_strLastError.
            DataTable dt = null;
            try
            {
                OpenConnection(GetConnectionString(_strCatalog));

                DbDataAdapter da = GetDataAdapter(_strSql);

                dt = new DataTable();
                dt.TableName = _strCatalog;
                da.Fill(dt);
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e, string.Format("ExecuteSqlStatement _strCatalog={0}, _strSql='{1}'", _strCatalog, _strSql));
                m_strLastError = e.Message;
                dt = null;
            }
            finally
            {
                CloseConnection();
            }

            return dt;
        }


        /// <summary>
        /// starts execution of a SqlStatement and returns the schema
        /// </summary>
        /// <param name="_strSql">sql-statement</param>
        /// <param name="_strCatalog">catalog-name to work on</param>
        /// <param name="_anVisibleColumnsNotUsed">Which columns should be visible</param>
        /// <param name="_dtSchema">output schema-information table</param>
        /// <returns>handle of execution</returns>
        public int PreExecuteSqlStatement(IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumnsNotUsed, out DataTable _dtSchema)
        {
            // Starts a streamed query. It opens the connection, executes the SQL through
            // ExecuteSqlStatement(string), captures the schema table and registers both under a
            // new handle. The reader and its connection stay open until PostExecuteSqlStatement.
            // Outside a transaction the reader uses CommandBehavior.CloseConnection, so closing it
            // also closes the connection. It returns 0 on failure, and _dtSchema may already be
            // set when the failure happens after GetSchemaTable.
            int nExecuteHandle = 0;
            _dtSchema = null;
            try
            {
                OpenConnection(GetConnectionString(_strCatalog));

                IDataReader reader = ExecuteSqlStatement(_strSql);
                _dtSchema = reader.GetSchemaTable();

                // The counter is incremented before both Add calls. The reader and schema entries
                // therefore share the same new key, and Hashtable.Add would throw if that key
                // already existed.
                s_nExecuteHandle++;
                s_htExecuteReader.Add(s_nExecuteHandle, reader);
                s_htExecuteSchema.Add(s_nExecuteHandle, _dtSchema);
                nExecuteHandle = s_nExecuteHandle;
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e, string.Format("PreExecuteSqlStatement _strCatalog={0}, _strSql='{1}'", _strCatalog, _strSql));
                m_strLastError = e.Message;
            }

            return nExecuteHandle;
        }


        /// <summary>
        /// does the prefetching of a number of records of the result set
        /// </summary>
        /// <param name="_nExecuteHandle">handle to executing query</param>
        /// <param name="_nStartRecord">first record to fetch</param>
        /// <param name="_nMaxRecords">last record to fetch</param>
        /// <returns>a record table</returns>
        public DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys = 0)
        {
            // Reads at most _nMaxRecords rows from the reader's current position. The reader is
            // forward-only, so repeated calls continue where the last one stopped. For example,
            // with a maximum of 100 and 250 result rows, successive calls return 100, 100, 50 and
            // then an empty table. An unknown or already closed handle makes reader null; the
            // dereference throws and is caught, so the method returns null and sets
            // m_strLastError.
            DataRecordTable recordTable = null;
            try
            {
                int nRecord = 0;
                IDataReader reader = s_htExecuteReader[_nExecuteHandle] as IDataReader;
                // Each record has FieldCount + numCompositeKeys slots. GetValues fills only the
                // first FieldCount of them and leaves the extra slots as NewRecord created them.
                recordTable = new DataRecordTable(reader.FieldCount + numCompositeKeys);

                while ((nRecord < _nMaxRecords) && (reader.Read()))
                {
                    object[] record = recordTable.NewRecord();
                    reader.GetValues(record);

                    recordTable.Add(record);
                    nRecord++;
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e, string.Format("ExecuteSqlStatement _nExecuteHandle={0}, _nStartRecord={1}, _nMaxRecords='{2}'", _nExecuteHandle, _nStartRecord, _nMaxRecords));
                m_strLastError = e.Message;
                recordTable = null;
            }

            return recordTable;
        }


        /// <summary>
        /// returns handle of execution
        /// </summary>
        /// <param name="_nExecuteHandle">handle of execution</param>
        /// <returns></returns>
        public void PostExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query)
        {
            // Ends a streamed query. Closing the reader also closes its connection when it was
            // opened outside a transaction. If the handle has no reader, because it is unknown or
            // already posted, the instance's current connection is closed instead. Setting the
            // entry through the indexer adds a null entry for a handle that was never registered.
            // Errors are logged and stored, not thrown.
            try
            {
                IDataReader reader = s_htExecuteReader[_nExecuteHandle] as IDataReader;
                if (reader != null)
                {
                    reader.Close();
                }
                else
                {
                    CloseConnection();
                }

                s_htExecuteReader[_nExecuteHandle] = null;
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e, "PostExecuteSqlStatement");
                m_strLastError = e.Message;
            }
        }


        /// <summary>
        /// get the select statement for a given tablename and a set of column names
        /// </summary>
        /// <param name="_strTableName">table name</param>
        /// <param name="_collstrColumnNames">set of columns</param>
        /// <returns>select statement for execution</returns>
        public string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames)
        {
            // Wraps every column and the table name in literal square brackets, independent of the
            // TableBeginQuoteChar and ColumnBeginQuoteChar properties. For example, columns Id and
            // Name with table T give "SELECT [Id], [Name] FROM [T]". A null collection gives
            // "SELECT * FROM [T]". Names are inserted as given, so a name containing ']' is not
            // escaped.
            string strSelect = "SELECT ";
            if (_collstrColumnNames == null)
            {
                strSelect += "*";
            }
            else
            {
                for (int i = 0; i < _collstrColumnNames.Count; i++)
                {
                    strSelect += "[";
                    strSelect += _collstrColumnNames[i];
                    strSelect += "]";

                    if (i != _collstrColumnNames.Count - 1)
                    {
                        strSelect += ", ";
                    }
                }
            }
            strSelect += " FROM [";
            strSelect += _strTableName;
            strSelect += "]";
            return strSelect;
        }

        /// <summary>
        /// Host-Name or host-address to access
        /// </summary>
        public string Host
        {
            get
            {
                return m_strHost;
            }
            set
            {
                m_strHost = value;
            }
        }

        /// <summary>
        /// User Id for accessing
        /// </summary>
        public string UserId
        {
            get
            {
                return m_strUserId;
            }
            set
            {
                m_strUserId = value;
            }
        }

        /// <summary>
        /// Password for accessing
        /// </summary>
        public string Password
        {
            // Returns the password in whatever form was last stored. Setting it here does not
            // change m_fPasswordIsScrambled, so a plain password set after SetCredentials would
            // still be unscrambled when the connection string is built.
            get
            {
                return m_strPassword;
            }
            set
            {
                m_strPassword = value;
            }
        }

        /// <summary>
        /// Timeout value for connection and queries
        /// </summary>
        public int Timeout
        {
            // Used in two places, both in seconds: as Connection Timeout in the connection string,
            // and as CommandTimeout on every command this class creates.
            get
            {
                return m_nTimeout;
            }
            set
            {
                m_nTimeout = value;
            }
        }

        /// <summary>
        /// Authentication info
        /// </summary>
        public SqlServerAuthenticationMode AuthenticationMode
        {
            get
            {
                // Switching the mode changes which branch GetConnectionString takes and what
                // NeedPassword returns.
                return m_modeAuthentication;
            }
            set
            {
                m_modeAuthentication = value;
            }
        }


        /// <summary>
        /// opens connection to database
        /// </summary>
        public void OpenConnection(string _strConnection)
        {
            // Outside a transaction, every call replaces m_conn with a new SqlConnection for the
            // given string. Inside a transaction the argument is ignored and the existing
            // connection is reused, so later commands stay on the connection that owns the
            // transaction.
            if (m_transaction == null)
            {
                m_conn = new SqlConnection(_strConnection);
            }

            // The Open call runs only if the connection is not already open. A connection reused
            // inside a transaction is therefore not opened twice, and the server information is
            // not read again for it.
            if (m_conn.State != ConnectionState.Open)
            {
                m_conn.Open();

                try
                {
                    // Reads the provider's DataSourceInformation collection to replace
                    // SupportedJoinOperators with what the server reports. If the table has
                    // several rows, the last one wins. A failure here is logged and ignored, so
                    // the connection stays open and the previous join set is kept.
                    DataTable dtSchema = m_conn.GetSchema("DataSourceInformation");

                    if (dtSchema != null)
                    {
                        foreach (DataRow row in dtSchema.Rows)
                        {
                            this.SupportedJoinOperators = (SupportedJoinOperators)row["SupportedJoinOperators"];
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    IZDumpManager.DumpException(exception);
                    string message = exception.Message;
                }
            }
        }

        /// <summary>
        /// closes a possible - already open - connection to the database
        /// </summary>
        public void CloseConnection()
        {
            // Does nothing while a transaction is pending, so the transaction's connection
            // survives the finally blocks of intermediate calls. Any exception, such as m_conn
            // still being null before the first open, is swallowed.
            try
            {
                if (m_transaction == null)
                {
                    m_conn.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// connection to the database
        /// </summary>		
        public SqlConnection Connection
        {
            get
            {
                // Returns whatever OpenConnection last created. The object changes on each
                // OpenConnection call outside a transaction, so a reference kept by a caller can
                // become stale.
                return m_conn;
            }
            set
            {
                m_conn = value;
            }
        }

        /// <summary>
        /// returns a fresh command object bound to the connection
        /// </summary>
        /// <param name="_strSql">sql-statement for the command</param>
        /// <returns>command instance</returns>
        public virtual IDbCommand GetDbCommand(string _strSql)
        {
            // Binds the command to the current Connection, so OpenConnection must have run first.
            // A pending transaction is attached to the command; without it, SqlClient rejects
            // commands on a connection that has a pending local transaction.
            IDbCommand cmd = new SqlCommand(_strSql, Connection);
            cmd.CommandTimeout = Timeout;
            if (m_transaction != null)
            {
                cmd.Transaction = m_transaction;
            }
            return cmd;
        }

        /// <summary>
        /// returns a fresh data adapter object bound to the connection
        /// </summary>
        /// <param name="_strSql">Sql-Statement for the adapter</param>
        /// <returns>adapter instance</returns>
        public virtual DbDataAdapter GetDataAdapter(string _strSql)
        {
            // The result of GetDbCommand is cast with 'as'. An override that returns a
            // non-SqlCommand would give the adapter a null command.
            SqlCommand cmd = GetDbCommand(_strSql) as SqlCommand;
            return new SqlDataAdapter(cmd);
        }

        /// <summary>
        /// begins a transaction
        /// </summary>
        /// <returns></returns>
        public IDbTransaction BeginTransaction()
        {
            // Requires m_conn to be open. The usual order is OpenConnection, BeginTransaction, the
            // statements, then Commit or Rollback, and finally CloseConnection, which closes the
            // connection only once the transaction field has been cleared.
            m_transaction = m_conn.BeginTransaction();
            return m_transaction;
        }

        /// <summary>
        /// commits a transaction
        /// </summary>
        public void Commit()
        {
            // Clears the field even when no transaction was pending. The connection is left open,
            // and the next CloseConnection call closes it.
            if (m_transaction != null)
            {
                m_transaction.Commit();
            }
            m_transaction = null;
        }

        /// <summary>
        /// roll back a transaction
        /// </summary>
        public void Rollback()
        {
            // Same clearing rule as Commit. After a rollback, OpenConnection again creates fresh
            // connections.
            if (m_transaction != null)
            {
                m_transaction.Rollback();
            }
            m_transaction = null;
        }

        /// <summary>
        /// returns the transaction
        /// </summary>
        public IDbTransaction Transaction
        {
            get
            {
                // Assigning this directly changes how OpenConnection, CloseConnection and every
                // command factory behave, exactly as BeginTransaction does.
                return m_transaction;
            }
            set
            {
                m_transaction = value;
            }
        }




        /// <summary>
        /// execute a stored procedure
        /// </summary>
        /// <param name="_strSPName">name of stored procedure to execute</param>
        /// <param name="_parms">params needed for this</param>
        /// <returns>returns record set</returns>
        public IDataReader ExecuteSP(string _strSPName, IDataParameterCollection _parms)
        {
            // Does not open a connection, so m_conn must already be open. The caller owns the
            // returned reader and must close it. Outside a transaction the reader uses
            // CommandBehavior.CloseConnection, so closing it also closes m_conn. Exceptions are
            // logged and rethrown, not stored in m_strLastError.
            SqlDataReader reader = null;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = m_conn;
                cmd.CommandText = _strSPName;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = Timeout;

                cmd.Parameters.Clear();
                if (_parms != null)
                {
                    // Each parameter is copied as a new SqlParameter with name and value only,
                    // because a SqlParameter already in another collection cannot be added to this
                    // command. Direction, type and size are not copied. An item that is not a
                    // SqlParameter makes the foreach cast throw InvalidCastException.
                    foreach (SqlParameter parm in _parms)
                    {
                        SqlParameter sp = new SqlParameter(parm.ParameterName, parm.Value);
                        cmd.Parameters.Add(sp);
                    }
                }
                if (m_transaction != null)
                {
                    cmd.Transaction = m_transaction as SqlTransaction;
                    reader = cmd.ExecuteReader();
                }
                else
                {
                    reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                }

                cmd.Parameters.Clear();
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                throw e;
            }

            return reader;
        }

        /// <summary>
        /// executes a sql statement with a datareader structure as result
        /// </summary>
        /// <param name="_strSql">sql to execute</param>
        /// <returns>returns result as a datareader</returns>
        public IDataReader ExecuteSqlStatement(string _strSql)
        {
            // The connection must already be open. The caller owns the reader. Outside a
            // transaction, closing the reader closes the connection, which is how ReadDataColumns
            // and ReadTableNumberOfRows release it. Failures are logged and rethrown.
            SqlDataReader reader = null;

            try
            {
                SqlCommand cmd = new SqlCommand(_strSql, m_conn);
                cmd.CommandTimeout = Timeout;

                if (m_transaction != null)
                {
                    cmd.Transaction = m_transaction as SqlTransaction;
                    reader = cmd.ExecuteReader();
                }
                else
                {
                    reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                throw e;
            }

            return reader;
        }

        /// <summary>
        /// executes sql statements that are of the type non query
        /// </summary>
        /// <param name="_strSql">non query sql statement</param>
        /// <returns>number of affected records</returns>
        public int ExecuteNonQuerySqlStatement(string _strSql)
        {
            // Uses whatever connection string the last OpenConnection built, so a catalog must
            // have been chosen earlier. m_conn must not be null, because its State is read before
            // the try. The connection is opened only if needed and closed only if this call opened
            // it, so an open or transactional connection is left as found. ExecuteNonQuery returns
            // -1 for statements that affect no rows, such as DDL.
            int nRecordsAffected = 0;
            bool fConnectionAlreadyOpen = (m_conn.State == ConnectionState.Open);

            try
            {
                if (!fConnectionAlreadyOpen)
                {
                    m_conn.Open();
                }

                SqlCommand cmd = new SqlCommand(_strSql, m_conn);
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = Timeout;

                if (m_transaction != null)
                {
                    cmd.Transaction = m_transaction as SqlTransaction;
                }
                nRecordsAffected = cmd.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                throw e;
            }
            finally
            {
                if (!fConnectionAlreadyOpen)
                {
                    CloseConnection();
                }
            }

            return nRecordsAffected;
        }

        /// <summary>
        /// True when every byte is printable ASCII from 0x20 to 0x7F. For example, {0x41, 0x42}
        /// gives true and {0x00} gives false. A null array gives false, while an empty array gives
        /// true, because All over no elements is true.
        /// </summary>
        private static bool GetBinaryIsString(byte[] value)
        {
            return value != null && value.All(b => ((b >= 0x20) && (b <= 0x7F)));
        }


        /// <summary>
        /// enumerates the catalogs in MS-SQL
        /// </summary>
        /// <param name="_collstrCatalogs">string collection for catalogs</param>
        /// <returns>returns success</returns>
        public bool ReadCatalogs(ref StringCollection _collstrCatalogs)
        {
            // Reuses the caller's collection by clearing it, or creates one when it is null. On
            // failure the collection holds any names added before the error, and the method
            // returns false. The connection string carries no catalog, so the server's database
            // list comes from GetSchema("Databases").
            bool fSuccess = true;
            if (_collstrCatalogs == null)
            {
                _collstrCatalogs = new StringCollection();
            }
            else
            {
                _collstrCatalogs.Clear();
            }

            try
            {
                OpenConnection(GetConnectionString(null));
                DataTable dataTable = Connection.GetSchema("Databases");

                foreach (DataRow row in dataTable.Rows)
                {
                    _collstrCatalogs.Add(row["DATABASE_NAME"].ToString());
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);
                m_strLastError = e.Message;
                fSuccess = false;
            }
            finally
            {
                CloseConnection();
            }

            return fSuccess;
        }


        /// <summary>
        /// enumerates the tables
        /// </summary>
        /// <param name="_strCatalog">catalog to get tables from</param>
        /// <param name="_lstTables">list return</param>
        /// <param name="_fIncludeSystemTables">Include system tables in return list</param>
        /// <returns>returns success</returns>
        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {
            // First collects user tables from the Tables schema collection, keeping only rows of
            // type BASE TABLE. System tables are appended after them if requested. The list is
            // cleared or created first, so on failure it may hold a partial result.
            bool fSuccess = true;

            if (_lstTables == null)
            {
                _lstTables = new List<TableInfo>();
            }
            else
            {
                _lstTables.Clear();
            }

            IDataReader reader = null;
            try
            {
                OpenConnection(GetConnectionString(_strCatalog));
                // A three-element array of nulls applies no catalog, schema or name restriction,
                // so the collection lists every table the connection's current database exposes.
                DataTable dataTable = m_conn.GetSchema("Tables", new string[3]);
                foreach (DataRow row in dataTable.Rows)
                {
                    if (row["TABLE_TYPE"].ToString() == "BASE TABLE")
                    {
                        TableInfo info = new TableInfo();
                        info.DataTableName = row["TABLE_NAME"].ToString();
                        // Reads the second column by position, which in the Tables collection is
                        // the schema. Together they give a display name such as "dbo.Orders", or
                        // just "Orders" when the schema is empty.
                        info.SchemaName = row[1].ToString();
                        info.DisplayName = (string.IsNullOrEmpty(info.SchemaName) ? "" : (info.SchemaName + ".")) + info.DataTableName;

                        _lstTables.Add(info);
                    }
                }

                if (_fIncludeSystemTables)
                {
                    // first try sys.objects
                    try
                    {
                        // Produces "SELECT * FROM dbo.sysobjects WHERE [type] = 'S'". Type 'S'
                        // marks system tables in sysobjects, and each row is reported under schema
                        // dbo.
                        string strSql = string.Format("SELECT * FROM {0}.sysobjects WHERE [type] = 'S'", "dbo");
                        DbDataAdapter da = GetDataAdapter(strSql);

                        dataTable = new DataTable("SystemTables");
                        da.Fill(dataTable);

                        foreach (DataRow row in dataTable.Rows)
                        {
                            TableInfo info = new TableInfo();
                            info.DataTableName = row["Name"].ToString();
                            info.SchemaName = "dbo";
                            info.DisplayName = (string.IsNullOrEmpty(info.SchemaName) ? "" : (info.SchemaName + ".")) + info.DataTableName;

                            _lstTables.Add(info);
                        }
                    }
                    catch (Exception)
                    {
                        // SQL-Server 2000 fallback
                        dataTable = null;
                    }

                    // The fallback runs both when the query above threw and when it returned no
                    // rows. In either case the system tables come from the "System Tables" schema
                    // collection, filtered by BASE TABLE like user tables.
                    if (dataTable == null || dataTable.Rows.Count == 0)
                    {
                        dataTable = m_conn.GetSchema("System Tables", new string[3]);
                        foreach (DataRow row in dataTable.Rows)
                        {
                            if (row["TABLE_TYPE"].ToString() == "BASE TABLE")
                            {
                                TableInfo info = new TableInfo();
                                info.DataTableName = row["TABLE_NAME"].ToString();
                                info.SchemaName = row[1].ToString();
                                info.DisplayName = (string.IsNullOrEmpty(info.SchemaName) ? "" : (info.SchemaName + ".")) + info.DataTableName;

                                _lstTables.Add(info);
                            }
                        }

                    }
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                m_strLastError = e.Message;
                fSuccess = false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                CloseConnection();
            }

            return fSuccess;
        }

        /// <summary>
        /// enumerates the views
        /// </summary>
        /// <param name="_strCatalog">catalog to get views from</param>
        /// <param name="_lstViews">list return</param>
        /// <param name="_fIncludeSystemViews">Include system views</param>
        /// <returns>returns success</returns>
        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            // Adds every row of the Views collection, with display names built like those in
            // ReadDataTables. The list is cleared or created first, so on failure it may hold a
            // partial result.
            bool fSuccess = true;

            if (_lstViews == null)
            {
                _lstViews = new List<TableInfo>();
            }
            else
            {
                _lstViews.Clear();
            }

            try
            {
                OpenConnection(GetConnectionString(_strCatalog));
                DataTable dataTable = m_conn.GetSchema("Views", new string[3]);

                foreach (DataRow row in dataTable.Rows)
                {
                    TableInfo info = new TableInfo();
                    info.DataTableName = row["TABLE_NAME"].ToString();
                    info.SchemaName = row[1].ToString();
                    info.DisplayName = (string.IsNullOrEmpty(info.SchemaName) ? "" : (info.SchemaName + ".")) + info.DataTableName;

                    _lstViews.Add(info);
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                m_strLastError = e.Message;
                fSuccess = false;
            }
            finally
            {
                CloseConnection();
            }

            return fSuccess;
        }


        /// <summary>
        /// returns the enumeration of columns for a given table
        /// </summary>
        /// <param name="_lstColumnInfo">return value</param>
        /// <param name="_strCatalog">catalog from where to retrieve columns</param>
        /// <param name="_strTableName">table name to enumerate the columns for</param>
        /// <param name="_strSchemaName">schema name</param>
        /// <returns>success</returns>
        public bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, string _strCatalog, string _strTableName, string _strSchemaName)
        {
            // Always assigns a new list, unlike the other Read methods, which clear the caller's
            // list. It builds a query such as "SELECT TOP 1 * FROM dbo.[Orders]". The schema name
            // is inserted without brackets. The single row is requested both to get a schema table
            // and to sample binary values.
            bool fSuccess = true;
            _lstColumnInfo = new List<ColumnInfo>();

            IDataReader reader = null;

            try
            {
                OpenConnection(GetConnectionString(_strCatalog));
                string strSql = "SELECT TOP 1 * FROM ";
                if (!string.IsNullOrEmpty(_strSchemaName))
                {
                    strSql += _strSchemaName;
                    strSql += ".";
                }
                strSql += "[";
                strSql += _strTableName;
                strSql += "]";

                reader = ExecuteSqlStatement(strSql);
                DataTable dt = reader.GetSchemaTable();

                foreach (DataRow row in dt.Rows)
                {
                    ColumnInfo column = new ColumnInfo();

                    column.ColumnName = row["ColumnName"].ToString();

                    // The schema table's ProviderType holds the SqlDbType value as an int, so
                    // unboxing it as the enum works. The name and the mapped general type both
                    // come from it.
                    SqlDbType sqldbtype = (SqlDbType)row["ProviderType"];
                    column.DBTypeName = sqldbtype.ToString();
                    column.DataType = MapSqlDbTypeToColumnDataType(sqldbtype);

                    column.Remarks = string.Empty;

                    _lstColumnInfo.Add(column);
                }

                // Runs only when the table has at least one row. Otherwise BinaryIsStringValue
                // keeps its default. Column index i matches the schema row order, because both
                // lists follow the result's column ordinals. A DBNull value becomes null through
                // 'as' and gives false.
                if (reader.Read())
                {
                    for (int i = 0; i < _lstColumnInfo.Count; i++)
                    {
                        if (_lstColumnInfo[i].DBTypeName == SqlDbType.VarBinary.ToString())
                        {
                            _lstColumnInfo[i].BinaryIsStringValue = GetBinaryIsString(reader.GetValue(i) as byte[]);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                m_strLastError = e.Message;
                fSuccess = false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                CloseConnection();
            }

            return fSuccess;
        }


        /// <summary>
        /// return the selected table contents from catalog
        /// udes GetDataAdapter and ExecuteSqlStatement
        /// </summary>
        /// <param name="_strCatalog">catalog</param>
        /// <param name="_strTable">tableName</param>
        /// <returns></returns>
        public DataTable ReadTableContents(string _strCatalog, string _strTable)
        {
            // The table name is appended unquoted, so the caller must pass it in a form SQL Server
            // accepts, for example schema-qualified or bracketed. The DataTable is named after
            // that string. It returns null on failure, and the finally block closes the
            // connection.
            DataTable dt = null;
            try
            {
                // standard sql-Select Statement
                OpenConnection(GetConnectionString(_strCatalog));
                string strSql = "SELECT * FROM " + _strTable;

                DbDataAdapter da = GetDataAdapter(strSql);
                dt = new DataTable();
                dt.TableName = _strTable;
                da.Fill(dt);
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);
                m_strLastError = e.Message;
                dt = null;
            }
            finally
            {
                CloseConnection();
            }

            return dt;
        }



        /// <summary>
        /// return the selected table schema from catalog
        /// udes GetDataAdapter and ExecuteSqlStatement
        /// </summary>
        /// <param name="_strCatalog">catalog</param>
        /// <param name="_strTableName">tableName</param>
        /// <returns></returns>
        public DataTable ReadTableSchema(string _strCatalog, string _strTableName)
        {
            // Queries the legacy system tables for column name, type name, length, precision,
            // default-value text and nullability, ordered by column id. It is limited to user
            // tables (xtype 'U'). Single quotes in the table name are doubled, and a null name
            // becomes an empty string that matches nothing. It returns null on failure.
            DataTable dt = null;
            try
            {
                OpenConnection(GetConnectionString(_strCatalog));
                string strSql = "SELECT  syscolumns.name AS ColumnName, ";
                strSql += "systypes.name AS Type, ";
                strSql += "syscolumns.length as Length, ";
                strSql += "syscolumns.prec as Prec, ";
                strSql += "syscomments.text as DefaultValue,  ";
                strSql += "syscolumns.isnullable as IsNullable ";
                strSql += "FROM syscolumns ";
                strSql += "INNER JOIN systypes ON syscolumns.xtype = systypes.xtype ";
                strSql += "LEFT JOIN sysobjects ON syscolumns.id = sysobjects.id  ";
                strSql += "LEFT OUTER JOIN syscomments ON syscolumns.cdefault = syscomments.id ";
                strSql += "WHERE Sysobjects.name='";
                strSql += (_strTableName ?? string.Empty).Replace("'", "''");
                strSql += "' AND syscolumns.id IN ";
                strSql += "(SELECT id FROM SYSOBJECTS WHERE xtype = 'U') ";
                // systypes holds both nvarchar and sysname under the same xtype, so a join on
                // xtype alone would list every nvarchar column twice. Dropping sysname keeps one
                // row per column.
                strSql += "AND (systypes.name <> 'sysname') ";
                strSql += "ORDER BY syscolumns.colid";
                // NOTE: systypes.name != sysname so this excludes the columnType sysname
                // in display only

                DbDataAdapter da = GetDataAdapter(strSql);
                dt = new DataTable();
                dt.TableName = _strTableName;
                da.Fill(dt);
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);
                m_strLastError = e.Message;
                dt = null;
            }
            finally
            {
                CloseConnection();
            }

            return dt;
        }



        /// <summary>
        /// returns the number of rows in dependency on catalog and table
        /// decoupled from ReadTableContents in order to improve performance
        /// </summary>
        /// <param name="_strCatalog">catalog name</param>
        /// <param name="_strTable">table name</param>
        /// <returns></returns>
        public int ReadTableNumberOfRows(string _strCatalog, string _strTable)
        {
            // Returns 0 both for an empty table and on failure, so only GetLastError tells them
            // apart. The table name is appended unquoted, as in ReadTableContents. There is no
            // finally block: outside a transaction, closing the reader is what closes the
            // connection, and on failure the connection is left as it was.
            int nRows = 0;
            try
            {
                // standard sql-Select Statement
                OpenConnection(GetConnectionString(_strCatalog));
                string strSql = "SELECT COUNT(*) AS Anzahl FROM " + _strTable;
                IDataReader reader = ExecuteSqlStatement(strSql);

                if (reader.Read())
                {
                    // The value is read through the alias given in the query and converted through
                    // its string form. A count that does not fit in an int makes ToInt32 throw,
                    // which the catch turns into a return value of 0.
                    nRows = System.Convert.ToInt32(reader["Anzahl"].ToString());
                }

                reader.Close();
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                m_strLastError = e.Message;
            }

            return nRows;
        }


        /// <summary>
        /// returns the selected views Sql-Command from catalog
        /// udes GetDataAdapter and ExecuteSqlStatement
        /// </summary>
        /// <param name="_strCatalog">catalog</param>
        /// <param name="_strView">view Name</param>
        /// <returns></returns>
        public string ReadViewSqlCommand(string _strCatalog, string _strView)
        {
            // Looks the view up in information_schema.views by name only, with single quotes
            // doubled, and reads the first matching definition. An unknown view or a failure
            // returns an empty string, and failures also set m_strLastError.
            string strViewSql = string.Empty;

            try
            {
                // print out in one long line
                string strDefinition = "select View_Definition AS ViewText from information_schema.views where Table_Name='";
                strDefinition += (_strView ?? string.Empty).Replace("'", "''");
                strDefinition += "'";

                OpenConnection(GetConnectionString(_strCatalog));
                IDataReader reader = this.ExecuteSqlStatement(strDefinition);

                if (reader.Read())
                {
                    strViewSql = reader["ViewText"].ToString();
                }
                reader.Close();
            }
            catch (System.Exception e)
            {
                IZDumpManager.DumpException(e);

                m_strLastError = e.Message;
            }
            finally
            {
                CloseConnection();
            }

            return strViewSql;
        }

        /// <summary>
        /// Results are cached per catalog for the lifetime of this instance, including the empty
        /// list stored after a failure, so a failed catalog is not queried again. Errors go to the
        /// console, not to m_strLastError. A null catalog makes ContainsKey throw
        /// ArgumentNullException to the caller.
        /// </summary>
        public IList<DataRelationInfo> GetRelations(string catalog)
        {
            if (_cachedRelations.ContainsKey(catalog))
                return _cachedRelations[catalog];
            List<DataRelationInfo> result = new List<DataRelationInfo>();
            try
            {
                GetSqlServerRelations(catalog, result);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }
            _cachedRelations[catalog] = result;
            return result;
        }

        /// <summary>
        /// Forwards to the Host property. The new host takes effect at the next OpenConnection.
        /// </summary>
        public void SetHost (string strDatabaseSource)
        {
            this.Host = strDatabaseSource;
        }

        /// <summary>
        /// Forwards to Timeout, which affects later connection strings and commands.
        /// </summary>
        public void SetTimeout (int timeout)
        {
            this.Timeout = timeout;
        }

        /// <summary>
        /// Reads every foreign-key column pair in the catalog through the sys catalog views. Each
        /// result row becomes its own DataRelationInfo holding one primary and one foreign column,
        /// so a two-column foreign key yields two relations. Table names are taken without their
        /// schema. The connection is opened here, and Fill leaves it open.
        /// </summary>
        private void GetSqlServerRelations(string catalog, List<DataRelationInfo> relations)
        {
            this.OpenConnection(GetConnectionString(catalog));
            SqlDataAdapter da = new SqlDataAdapter("SELECT  FK.name AS constraint_name, T.name AS FK_TABLE_NAME, C.name AS FK_COLUMN_NAME,  UT.name AS PK_TABLE_NAME, UC.name AS PK_COLUMN_NAME\r\n        FROM sys.tables AS T\r\n     INNER JOIN sys.schemas AS S\r\n     ON      T.schema_id = S.schema_id\r\n      INNER JOIN sys.foreign_keys AS FK\r\n        ON      T.object_id = FK.parent_object_id\r\n      INNER JOIN sys.foreign_key_columns AS FKC\r\n        ON      FK.object_id = FKC.constraint_object_id\r\n      INNER JOIN sys.columns AS C\r\n        ON      FKC.parent_object_id = C.object_id\r\n      AND FKC.parent_column_id = C.column_id\r\n      INNER JOIN sys.columns AS UC\r\n        ON      FKC.referenced_object_id = UC.object_id\r\n      AND FKC.referenced_column_id = UC.column_id\r\n      INNER JOIN sys.tables AS UT\r\n        ON      FKC.referenced_object_id = UT.object_id\r\n      INNER JOIN sys.schemas AS US\r\n        ON      UT.schema_id = US.schema_id", m_conn);
            DataTable dtFK = new DataTable("FK_Table");
            da.Fill(dtFK);
            foreach (DataRow row in dtFK.Rows)
            {
                DataRelationInfo r = new DataRelationInfo();
                r.PrimaryTableName = (string)row["PK_TABLE_NAME"];
                r.SecondaryTableName = (string)row["FK_TABLE_NAME"];
                r.PrimaryColumnNames.Add((string)row["PK_COLUMN_NAME"]);
                r.SecondaryColumnNames.Add((string)row["FK_COLUMN_NAME"]);
                relations.Add(r);
            }
        }

        /// <summary>
        /// translates fields data types from sql server to a general translation
        /// </summary>
        public ColumnDataType MapSqlDbTypeToColumnDataType(SqlDbType _typeOleDb)
        {
            // Maps each SqlDbType case to the general ColumnDataType. Several server types
            // collapse onto one target: all character and XML types, and Variant, map to String;
            // DateTime2, DateTimeOffset and SmallDateTime map to DateTime; Money and SmallMoney
            // map to Decimal. Timestamp maps to ByteArray, since rowversion values are binary. Any
            // value without a case returns Unknown.
            switch (_typeOleDb)
            {
                case SqlDbType.BigInt:
                    return ColumnDataType.Int64;
                case SqlDbType.Binary:
                    return ColumnDataType.ByteArray;
                case SqlDbType.Bit:
                    return ColumnDataType.Boolean;
                case SqlDbType.Char:
                    return ColumnDataType.String;
                case SqlDbType.Date:
                    return ColumnDataType.Date;
                case SqlDbType.DateTime:
                    return ColumnDataType.DateTime;
                case SqlDbType.DateTime2:
                    return ColumnDataType.DateTime;
                case SqlDbType.DateTimeOffset:
                    return ColumnDataType.DateTime;
                case SqlDbType.Decimal:
                    return ColumnDataType.Decimal;
                case SqlDbType.Float:
                    return ColumnDataType.Double;
                case SqlDbType.Image:
                    return ColumnDataType.ByteArray;
                case SqlDbType.Int:
                    return ColumnDataType.Int32;
                case SqlDbType.Money:
                    return ColumnDataType.Decimal;
                case SqlDbType.NChar:
                    return ColumnDataType.String;
                case SqlDbType.NText:
                    return ColumnDataType.String;
                case SqlDbType.NVarChar:
                    return ColumnDataType.String;
                case SqlDbType.Real:
                    return ColumnDataType.Double;
                case SqlDbType.SmallDateTime:
                    return ColumnDataType.DateTime;
                case SqlDbType.SmallInt:
                    return ColumnDataType.Int16;
                case SqlDbType.SmallMoney:
                    return ColumnDataType.Decimal;
                case SqlDbType.Structured:
                    return ColumnDataType.Object;
                case SqlDbType.Text:
                    return ColumnDataType.String;
                case SqlDbType.Time:
                    return ColumnDataType.Time;
                case SqlDbType.Timestamp:
                    return ColumnDataType.ByteArray;
                case SqlDbType.TinyInt:
                    return ColumnDataType.Int8;
                case SqlDbType.Udt:
                    return ColumnDataType.Object;
                case SqlDbType.UniqueIdentifier:
                    return ColumnDataType.Guid;
                case SqlDbType.VarBinary:
                    return ColumnDataType.ByteArray;
                case SqlDbType.VarChar:
                    return ColumnDataType.String;
                case SqlDbType.Variant:
                    return ColumnDataType.String;
                case SqlDbType.Xml:
                    return ColumnDataType.String;
            }
            return ColumnDataType.Unknown;
        }



        /// <summary>
        /// str quotings and replace str in sql commands
        /// </summary>
        public string QuoteChar
        {
            // The single quote is the SQL string delimiter, and QuoteReplaceChar is its escaped
            // form. FormatString uses both.
            get
            {
                return "'";
            }
        }

        public string QuoteReplaceChar
        {
            get
            {
                return "''";
            }
        }

        /// <summary>
        /// The shorter constructors leave the field initialiser in place. The
        /// four-to-eleven-argument constructors overwrite it.
        /// </summary>
        public SqlCreationFlags SqlCreationFlags
        {
            get
            {
                return m_flSqlCreation;
            }
            set
            {
                m_flSqlCreation = value;
            }
        }


        /// <summary>
        /// Defines, if the number of maximum rows is executed at the client or the server
        /// This is OBSOLETE
        /// </summary>
        public SelectMaxRowsMode SelectMaxRowsMode
        {
            get
            {
                return m_selectMaxRowsMode;
            }
            set
            {
                m_selectMaxRowsMode = value;
            }
        }

        /// <summary>
        /// Starts with all four join kinds and is overwritten by OpenConnection from the server's
        /// DataSourceInformation when available.
        /// </summary>
        public SupportedJoinOperators SupportedJoinOperators
        {
            get
            {
                return m_joinSupport;
            }
            set
            {
                m_joinSupport = value;
            }
        }



        /// <summary>
        /// Configurable quote characters, defaulting to square brackets. GetSelectStatement and
        /// ReadDataColumns write brackets literally and do not read these.
        /// </summary>
        public string TableBeginQuoteChar
        {
            get
            {
                return m_strTableBeginQuoteChar;
            }
            set
            {
                m_strTableBeginQuoteChar = value;
            }
        }

        public string TableEndQuoteChar
        {
            get
            {
                return m_strTableEndQuoteChar;
            }
            set
            {
                m_strTableEndQuoteChar = value;
            }
        }

        public string ColumnBeginQuoteChar
        {
            get
            {
                return m_strColumnBeginQuoteChar;
            }
            set
            {
                m_strColumnBeginQuoteChar = value;
            }
        }

        public string ColumnEndQuoteChar
        {
            get
            {
                return m_strColumnEndQuoteChar;
            }
            set
            {
                m_strColumnEndQuoteChar = value;
            }
        }

        /// <summary>
        /// No constructor sets this, so it stays a double quote unless assigned through the
        /// property.
        /// </summary>
        public string AliasQuoteChar
        {
            get
            {
                return m_strAliasQuoteChar;
            }
            set
            {
                m_strAliasQuoteChar = value;
            }
        }



        /// <summary>
        /// formatting
        /// </summary>
        /// <param name="_str">Sql-Conform quoted string with replacement of internal Quote-Chars</param>
        /// <returns></returns>
        public string FormatString(string _str)
        {
            // Doubles each embedded quote and wraps the result in quotes. For example, O'Brien
            // becomes 'O''Brien'. A null string throws NullReferenceException.
            string strQuotableChar = this.QuoteChar;
            string strReplace = this.QuoteReplaceChar;

            string strFormatted = strQuotableChar + _str.Replace(strQuotableChar, strReplace) + strQuotableChar;
            return strFormatted;
        }

        public string FormatDateTime(DateTime _dtm)
        {
            // Style 104 tells CONVERT to read the text as day.month.year. The pattern here writes
            // the date in that order, with hours, minutes and seconds in 24-hour form, and drops
            // any fraction of a second. The leading and trailing spaces let the result be spliced
            // into SQL text without extra padding.
            string strFormatted = " CONVERT (datetime, '" + _dtm.ToString("dd.MM.yyyy HH:mm:ss") + "', 104) ";

            return strFormatted;
        }

        /// <summary>
        /// returns formatted string value for the double for the current locale
        /// </summary>
        /// <param name="_r">value</param>
        /// <returns>string representing value</returns>
        public string FormatDouble(double _r)
        {
            // Uses en-US whatever the current culture is, so the decimal separator is always '.'
            // and no grouping is written. For example, 1234.5 becomes "1234.5" even where the
            // local culture would write "1234,5".
            System.Globalization.CultureInfo cultureUSA = new System.Globalization.CultureInfo("en-US");
            return _r.ToString(cultureUSA);
        }

        public string FormatDecimal(decimal _dec)
        {
            // Same rule as FormatDouble. Decimal keeps its scale, so 12.50m becomes "12.50".
            var cultureUsa = new CultureInfo("en-US");
            return _dec.ToString(cultureUsa);
        }

        public string FormatBool(bool _f)
        {
            // SQL Server bit literals are 1 and 0, not true or false.
            if (_f)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Non-null from BeginTransaction until Commit or Rollback. While set, OpenConnection
        /// reuses m_conn, CloseConnection does nothing, and every command this class creates is
        /// enlisted in it.
        /// </summary>
        IDbTransaction m_transaction;

        /// <summary>
        /// relations cached per catalog
        /// </summary>
        Dictionary<string, List<DataRelationInfo>> _cachedRelations = new Dictionary<string, List<DataRelationInfo>>();

        /// <summary>
        /// Connection with Host
        /// </summary>		
        SqlConnection m_conn;

        /// <summary>
        /// Host-Name or host-address to access
        /// </summary>		
        string m_strHost = string.Empty;

        /// <summary>
        /// User Id for accessing
        /// </summary>
        string m_strUserId = "sa";

        /// <summary>
        /// Password for accessing
        /// </summary>
        string m_strPassword = string.Empty;

        /// <summary>
        /// Timeout value for connection and queries
        /// </summary>		
        int m_nTimeout = 15;

        /// <summary>
        /// Authentication info
        /// </summary>		
        SqlServerAuthenticationMode m_modeAuthentication = SqlServerAuthenticationMode.SqlServerAuthentication;


        /// <summary>
        /// SQL-Creation flags
        /// </summary>
        SqlCreationFlags m_flSqlCreation = (SqlCreationFlags)121;


        /// <summary>
        ///  defines, if the number of maximum rows is executed at the client or the server
        /// </summary>
        SelectMaxRowsMode m_selectMaxRowsMode;


        /// <summary>
        /// Default join support until OpenConnection reads the server's own value.
        /// </summary>
        SupportedJoinOperators m_joinSupport = SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter | SupportedJoinOperators.FullOuter;

        /// <summary>
        /// Default quote characters used by the shorter constructors. The full constructors replace
        /// all four of them.
        /// </summary>
        private string m_strTableBeginQuoteChar = "[";
        private string m_strTableEndQuoteChar = "]";
        private string m_strColumnBeginQuoteChar = "[";
        private string m_strColumnEndQuoteChar = "]";
        /// <summary>
        /// The default alias quote is the double quote, SQL Server's standard identifier delimiter.
        /// </summary>
        private string m_strAliasQuoteChar = "\"";
    }
}
