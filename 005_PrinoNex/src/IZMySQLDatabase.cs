using System.Collections.Specialized;
using System;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using PellaRa.DataLayer;

namespace PrinoNex
{
    /// <summary>
    /// This class is intended for query the system catalog and database tables of an
    /// MySQL Database.
    /// It also supports queries and reading of result sets from an MySQL Database 
    /// </summary>
    public class IZMySQLDatabase : IPrinoNex
    {
        private string m_strServer = String.Empty;		///< Name of DB server
        private string m_strPort = String.Empty;		    ///< Name of DB port
        private string m_strUserId = String.Empty;	        ///< User ID
        private string m_strPassword = String.Empty;		///< User Password
        private bool m_fPasswordIsScrambled = false;
        protected string m_strLastError = String.Empty;
        private bool m_bDataDoesNotMatchSchema = false;
        private SqlCreationFlags m_flSqlCreation = SqlCreationFlags.All;
        private SelectMaxRowsMode m_selectMaxRowsMode = SelectMaxRowsMode.SelectTop;
        /// <summary>
        /// These tables are static, so they are shared by every instance. Both are keyed by the
        /// handle taken from s_nExecuteHandle, and one holds the reader while the other holds its
        /// schema.
        /// </summary>
        private static Hashtable s_htExecuteReader = new Hashtable();
        private static Hashtable s_htExecuteSchema = new Hashtable();
        private static int s_nExecuteHandle = 0;

        /// <summary>
        /// Despite the s_ prefix this field belongs to each instance. It holds the name of the
        /// driver that last opened a connection, and OpenConnection tries it first.
        /// </summary>
        private string s_strOdbcDriverName;
        private OdbcConnection m_conn;
        private IDbTransaction m_transaction;
        private SupportedJoinOperators m_joinSupport = SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter;

        private string m_strTableBeginQuoteChar = "`";
        private string m_strTableEndQuoteChar = "`";
        private string m_strColumnBeginQuoteChar = "`";
        private string m_strColumnEndQuoteChar = "`";
        private string m_strAliasQuoteChar = "'";

        /// <summary>
        /// Construct the MySQL Database object.
        /// This object is used for all communcations with the database
        /// </summary>
        public IZMySQLDatabase(string _strServer, string _strPort, string _strUserId, string _strPassword)
        {
            m_strServer = _strServer;
            m_strPort = _strPort;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_fPasswordIsScrambled = false;
        }

        /// <summary>
        /// Construct the MySQL Database object.
        /// This object is used for all communcations with the database
        /// The SQL creation flags, the max rows mode and the quote characters are set as well.
        /// </summary>
        public IZMySQLDatabase(string _strServer, string _strPort, string _strUserId, string _strPassword, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar,
            string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            m_strServer = _strServer;
            m_strPort = _strPort;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_fPasswordIsScrambled = false;
            SqlCreationFlags = _flagsSqlCreation;
            SelectMaxRowsMode = _selectMaxRowsMode;
            TableBeginQuoteChar = _strTableBeginQuoteChar;
            TableEndQuoteChar = _strTableEndQuoteChar;
            ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
            ColumnEndQuoteChar = _strColumnEndQuoteChar;
        }

        /// <summary>
        /// Return info about the MySQL database that may be sent to a log file.
        /// </summary>
        /// <returns></returns>
        public Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            var htEntries = new Hashtable();
            htEntries.Add("Server", Server);
            htEntries.Add("Port", Port);
            htEntries.Add("UserId", UserId);
            // The password is only included on request
            if (_fIncludePassword)
            {
                htEntries.Add("Password", Password);
            }
            htEntries.Add("SqlCreationFlags", SqlCreationFlags);
            htEntries.Add("SelectMaxRowsMode", SelectMaxRowsMode);
            htEntries.Add("TableBeginQuoteChar", TableBeginQuoteChar);
            htEntries.Add("TableEndQuoteChar", TableEndQuoteChar);
            htEntries.Add("ColumnBeginQuoteChar", ColumnBeginQuoteChar);
            htEntries.Add("ColumnEndQuoteChar", ColumnEndQuoteChar);
            return htEntries;
        }

        public string Server
        {
            get { return m_strServer; }
            set { m_strServer = value; }
        }

