/*
 * Connects to an Oracle server through the OraOLEDB OLE DB provider and supplies the shared OLE DB
 * database base class with connection strings, credential handling, schema discovery and SQL
 * literal formatting. Connection settings live in private fields set by the constructors, by
 * SetCredentials and by the properties. GetConnectionString turns those fields into a provider
 * string, unscrambling the password first only when it arrived through SetCredentials. Each Read
 * method builds that string, opens the inherited Connection, walks an OLE DB schema rowset into
 * the caller's list, and closes the connection in a finally block; on failure it stores the
 * exception message in m_strLastError and returns false. ReadDataColumns turns each column's OLE
 * DB type code into a ColumnDataType and a type name through the two Map methods, which list the
 * same codes.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;


namespace PrinoNex
{
    /// <summary>
    /// Oracle-specific settings and metadata readers on top of IZBaseOleDbDatabase. Connection,
    /// OpenConnection, CloseConnection, Timeout and m_strLastError are not declared here, so they
    /// come from that base class.
    /// </summary>
    public class IZOracleDatabase : IZBaseOleDbDatabase
    {
        /// <summary>
        /// True when m_strPassword holds the scrambled form and must go through UnscramblePassword
        /// before it is used. Only SetCredentials sets it to true and every constructor sets it to
        /// false; assigning Password directly leaves the flag as it was.
        /// </summary>
        private bool m_fPasswordIsScrambled;
        private bool m_bDataDoesNotMatchSchema;
        private string m_strServiceName = String.Empty;
        private string m_strUserId = String.Empty;
        private string m_strPassword = String.Empty;

        // Define OLE DB specific members
        private SqlCreationFlags m_flSqlCreation = SqlCreationFlags.RemoveJoinQuals | SqlCreationFlags.MustHaveOtherThanStarSelect;
        /// <summary>
        /// These initializers are the defaults for the two shorter constructors; the full
        /// constructor overwrites them through the matching properties.
        /// </summary>
        private SelectMaxRowsMode m_selectMaxRowsMode = SelectMaxRowsMode.SelectTop;

        /// <summary>
        /// All four join kinds are advertised by default, and no constructor takes this value, so
        /// only the SupportedJoinOperators setter can narrow it.
        /// </summary>
        private SupportedJoinOperators m_joinSupport = SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter | SupportedJoinOperators.FullOuter;

        /// <summary>
        /// Identifiers are wrapped in brackets by default, so a table reads as [ORDERS]. The full
        /// constructor replaces all four quote strings.
        /// </summary>
        private string m_strTableBeginQuoteChar = "[";
        private string m_strTableEndQuoteChar = "]";
        private string m_strColumnBeginQuoteChar = "[";
        private string m_strColumnEndQuoteChar = "]";

        //========================================================================
        public IZOracleDatabase(string _strServiceName, string _strUserId, string _strPassword)
        {
            // The password is taken as plain text here, so the flag is false and
            // GetConnectionString copies the password into the connection string unchanged.
            m_strServiceName = _strServiceName;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_fPasswordIsScrambled = false;
            // This overload fixes the inherited Timeout at 0, while the other two constructors
            // pass on the caller's value.
            Timeout = 0;
        }
        //========================================================================
        public IZOracleDatabase(string _strServiceName, string _strUserId, string _strPassword, int _nTimeout)
        {
            m_strServiceName = _strServiceName;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_fPasswordIsScrambled = false;
            Timeout = _nTimeout;
        }
        //========================================================================
        public IZOracleDatabase(
            string _strServiceName, string _strUserId, string _strPassword, int _nTimeout,
            SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode,
            string _strTableBeginQuoteChar, string _strTableEndQuoteChar,
            string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            // Besides the connection settings, this overload also replaces the SQL-generation and
            // quoting defaults held by the field initializers.
            m_strServiceName = _strServiceName;
            m_strUserId = _strUserId;
            m_strPassword = _strPassword;
            m_fPasswordIsScrambled = false;
            Timeout = _nTimeout;
            // These go through the overriding properties, which write the same private fields that
            // the initializers filled.
            SqlCreationFlags = _flagsSqlCreation;
            SelectMaxRowsMode = _selectMaxRowsMode;
            TableBeginQuoteChar = _strTableBeginQuoteChar;
            TableEndQuoteChar = _strTableEndQuoteChar;
            ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
            ColumnEndQuoteChar = _strColumnEndQuoteChar;
        }
        //========================================================================
        public override Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            // Collects the settings as name/value pairs under fixed keys. The enums and the int
            // timeout are stored as boxed values, not as text.
            Hashtable hash = new Hashtable();
            hash.Add("ServiceName", ServiceName);
            hash.Add("UserId", UserId);
            // The password is included only on request. When it is included, it is the stored
            // value exactly as kept, which means it is still scrambled after SetCredentials.
            if (_fIncludePassword == true)
                hash.Add("Password", Password);
            hash.Add("SqlCreationFlags", SqlCreationFlags);
            hash.Add("SelectMaxRowsMode", SelectMaxRowsMode);
            hash.Add("TableBeginQuoteChar", TableBeginQuoteChar);
            hash.Add("TableEndQuoteChar", TableEndQuoteChar);
            hash.Add("ColumnBeginQuoteChar", ColumnBeginQuoteChar);
            hash.Add("ColumnEndQuoteChar", ColumnEndQuoteChar);
            hash.Add("Timeout", Timeout);
            return hash;
        }
        //========================================================================
        public override string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            // Example: with ServiceName SVC, short info gives Oracle (Service='SVC'). Full info
            // with catalog SALES and user U1 gives Oracle (Service='SVC',  Catalog='SALES',
            // UserID='U1'), with two spaces after each comma.
            StringBuilder builder = new StringBuilder();

            builder.AppendFormat("Oracle (Service='{0}'", ServiceName);
            if (_fShortInfoOnly == true)
                builder.Append(")");
            else
            {
                builder.Append(",  ");
                // A null or empty catalog drops the Catalog part entirely, leaving only the
                // service and the user ID.
                if (String.IsNullOrEmpty(_strCatalog) == false)
                    builder.AppendFormat("Catalog='{0}',  ", _strCatalog);
                builder.AppendFormat("UserID='{0}')", UserId);
            }

            return builder.ToString();
        }
        //========================================================================
        public override bool NeedPassword()
        {
            // Reports true unconditionally. GetConnectionString always writes a Password entry,
            // even when it is empty.
            return true;
        }
        //========================================================================
        public override void SetCredentials(string _strUserId, string _strPassword)
        {
            // The password given here is treated as scrambled: setting the flag makes
            // GetConnectionString run it through UnscramblePassword. The flag stays true
            // afterwards, including when Password is later assigned plain text.
            UserId = _strUserId;
            Password = _strPassword;
            m_fPasswordIsScrambled = true;
        }
        //========================================================================
        public override void RemovePasswords()
        {
            // Only the password is cleared and the scrambled flag is kept. UnscramblePassword
            // returns an empty string for empty input, so the connection string then carries an
            // empty password.
            Password = string.Empty;
        }
        //========================================================================
        public override bool TestConnection()
        {
            // Stays false unless the connection reaches the Open state, so an exception thrown
            // while opening makes the method return false.
            bool fIsOpen = false;

            try
            {
                // GetConnectionString ignores its argument. The string is built from the stored
                // service name, user ID and password alone.
                OpenConnection(GetConnectionString(ServiceName));
                // The connection is closed again right after a successful check, so the test
                // leaves no connection open.
                fIsOpen = (Connection.State == System.Data.ConnectionState.Open);

                if (fIsOpen == true)
                    Connection.Close();
            }
            catch (System.Exception _ex)
            {
				// The exception is logged and its message is kept in m_strLastError, where callers
				// can read why the test failed.
				IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
            }

            return fIsOpen;
        }
        //========================================================================
        //===============================  OLE-DB  ===============================
        //========================================================================
        public override string GetConnectionString(string _strNotUsed)
        {
            // Example: service SVC, user U1 and plain password pw give Provider=OraOLEDB.Oracle;
            // Data Source=SVC; User ID=U1; Password=pw; with a space after each separator. Values
            // are concatenated as they are.
            string strProvider = "OraOLEDB.Oracle";
            string strConnection = "Provider=" + strProvider;

            strConnection += "; Data Source=" + ServiceName;
            strConnection += "; User ID=" + m_strUserId;
            strConnection += "; Password=";
            // Only credentials set through SetCredentials are unscrambled; passwords from the
            // constructors or from the Password setter under a false flag are used as stored.
            if (m_fPasswordIsScrambled == true)
                strConnection += UnscramblePassword(m_strPassword);
            else
                strConnection += m_strPassword;
            strConnection += ";";

            return strConnection;
        }
        //========================================================================
        private string UnscramblePassword(string _strPassword)
        {
            // Works character by character: each UTF-16 code is XORed with a fixed constant and
            // turned back into a char. XOR is its own inverse, so applying the same step to the
            // output gives back the input. Empty input yields an empty string.
            StringBuilder builder = new StringBuilder();

            foreach (char chScrambled in _strPassword)
            {
                try
                {
                    int nCode = Convert.ToInt32(chScrambled) ^ 52171;
                    builder.Append(Convert.ToChar(nCode));
                }
                catch (System.Exception)
                {
                }
            }

            return builder.ToString();
        }
        //========================================================================
        public override bool ReadCatalogs(ref StringCollection _collstrCatalogs)
        {
            // Oracle schema names are returned as the catalog list. A null reference gets a new
            // collection and an existing one is emptied first, so names from an earlier call never
            // remain. After a failure, the collection holds whatever names were added before the
            // exception.
            bool fSuccess = true;

            if (_collstrCatalogs == null)
                _collstrCatalogs = new StringCollection();
            else
                _collstrCatalogs.Clear();

            try
            {
                OpenConnection(GetConnectionString(ServiceName));

                // A single null restriction places no filter on the Schemata rowset, so every
                // schema row the provider returns is added by its SCHEMA_NAME.
                DataTable schemaTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Schemata, new object[] { null });
                foreach (DataRow schemaRow in schemaTable.Rows)
                {
                    // For each database in Schemata, add its name onto the list.
                    _collstrCatalogs.Add(schemaRow["SCHEMA_NAME"].ToString());
                }

                DataTable schemaTableIndexes = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.DbInfoLiterals, null);
                foreach (DataRow someRow in schemaTableIndexes.Rows)
                {
                    for (int i = 0; i < someRow.ItemArray.Length; i++)
                    {
                        someRow[i].ToString();
                    }
                }
            }
            catch (System.Exception _ex)
            {
				IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                fSuccess = false;
            }
            finally
            {
                // Runs on success and on failure, so no path leaves the connection open.
                CloseConnection();
            }

            return fSuccess;
        }
        //========================================================================
        public override bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {
            // The list follows the same rule as ReadCatalogs: a null reference gets a new list and
            // an existing list is cleared, so only rows from this call remain.
            bool fSuccess = true;

            //================================
            // Gets the TABLE collection
            //================================
            if (_lstTables == null)
                _lstTables = new List<TableInfo>();
            else
                _lstTables.Clear();

            try
            {
                // _strCatalog is passed along, but GetConnectionString ignores it. The catalog
                // matters only as the schema restriction below.
                OpenConnection(GetConnectionString(_strCatalog));

                // OLE DB Tables restrictions are ordered catalog, schema, table name, table type.
                // The catalog argument therefore filters by schema, and the type limits the result
                // to ordinary tables.
                DataTable tableDataTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, _strCatalog, null, "TABLE" });
                foreach (DataRow tableRow in tableDataTable.Rows)
                {
                    TableInfo tableInfo = new TableInfo();
                    tableInfo.DataTableName = tableRow["TABLE_NAME"].ToString();
                    // Column 1 of the Tables rowset is TABLE_SCHEMA. Schema SALES and table ORDERS
                    // give the display name SALES.ORDERS. A null schema becomes an empty string
                    // through DBNull.ToString, so the display name is just ORDERS.
                    tableInfo.SchemaName = tableRow[1].ToString();
                    tableInfo.DisplayName = (String.IsNullOrEmpty(tableInfo.SchemaName)) ? "" : tableInfo.SchemaName + ".";
                    tableInfo.DisplayName += tableInfo.DataTableName;

                    _lstTables.Add(tableInfo);
                }

                // System tables come from GetSchema with the same restriction order and are
                // appended after the user tables, built the same way.
                if (_fIncludeSystemTables == true)
                {
                    tableDataTable = Connection.GetSchema("TABLES", new string[] { null, _strCatalog, null, "SYSTEM TABLE" });
                    foreach (DataRow tableRow in tableDataTable.Rows)
                    {
                        TableInfo tableInfo = new TableInfo();
                        tableInfo.DataTableName = tableRow["TABLE_NAME"].ToString();
                        tableInfo.SchemaName = tableRow[1].ToString();
                        tableInfo.DisplayName = (String.IsNullOrEmpty(tableInfo.SchemaName)) ? "" : tableInfo.SchemaName + ".";
                        tableInfo.DisplayName += tableInfo.DataTableName;

                        _lstTables.Add(tableInfo);
                    }
                }
            }
            catch (System.Exception _ex)
            {
				IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                // Any rows added before the exception stay in the list, so callers should check
                // the result before using it.
                fSuccess = false;
            }
            finally
            {
                CloseConnection();
            }

            return fSuccess;
        }
        //========================================================================
        public override bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            // Mirrors ReadDataTables, restricting the Tables rowset to the VIEW type and, when
            // requested, appending SYSTEM VIEW rows.
            bool fSuccess = true;

            //================================
            // Gets the VIEW collection
            //================================
            if (_lstViews == null)
                _lstViews = new List<TableInfo>();
            else
                _lstViews.Clear();

            try
            {
                OpenConnection(GetConnectionString(_strCatalog));

                // The catalog argument again fills the schema slot of the restriction array, so
                // only views of that schema are returned.
                DataTable viewDataTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, _strCatalog, null, "VIEW" });
                foreach (DataRow viewData in viewDataTable.Rows)
                {
                    TableInfo viewInfo = new TableInfo();
                    viewInfo.DataTableName = viewData["TABLE_NAME"].ToString();
                    // Column 1 is TABLE_SCHEMA, so the display name is schema.view, or the bare
                    // view name when the schema is empty.
                    viewInfo.SchemaName = viewData[1].ToString();
                    viewInfo.DisplayName = (String.IsNullOrEmpty(viewInfo.SchemaName)) ? "" : viewInfo.SchemaName + ".";
                    viewInfo.DisplayName += viewInfo.DataTableName;

                    _lstViews.Add(viewInfo);
                }

                if (_fIncludeSystemViews == true)
                {
                    viewDataTable = Connection.GetSchema("TABLES", new string[] { null, _strCatalog, null, "SYSTEM VIEW" });
                    foreach (DataRow viewData in viewDataTable.Rows)
                    {
                        TableInfo viewInfo = new TableInfo();
                        viewInfo.DataTableName = viewData["TABLE_NAME"].ToString();
                        viewInfo.SchemaName = viewData[1].ToString();
                        viewInfo.DisplayName = (String.IsNullOrEmpty(viewInfo.SchemaName)) ? "" : viewInfo.SchemaName + ".";
                        viewInfo.DisplayName += viewInfo.DataTableName;

                        _lstViews.Add(viewInfo);
                    }
                }
            }
            catch (System.Exception _ex)
            {
				IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                fSuccess = false;
            }
            finally
            {
                // The connection is closed on every path, including after a failed schema query.
                CloseConnection();
            }

            return fSuccess;
        }
        //========================================================================
        public override bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, string _strCatalog, string _strTableName, string _strSchemaName)
        {
            bool fSuccess = true;

            // Unlike the other readers, this always replaces the caller's reference with a fresh
            // list. Any list passed in is never modified.
            _lstColumnInfo = new List<ColumnInfo>();

            try
            {
                OpenConnection(GetConnectionString(_strCatalog));

                // Columns restrictions are ordered catalog, schema, table. The catalog slot is
                // left null, so the rows are found by schema and table name only.
                DataTable columnDataTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, _strSchemaName, _strTableName });
                foreach (DataRow columnData in columnDataTable.Rows)
                {
                    ColumnInfo columnInfo = new ColumnInfo();

                    columnInfo.ColumnName = columnData["COLUMN_NAME"].ToString();
                    // A failure for one column is logged with the column name and does not stop
                    // the loop. The column is still added with the fields assigned before the
                    // throw, and neither m_strLastError nor fSuccess changes.
                    try
                    {
                        // DATA_TYPE holds the OLE DB type code. For example, 131 gives Decimal
                        // with the name Numeric, and a DBNull code becomes an empty string that
                        // maps to Unknown and a null name. DataType is assigned first, so it
                        // survives a later throw from DESCRIPTION.
                        columnInfo.DataType = MapOracleTypeToColumnDataType(columnData["DATA_TYPE"]);
                        columnInfo.DBTypeName = MapOracleTypeNumberToOracleTypeName(columnData["DATA_TYPE"]);
                        columnInfo.Remarks = columnData["DESCRIPTION"].ToString();
                    }
                    catch (Exception _ex)
                    {
						IZLocalization.IZDumpManager.DumpException(_ex, $"ReadDataColumns _strCatalog={_strCatalog}, clm='{columnInfo.ColumnName}'");
                        string strErr = _ex.Message;
                    }

                    _lstColumnInfo.Add(columnInfo);
                }
            }
            catch (System.Exception _ex)
            {
				IZLocalization.IZDumpManager.DumpException(_ex);
                m_strLastError = _ex.Message;
                fSuccess = false;
            }
            finally
            {
                CloseConnection();
            }

            return fSuccess;
        }
        //========================================================================
        public ColumnDataType MapOracleTypeToColumnDataType(object _typeOracle)
        {
            // Unsigned codes map to the signed type of the same width, and both one-byte codes map
            // to Int8. Any code not listed is logged and reported as Unknown.
            switch (_typeOracle.ToString())
            {
                // @define DBTYPE_EMPTY            0
                case "0":
                    // The switch compares the text form of the code, so a boxed 3 and the string 3
                    // both give Int32. A null argument throws on ToString before any case is
                    // tried.
                    return ColumnDataType.Unknown;

                // @define DBTYPE_I2               2
                case "2":
                    return ColumnDataType.Int16;

                // @define DBTYPE_I4               3
                case "3":
                    return ColumnDataType.Int32;

                // @define DBTYPE_R4               4
                case "4":
                    return ColumnDataType.Float;

                // @define DBTYPE_R8               5
                case "5":
                    return ColumnDataType.Double;

                // @define DBTYPE_CY               6
                case "6":
                    // Currency is reported as Decimal, as are DECIMAL, NUMERIC and VARNUMERIC, so
                    // callers cannot tell these apart by ColumnDataType alone.
                    return ColumnDataType.Decimal;

                // @define DBTYPE_DATE             7
                case "7":
                    return ColumnDataType.Date;

                // @define DBTYPE_BSTR             8
                case "8":
                    return ColumnDataType.String;

                // @define DBTYPE_IDISPATCH        9
                case "9":
                    return ColumnDataType.Unknown;

                // @define DBTYPE_ERROR            10
                case "10":
                    return ColumnDataType.Unknown;

                // @define DBTYPE_BOOL             11
                case "11":
                    return ColumnDataType.Boolean;

                // @define DBTYPE_VARIANT          12
                case "12":
                    // A VARIANT column is reported as raw bytes rather than Unknown.
                    return ColumnDataType.ByteArray;

                // @define DBTYPE_IUNKNOWN         13
                case "13":
                    return ColumnDataType.Unknown;

                // @define DBTYPE_DECIMAL          14
                case "14":
                    return ColumnDataType.Decimal;

                // @define DBTYPE_I1               16
                case "16":
                    return ColumnDataType.Int8;

                // @define DBTYPE_UI1              17
                case "17":
                    return ColumnDataType.Int8;

                // @define DBTYPE_UI2              18
                case "18":
                    return ColumnDataType.Int16;

                // @define DBTYPE_UI4              19
                case "19":
                    return ColumnDataType.Int32;

                // @define DBTYPE_I8               20
                case "20":
                    return ColumnDataType.Int64;

                // @define DBTYPE_UI8              21
                case "21":
                    return ColumnDataType.Int64;

                // @define DBTYPE_FILETIME         64
                case "64":
                    // Both FILETIME and DBTIMESTAMP give DateTime, while DATE and DBDATE give
                    // Date.
                    return ColumnDataType.DateTime;

                // @define DBTYPE_GUID             72
                case "72":
                    return ColumnDataType.Guid;

                // @define DBTYPE_BYTES            128
                case "128":
                    return ColumnDataType.ByteArray;

                // @define DBTYPE_STR              129
                case "129":
                    return ColumnDataType.String;

                // @define DBTYPE_WSTR             130
                case "130":
                    return ColumnDataType.String;

                // @define DBTYPE_NUMERIC          131
                case "131":
                    return ColumnDataType.Decimal;

                // @define DBTYPE_DBDATE          133
                case "133":
                    return ColumnDataType.Date;

                // @define DBTYPE_DBTIME          134
                case "134":
                    return ColumnDataType.Time;

                // @define DBTYPE_DBTIMESTAMP     135
                case "135":
                    return ColumnDataType.DateTime;

                // @define DBTYPE_PROPVARIANT    138
                case "138":
                    return ColumnDataType.ByteArray;

                // @define DBTYPE_VARNUMERIC      139
                case "139":
                    return ColumnDataType.Decimal;

                // @define DBTYPE_VARSTR          200
                case "200":
                    return ColumnDataType.String;

                // @define DBTYPE_LONGVARSTR      201
                case "201":
                    return ColumnDataType.String;

                // @define DBTYPE_VARWSTR         202
                case "202":
                    return ColumnDataType.String;

                // @define DBTYPE_LONGVARWSTR     203
                case "203":
                    return ColumnDataType.String;

                // @define DBTYPE_VARBYTES        204
                case "204":
                    return ColumnDataType.ByteArray;

                // @define DBTYPE_LONGVARBYTES     205
                case "205":
                    return ColumnDataType.ByteArray;

                default:
					// The unlisted code is written to the dump log, and the column gets Unknown
					// instead of raising an error.
					IZLocalization.IZDumpManager.DumpInfoText($"MapOracleTypeToColumnDataType Unknown {_typeOracle}" );
                    return ColumnDataType.Unknown;
            }
        }
        //========================================================================
        public string MapOracleTypeNumberToOracleTypeName(object _typeOracle)
        {
            // Lists exactly the same codes as MapOracleTypeToColumnDataType and returns the OLE DB
            // type name for each. Unsigned codes keep a distinct name here even though both
            // methods map them to signed ColumnDataType values.
            switch (_typeOracle.ToString())
            {
                // @define DBTYPE_EMPTY            0
                case "0":
                    return "Empty";

                // @define DBTYPE_I2               2
                case "2":
                    return "SmallInt";

                // @define DBTYPE_I4               3
                case "3":
                    return "Integer";

                // @define DBTYPE_R4               4
                case "4":
                    return "Single";

                // @define DBTYPE_R8               5
                case "5":
                    return "Double";

                // @define DBTYPE_CY               6
                case "6":
                    return "Currency";

                // @define DBTYPE_DATE             7
                case "7":
                    return "Date";

                // @define DBTYPE_BSTR             8
                case "8":
                    return "BSTR";

                // @define DBTYPE_IDISPATCH        9
                case "9":
                    return "IDispatch";

                // @define DBTYPE_ERROR            10
                case "10":
                    return "Error";

                // @define DBTYPE_BOOL             11
                case "11":
                    return "Boolean";

                // @define DBTYPE_VARIANT          12
                case "12":
                    return "Variant";

                // @define DBTYPE_IUNKNOWN         13
                case "13":
                    return "IUnknown";

                // @define DBTYPE_DECIMAL          14
                case "14":
                    return "Decimal";

                // @define DBTYPE_I1               16
                case "16":
                    return "TinyInt";

                // @define DBTYPE_UI1              17
                case "17":
                    return "UnsignedTinyInt";

                // @define DBTYPE_UI2              18
                case "18":
                    return "UnsignedSmallInt";

                // @define DBTYPE_UI4              19
                case "19":
                    return "UnsignedInt";

                // @define DBTYPE_I8               20
                case "20":
                    return "BigInt";

                // @define DBTYPE_UI8              21
                case "21":
                    return "UnsignedBigInt";

                // @define DBTYPE_FILETIME         64
                case "64":
                    return "Filetime";

                // @define DBTYPE_GUID             72
                case "72":
                    return "Guid";

                // @define DBTYPE_BYTES            128
                case "128":
                    return "Binary";

                // @define DBTYPE_STR              129
                case "129":
                    return "Char";

                // @define DBTYPE_WSTR             130
                case "130":
                    return "WChar";

                // @define DBTYPE_NUMERIC          131
                case "131":
                    return "Numeric";

                // @define DBTYPE_DBDATE           133
                case "133":
                    return "DBDate";

                // @define DBTYPE_DBTIME           134
                case "134":
                    return "DBTime";

                // @define DBTYPE_DBTIMESTAMP      135
                case "135":
                    return "DBTimeStamp";

                // @define DBTYPE_PROPVARIANT      138
                case "138":
                    return "PropVariant";

                // @define DBTYPE_VARNUMERIC       139
                case "139":
                    return "VarNumeric";

                // @define DBTYPE_VARCHAR          200
                case "200":
                    return "VarChar";

                // @define DBTYPE_LONGVARCHAR      201
                case "201":
                    return "LongVarChar";

                // @define DBTYPE_VARWCHAR         202
                case "202":
                    return "VarWChar";

                // @define DBTYPE_LONGVARWCHAR     203
                case "203":
                    return "LongVarWChar";

                // @define DBTYPE_VARBINARY        204
                case "204":
                    return "VarBinary";

                // @define DBTYPE_LONGVARBINARY    205
                case "205":
                    return "LongVarBinary";

                default:
					IZLocalization.IZDumpManager.DumpInfoText($"MapOracleTypeNumberToOracleTypeName Unknown {_typeOracle}" );
					// The unlisted code is logged and null is returned, and ReadDataColumns stores
					// that null as the column's DBTypeName.
					return null;
            }
        }
        //========================================================================
        //========================================================================
        // Properties
        //========================================================================
        //========================================================================
        public string ServiceName
        {
            get { return m_strServiceName; }
            set { m_strServiceName = value; }
        }
        //========================================================================
        public string UserId
        {
            get { return m_strUserId; }
            set { m_strUserId = value; }
        }
        //========================================================================
        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }
        //========================================================================
        public override bool CanUnderstandSql
        {
            // The next three capability flags are fixed to true and have no setters, so instances
            // cannot change them.
            get { return true; }
        }
        //========================================================================
        public override bool HasMultipleCatalogs
        {
            get { return true; }
        }
        //========================================================================
        public override bool CanPerformFilter
        {
            get { return true; }
        }
        //========================================================================
        public override bool DataDoesNotMatchSchema
        {
            get { return m_bDataDoesNotMatchSchema; }
        }
        //========================================================================
        public override DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
        {
            // Date/time filter syntax is reported as unsupported whatever FormatDateTime produces.
            get { return DateTimeFilterSyntaxMode.NotSupported; }
        }
        //========================================================================
        public override bool MustSpecifyDataTypes
        {
            get { return false; }
        }
        //========================================================================
        public override bool MustSpecifyDataFormats
        {
            get { return false; }
        }
        //========================================================================
        public override bool IsFileDatabase
        {
            // Oracle is always treated as a server source. Filename matches this: its getter
            // returns null and its setter throws.
            get { return false;  }
        }
        //========================================================================
        public override string Filename
        {
            get { return null; }
            set { throw new System.InvalidOperationException("Database is not a file source"); }
        }
        //========================================================================
        public override string QuoteChar
        {
            // String literals are wrapped in single quotes. QuoteReplaceChar is the doubled quote,
            // which in SQL stands for one quote inside a literal: it's becomes 'it''s'.
            get { return "'"; }
        }
        //========================================================================
        public override string QuoteReplaceChar
        {
            get { return "''"; }
        }
        //========================================================================
        //========================================================================
        // Defines OLE DB specific members
        //========================================================================
        //========================================================================
        public override SqlCreationFlags SqlCreationFlags
        {
            // The full constructor writes these settings through the setters, and the settings can
            // also be changed after construction.
            get { return m_flSqlCreation; }
            set { m_flSqlCreation = value; }
        }
        //========================================================================
        public override SelectMaxRowsMode SelectMaxRowsMode
        {
            get { return m_selectMaxRowsMode; }
            set { m_selectMaxRowsMode = value; }
        }
        //========================================================================
        public override SupportedJoinOperators SupportedJoinOperators
        {
            get { return m_joinSupport; }
            set { m_joinSupport = value; }
        }

        /// <summary>
        /// All four quote properties read and write the fields initialized to brackets, and the
        /// full constructor sets them through these setters.
        /// </summary>
        public override String TableBeginQuoteChar
        {
            get { return m_strTableBeginQuoteChar; }
            set { m_strTableBeginQuoteChar = value; }
        }
        public override String TableEndQuoteChar
        {
            get { return m_strTableEndQuoteChar; }
            set { m_strTableEndQuoteChar = value; }
        }

        public override String ColumnBeginQuoteChar
        {
            get { return m_strColumnBeginQuoteChar; }
            set { m_strColumnBeginQuoteChar = value; }
        }
        public override String ColumnEndQuoteChar
        {
            get { return m_strColumnEndQuoteChar; }
            set { m_strColumnEndQuoteChar = value; }
        }
        //========================================================================
        public override string FormatDateTime(DateTime _dtm)
        {
            // Uses en-US general formatting, month before day with a 12-hour clock and AM/PM,
            // wrapped in QuoteChar. A new CultureInfo is created on every call.
            var culture = new System.Globalization.CultureInfo("en-US");
            return QuoteChar + _dtm.ToString(culture) + QuoteChar;
        }
        //========================================================================
        public override string FormatDouble(double _r)
        {
            // We need a point decimal separator
            var culture = new System.Globalization.CultureInfo("en-US");
            // en-US forces a period separator, so 1234.5 stays 1234.5 even under a current culture
            // that writes 1234,5. No group separators are added.
            return _r.ToString(culture);
        }
        //========================================================================
        public override string FormatDecimal(decimal _dec)
        {
            // We need a point decimal separator
            var culture = new System.Globalization.CultureInfo("en-US");
            // The same period separator applies to decimals, and the value's scale is kept, so
            // 2.50m gives 2.50.
            return _dec.ToString(culture);
        }
        //========================================================================
        public override string FormatBool(bool _f)
        {
            // Booleans become the numeric literals 1 and 0 rather than keywords.
            return (_f ? "1" : "0");
        }
    }
}
