/*
 * Implements the IPrinoNex data-source contract over ODBC. A connection string is built from the
 * DSN and credentials, and the one the driver returns is cached. Each operation opens a fresh
 * OdbcConnection into m_conn, reads metadata (catalogs, tables, views, columns, data types)
 * through GetSchema, and falls back to OdbcWrapper when that throws. Query results come either as
 * a filled DataTable or through a handle sequence: PreExecuteSqlStatement opens a reader and
 * returns a handle, ExecuteSqlStatement(handle, ...) pages rows from it, and
 * PostExecuteSqlStatement closes it. While m_transaction is set, every call reuses the same open
 * m_conn. InitSqlProperties picks SQL-generation flags and quote characters from the driver name.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.Common;
using System.IO;
using System.Globalization;

using System.Collections.Specialized;
using System.Collections.Generic;

using IZLocalization;
using System.Linq;

namespace PrinoNex
{
    /// <summary>
    /// Summary description for OdbcDatabase.
    /// </summary>
    public class IZOdbcDatabase : IPrinoNex
    {
        /// <summary>
        /// Open readers keyed by execute handle. The table is static, so handles are unique across
        /// all instances. PostExecuteSqlStatement sets an entry to null instead of removing it.
        /// </summary>
        private	static Hashtable   s_htExecuteReader = new Hashtable();
        /// <summary>
        /// Schema tables captured by PreExecuteSqlStatement, stored under the same handle as the
        /// reader.
        /// </summary>
        private	static Hashtable   s_htExecuteSchema = new Hashtable();
        /// <summary>
        /// Last handle issued. It is incremented before use, so the first handle is 1, which leaves
        /// 0 free as the failure result of PreExecuteSqlStatement.
        /// </summary>
        private	static int         s_nExecuteHandle  = 0;

        /// <summary>
        /// In TestConnection this goes after pwd= unchanged. GetConnectionString puts a
        /// per-character XOR of it there instead.
        /// </summary>
        private string              m_strPassword	  = null;
        private string              m_strUid          = null;
        /// <summary>
        /// Maps the ProviderDbType string from the DataTypes schema collection to a ColumnDataType.
        /// It stays null until ReadAvailableDataTypes runs. MapOdbcTypeToColumnDataType reads it
        /// for codes its switch does not list.
        /// </summary>
        private Hashtable           m_htDataTypes     = null;
        /// <summary>
        /// Set true when the driver reports a database name or when ReadCatalogs finds more than
        /// one catalog. The "nsql" branch of InitSqlProperties forces it false. The fallback table
        /// and view listings pass the catalog to OdbcWrapper only while it is true.
        /// </summary>
        protected bool              m_fHasMultipleCatalog = false;
        private bool                m_bDataDoesNotMatchSchema = false;

        private string              m_strDSN	     = string.Empty;
        /// <summary>
        /// Connection string returned by the driver after a successful open. While it is non-empty,
        /// GetConnectionString returns it without connecting again, so new credentials take effect
        /// only after it is emptied.
        /// </summary>
        private string              m_strConnection	 = string.Empty;
        private string              m_strCatalogName = string.Empty;
        private string              m_strDriverName	 = string.Empty;
        private string              m_strServerVersion = string.Empty;
        /// <summary>
        /// Window handle handed to OdbcWrapper.OpenAndGetConnectionString on every connect.
        /// </summary>
        private IntPtr              m_hwnd           = IntPtr.Zero;

        /// <summary>
        /// These three fields back the SqlCreationFlags, SelectMaxRowsMode and
        /// SupportedJoinOperators properties. The constructor and InitSqlProperties write them.
        /// </summary>
        private SqlCreationFlags    m_flSqlCreation;
        private SelectMaxRowsMode	m_selectMaxRowsMode;
        private SupportedJoinOperators m_joinSupport = SupportedJoinOperators.None;

        protected string            m_strLastError   = string.Empty;	// copy of last error message encountered

        // needed for OLEDB, which has to quote tables and columns with non-standard characters.
        private string m_strTableBeginQuoteChar   = "[";
        /// <summary>
        /// Bracket quoting is the default. The constructor and the backtick and double-quote
        /// branches of InitSqlProperties overwrite these.
        /// </summary>
        private string m_strTableEndQuoteChar     = "]";
        private string m_strColumnBeginQuoteChar  = "[";
        private string m_strColumnEndQuoteChar     = "]";
        /// <summary>
        /// No constructor parameter sets this; only the AliasQuoteChar setter changes it.
        /// </summary>
        private string m_strAliasQuoteChar         = "\"";

        // needed for accessing DBMS
        private OdbcConnection      m_conn = null;
        /// <summary>
        /// While non-null, OpenConnection keeps the current m_conn, CloseConnection does nothing,
        /// and new commands are enlisted in it. Commit and Rollback set it back to null.
        /// </summary>
        private IDbTransaction      m_transaction = null;

        /// <summary>
        /// Only the DSN is known here. The connection string starts empty, so the first
        /// GetConnectionString call connects and discovers it.
        /// </summary>
        public IZOdbcDatabase(string _strDSN)
        {
            m_strDSN = _strDSN;
        }

        /// <summary>
        /// Takes the same settings that GetConnectInfo stores. The values go through the
        /// properties, so quote characters and flags land in the same fields InitSqlProperties
        /// uses.
        /// </summary>
        public IZOdbcDatabase(string _strDSN, string _strConnection,
            string _strDriverName, string _strServerVersion,
            SqlCreationFlags _flagsSqlCreation,
            SelectMaxRowsMode _selectMaxRowsMode,
            string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            m_strDSN = _strDSN;
            m_strConnection = _strConnection;
            m_strDriverName = _strDriverName;
            m_strServerVersion = _strServerVersion;
            this.SqlCreationFlags = _flagsSqlCreation;
            this.SelectMaxRowsMode = _selectMaxRowsMode;
            this.TableBeginQuoteChar = _strTableBeginQuoteChar;
            this.TableEndQuoteChar = _strTableEndQuoteChar;
            this.ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
            this.ColumnEndQuoteChar = _strColumnEndQuoteChar;
        }

        #region IPrinoNex Members

        /// <summary>
        /// Builds a table of the settings the second constructor accepts, under fixed keys. When
        /// _fIncludePassword is false the "Connection" entry is an empty string, so the cached
        /// connection string is left out.
        /// </summary>
        public Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            Hashtable htData = new Hashtable();
            string strConnectionString = _fIncludePassword ? ConnectionString : string.Empty;
            htData.Add("DSN", this.DSN);
            htData.Add("Connection", strConnectionString);
            htData.Add("DriverName", this.DriverName);
            htData.Add("ServerVersion", this.ServerVersion);
            htData.Add("SqlCreationFlags", this.SqlCreationFlags);
            htData.Add("SelectMaxRowsMode", this.SelectMaxRowsMode);
            htData.Add("TableBeginQuoteChar", this.TableBeginQuoteChar);
            htData.Add("TableEndQuoteChar", this.TableEndQuoteChar);
            htData.Add("ColumnBeginQuoteChar", this.ColumnBeginQuoteChar);
            htData.Add("ColumnEndQuoteChar", this.ColumnEndQuoteChar);
            return htData;
        }

        public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            // Short form yields, for DSN "Sales", "ODBC (Sales)". Long form adds the driver name
            // and version in quotes.
            if (_fShortInfoOnly)
            {
                return string.Format("ODBC ({0})", DSN);
            }

            return string.Format("ODBC ('{0}', Driver='{1}', DriverVersion='{2}')", 
                DSN, DriverName, ServerVersion);
        }

        public bool NeedPassword()
        {
            // Returns a constant false here.
            return false;
        }

        /// <summary>
        /// Clears the password and the cached connection string; the user id stays. The next
        /// GetConnectionString therefore connects again from DSN and Uid alone.
        /// </summary>
        public void RemovePasswords()
        {
            this.Password = null;
            this.ConnectionString = string.Empty;
        }

        /// <summary>
        /// Credentials are used only when GetConnectionString or TestConnection builds a string
        /// from the DSN. That happens in GetConnectionString only while ConnectionString is empty.
        /// </summary>
        public void SetCredentials(string _strUserId, string _strPassword)
        {
            this.Uid = _strUserId;
            this.Password = _strPassword;
        }

        #endregion // IPrinoNex Members

        #region IPrinoNex Properties

        public string DSN
        {
            get { return m_strDSN; }
            set { m_strDSN = value; }
        }

        private string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }

        private string Uid
        {
            get { return m_strUid; }
            set { m_strUid = value; }
        }

        public string ConnectionString
        {
            get { return m_strConnection; }
            set { m_strConnection = value; }
        }

        public string CatalogName
        {
            get { return m_strCatalogName; }
            set { m_strCatalogName = value; }
        }

        public string DriverName
        {
            get { return m_strDriverName; }
            set { m_strDriverName = value; }
        }

        public string ServerVersion
        {
            get { return m_strServerVersion; }
            set { m_strServerVersion = value; }
        }

        public IntPtr WindowHandle
        {
            get { return m_hwnd; }
            set { m_hwnd = value; }
        }

        /// <summary>
        /// Builds "&lt;DSN&gt;;uid=&lt;Uid&gt;;pwd=&lt;Password&gt;", adding each part only if
        /// non-empty, and opens it through OdbcWrapper. For example, DSN "Sales" with Uid "u1" and
        /// no password gives "Sales;uid=u1". On an open connection the driver-returned string is
        /// cached; otherwise the cache is emptied. Driver name, version and database name are
        /// copied either way. Exceptions are logged and kept in m_strLastError, and false is
        /// returned instead of throwing.
        /// </summary>
        public bool TestConnection()
        {
            bool bSuccess = false;
            try
            {
                string strOdbcCon = this.DSN;
                if (!string.IsNullOrEmpty(Uid))
                {
                    strOdbcCon += string.Format(";uid={0}", Uid);
                }

                if (!string.IsNullOrEmpty(Password))
                {
                    strOdbcCon += string.Format(";pwd={0}", Password);
                }

                OdbcWrapper db = new OdbcWrapper(strOdbcCon);
                string strConnectionString = db.OpenAndGetConnectionString(WindowHandle);
                bSuccess = (db.State == ConnectionState.Open);
                if (bSuccess)
                    ConnectionString = strConnectionString;
                else
                    ConnectionString = string.Empty;

                DriverName = db.DriverName;
                ServerVersion = db.ServerVersion;
                CatalogName = db.DatabaseName;
                // Any non-empty database name reported by the driver is taken to mean that
                // catalogs exist.
                m_fHasMultipleCatalog = (!string.IsNullOrEmpty(this.CatalogName));
                // The wrapper is closed only when it reached the open state.
                if (bSuccess)
                {
                    db.Close();
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
            }
            return bSuccess;
        }

        /// <summary>
        /// Returns the cached driver string when there is one. Otherwise it connects once, the same
        /// way TestConnection does, and caches the result. Unlike TestConnection, errors are
        /// rethrown after logging, and an empty string comes back when the driver did not open.
        /// </summary>
        public string GetConnectionString()
        {
            if (!string.IsNullOrEmpty(m_strConnection))
            {
                return m_strConnection;
            }

            bool bSuccess = false;

            try
            {
                string strOdbcCon = this.DSN;
                if (!string.IsNullOrEmpty(Uid))
                {
                    strOdbcCon += string.Format(";uid={0}", Uid);
                }

                if (!string.IsNullOrEmpty(Password))
                {
                    // Each character code of Password is XORed with a fixed value and turned back
                    // into a char. XOR is its own inverse, so the text after pwd= is Password with
                    // this transform applied, not Password itself.
                    System.Text.StringBuilder sbLit = new System.Text.StringBuilder();
                    for (int i = 0; i < Password.Length; ++i)
                    {
                        // A character whose conversion throws is skipped, so the result can be
                        // shorter than Password.
                        try
                        {
                            sbLit.Append(System.Convert.ToChar((System.Convert.ToInt32(Password[i]) ^ 52171)));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    string strODBCpwd = sbLit.ToString();
                    strOdbcCon += string.Format(";pwd={0}", strODBCpwd);
                }
                OdbcWrapper db = new OdbcWrapper(strOdbcCon);
                string strConnectionString = db.OpenAndGetConnectionString(WindowHandle);
                bSuccess = (db.State == ConnectionState.Open);
                if (bSuccess)
                    ConnectionString = strConnectionString;
                else
                    ConnectionString = string.Empty;
                // ServerVersion is not refreshed on this path, only catalog and driver name.
                CatalogName = db.DatabaseName;
                DriverName = db.DriverName;
                m_fHasMultipleCatalog = (!string.IsNullOrEmpty(this.CatalogName));
                if (bSuccess)
                {
                    db.Close();
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
                // Rethrowing lets callers such as ReadAvailableDataTypes reach their own catch and
                // report failure.
                throw exc;
            }

            return ConnectionString;
        }

        /// <summary>
        /// Opens a connection and reads the "DataTypes" schema collection. In that collection
        /// column 1 is ProviderDbType and column 5 is the CLR type name. Each row with a non-empty
        /// ProviderDbType and a resolvable CLR type adds one mapping. The table is replaced before
        /// reading, so after a failure a partly filled, non-null table remains. ReadDataColumns
        /// will not call this again in that case.
        /// </summary>
        public bool ReadAvailableDataTypes()
        {
            bool bSuccess = true;
            try
            {
                OpenConnection(this.GetConnectionString());
                m_htDataTypes = new Hashtable();

                // Below is a known MS Access database bug when calling GetSchema.. This is NOT a code bug!
                // http://support.microsoft.com/?scid=kb%3Ben-us%3B320474&x=13&y=20
                // However, SqlStatement-queries for MS Access can still work.

                DataTable tblDataTypes = m_conn.GetSchema("DataTypes");

                // Logged so the number of types the driver reports can be checked.
                IZDumpManager.DumpInfoText(string.Format("ReadAvailableDataTypes #={0}", tblDataTypes.Rows.Count));

                foreach (DataRow dr in tblDataTypes.Rows)
                {
                    string strDbType = dr[1].ToString();
                    if (!string.IsNullOrEmpty(strDbType))
                    {
                        // Type.GetType returns null for names it cannot resolve, and those rows
                        // are skipped.
                        Type typeCLR = System.Type.GetType(dr[5].ToString());
                        if (typeCLR != null)
                        {
                            // Logging is wrapped on its own, so a failure while formatting the
                            // message still lets the type be added.
                            try
                            {
                                IZDumpManager.DumpInfoText(string.Format("ReadAvailableDataTypes DbTypeProvider='{0}' #={1}  typeCLR={2}",
                                       dr[0].ToString(), strDbType, typeCLR.FullName));
                            }
                            catch (Exception)
                            {
                            }
                            // When several rows share one ProviderDbType, the first row's mapping
                            // wins.
                            if (!m_htDataTypes.Contains(strDbType))
                                m_htDataTypes.Add(strDbType, MapDbTypeToColumnDataType(strDbType, typeCLR));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
                bSuccess = false;
            }
            finally
            {
                // close database connection
                CloseConnection();
            }
            return bSuccess;
        }

        /// <summary>
        /// Fills the caller's collection with distinct catalog names, creating it if null or
        /// clearing it otherwise. The unfiltered "Tables" collection is read, or "Views" when no
        /// tables exist. A row's catalog column is used, or its schema column when the catalog is
        /// blank. For example, rows ("","dbo"), ("","dbo") and ("","sales") give {"dbo","sales"}.
        /// If any step throws, OdbcWrapper.ReadCatalogNames is tried instead. The method returns
        /// true when either path succeeds.
        /// </summary>
        public bool ReadCatalogs(ref StringCollection _collstrCatalogs)
        {
            bool bSuccess = true;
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
                OpenConnection(this.GetConnectionString());
                // Three null restrictions mean no filter on catalog, schema or table.
                DataTable tblTables = m_conn.GetSchema("Tables", new string[] { null, null, null });
                if (tblTables.Rows.Count == 0)
                {
                    tblTables = m_conn.GetSchema("Views", new string[] { null, null, null });
                }
                foreach (DataRow dr in tblTables.Rows)
                {
                    // Column 0 is the catalog and column 1 the schema. Both are trimmed before
                    // comparison, so names that differ only by padding count as one.
                    string strCatalog = dr[0].ToString().Trim();
                    if (string.IsNullOrEmpty(strCatalog))
                    {
                        string strSchema = dr[1].ToString().Trim();
                        if (!_collstrCatalogs.Contains(strSchema))
                        {
                            _collstrCatalogs.Add(strSchema);
                        }
                    }
                    else
                    {
                        if (!_collstrCatalogs.Contains(strCatalog))
                        {
                            _collstrCatalogs.Add(strCatalog);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
                bSuccess = false;
            }
            finally
            {
                // close database connection
                CloseConnection();
            }
            if (!bSuccess)
            {
                // Reset so the result reflects only the fallback attempt.
                bSuccess = true;
                OdbcWrapper odbcWrapper = null;
                try
                {
                    // Uses the cached ConnectionString property rather than GetConnectionString,
                    // so no new connect-and-discover step runs here.
                    odbcWrapper = new OdbcWrapper(this.ConnectionString);
                    odbcWrapper.Open();
                    // Names are appended without a duplicate check, after any names the first path
                    // had already added.
                    foreach (string strInfo in odbcWrapper.ReadCatalogNames())
                    {
                        _collstrCatalogs.Add(strInfo);
                    }
                }
                catch (Exception exc)
                {
                    IZDumpManager.DumpException(exc);
                    m_strLastError = exc.Message;
                    bSuccess = false;
                }
                finally
                {
                    if (odbcWrapper != null)
                        odbcWrapper.Close();
                }
            }
            // Recomputed from the final count whichever path ran; two or more names set it true.
            m_fHasMultipleCatalog = (_collstrCatalogs.Count > 1);

            return bSuccess;
        }

        /// <summary>
        /// Returns tables from the unfiltered "Tables" collection. Its columns are catalog (0),
        /// schema (1), name (2) and type (3). A row passes when _strCatalog is empty or equals its
        /// catalog or its schema. DisplayName is "schema.table", or just the table when the schema
        /// is blank; schema "dbo" with table "Orders" gives "dbo.Orders". System tables, when
        /// requested, come after all regular tables because they are gathered in a second pass over
        /// the same rows.
        /// </summary>
        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, 
            bool _fIncludeSystemTables)
        {
            bool bSuccess = true;
            if (_lstTables == null)
            {
                _lstTables = new List<TableInfo>();
            }
            else
            {
                _lstTables.Clear();
            }

            try
            {
                OpenConnection(this.GetConnectionString());
                DataTable tblTables = m_conn.GetSchema("Tables", new string[] { null, null, null });
                foreach (DataRow dr in tblTables.Rows)
                {
                    if (dr[3].ToString() == "TABLE")
                    {
                        string curCatalog = dr[0].ToString();
                        string curSchema = dr[1].ToString();
                        if (string.IsNullOrEmpty(_strCatalog) || _strCatalog == curCatalog || _strCatalog == curSchema)
                        {
                            TableInfo tblAdd = new TableInfo();
                            tblAdd.DataTableName = dr[2].ToString();
                            tblAdd.SchemaName = curSchema;
                            tblAdd.DisplayName = (string.IsNullOrEmpty(tblAdd.SchemaName) ? "" : (tblAdd.SchemaName+".")) + tblAdd.DataTableName;
                            _lstTables.Add(tblAdd);
                        }
                    }
                }
                if (_fIncludeSystemTables)
                {
                    foreach (DataRow dr in tblTables.Rows)
                    {
                        if (dr[3].ToString() == "SYSTEM TABLE")
                        {
                            string curCatalog = dr[0].ToString();
                            string curSchema = dr[1].ToString();
                            if (string.IsNullOrEmpty(_strCatalog) || _strCatalog == curCatalog || _strCatalog == curSchema)
                            {
                                TableInfo tblAdd = new TableInfo();
                                tblAdd.DataTableName = dr[2].ToString();
                                tblAdd.SchemaName = curSchema;
                                tblAdd.DisplayName = (string.IsNullOrEmpty(tblAdd.SchemaName) ? "" : (tblAdd.SchemaName + ".")) + tblAdd.DataTableName;
                                _lstTables.Add(tblAdd);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
                bSuccess = false;
            }
            finally
            {
                // close database connection
                CloseConnection();
            }
            // The fallback appends to whatever the first pass added before it failed. It stamps
            // every entry with the requested catalog as its schema, not a per-row schema.
            if (!bSuccess)
            {
                bSuccess = true;
                OdbcWrapper odbcWrapper = null;
                try
                {
                    odbcWrapper = new OdbcWrapper(this.ConnectionString);
                    odbcWrapper.Open();
                    // The catalog filter is sent only when multiple catalogs were detected;
                    // otherwise an empty string is sent.
                    foreach (string strInfo in odbcWrapper.ReadTableNames(this.HasMultipleCatalogs ? _strCatalog : string.Empty, "TABLE"))
                    {
                        TableInfo tblAdd = new TableInfo();
                        tblAdd.DataTableName = strInfo;
                        tblAdd.SchemaName = _strCatalog;
                        tblAdd.DisplayName = (string.IsNullOrEmpty(tblAdd.SchemaName) ? "" : (tblAdd.SchemaName + ".")) + tblAdd.DataTableName;
                        _lstTables.Add(tblAdd);
                    }
                }
                catch (Exception exc)
                {
                    IZDumpManager.DumpException(exc);
                    m_strLastError = exc.Message;
                    bSuccess = false;
                }
                finally
                {
                    if (odbcWrapper != null)
                        odbcWrapper.Close();
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Works like ReadDataTables but on the "Views" collection, with type "VIEW" and,
        /// optionally, a second pass for "SYSTEM VIEW". It has the same catalog-or-schema filter,
        /// DisplayName form and OdbcWrapper fallback.
        /// </summary>
        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            bool bSuccess = true;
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
                OpenConnection(this.GetConnectionString());
                DataTable tblViews = m_conn.GetSchema("Views", new string[] { null, null, null });
                foreach (DataRow dr in tblViews.Rows)
                {
                    if (dr[3].ToString() == "VIEW")
                    {
                        string curCatalog = dr[0].ToString();
                        string curSchema = dr[1].ToString();
                        if (string.IsNullOrEmpty(_strCatalog) || _strCatalog == curCatalog || _strCatalog == curSchema)
                        {
                            TableInfo tblAdd = new TableInfo();
                            tblAdd.DataTableName = dr[2].ToString();
                            tblAdd.SchemaName = curSchema;
                            tblAdd.DisplayName = (string.IsNullOrEmpty(tblAdd.SchemaName) ? "" : (tblAdd.SchemaName + ".")) + tblAdd.DataTableName;
                            _lstViews.Add(tblAdd);
                        }
                    }
                }
                if (_fIncludeSystemViews)
                {
                    foreach (DataRow dr in tblViews.Rows)
                    {
                        if (dr[3].ToString() == "SYSTEM VIEW")
                        {
                            string curCatalog = dr[0].ToString();
                            string curSchema = dr[1].ToString();
                            if (string.IsNullOrEmpty(_strCatalog) || _strCatalog == curCatalog || _strCatalog == curSchema)
                            {
                                TableInfo tblAdd = new TableInfo();
                                tblAdd.DataTableName = dr[2].ToString();
                                tblAdd.SchemaName = curSchema;
                                tblAdd.DisplayName = (string.IsNullOrEmpty(tblAdd.SchemaName) ? "" : (tblAdd.SchemaName + ".")) + tblAdd.DataTableName;
                                _lstViews.Add(tblAdd);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
                bSuccess = false;
            }
            finally
            {
                // close database connection
                CloseConnection();
            }
            if (!bSuccess)
            {
                bSuccess = true;
                OdbcWrapper odbcWrapper = null;
                try
                {
                    odbcWrapper = new OdbcWrapper(this.ConnectionString);
                    odbcWrapper.Open();
                    // Same catalog rule as the table fallback, asking the wrapper for "VIEW"
                    // entries.
                    foreach (string strInfo in odbcWrapper.ReadTableNames(this.HasMultipleCatalogs ? _strCatalog : string.Empty, "VIEW"))
                    {
                        TableInfo tblAdd = new TableInfo();
                        tblAdd.DataTableName = strInfo;
                        tblAdd.SchemaName = _strCatalog;
                        tblAdd.DisplayName = (string.IsNullOrEmpty(tblAdd.SchemaName) ? "" : (tblAdd.SchemaName + ".")) + tblAdd.DataTableName;
                        _lstViews.Add(tblAdd);
                    }
                }
                catch (Exception exc)
                {
                    IZDumpManager.DumpException(exc);
                    m_strLastError = exc.Message;
                    bSuccess = false;
                }
                finally
                {
                    if (odbcWrapper != null)
                        odbcWrapper.Close();
                }
            }
            return bSuccess;
        }

        public DataTable ReadTableContents(string _strCatalog, string _strTable)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Always starts a new list, so any list the caller passed in is discarded. Columns come
        /// from the "Columns" schema collection, with the first entry per COLUMN_NAME kept. One row
        /// is read from the table to decide whether binary columns hold printable text. On failure,
        /// OdbcWrapper.ReadDataColumns supplies the whole list instead.
        /// </summary>
        public bool ReadDataColumns(
            ref List<ColumnInfo> _lstColumnInfo,
            string _strCatalog,
            string _strTableName, string _strSchemaName)
        {
            bool bSuccess = true;
            _lstColumnInfo = new List<ColumnInfo>();

            // Loads the type map lazily, because MapOdbcTypeToColumnDataType relies on it for
            // unlisted codes.
            if (m_htDataTypes == null)
            {
                ReadAvailableDataTypes();
            }

            IDataReader dataReader = null;
            try
            {
                OpenConnection(this.GetConnectionString());

                // Below is a known MS Access database bug when calling GetSchema... This is NOT a code bug
                // http://support.microsoft.com/?scid=kb%3Ben-us%3B320474&x=13&y=20
                // However, SqlStatement-queries for MS Access can still work.

                Hashtable htColumnNamesByFieldName = new Hashtable();

                string strSchemaName = null;

                // Only for driver names containing "sqora" is the schema used as a GetSchema
                // restriction. For other drivers strSchemaName stays null and columns from every
                // schema holding a table of that name are returned.
                if (DriverName.ToLower().IndexOf("sqora") >= 0) //Oracle
                {
                    strSchemaName = _strSchemaName; // Seems to need schema name, but the BeginQuote/EndQuote chars need to be on the column!
                }

                // Builds a statement such as "SELECT TOP 1 * FROM dbo.[Order Items]". The table
                // name is always bracketed, whatever quote characters are configured, and the
                // schema is not quoted.
                string strSqlReadFormat = "SELECT TOP 1 * FROM ";
                if (!string.IsNullOrEmpty(_strSchemaName))
                {
                    strSqlReadFormat += (_strSchemaName + ".");
                }
                strSqlReadFormat += (@"[" + _strTableName + "]");
                // The reader is opened before GetSchema runs and is read only after the column
                // list is built.
                dataReader = ExecuteSqlStatement(strSqlReadFormat);

                // Restrictions are ordered catalog, schema, table, column; nulls leave that level
                // unfiltered.
                var schemaParams = new string[] { null, strSchemaName, _strTableName, null };
                DataTable dtColumns = m_conn.GetSchema("Columns", schemaParams);
                foreach (DataRow dr in dtColumns.Rows)
                {
                    ColumnInfo clmInfo = new ColumnInfo();
                    clmInfo.ColumnName = dr["COLUMN_NAME"].ToString();

                    // A column name already seen, for example from another schema, is skipped. The
                    // first occurrence decides its type.
                    if (!htColumnNamesByFieldName.ContainsKey(clmInfo.ColumnName))
                    {
                        htColumnNamesByFieldName.Add(clmInfo.ColumnName, clmInfo);
                        try
                        {
                            // DATA_TYPE holds the numeric SQL type code as text.
                            // MapOdbcTypeToColumnDataType turns it into a ColumnDataType, and
                            // TYPE_NAME is kept as the driver's own name.
                            string strDataType = dr["DATA_TYPE"].ToString();
                            string strDataTypeName = dr["TYPE_NAME"].ToString();
                            clmInfo.DBTypeName = strDataTypeName;
                            ColumnDataType strColumnDataType = MapOdbcTypeToColumnDataType(strDataType);
                            clmInfo.DataType = strColumnDataType;
                            clmInfo.Remarks = dr["REMARKS"].ToString();

                            // For debugging only:

                            try
                            {
                                IZDumpManager.DumpInfoText(
                                    string.Format("ReadDataColumns Name='{0}'  Type='{1}'  TypeName='{2}'   DataType='{3}'",
                                    clmInfo.ColumnName, strDataType, strDataTypeName, clmInfo.DataType));
                                // Dumps every schema field of the row for diagnosis. Errors here
                                // are swallowed so they cannot affect the column.
                                for (int r = 0; r < dr.ItemArray.Length; ++r)
                                {
                                    IZDumpManager.DumpInfoText(
                                        string.Format("     ReadDataColumns Name='{0}'  Row['{1}'] ='{2}'",
                                        clmInfo.ColumnName, r, dr[r]));
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception exc)
                        {
                            // The message stays local and m_strLastError is untouched, so one bad
                            // column neither fails the call nor hides an earlier error.
                            IZDumpManager.DumpException(exc, string.Format("ReadDataColumns clm='{0}'", clmInfo.ColumnName));
                            string strError = exc.Message;

                            // Local Non-Administrator accounts sometimes get this error :
                            //    This User Account has not been granted the necessary permissions to access the schema.                        
                            // We will just assume it is a string
                        }

                        _lstColumnInfo.Add(clmInfo); // add it anyway
                    }
                }

                // Only the first data row is inspected. An empty table leaves BinaryIsStringValue
                // at its default for every column.
                if (dataReader.Read())
                {
                    // Reader ordinal i is matched to list entry i. The check therefore depends on
                    // the schema listing columns in the same order as SELECT * returns them.
                    for (int i = 0; i < _lstColumnInfo.Count; ++i)
                    {
                        if (_lstColumnInfo[i].DataType == ColumnDataType.ByteArray)
                        {
                            byte[] arr = dataReader.GetValue(i) as byte[];
                            if (arr != null)
                            {
                                string strValue = System.Text.Encoding.ASCII.GetString(arr, 0, arr.Length);
                                // Every character must fall in 32 through 127. An empty array
                                // counts as text because All is true when there are no elements.
                                _lstColumnInfo[i].BinaryIsStringValue = strValue.All(b => b >= 32 && b <= 127);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
                m_strLastError = exc.Message;
                bSuccess = false;
            }
            finally
            {
                // close database connection
                CloseConnection();
            }
            if (!bSuccess)
            {
                // Reset so the result reflects only the fallback attempt.
                bSuccess = true;
                OdbcWrapper odbcWrapper = null;
                try
                {
                    odbcWrapper = new OdbcWrapper(this.ConnectionString);
                    odbcWrapper.Open();
                    // The wrapper's list replaces anything partly built above, and it is looked up
                    // by table name only, without the schema.
                    _lstColumnInfo = odbcWrapper.ReadDataColumns(_strTableName);
                }
                catch (Exception exc)
                {
                    IZDumpManager.DumpException(exc);
                    m_strLastError = exc.Message;
                    bSuccess = false;
                }
                finally
                {
                    if (odbcWrapper != null)
                        odbcWrapper.Close();
                }
            }
            return bSuccess;
        }


        /// <summary>
        /// Chooses a ColumnDataType from the CLR type the provider reports. Only DateTime also
        /// depends on the provider type code: "91" maps to Date, "92" to Time, and every other code
        /// to DateTime. For example, ("93", DateTime) gives DateTime and ("91", DateTime) gives
        /// Date. A CLR type not handled below, such as ushort, is logged and mapped to String.
        /// </summary>
        public ColumnDataType MapDbTypeToColumnDataType(string _strProviderDbType, System.Type _typeCLR)
        {
            // https://docs.microsoft.com/en-us/dotnet/framework/data/adonet/sql/mapping-sql-server-data-types-to-ado-net
            if (_typeCLR == typeof(int))
            {
                return ColumnDataType.Int32;
            }
            else if (_typeCLR == typeof(short))
            {
                return ColumnDataType.Int16;
            }
            else if (_typeCLR == typeof(Int64))
            {
                return ColumnDataType.Int64;
            }
            else if (_typeCLR == typeof(string))
            {
                return ColumnDataType.String;
            }
            else if (_typeCLR == typeof(decimal))
            {
                return ColumnDataType.Decimal;
            }
            else if (_typeCLR == typeof(float))
            {
                return ColumnDataType.Float;
            }
            else if (_typeCLR == typeof(double))
            {
                return ColumnDataType.Double;
            }
            else if (_typeCLR == typeof(byte))
            {
                // byte maps to the 8-bit column type; the ODBC code table below maps TinyInt to
                // Int16 instead.
                return ColumnDataType.Int8;
            }
            else if (_typeCLR == typeof(byte[]))
            {
                return ColumnDataType.ByteArray;
            }
            else if (_typeCLR == typeof(System.Boolean))
            {
                return ColumnDataType.Boolean;
            }
            else if (_typeCLR == typeof(System.Guid)) // guid
            {
                return ColumnDataType.Guid;
            }
            else if (_typeCLR == typeof(System.TimeSpan))
            {
                return ColumnDataType.Time;
            }
            else if (_typeCLR == typeof(System.DateTime))
            {
                // For example, when using ADO.NET with Microsoft SQL Server, all of the SQL Server date and time data types map onto the ADO.NET DateTime type.

                // SQLServer has multiple DateTime types.
                switch (_strProviderDbType)
                {
                    case "1": // char DateTime (client-side cursors only)
                        return ColumnDataType.DateTime;
                    case "91":  // date DateTime  (client-side cursors only)
                        return ColumnDataType.Date;
                    case "92": // time DateTime  (client-side cursors only)
                        return ColumnDataType.Time;
                    case "93": // timestamp DateTime  (client-side cursors only)
                        return ColumnDataType.DateTime;
                    default: // "Date is assumed for SQLServer -1, 2, 3, 4, 5, 6, 7, 11
                        return ColumnDataType.DateTime;
                }
            }

            IZDumpManager.DumpInfoText(string.Format("MapDbTypeToColumnDataType Unknown {0} {1}", _strProviderDbType, _typeCLR));

            return ColumnDataType.String;
        }

        // see here for OdbcType enum: https://github.com/mono/mono/blob/master/mcs/class/System.Data/System.Data.Odbc/OdbcType.cs
        public ColumnDataType MapOdbcTypeToColumnDataType(string _strOdbcDataType)
        {
            // Switches on the ODBC SQL type code in text form, for example "-9" to String and "93"
            // to DateTime. Any other code is looked up in m_htDataTypes, and an unknown code is
            // logged and treated as String. The lookup indexes m_htDataTypes directly, so
            // ReadAvailableDataTypes must have created that table before an unlisted code arrives.
            switch (_strOdbcDataType)
            {
                case "1": //Char = 1
                    return ColumnDataType.String;
                case "2": //Numeric = 2
                    return ColumnDataType.Decimal;
                case "3": //Decimal = 3
                    return ColumnDataType.Decimal;
                case "4": //Integer = 4
                    return ColumnDataType.Int32;
                case "5": //SmallInt = 5
                    return ColumnDataType.Int16;
                case "6":// Float = 6
                    return ColumnDataType.Double;
                case "7":// Real = 7
                    return ColumnDataType.Float;
                case "8":// Double = 8
                    return ColumnDataType.Double;
                case "9":// Date = 9
                    return ColumnDataType.Date;
                case "10":// Time = 10
                    return ColumnDataType.Time;
                case "11":// Timestamp = 11
                    return ColumnDataType.DateTime;
                case "12":// VarChar = 12
                    return ColumnDataType.String;
                case "91":// Date = 91
                    return ColumnDataType.Date;
                case "92":// Time = 92
                    return ColumnDataType.Time;
                case "93":// Timestamp = 93
                    return ColumnDataType.DateTime;
                case "-1": //LongVarChar = -1
                    return ColumnDataType.String;
                case "-2":// Binary = -2
                    return ColumnDataType.ByteArray;
                case "-3":// VarBinary = -3
                    return ColumnDataType.ByteArray;
                case "-4":// LongVarBinary = -4
                    return ColumnDataType.ByteArray;
                case "-5":// BigInt = -5
                    return ColumnDataType.Int64;
                case "-6": // TinyInt = -6
                    return ColumnDataType.Int16;
                case "-7": // Bit = -7
                    return ColumnDataType.Boolean;
                case "-8": //WChar = - 8
                    return ColumnDataType.String;
                case "-9": //WVarChar = -9
                    return ColumnDataType.String;
                case "-10":// WLongVarChar = -10
                    return ColumnDataType.String;
                case "-11":// Guid = -11
                    return ColumnDataType.Guid;
                default:
                    {
                        // The value stored by ReadAvailableDataTypes is already a ColumnDataType,
                        // so it is cast back unchanged.
                        object objResult = m_htDataTypes[_strOdbcDataType];
                        if (objResult != null)
                            return (ColumnDataType)objResult;
                        else
                        {
                            IZDumpManager.DumpInfoText(string.Format("MapOdbcTypeToColumnDataType Unknown {0}", _strOdbcDataType));
                            return ColumnDataType.String;
                        }
                    }
            }
        }

        public DataTable ReadTableSchema(string _strCatalog, string _strTable)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int ReadTableNumberOfRows(string _strCatalog, string _strTable)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IList<PrinoNex.Model.DataRelationInfo> GetRelations(string catalog)
        {
            var result = new List<PrinoNex.Model.DataRelationInfo>();
            OpenConnection(this.GetConnectionString());
            var indexes = m_conn.GetSchema("Indexes");
            var columns = m_conn.GetSchema("Columns");

            return result;
        }


        public void SetHost(string strDatabaseSource)
        {
            // ignore

            // MySQL has to know the host name. Oracle DBMS too.
        }

        public void SetTimeout(int timeout)
        {
            // ignore
        }

        /// <summary>
        /// Opens a connection, fills a new DataTable through the data adapter and closes the
        /// connection, unless a transaction is active. _strCatalog is used only as the DataTable's
        /// name. On any error the exception is logged, its message kept in m_strLastError, and null
        /// returned.
        /// </summary>
        public DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            DataTable dataTable = null;
            try
            {
                OpenConnection(this.GetConnectionString());

                DbDataAdapter dataAdapter = GetDataAdapter(_strSql);
                dataTable = new DataTable(_strCatalog);
                dataAdapter.Fill(dataTable);
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc, string.Format("ExecuteSqlStatement _strSql='{0}'", _strSql));
                m_strLastError = exc.Message;
                dataTable = null;
            }
            finally
            {
                // close database connection
                CloseConnection();
            }

            return dataTable;
        }

        /// <summary>
        /// First step of the handle sequence. Opens a connection, starts a reader for _strSql and
        /// records the reader and its schema table under a new handle. The reader is left open for
        /// the ExecuteSqlStatement(handle, ...) calls that follow. A handle of 0 with a null schema
        /// means failure; otherwise PostExecuteSqlStatement must be called with the handle to close
        /// the reader.
        /// </summary>
        public int PreExecuteSqlStatement(
            PellaRa.DataLayer.IDataQueryInfo query, //works on raw data source columns, not real queries.
            string _strSql, string _strCatalog,
            List<int> _anVisibleColumnsNotUsed,
            out DataTable _dtSchema)
        {
            int nExecuteHandle = 0;
            _dtSchema = null;
            try
            {
                OpenConnection(this.GetConnectionString());

                IDataReader dataReader = ExecuteSqlStatement(_strSql);
                _dtSchema = dataReader.GetSchemaTable();

                // The static counter is bumped before storing, so each successful call gets a new
                // positive handle.
                s_nExecuteHandle++;
                s_htExecuteReader.Add(s_nExecuteHandle, dataReader);
                s_htExecuteSchema.Add(s_nExecuteHandle, _dtSchema);
                nExecuteHandle = s_nExecuteHandle;
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc, string.Format("PreExecuteSqlStatement _strSql='{0}'", _strSql));
                m_strLastError = exc.Message;
            }

            return nExecuteHandle;
        }

        // needs to work with query reference because underlying SQL may have changed.
        public DataRecordTable ExecuteSqlStatement(
            int _nExecuteHandle,
            PellaRa.DataLayer.IDataQueryInfo query, //works on raw data source columns, not real queries.
            int _nStartRecord, int _nMaxRecords,
            int numCompositeKeys = 0)
        {
            // Reads up to _nMaxRecords rows from the reader stored under the handle, continuing
            // where the previous call stopped. With a limit of 100 and 250 rows, successive calls
            // return 100, 100, 50 and then an empty table. Each record has FieldCount +
            // numCompositeKeys slots. An unknown or already-posted handle yields a null reader;
            // the call then fails in the catch and returns null.
            DataRecordTable dtRecords = null;

            try
            {
                int nCount = 0;

                IDataReader dataReader = s_htExecuteReader[_nExecuteHandle] as IDataReader;
                dtRecords = new DataRecordTable(dataReader.FieldCount + numCompositeKeys);

                while (nCount < _nMaxRecords && dataReader.Read())
                {
                    object[] objColumns = dtRecords.NewRecord();
                    // GetValues fills only the first FieldCount slots; the extra numCompositeKeys
                    // slots stay as NewRecord created them.
                    dataReader.GetValues(objColumns);
                    dtRecords.Add(objColumns);
                    nCount++;
                }
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc, string.Format("ExecuteSqlStatement _nExecuteHandle={0}, _nStartRecord={1}, _nMaxRecords='{2}'", _nExecuteHandle, _nStartRecord, _nMaxRecords));
                m_strLastError = exc.Message;
                dtRecords = null;
            }

            return dtRecords;
        }

        /// <summary>
        /// Final step of the handle sequence. When the reader was opened outside a transaction,
        /// closing it also closes its connection through CommandBehavior.CloseConnection. Without a
        /// reader, m_conn is closed directly. The handle's reader entry is then set to null, so a
        /// second call for the same handle takes the CloseConnection path.
        /// </summary>
        public void PostExecuteSqlStatement(int _nExecuteHandle, PellaRa.DataLayer.IDataQueryInfo query)
        {
            try
            {
                IDataReader dataReader = s_htExecuteReader[_nExecuteHandle] as IDataReader;
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                else
                {
                    CloseConnection(); // Connection should have been opened during PreExecute call.
                }
                s_htExecuteReader[_nExecuteHandle] = null;
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc, "PostExecuteSqlStatement");
                m_strLastError = exc.Message;
            }
        }

        /// <summary>
        /// Joins the column names with ", " exactly as given, without quoting. Table "T" with
        /// columns {"A","B"} gives "SELECT A, B FROM T", and a null collection gives "SELECT * FROM
        /// T". An empty collection leaves nothing between SELECT and FROM.
        /// </summary>
        public string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames)
        {
            String strSelect = "SELECT " ;

            if ( _collstrColumnNames == null )
            {
                strSelect += "*";
            }
            else
            {
                for ( int i = 0; i < _collstrColumnNames.Count; i++ )
                {
                    strSelect += _collstrColumnNames[i];
                    if ( i != _collstrColumnNames.Count-1 )
                    {
                        strSelect += ", " ;
                    }
                }
            }
            strSelect += " FROM ";
            strSelect += _strTableName;

            return strSelect;
        }

        public string GetLastError()
        {
            // Holds the message of the most recent caught exception. Successful calls do not clear
            // it.
            return m_strLastError;
        }

        public bool CanUnderstandSql { get { return true; } }
        public bool HasMultipleCatalogs { get { return m_fHasMultipleCatalog; } }
        public bool CanPerformFilter { get { return true; } }
        public bool DataDoesNotMatchSchema { get { return m_bDataDoesNotMatchSchema; } }
        /// <summary>
        /// Date filters use the pound-wrapped literal form that FormatDateTime produces.
        /// </summary>
        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get { return DateTimeFilterSyntaxMode.MSAccessLike; } }
        public bool	MustSpecifyDataTypes { get { return false; } }
        public bool MustSpecifyDataFormats { get { return false; } }
        public bool	IsFileDatabase { get { return false; } }
        public bool NeedVisibleColumnInfo { get { return false; } }

        //
        // File database properties
        //
        public string		   Filename				   { get { return null; } set { throw new InvalidOperationException("Database is not a file source"); } }

        //
        // Support properties
        //
        public string		   QuoteChar						{ get { return "'"; } }
        /// <summary>
        /// FormatString doubles every single quote with this, as standard SQL string escaping
        /// requires.
        /// </summary>
        public string		   QuoteReplaceChar					{ get { return "''"; } }

        //
        // SQL capabilities
        //
        public SqlCreationFlags		SqlCreationFlags				{ get { return m_flSqlCreation; } set { m_flSqlCreation = value; } }
        public SelectMaxRowsMode	SelectMaxRowsMode				{ get { return m_selectMaxRowsMode; } set { m_selectMaxRowsMode = value; } }
        public SupportedJoinOperators	SupportedJoinOperators		{ get { return m_joinSupport; } set { m_joinSupport = value; } }

        public string		   TableBeginQuoteChar             { get { return m_strTableBeginQuoteChar; } set { m_strTableBeginQuoteChar = value; }  }
        public string		   TableEndQuoteChar               { get { return m_strTableEndQuoteChar; } set { m_strTableEndQuoteChar = value; }  }
        public string		   ColumnBeginQuoteChar            { get { return m_strColumnBeginQuoteChar; } set { m_strColumnBeginQuoteChar = value; }  }
        public string		   ColumnEndQuoteChar              { get { return m_strColumnEndQuoteChar; } set { m_strColumnEndQuoteChar = value; }  }
        public string		   AliasQuoteChar              { get { return m_strAliasQuoteChar; } set { m_strAliasQuoteChar = value; } }

        #endregion

        /// <summary>
        /// Wraps the text in single quotes after doubling embedded ones, so it's becomes 'it''s'. A
        /// null argument throws when Replace is called on it.
        /// </summary>
        public string FormatString(string _str)
        {		
            string str = QuoteChar + _str.Replace(this.QuoteChar, this.QuoteReplaceChar) + this.QuoteChar;
            return str;
        }

        // Data to literal functions
        public string FormatDateTime(DateTime _dtm)
        {
            // en-US fixes the digits and separators whatever the thread culture is. Only year,
            // month and day are written, so the time of day is dropped.
            CultureInfo culInvariant = new CultureInfo("en-US");
            
            // note that requires # wrappers.  We require this in SqlCreationFlags - PoundForDateQuotes
            string strLit = "#" + _dtm.ToString("yyyy-MM-dd", culInvariant) + "#";
            return strLit;
        }

        public string FormatDouble(double _r)
        {
            // en-US keeps '.' as the decimal separator, so 1234.5 becomes "1234.5" and not
            // "1234,5" under cultures that use a comma.
            CultureInfo culInvariant = new CultureInfo("en-US");
            return _r.ToString(culInvariant);
        }

        public string FormatDecimal(decimal _dec)
        {
            CultureInfo culInvariant = new CultureInfo("en-US");
            return _dec.ToString(culInvariant);
        }

        public string FormatBool(bool _f)
        {
            // Booleans become the numeric literals 1 and 0, not TRUE or FALSE.
            if ( _f )
            {
                return "1" ;
            }
            else
            {
                return "0" ;
            }
        }



        /// <summary>
        /// Replaces SqlCreationFlags according to the first substring found in the lowercased
        /// DriverName, tested in the order below. A name containing "sqora" therefore takes the
        /// first branch even if it also contains a later substring. Four caller-chosen flags are
        /// read before the switch and ORed back afterwards, so they survive it. Branches that do
        /// not set SelectMaxRowsMode or quote characters leave the earlier values. DriverName must
        /// be non-null because ToLower is called on it directly.
        /// </summary>
        public void InitSqlProperties()
        {
            string strSQLDBMS = DriverName.ToLower();
            // Captured before the branch below overwrites SqlCreationFlags.
            bool  bColumnsWithAbsolutePath = SqlCreationFlagsHelper.TestFlag(SqlCreationFlags, SqlCreationFlags.SpecifyColumnTableName);
            bool  bColumnsAliasUpperCase = SqlCreationFlagsHelper.TestFlag(SqlCreationFlags, SqlCreationFlags.ColumnsAliasUpperCase);
            bool  bColumnsAliasWithUnderscore = SqlCreationFlagsHelper.TestFlag(SqlCreationFlags, SqlCreationFlags.ColumnsAliasWithUnderscore);
            bool  bColumnsInQuotes = SqlCreationFlagsHelper.TestFlag(SqlCreationFlags, SqlCreationFlags.SpecifyColumnQuoteChar);
            
            // ODBC Drivers
            // http://support.microsoft.com/default.aspx?scid=kb;EN-US;q190591

            // ODBCJT32.dll - Jet
            // odbcint.dll - interbase
            // msorcl32.dll - Microsoft ODBC Oracle

            if ( strSQLDBMS.IndexOf("sqora") >= 0 ) // Oracle
            {
                // Oracle:
                // --------
                SqlCreationFlags = 
                    SqlCreationFlags.SpecifyColumnQuoteChar
                    | SqlCreationFlags.UseAsForAlias
                    ;
                // This mode and the one in the next branch are set only here. The default branch
                // keeps whatever mode was configured before.
                SelectMaxRowsMode = SelectMaxRowsMode.RowNum;
            }
            else if ( strSQLDBMS.IndexOf("msorcl") >= 0 ) // Microsoft ODBC Oracle Driver
            {
                SqlCreationFlags = 
                    SqlCreationFlags.SpecifyColumnQuoteChar
                    | SqlCreationFlags.UseAsForAlias
                    | SqlCreationFlags.SpecifyTableSchemaName
                    ;
                SelectMaxRowsMode = SelectMaxRowsMode.RowNum;
            }
            else if (strSQLDBMS.IndexOf("aceodbc") >= 0)
            {
                // This branch sets alias quoting and pound-wrapped dates but keeps the existing
                // quote characters and row-limit mode.
                SqlCreationFlags =
                    SqlCreationFlags.SpecifyColumnQuoteChar |
                    SqlCreationFlags.UseAsForAlias |
                    SqlCreationFlags.SpecifyAliasQuoteChar |
                    SqlCreationFlags.PoundForDateQuotes;
            }
            else if ( strSQLDBMS.IndexOf("odbcjt") >= 0 )
            {
                // Microsoft Access:
                // ------------------
                this.SqlCreationFlags =
                    SqlCreationFlags.UseAsForAlias
                    | SqlCreationFlags.PoundForDateQuotes;
            }
            else if ( strSQLDBMS.IndexOf("myodbc") >= 0 || strSQLDBMS.IndexOf("mysql") >= 0 ) // MySQL
            {
                // MySQL:
                // --------
                SqlCreationFlags = 
                    SqlCreationFlags.SpecifyColumnQuoteChar
                    | SqlCreationFlags.PoundForDateQuotes
                    | SqlCreationFlags.UseAsForAlias
                    | SqlCreationFlags.SpecifyAliasQuoteChar
                    ;
                // This driver gets the Limit row-limit mode.
                SelectMaxRowsMode = SelectMaxRowsMode.Limit;

                // Backticks replace the default brackets for both columns and tables.
                ColumnBeginQuoteChar = "`";
                ColumnEndQuoteChar = "`";
                TableBeginQuoteChar = "`";
                TableEndQuoteChar = "`";
            }
            else if ( strSQLDBMS.IndexOf("pgoe") >= 0 ) // PostgreSQL
            {
                // PostgreSQL:
                // --------
                SqlCreationFlags = 
                    SqlCreationFlags.SpecifyColumnQuoteChar 
                    | SqlCreationFlags.PoundForDateQuotes
                    | SqlCreationFlags.UseAsForAlias
                    | SqlCreationFlags.SpecifyAliasQuoteChar
                    | SqlCreationFlags.SpecifyTableQuoteChar
                    ;

                // Double quotes replace the default brackets for both columns and tables.
                ColumnBeginQuoteChar = "\"" ;
                ColumnEndQuoteChar = "\"" ;
                TableBeginQuoteChar = "\"" ;
                TableEndQuoteChar = "\"" ;
            }
            else if ( strSQLDBMS.IndexOf("vfpodbc") >= 0 ) // MS Foxpro
            {
                // MS Foxpro
                // --------
                SqlCreationFlags = SqlCreationFlags.None;
            }
            else if ( strSQLDBMS.IndexOf("iclit") >= 0 ) // Interclient Lite
            {
                // Interclient Lite:
                // -------------
                SqlCreationFlags = 
                    SqlCreationFlags.SpecifyColumnQuoteChar 
                    | SqlCreationFlags.UseAsForAlias
                    | SqlCreationFlags.SpecifyTableQuoteChar
                    ;
            }
            else if ( strSQLDBMS.IndexOf("db2") >= 0 ) // DB2:
            {
                // DB2:
                // --------
                SqlCreationFlags = 
                    SqlCreationFlags.SpecifyColumnQuoteChar
                    | SqlCreationFlags.SpecifyTableSchemaName
                    | SqlCreationFlags.UpperCaseIdentifiers
                    ;
                // This driver gets the FetchFirst row-limit mode.
                SelectMaxRowsMode = SelectMaxRowsMode.FetchFirst;
            }
            else if ( strSQLDBMS.IndexOf("nsql") >= 0 )
            {
                // NSQL:
                // --------
                m_fHasMultipleCatalog = false;
            }
            else if ( strSQLDBMS.IndexOf("psqlodbc") >= 0 ) // PostgreSQL
            {
                // Only column quoting is enabled here; every other flag is cleared, apart from the
                // four restored below.
                SqlCreationFlags =
                    SqlCreationFlags.SpecifyColumnQuoteChar
                    ;
            }
            else
            {
                // Defaults

                SqlCreationFlags =
                    SqlCreationFlags.SpecifyColumnQuoteChar
                    | SqlCreationFlags.UseAsForAlias
                    | SqlCreationFlags.SpecifyAliasQuoteChar
                    | SqlCreationFlags.SpecifyTableQuoteChar
                    | SqlCreationFlags.PoundForDateQuotes;
            }

            // Restores the caller's choices that the driver branch may have cleared.
            if (bColumnsWithAbsolutePath)
            {
                this.SqlCreationFlags |= SqlCreationFlags.SpecifyColumnTableName;
            }
            if (bColumnsAliasUpperCase)
            {
                this.SqlCreationFlags |= SqlCreationFlags.ColumnsAliasUpperCase;
            }
            if (bColumnsAliasWithUnderscore)
            {
                this.SqlCreationFlags |= SqlCreationFlags.ColumnsAliasWithUnderscore;
            }
            if (bColumnsInQuotes)
            {
                this.SqlCreationFlags |= SqlCreationFlags.SpecifyColumnQuoteChar;
            }
        }
        #region DBMS access for ODBC Database

        /// <summary>
        /// Unless a transaction is active, a new OdbcConnection is created on every call and replaces
        /// m_conn. Any connection object held before is not reused.
        /// </summary>
        public void OpenConnection(string _strConnection)
        {
            // With a transaction active, m_conn must already exist, since it is neither replaced
            // nor created here.
            if (m_transaction == null)
            {
                m_conn = new OdbcConnection(_strConnection);
            }

            // The state check makes repeated calls inside one transaction harmless.
            if (m_conn.State != ConnectionState.Open)
            {
                m_conn.Open();
            }
        }

        /// <summary>
        /// Does nothing during a transaction, so the transaction's connection stays open until
        /// Commit or Rollback and a later close. Any exception, including one from a null m_conn,
        /// is swallowed.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if (m_transaction == null)
                {
                    m_conn.Close();
                }
            }
            catch
            {
                // ignore it.
            }
        }

        public OdbcConnection Connection
        {
            get { return m_conn; }
            set { m_conn = value; }
        }

        /// <summary>
        /// Binds the command to the current Connection and enlists it in the active transaction.
        /// For "iclit" drivers the timeout is set to 0, which in ADO.NET means no limit.
        /// </summary>
        public virtual IDbCommand GetDbCommand(string _strSql)
        {
            IDbCommand dbCommand = new OdbcCommand(_strSql, this.Connection);
            if (m_transaction != null)
            {
                dbCommand.Transaction = m_transaction;
            }

            if (DriverName != null && DriverName.ToLower().IndexOf("iclit") >= 0)
            {
                dbCommand.CommandTimeout = 0; // ICLite: SET options not allowed in this context.
            }

            return dbCommand;
        }

        public virtual DbDataAdapter GetDataAdapter(string _strSql)
        {
            // The cast requires GetDbCommand to return an OdbcCommand; otherwise the adapter gets
            // a null select command.
            return new OdbcDataAdapter(GetDbCommand(_strSql) as OdbcCommand);
        }

        /// <summary>
        /// m_conn must already be open. Once m_transaction is set, OpenConnection, CloseConnection
        /// and the command builders all reuse this connection until Commit or Rollback.
        /// </summary>
        public IDbTransaction BeginTransaction()
        {
            m_transaction = m_conn.BeginTransaction();
            return this.m_transaction;
        }

        /// <summary>
        /// Clears m_transaction even when none was active. The connection stays open, so a
        /// CloseConnection call afterwards closes it.
        /// </summary>
        public void Commit()
        {
            if (m_transaction != null)
            {
                m_transaction.Commit();
            }
            m_transaction = null;
        }

        public void Rollback()
        {
            // Like Commit, clears the transaction but leaves the connection open.
            if (m_transaction != null)
            {
                m_transaction.Rollback();
            }
            m_transaction = null;
        }

        public IDbTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        /// <summary>
        /// Runs a stored procedure on m_conn, which must already be open. Each input parameter is
        /// copied by name and value only, so its direction, type and size are not carried over.
        /// Every element must be an OdbcParameter or the foreach cast throws. Outside a transaction
        /// the reader closes m_conn when it is closed.
        /// </summary>
        public IDataReader ExecuteSP(string _strSPName, IDataParameterCollection _parms)
        {
            OdbcDataReader dataReader = null;
            try
            {
                OdbcCommand dbSpCommand = new OdbcCommand();
                dbSpCommand.Connection = m_conn;
                dbSpCommand.CommandText = _strSPName;
                dbSpCommand.CommandType = CommandType.StoredProcedure;
                dbSpCommand.Parameters.Clear();
                if (_parms != null)
                {
                    // copy the elements of the input parm to the query parm
                    foreach (OdbcParameter p in _parms)
                    {
                        OdbcParameter prm = new OdbcParameter(p.ParameterName, p.Value);
                        dbSpCommand.Parameters.Add(prm);
                    }
                }

                if (m_transaction != null)
                {
                    dbSpCommand.Transaction = (m_transaction as OdbcTransaction);
                    dataReader = dbSpCommand.ExecuteReader();
                }
                else
                {
                    dataReader = dbSpCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                }

                // The parameters are detached from the command once the reader has started.
                dbSpCommand.Parameters.Clear();
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return dataReader;
        }

        /// <summary>
        /// Runs _strSql on the already open m_conn and returns the reader, which the caller must
        /// close. Outside a transaction, closing that reader also closes m_conn;
        /// PostExecuteSqlStatement relies on this.
        /// </summary>
        public IDataReader ExecuteSqlStatement(string _strSql)
        {
            OdbcDataReader dataReader = null;
            try
            {
                OdbcCommand dbCommand = new OdbcCommand(_strSql, m_conn);

                if (DriverName != null && DriverName.ToLower().IndexOf("iclit") >= 0)
                {
                    dbCommand.CommandTimeout = 0; // ICLite: SET options not allowed in this context.
                }

                if (m_transaction != null)
                {
                    dbCommand.Transaction = (m_transaction as OdbcTransaction);
                    dataReader = dbCommand.ExecuteReader();
                }
                else
                {
                    dataReader = dbCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return dataReader;
        }

        /// <summary>
        /// Runs a statement that returns no rows and gives the driver's affected-row count. If
        /// m_conn was closed it is opened here and closed again afterwards. A connection the caller
        /// left open stays open. m_conn must already exist, from an earlier OpenConnection or the
        /// Connection setter.
        /// </summary>
        public int ExecuteNonQuerySqlStatement(string _strSql)
        {
            int nRowsAffected = 0;

            bool bOriginalDbConnectionIsOpen = (m_conn.State == ConnectionState.Open);
            try
            {
                if (!bOriginalDbConnectionIsOpen)
                {
                    m_conn.Open();
                }

                OdbcCommand dbCommand = new OdbcCommand(_strSql, m_conn);
                dbCommand.CommandType = CommandType.Text;

                if (m_transaction != null)
                {
                    dbCommand.Transaction = (m_transaction as OdbcTransaction);
                }

                if (DriverName != null && DriverName.ToLower().IndexOf("iclit") >= 0)
                {
                    dbCommand.CommandTimeout = 0; // ICLite: SET options not allowed in this context.
                }

                nRowsAffected = dbCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                // Only a connection opened by this call is closed, and CloseConnection still keeps
                // it open while a transaction is active.
                if (!bOriginalDbConnectionIsOpen)
                {
                    CloseConnection();
                }
            }

            return nRowsAffected;
        }

        #endregion

    }
}