        public string Port
        {
            get { return m_strPort; }
            set { m_strPort = value; }
        }

        public string UserId
        {
            get { return m_strUserId; }
            set { m_strUserId = value; }
        }

        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }


        /// <summary>
        /// Generate the string that forms the ODBC connection to the MySQL database.
        /// </summary>
        public string GetConnectionString(string _strDriver, string _strCatalog)
        {
            string strConn = "Driver={";
            strConn += _strDriver;

            strConn += "}; Server=";
            strConn += m_strServer;

            // When the port is empty the Port key is left out, so the driver's default port is
            // used.
            if (!String.IsNullOrEmpty(m_strPort))
            {
                strConn += "; Port=";
                strConn += m_strPort;
            }

            strConn += "; Uid=";
            strConn += m_strUserId;

            strConn += "; Pwd=";
            // Passwords set through SetCredentials are stored scrambled and are unscrambled only
            // here. Passwords from the constructors are used exactly as given.
            if (m_fPasswordIsScrambled)
            {
                strConn += UnscramblePassword(m_strPassword);
            } else
            {
                strConn += m_strPassword;
            }

            if (!String.IsNullOrEmpty(_strCatalog))
            {
                strConn += "; Database=";
                strConn += _strCatalog;
            }

            strConn += "; Stmt=; Option=3;";

            return strConn;
        }

        /// <summary>
        /// The password is scrambled in inverse of the scrambling algorithm.
        /// </summary>
        /// <param name="_strPassword">scrambled password</param>
        /// <returns></returns>
        private string UnscramblePassword(string _strPassword)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < _strPassword.Length; i++)
            {
                try {
                    // Each character is XORed with the same 16-bit key, and because XOR is its own
                    // inverse this restores the original character. A character whose conversion
                    // fails is dropped, so the result can be shorter than the input.
                    sb.Append(Convert.ToChar(Convert.ToInt32(_strPassword[i]) ^ 0xCBCB));
                } catch (Exception) {
                    // ignore it
                }
            }

            return sb.ToString();
        }

        public bool NeedPassword()
        {
            // This type of source always need password
            return true;
        }

        public void SetCredentials(string _strUserId, string _strPassword)
        {
            UserId = _strUserId;
            Password = _strPassword;
            // The flag stays set after this call, so a password assigned later through the
            // Password setter is also unscrambled when the connection string is built.
            m_fPasswordIsScrambled = true;
        }

        public void RemovePasswords()
        {
            // This type of source necessitate passwords
        }

        public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            StringBuilder sb = new StringBuilder();
            // The catalog argument is not used, and the short form shows only the server.
            sb.AppendFormat("MySQL (Server='{0}'", Server);

            if (_fShortInfoOnly)
            {
                sb.Append(")");
            }
            else
            {
                sb.AppendFormat(", Port='{0}', UserID='{1}')", Port, UserId);
            }

            return sb.ToString();
        }

        public bool TestConnection()
        {
            bool bConnectionWasMade = false;
            try {
                OpenConnection(null);
                // OpenConnection can return without throwing and still leave no open connection,
                // for example when no driver name was found at all, so the state is checked here.
                bConnectionWasMade = m_conn.State == System.Data.ConnectionState.Open;
                if (bConnectionWasMade) {
                    m_conn.Close();
                }
            }
            catch (Exception _ex) {
                IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
            }

            return bConnectionWasMade;
        }

        public bool ReadCatalogs(ref StringCollection _collstrCatalogs)
        {
            bool bReturnValue = true;
            if (_collstrCatalogs == null)
            {
                _collstrCatalogs = new StringCollection();
            }
            else
            {
                _collstrCatalogs.Clear();
            }

            try {
                OpenConnection(null);

                // We must use the MySQL statement, instead of the ADO.NET collection, because simple database users
                // sometimes do not have permission to read the DATABASE schema.
                OdbcDataAdapter da = new OdbcDataAdapter("show databases;", m_conn);
                DataTable dtbl = new DataTable("Databases");
                da.Fill(dtbl);

                // The first column is a list of databases
                foreach (DataRow rw in dtbl.Rows)
                {
                    string strDatabaseName = rw[0].ToString();
                    _collstrCatalogs.Add(strDatabaseName);
                }
             }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                bReturnValue = false;
            }

            return bReturnValue;
        }

        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {
            bool bReturnValue = true;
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
                OpenConnection(_strCatalog);
                string[] aStrTypes = new string[] { null, null, null };
                DataTable dtblTables = m_conn.GetSchema("Tables", aStrTypes);

                foreach (DataRow rw in dtblTables.Rows)
                {
                    // System tables do not have to be included in the list
                    if (rw["TABLE_TYPE"].ToString() == "TABLE")
                    {
                        TableInfo ti = new TableInfo();
                        ti.DataTableName = rw["TABLE_NAME"].ToString();
                        ti.SchemaName = rw["TABLE_SCHEM"].ToString();
                        ti.DisplayName = (String.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
                        _lstTables.Add(ti);
                    }
                }

                // If we should include system tables
                if (_fIncludeSystemTables)
                {
                    foreach (DataRow rw in dtblTables.Rows)
                    {
                        // Only system tables should be included in the list
                        if (rw["TABLE_TYPE"].ToString() == "SYSTEM TABLE")
                        {
                            TableInfo ti = new TableInfo();
                            ti.DataTableName = rw["TABLE_NAME"].ToString();
                            ti.SchemaName = rw["TABLE_SCHEM"].ToString();
                            ti.DisplayName = (String.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
                            _lstTables.Add(ti);
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                bReturnValue = false;
            }
            finally
            {
                CloseConnection();
            }

            return bReturnValue;
        }

        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            bool bReturnValue = true;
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
                OpenConnection(_strCatalog);
                string[] aStrTypes = new string[] { null, null, null };
                DataTable dtblViews = m_conn.GetSchema("Views", aStrTypes);

                foreach (DataRow rw in dtblViews.Rows)
                {
                    // System views do not have to be included in the list
                    if (rw[3].ToString() == "VIEW")
                    {
                        TableInfo ti = new TableInfo();
                        ti.DataTableName = rw[2].ToString();
                        ti.SchemaName = rw[1].ToString();
                        ti.DisplayName = (String.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
                        _lstViews.Add(ti);
                    }
                }

                // If we should include system views
                if (_fIncludeSystemViews)
                {
                    foreach (DataRow rw in dtblViews.Rows)
                    {
                        // Only system views should be included in the list
                        if (rw[3].ToString() == "SYSTEM VIEW")
                        {
                            TableInfo ti = new TableInfo();
                            ti.DataTableName = rw[2].ToString();
                            ti.SchemaName = rw[1].ToString();
                            ti.DisplayName = (String.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
                            _lstViews.Add(ti);
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
               bReturnValue = false;
            }
            finally
            {
                CloseConnection();
            }

            return bReturnValue;
        }

        /// <summary>
        /// Reading the contents of a table is not supported by this class. An exception is thrown. 
        /// </summary>
        public DataTable ReadTableContents(string _strCatalog, string _strTable)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, string _strCatalog, string _strTableName, string _strSchemaName)
        {
            bool bReturnValue = true;
            // The caller's list is always replaced by a new one, whereas the table and view
            // readers reuse and clear an existing list.
            _lstColumnInfo = new List<ColumnInfo>();

            try
            {
                OpenConnection(_strCatalog);
                // The restriction positions are catalog, schema, table and column. Only the table
                // name restricts the query, so the catalog comes from the connection's Database
                // setting and _strSchemaName is not applied.
                string[] aStrTypes = new string[] { null, null, _strTableName, null };
                DataTable dtcolumns = m_conn.GetSchema("Columns", aStrTypes);
                foreach (DataRow rwColumn in dtcolumns.Rows)
                {
                    ColumnInfo ci = new ColumnInfo();
                    ci.ColumnName = rwColumn["COLUMN_NAME"].ToString();

                    // If reading the type details of one column fails, the failure is logged and
                    // the column is still added with its name and whatever was set before the
                    // failure.
                    try
                    {
                        string strType = rwColumn["DATA_TYPE"].ToString();
                        string strDBTypeName = rwColumn["TYPE_NAME"].ToString();
                        ci.DBTypeName = strDBTypeName;
                        ci.DataType = MapMySQLTypeToColumnDataType(strType);
                        ci.Remarks = rwColumn["REMARKS"].ToString();
                    }
                    catch (Exception _ex)
                    {
                        IZLocalization.IZDumpManager.DumpException(_ex, string.Format("ReadDataColumns clm='{0}'", ci.ColumnName));
                        string str = _ex.Message;
                    }

                    _lstColumnInfo.Add(ci);
                }
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                bReturnValue = false;
            }
            finally
            {
                CloseConnection();
            }

            return bReturnValue;
        }

        /// <summary>
        /// Convert from the ODBC data type code of a column to a ColumnDataType
        /// the strings below are used as defined in the ODBC SDK and correspond to the values
        /// in the <Font Name="Courier New">IZCOLUMNDATATYPE</Font> enum.
        /// </summary>
        /// <param name="_strMySQLDataType">DATA_TYPE code of the column.</param>
        /// <returns>Cooresponding IZCOLUMNDATATYPE ColumnDataType</returns>
        public ColumnDataType MapMySQLTypeToColumnDataType(string _strMySQLDataType)
        {
            // The codes arrive as decimal strings from DATA_TYPE. Any code not listed here,
            // including a non-numeric string, maps to CDT_UNKNOWN.
            switch (_strMySQLDataType)
            {
                case "4":		// INTEGER
                    return ColumnDataType.Int32;

                case "-9":      // NVARCHAR
                case "12":		// VARCHAR
                    return ColumnDataType.String;

                case "-10": 	// ntext
                    return ColumnDataType.String;

                case "-8":      // NCHAR
                    return ColumnDataType.String;

                case "5":		// SMALLINT
                    return ColumnDataType.Int16;

                case "-5":		// BIGINT
                    return ColumnDataType.Int64;

                case "6":		// float
                    return ColumnDataType.Double;

                case "7":		// REAL
                    return ColumnDataType.Float;

                case "8":		// double
                    return ColumnDataType.Double;

                case "2":		// NUMERIC
                    return ColumnDataType.Decimal;

                case "3":		// decimal
                    return ColumnDataType.Decimal;

                case "-3":    // VARBINARY
                    return ColumnDataType.ByteArray;

                case "-4":    //  IMAGE
                    return ColumnDataType.ByteArray;

                case "-6":		// TINYINT
                    return ColumnDataType.Int8;

                case "-7":		// bit
                    return ColumnDataType.Boolean;

                case "-1":		// TEXT
                    return ColumnDataType.String;

                case "1":		// CHAR
                    return ColumnDataType.String;

                case "91":		// DATE
                    return ColumnDataType.Date;

                case "92":		// TIME
                    return ColumnDataType.Time;

                case "93":		// DATETIME
                    return ColumnDataType.DateTime;

                case "11":		// TIMESTAMP
                    return ColumnDataType.DateTime;

                // and all other types map to ...
                default:
                    return ColumnDataType.Unknown;
            }
        }

        /// <summary>
        /// Reading the schema of a table is not supported by this class. An exception is thrown.
        /// </summary>
        public System.Data.DataTable ReadTableSchema(string _strCatalog, string _strTable)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IList<Model.DataRelationInfo> GetRelations(string catalog)
        {
            return new List<Model.DataRelationInfo>();
        }

        public void SetHost(string strDatabaseSource)
        {
            Server = strDatabaseSource;
        }

        public void SetTimeout(int timeout)
        {
        }

        /// <summary>
        /// Return the number of rows in the source data table (view).
        /// </summary>
        public int ReadTableNumberOfRows(string _strCatalog, string _strTable)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Executes the sql statement.
        /// </summary>
        public IDataReader ExecuteSqlStatement(string _strSql)
        {
            var odbcReader = default(OdbcDataReader);
            try
            {
                // This uses m_conn as it currently is, so the caller must have opened it first, as
                // PreExecuteSqlStatement does.
                OdbcCommand odbcCommand = new OdbcCommand(_strSql, m_conn);
                if (m_transaction != null)
                {
                    odbcCommand.Transaction = m_transaction as System.Data.Odbc.OdbcTransaction;
                    odbcReader = odbcCommand.ExecuteReader();
                }
                else
                {
                    // Without a transaction the reader owns the connection, and closing the reader
                    // also closes it. Inside a transaction the connection has to stay open for
                    // later commands, so a plain reader is used.
                    odbcReader = odbcCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                }
            }
            catch (Exception _ex) 
            {
                throw _ex;
            }

            return odbcReader as IDataReader;
        }

        /// <summary>
        /// Executes the sql statement.
        /// </summary>
        public DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            DataTable dtbl = null;
            try
            {
                OpenConnection(_strCatalog);

                DbDataAdapter da = GetDataAdapter(_strSql);
                // The result table is named after the catalog. On failure null is returned and the
                // message is kept for GetLastError.
                dtbl = new DataTable(_strCatalog);
                da.Fill(dtbl);
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex, string.Format("ExecuteSqlStatement _strSql='{0}'", _strSql));
                m_strLastError = _ex.Message;
                dtbl = null;
            }
            finally
            {
                CloseConnection();
            }

            return dtbl;
        }

        /// <summary>
		/// Executes an SQL Statement.
        /// This method executes the sql statement and returns a hash key for identifying it in the future.
		/// </summary>
        public int PreExecuteSqlStatement(IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumnsNotUsed, out DataTable _dtSchema)
        {
            int nHandle = 0;
            _dtSchema = null;

            try
            {
                OpenConnection(_strCatalog);

                IDataReader dr = ExecuteSqlStatement(_strSql);
                _dtSchema = dr.GetSchemaTable();

                // Handles come from one static counter shared by all instances and start at 1, so
                // a return value of 0 means failure. For example, the third successful call in the
                // process returns 3.
                s_nExecuteHandle++;
                // The reader keeps its connection open until PostExecuteSqlStatement is called
                // with this handle.
                s_htExecuteReader.Add(s_nExecuteHandle, dr);
                s_htExecuteSchema.Add(s_nExecuteHandle, _dtSchema);
                nHandle = s_nExecuteHandle;
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex, string.Format("PreExecuteSqlStatement _strCatalog={0}, _strSql='{1}'", _strCatalog, _strSql));
                m_strLastError = _ex.Message;
            }

            return nHandle;
        }

        /// <summary>
        /// Reads up to _nMaxRecords records from the result set identified by the execute handle.
        /// </summary>
        /// <param name="_nStartRecord">Requestedn start record</param>
        /// <param name="_nMaxRecords">Requested max records</param>
        /// <returns>The records read.</returns>
        public DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys = 0)
        {
            DataRecordTable dt = null;

            try
            {
                int nCounter = 0;
                IDataReader dr = s_htExecuteReader[_nExecuteHandle] as IDataReader;

                // Each record gets numCompositeKeys extra slots after the reader's fields, and
                // GetValues fills only the first FieldCount entries. With 5 fields and 2 keys each
                // record has 7 slots, and the last 2 are left for the caller.
                dt = new DataRecordTable(dr.FieldCount + numCompositeKeys);

                // Reading continues from wherever the previous call on this handle stopped,
                // because _nStartRecord is not used to skip rows, so pages must be requested in
                // order. A zero or negative _nMaxRecords reads nothing, and getting fewer rows
                // than requested means the result set is exhausted.
                for (; nCounter < _nMaxRecords && dr.Read(); nCounter++)
                {
                    object[] objValues = dt.NewRecord();
                    dr.GetValues(objValues);
                    dt.Add(objValues);
                }
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex, string.Format("ExecuteSqlStatement _nExecuteHandle={0}, _nStartRecord={1}, _nMaxRecords='{2}'", _nExecuteHandle, _nStartRecord, _nMaxRecords));
                m_strLastError = _ex.Message;
                dt = null;
            }

            return dt;
        }

        /// <summary>
        /// Closes the result set identified by the execute handle.
        /// </summary>
        public void PostExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query)
        {
            try
            {
                IDataReader dr = s_htExecuteReader[_nExecuteHandle] as IDataReader;
                if (dr != null)
                {
                    dr.Close();
                }
                else
                {
                    CloseConnection();
                }
                // The entry is set to null rather than removed, so the key stays in both tables
                // and the schema table remains referenced.
                s_htExecuteReader[_nExecuteHandle] = null;
            }
            catch (Exception _ex)
            {
                IZLocalization.IZDumpManager.DumpException(_ex, "PostExecuteSqlStatement");
                m_strLastError = _ex.Message;
            }
        }

        /// <summary>
        /// Generate the parts of an SQL SELECT statement that is used to create tables.
        /// Leave off the WHERE and ORDER BY clauses!
        /// </summary>
        public string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames)
        {
            string strSQL = "SELECT ";

            // A null collection selects all columns. Column and table names are inserted exactly
            // as given, so the caller must quote them with the column and table quote characters.
            if (_collstrColumnNames == null)
            {
                strSQL += "*";
            }
            else
            {
                for (int nCounter = 0; nCounter < _collstrColumnNames.Count; nCounter++)
                {
                    strSQL += _collstrColumnNames[nCounter];
                    if (nCounter != _collstrColumnNames.Count - 1)
                    {
                        strSQL += ", ";
                    }
                }
            }

            strSQL += " FROM ";
            strSQL += _strTableName;

            return strSQL;
        }

        public string GetLastError()
        {
            return m_strLastError;
        }

        /// <summary>
        /// Returns true if the source database can write sql statement. For example,
        /// Excel and CSV type databases return false for this property.
        /// </summary>
        public bool CanUnderstandSql {
            get {
                return true;
            }
        }

        public bool HasMultipleCatalogs
        {
            get { return true; }
        }

        /// <summary>
        /// Returns true if the Datasource is able to perform a 'where filter language' string
        /// </summary>
        public bool CanPerformFilter {
            get { return true; }
        }
        
        /// <summary>
        /// For most database this always returns false. E.g. For Excel database format this can return true.
        /// strings that represent numbers are correctly converted to number. Also all date formats that
        /// are recognized by .NET framework can be converted during the reading process.
        /// As the same result is achieved by setting CDF_NO_CUSTOM for the date time property, the intelligent
        /// date recognition of Excel should not be used and this flag should not be set.
        /// </summary>
        public bool DataDoesNotMatchSchema {
            get { return m_bDataDoesNotMatchSchema; }
        }

        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
        {
            //MySQL supports dates formatted both yyyy-MM-dd or MM-dd-yyyy
            get { return DateTimeFilterSyntaxMode.SqlServerLike; }
        }

        public bool MustSpecifyDataTypes
        {
            get { return false; }
        }

        public bool MustSpecifyDataFormats
        {
            get { return false; }
        }

        public bool IsFileDatabase
        {
            get { return false; }
        }
        public bool NeedVisibleColumnInfo
        {
            get { return false; }
        }

        public string Filename
        {
            get { return null; }
            set { throw new InvalidOperationException("Database is not a file source"); }
        }

        public string QuoteChar {
            get { return "'"; }
        }

        public string QuoteReplaceChar {
            get { return "''"; }
        }

        public SqlCreationFlags SqlCreationFlags
        {
            get { return m_flSqlCreation; }
            set { m_flSqlCreation = value; }
        }

        /// <summary>
        /// Defines how the number of rows returned by a select statement is limited.
        /// </summary>
        public SelectMaxRowsMode SelectMaxRowsMode {
            get { return m_selectMaxRowsMode; }
            set { m_selectMaxRowsMode = value; }
        }

        public SupportedJoinOperators SupportedJoinOperators
        {
            get { return m_joinSupport; }
            set { m_joinSupport = value; }
        }

        /// <summary>
        /// The quotechar used at the beginning of a table in this database
        /// </summary>
        public string TableBeginQuoteChar
        {
            get { return m_strTableBeginQuoteChar; }
            set { m_strTableBeginQuoteChar = value; }
        }

        /// <summary>
        /// The quotechar used at the end of a table in this database
        /// </summary>
        public string TableEndQuoteChar
        {
            get { return m_strTableEndQuoteChar; }
            set { m_strTableEndQuoteChar = value; }
        }

        /// <summary>
        /// The quotechar used at the beginning of a column in this database
        /// </summary>
        public string ColumnBeginQuoteChar
        {
            get { return m_strColumnBeginQuoteChar; }
            set { m_strColumnBeginQuoteChar = value; }
        }

        /// <summary>
        /// The quotechar used at the end of a column in this database
        /// </summary>
        public string ColumnEndQuoteChar
        {
            get { return m_strColumnEndQuoteChar; }
            set { m_strColumnEndQuoteChar = value; }
        }

        /// <summary>
        /// The quotechar used at the end of a Subquery Alias in this database
        /// </summary>
        public string AliasQuoteChar
        {
            get { return m_strAliasQuoteChar; }
            set { m_strAliasQuoteChar = value; }
        }

        public string FormatString(string _str)
        {
            // Every single quote inside the value is doubled and the result is wrapped in single
            // quotes. For example, O'Neil becomes 'O''Neil'. Every backslash is doubled as well.
            return QuoteChar + _str.Replace("\\", "\\\\").Replace(QuoteChar, QuoteReplaceChar) + QuoteChar;
        }

        /// <summary>
        /// Formats the datetime data type before it is written as a 
        /// Sql statement
        /// </summary>
        public string FormatDateTime(System.DateTime _dtm)
        {
            System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo("en-US");
            // Only year, month and day are written, in that order, and the time of day is dropped.
            // The fixed culture keeps the digits and separators independent of the thread culture,
            // and the value is wrapped in single quotes.
            return QuoteChar + _dtm.ToString("yyyy-MM-dd", culInfo) + QuoteChar;
        }

        /// <summary>
        /// Formats a double value for insertion into the database.
        /// </summary>
        public string FormatDouble(double _r)
        {
            System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo("en-US");
            // The en-US culture forces '.' as the decimal separator whatever the thread culture
            // is, so 1234.5 is written as "1234.5" and never as "1234,5".
            return _r.ToString(culInfo);
        }

        /// <summary>
        /// Formats a decimal value for insertion into the database.
        /// </summary>
        public string FormatDecimal(decimal _dec)
        {
            System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo("en-US");
            return _dec.ToString(culInfo);
        }

        /// <summary>
        /// Formats a boolean value for insertion into the database.
        /// </summary>
        public string FormatBool(bool _f)
        {
            // Booleans are written as the numbers 1 and 0.
            return _f ? "1" : "0";
        }

        public void OpenConnection(string _strCatalog)
        {
            Exception exception = null;
            // The remembered driver is tried first, so the scan of installed drivers below runs
            // only when no driver is remembered or the remembered one fails to connect.
            if (!String.IsNullOrEmpty(s_strOdbcDriverName) && TryToConnect(s_strOdbcDriverName, _strCatalog, out exception)) {
                return;
            }

            IList<string> strDrivers = new List<string>();

            // known driver names
            string[] strMySQLDrivers = {
                "MySQL ODBC 5.3 UNICODE Driver",
                "MySQL ODBC 5.3 ANSI Driver",
                "MySQL ODBC 5.2 UNICODE Driver",
                "MySQL ODBC 5.2 ANSI Driver",
                "MySQL ODBC 5.4 UNICODE Driver",
                "MySQL ODBC 5.4 ANSI Driver",
                "MySQL ODBC 5.2 Driver",
                "MySQL ODBC 3.51 Driver",
                "MySQL ODBC 5.1 Driver",
                "MySQL ODBC 6.1 Driver",
                "MySQL ODBC 5.5 Driver",
                "MySQL ODBC 5.11 Driver",
                "MySQL ODBC 6.0 Driver"
            };

            // Check which drivers exist in the system
            IList<string> existingDrivers = OdbcWrapper.GetOdbcDriverNames();
            foreach (string strDriver in existingDrivers) {
                if (strDriver.ToLower().Contains(@"mysql")) {
                    strDrivers.Add(strDriver);
                }
            }

            // process old drivers
            foreach (string _strDriver in strMySQLDrivers) {
                strDrivers.Add(_strDriver);
            }

            // Installed drivers whose names contain "mysql" are tried first, followed by the fixed
            // list, so a name that appears in both is tried twice. The first driver that opens a
            // connection is remembered for later calls.
            foreach (string _strDriver in strDrivers) {
                Exception exceptionInner = null;
                if (TryToConnect(_strDriver, _strCatalog, out exceptionInner)) {
                    // remember valid driver
                    s_strOdbcDriverName = _strDriver;
                    return;
                }
                // Only the first failure is kept, so the exception thrown after every driver fails
                // describes the earliest attempt.
                if (exception == null) {
                    exception = exceptionInner;
                }
            }

            // When there were no driver names to try, nothing is thrown and the method returns
            // without an open connection.
            if (exception != null) {
                throw exception;
            }
        }

        private bool TryToConnect(string _strDriver, string _strCatalog, out Exception exception)
        {
            exception = null;
            var connected = false;
            try {
                if (m_transaction != null && m_conn != null && m_conn.State == ConnectionState.Open) {
                    if (!String.IsNullOrEmpty(_strCatalog) && m_conn.Database != _strCatalog) {
                        m_conn.ChangeDatabase(_strCatalog);
                    }
                    return true;
                }
                string strConn = GetConnectionString(_strDriver, _strCatalog);
                m_conn = new OdbcConnection(strConn);
                if (m_conn.State != ConnectionState.Open) {
                    m_conn.Open();
                    connected = true;

                    try
                    {
                        // Join support is read from the driver after the connection opens. A
                        // failure here is only logged and the attempt still counts as connected,
                        // keeping the inner, left outer and right outer default. If there are
                        // several rows, the last one wins.
                        DataTable dtSchema = m_conn.GetSchema("DataSourceInformation");
                        foreach (DataRow row in dtSchema.Rows)
                        {
                            SupportedJoinOperators = (System.Data.Common.SupportedJoinOperators)row["SupportedJoinOperators"];
                        }
                    }
                    catch (Exception _ex)
                    {
                        string strMsg = _ex.Message;
                        IZLocalization.IZDumpManager.DumpException(_ex);
                    }

                }
            }
            catch (Exception _ex)
            {
                exception = _ex;
                IZLocalization.IZDumpManager.DumpException(_ex);
                string strMsg = _ex.Message;        // To prevent compiler warning
            }
            return connected;
        }

        public void CloseConnection()
        {
            try
            {
                // Inside a transaction the connection is left open so the transaction's later
                // commands can still use it. Any error while closing, including a null connection,
                // is swallowed.
                if (m_transaction == null)
                {
                    m_conn.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Get the data connection of this object.
        /// </summary>
        public OdbcConnection Connection
        {
            get { return m_conn; }
            set { m_conn = value; }
        }

        /// <summary>
        /// This method is used by all classes that need a DbCommand. The IZLayerDatabase needs
        /// to know about the connection and the transaction. It creates the DbCommand.
        /// </summary>
        /// <returns> A non null object to be used to create a DbCommand.</returns>
        public virtual IDbCommand GetDbCommand(string _strSql)
        {
            IDbCommand dbCmd = new OdbcCommand(_strSql, Connection);
            if (m_transaction != null)
            {
                dbCmd.Transaction = m_transaction;
            }
            return dbCmd;
        }

        /// <summary>
        /// Get a data adapter appropriate for this database connection and a specific select statement
        /// </summary>
        public virtual DbDataAdapter GetDataAdapter(string _strSql)
        {
            return new OdbcDataAdapter(GetDbCommand(_strSql) as System.Data.Odbc.OdbcCommand);
        }

        /// <summary>
        /// Begins a transaction 
        /// </summary>
        public IDbTransaction BeginTransaction()
        {
            // This needs an open connection. The stored transaction is attached by GetDbCommand
            // and ExecuteSqlStatement to later commands, and it stops CloseConnection from closing
            // the connection.
            m_transaction = m_conn.BeginTransaction();
            return m_transaction;
        }

        /// <summary>
        /// Attempts to commit the database changes to the data source.
        /// </summary>
        public void Commit()
        {
            if (m_transaction != null)
            {
                m_transaction.Commit();
            }
            // The transaction is cleared even when none existed, so Commit and Rollback can be
            // called with no transaction pending.
            m_transaction = null;
        }

        /// <summary>
        /// rolls back a transaction from a pending state. 
        /// </summary>
        public void Rollback()
        {
            if (m_transaction != null)
            {
                m_transaction.Rollback();
            }
            m_transaction = null;
        }

        /// <summary>
        /// returns the currrent transaction or null if none exist
        /// </summary>
        public IDbTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

    }
}
