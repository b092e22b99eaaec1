/*
 * Connects to a database over ODBC and serves it through the IPrinoNex data-source contract.
 * Connection details are kept as strings and built into an ODBC connection string for each driver
 * name that OpenConnection tries, in order, until one opens. Query and schema methods call
 * OpenConnection, run SQL or ODBC GetSchema requests on the shared m_conn, and call
 * CloseConnection in finally, which leaves the connection open while a transaction is pending.
 * Paged reads need three calls in order: PreExecuteSqlStatement parks an open reader in a static
 * table under a new handle, the handle overload of ExecuteSqlStatement reads pages from it, and
 * PostExecuteSqlStatement closes it. Helpers map ODBC type codes to ColumnDataType and format
 * values as SQL literals using en-US number formats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;

using PrinoNex.Model;
using IZLocalization;
using PellaRa.DataLayer;

namespace PrinoNex
{
	public class IZProgressDatabase : IPrinoNex
	{
		#region Members

		/// <summary>
		/// When true, GetConnectionString passes Password through UnscramblePassword before writing
		/// PWD. Only SetCredentials sets it; both constructors reset it to false.
		/// </summary>
		bool m_fPasswordIsScrambled = false;
		/// <summary>
		/// Returned by DataDoesNotMatchSchema; within this class it only ever holds its initial
		/// false.
		/// </summary>
		bool m_bDataDoesNotMatchSchema = false;

		string m_strHost = string.Empty;
		string m_strPort = string.Empty;
		string m_strCatalog = string.Empty;
		string m_strUserId = string.Empty;
		string m_strPassword = string.Empty;

		/// <summary>
		/// Shared by every query method. Each OpenConnection call that does not reuse a
		/// transaction's open connection replaces it with a new OdbcConnection.
		/// </summary>
		OdbcConnection m_conn = null;

		/// <summary>
		/// Holds the message of the most recent caught exception. It is not cleared on success, so
		/// GetLastError can report an error from an earlier call.
		/// </summary>
		protected string m_strLastError = string.Empty;
		SqlCreationFlags m_flSqlCreation = SqlCreationFlags.SpecifyTableQuoteChar |
			SqlCreationFlags.SpecifyColumnQuoteChar | SqlCreationFlags.SpecifyAliasQuoteChar |
			SqlCreationFlags.CreateTopNForPreview;

		// workaround to get ColumnInfoDlg and IZDataTable show the data
		// of systable sources right.
		SelectMaxRowsMode m_selectMaxRowsMode = SelectMaxRowsMode.SelectTop;

		/// <summary>
		/// Default join support. OpenConnection overwrites it with the driver's
		/// DataSourceInformation value when that lookup succeeds.
		/// </summary>
		SupportedJoinOperators m_joinSupport = SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter;

		/// <summary>
		/// While non-null, OpenConnection reuses the open connection, CloseConnection leaves it
		/// open, and every command built here is enlisted in it.
		/// </summary>
		IDbTransaction m_transaction = null;

		/// <summary>
		/// All quote characters default to a double quote; the longer constructor can override the
		/// table and column ones, and AliasQuoteChar changes only through its property.
		/// </summary>
		string m_strTableBeginQuoteChar = "\"";
		string m_strTableEndQuoteChar = "\"";
		string m_strColumnBeginQuoteChar = "\"";
		string m_strColumnEndQuoteChar = "\"";
		string m_strAliasQuoteChar = "\"";

        /// <summary>
        /// Static, so handles are shared across all instances. Maps each handle to the open reader
        /// created by PreExecuteSqlStatement.
        /// </summary>
        private static Hashtable s_htExecuteReader = new Hashtable();
        /// <summary>
        /// Holds the schema table produced for each handle, keyed like s_htExecuteReader.
        /// </summary>
        private static Hashtable s_htExecuteSchema = new Hashtable();
        /// <summary>
        /// Incremented before use, so the first handle is 1 and 0 stays free for
        /// PreExecuteSqlStatement to report failure.
        /// </summary>
        private static int s_nExecuteHandle = 0;

		#endregion

		#region Construction

		/// <summary>
		/// Stores the connection details as given and treats the password as plain text; SQL
		/// generation options keep their field defaults.
		/// </summary>
		public IZProgressDatabase(string _strHost, string _strPort, string _strCatalog, string _strUserId, string _strPassword)
		{
			m_strHost = _strHost;
			m_strPort = _strPort;
			m_strCatalog = _strCatalog;
			m_strUserId = _strUserId;
			m_strPassword = _strPassword;
			m_fPasswordIsScrambled = false;
		}

		/// <summary>
		/// Also sets the SQL generation options through their properties; AliasQuoteChar keeps its
		/// default.
		/// </summary>
		public IZProgressDatabase(string _strHost, string _strPort, string _strCatalog, string _strUserId, string _strPassword,
			SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar,
			string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
		{
			m_strHost = _strHost;
			m_strPort = _strPort;
			m_strCatalog = _strCatalog;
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

		#endregion
		
		#region private methods

		/// <summary>
		/// Uses DbConnectionStringBuilder with ODBC quoting rules, so values containing separators
		/// are braced rather than double-quoted. On any exception it records the message and
		/// returns an empty string, and OpenConnection then tries to open with that.
		/// </summary>
		public string GetConnectionString(string _strDriver)
		{
			string strConnectString = string.Empty;
			try
			{
				DbConnectionStringBuilder odbcConnectionString = new DbConnectionStringBuilder(true);

				odbcConnectionString[@"DRIVER"] = _strDriver;
				odbcConnectionString[@"DB"] = Catalog;
				odbcConnectionString[@"PORT"] = Port;
				odbcConnectionString[@"HOST"] = Host;
				odbcConnectionString[@"UID"] = UserId;
				// SetCredentials marks the stored password as scrambled, so only then is it
				// decoded before use.
				if (m_fPasswordIsScrambled)
				{
					odbcConnectionString[@"PWD"] = UnscramblePassword(Password);
				}
				else
				{
					odbcConnectionString[@"PWD"] = Password;
				}
				strConnectString = odbcConnectionString.ConnectionString;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
			}
			return strConnectString;
		}

        /// <summary>
        /// XORs each UTF-16 code unit with 0xCBCB and appends the resulting character. Because XOR
        /// is its own inverse, applying the same step to the output gives back the input. A
        /// character whose conversion throws is skipped rather than failing the whole string.
        /// </summary>
        string UnscramblePassword(string _strPassword)
		{
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < _strPassword.Length; i++)
			{
				try
				{
					strBuilder.Append(Convert.ToChar(Convert.ToInt32(_strPassword[i]) ^ 0xCBCB));
				}
				catch (Exception)
				{
				}
			}
			return strBuilder.ToString();
		}

		#endregion

		#region IPrinoNex members
		
		#region global infos
		
		public string Host
		{
			get { return m_strHost; }
			set { m_strHost = value; }
		}

		public string Port
		{
			get { return m_strPort; }
			set { m_strPort = value; }
		}

		public string Catalog
		{
			get { return m_strCatalog; }
			set { m_strCatalog = value; }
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
		/// Password is returned exactly as stored, so after SetCredentials it is the scrambled
		/// form; the table does not record whether it is scrambled.
		/// </summary>
		public Hashtable GetConnectInfo(bool _fIncludePassword)
		{
			Hashtable hashRetVal = new Hashtable();
			hashRetVal.Add("Host", Host);
			hashRetVal.Add("Port", Port);
			hashRetVal.Add("Catalog", Catalog);
			hashRetVal.Add("UserId", UserId);
			if (_fIncludePassword)
				hashRetVal.Add("Password", Password);
			hashRetVal.Add("SqlCreationFlags", SqlCreationFlags);
			hashRetVal.Add("SelectMaxRowsMode", SelectMaxRowsMode);
			hashRetVal.Add("TableBeginQuoteChar", TableBeginQuoteChar);
			hashRetVal.Add("TableEndQuoteChar", TableEndQuoteChar);
			hashRetVal.Add("ColumnBeginQuoteChar", ColumnBeginQuoteChar);
			hashRetVal.Add("ColumnEndQuoteChar", ColumnEndQuoteChar);
			return hashRetVal;
		}

		/// <summary>
		/// _strCatalog is ignored; the long form uses the Catalog property. With Host "db1", the
		/// short form is "PROGRESS (Host='db1')". The password never appears.
		/// </summary>
		public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.AppendFormat("PROGRESS (Host='{0}'", Host);
			if (_fShortInfoOnly)
			{
				strBuilder.Append(")");
			}
			else
			{
				strBuilder.AppendFormat(", Port='{0}', Catalog='{1}', UserID='{2}')",
					Port, Catalog, UserId);
			}
			return strBuilder.ToString();
		}

		#endregion

		#region password support
		/// <summary>
		/// NeedPassword asks the database if it needs
		/// a password (user and password)
		/// </summary>
		/// <returns>result</returns>
		public bool NeedPassword()
		{
			// Always true, so callers always supply credentials through SetCredentials.
			return true;
		}

		/// <summary>
		/// SetCredentials sets user and password
		/// this function will be called from IZDataSourceManager
		/// only if NeedPassword returned true
		/// </summary>
		/// <param name="_strUserId">login name</param>
		/// <param name="_strPassword">password</param>
		public void SetCredentials(string _strUserId, string _strPassword)
		{
			// The password passed here must already be in scrambled form, because the flag makes
			// GetConnectionString decode it.
			UserId = _strUserId;
			Password = _strPassword;
			m_fPasswordIsScrambled = true;
		}

		/// <summary>
		/// RemovePasswords removes credentials from the
		/// database object
		/// </summary>
		public void RemovePasswords()
		{
			// Leaves m_fPasswordIsScrambled as it is; decoding an empty password still gives an
			// empty string.
			Password = String.Empty;
		}

		#endregion

		#region open/close
		/// <summary>
		/// TestConnection tries to open connection to database
		/// and closes it afterwards.
		/// </summary>
		/// <returns>success or failure</returns>
		public bool TestConnection()
		{
			// OpenConnection throws the first driver error when no driver opens; it is caught
			// here, recorded, and reported as false.
			bool fRetVal = false;
			try
			{
				OpenConnection();
				fRetVal = (Connection.State == ConnectionState.Open);
				if (fRetVal)
					Connection.Close();
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
			}
			return fRetVal;
		}

		/// <summary>
		/// GetLastError returns the last error
		/// </summary>
		/// <returns>last error</returns>
		public string GetLastError()
		{
			return m_strLastError;
		}

		#endregion

		#region executing sql statements functions

		/// <summary>
		/// Fills a DataTable named after Catalog, not after the query. Returns null on failure,
		/// with the message in m_strLastError.
		/// </summary>
		public virtual DataTable ExecuteSqlStatement(String _strSql, String _strCatalogNotUsed)
		{
			DataTable dtbl = null;

			try
			{
				OpenConnection();

				DbDataAdapter dataAdapter = GetDataAdapter(_strSql);
				dtbl = new DataTable(Catalog);
				dataAdapter.Fill(dtbl);
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex, string.Format("ExecuteSqlStatement _strSql='{0}'", _strSql));
				m_strLastError = ex.Message;
				dtbl = null;
			}
			finally
			{
				CloseConnection();
			}

			return dtbl;
		}

		/// <summary>
		/// Outside a transaction the connection stays open from this call until
		/// PostExecuteSqlStatement closes the reader. Returns 0 on failure; a positive handle must
		/// later be passed to PostExecuteSqlStatement.
		/// </summary>
		public int PreExecuteSqlStatement(IDataQueryInfo query, String _strSql, String _strCatalogNotUsed, List<Int32> _anVisibleColumnsNotUsed, out DataTable _dtSchema)
		{
			int nExecuteHandle = 0;
			_dtSchema = null;

			try
			{
				OpenConnection();

				// Outside a transaction the reader is created with CommandBehavior.CloseConnection, so
				// closing it in PostExecuteSqlStatement also closes m_conn.
				IDataReader dataReader = ExecuteSqlStatement(_strSql);
				// The schema describes the result columns before any row is read.
				_dtSchema = dataReader.GetSchemaTable();

				// store reader, schema and openCounter in map
				s_nExecuteHandle++;
				s_htExecuteReader.Add(s_nExecuteHandle, dataReader);
                s_htExecuteSchema.Add(s_nExecuteHandle, _dtSchema);
				nExecuteHandle = s_nExecuteHandle;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex, string.Format("PreExecuteSqlStatement _strSql='{0}'", _strSql));
				m_strLastError = ex.Message;
			}

			return nExecuteHandle;
		}

        /// <summary>
        /// Rows come from the reader's current position, and the reader only moves forward, so
        /// successive calls with one handle return consecutive pages. _nStartRecord appears only in
        /// the logged message.
        /// </summary>
        public DataRecordTable ExecuteSqlStatement(Int32 _nExecuteHandle, IDataQueryInfo query, Int32 _nStartRecord, Int32 _nMaxRecords, int numCompositeKeys = 0)
		{
			DataRecordTable dtbl = null;
			try
			{
				// get datareader for handle
				IDataReader dataReader = s_htExecuteReader[_nExecuteHandle] as IDataReader;

				// Each record has room for numCompositeKeys extra slots after the data. GetValues
				// fills only the first FieldCount entries, so with 5 fields and 2 keys each record
				// has 7 slots and 5 are filled.
				dtbl = new DataRecordTable(dataReader.FieldCount + numCompositeKeys);
				int i = 0;
				// The count is tested before Read so that no row is consumed past the page;
				// reversing the order would drop one row between pages. With _nMaxRecords 0 an
				// empty table comes back and the reader does not move.
				while (i < _nMaxRecords && dataReader.Read())
				{
					object[] aobjRecord = dtbl.NewRecord();
					dataReader.GetValues(aobjRecord);
					dtbl.Add(aobjRecord);
					i++;
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex, string.Format("ExecuteSqlStatement _nExecuteHandle={0}, _nStartRecord={1}, _nMaxRecords='{2}'", _nExecuteHandle, _nStartRecord, _nMaxRecords));
				m_strLastError = ex.Message;
				dtbl = null;
			}
			return dtbl;
		}

        /// <summary>
        /// Closing the reader also closes the connection when it was opened outside a transaction.
        /// The entry is set to null rather than removed, so a second call with the same handle, or
        /// an unknown handle, takes the CloseConnection branch.
        /// </summary>
        public void PostExecuteSqlStatement(Int32 _nExecuteHandle, IDataQueryInfo query)
		{
			try
			{
				// get datareader for handle
				IDataReader dataReader = s_htExecuteReader[_nExecuteHandle] as IDataReader;

				if (dataReader != null)
					dataReader.Close();
				else
					CloseConnection();
				s_htExecuteReader[_nExecuteHandle] = null;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex, "PostExecuteSqlStatement");
				m_strLastError = ex.Message;
			}
		}

		/// <summary>
		/// Names and table are joined as given, without quoting. Table "T" with columns a and b
		/// gives "SELECT a, b FROM T"; a null collection gives "SELECT * FROM T".
		/// </summary>
		public virtual string GetSelectStatement(String _strTableName, StringCollection _collstrColumnNames)
		{
			string strSql = "SELECT ";
			if (_collstrColumnNames == null)
			{
				strSql += "*";
			}
			else
			{
				for (int i = 0; i < _collstrColumnNames.Count; i++)
				{
					strSql += _collstrColumnNames[i];
					if (i != _collstrColumnNames.Count - 1)
						strSql += ", ";
				}
			}
			strSql += " FROM ";
			strSql += _strTableName;
			return strSql;
		}

		#endregion

		#region querying of schema information

		/// <summary>
		/// Always reports no catalog list, matching HasMultipleCatalogs returning false.
		/// </summary>
		public virtual bool ReadCatalogs(ref StringCollection _collstrCatalogs)
		{
			return false;
		}
		
		/// <summary>
		/// Reuses and clears the caller's list, or creates one. User tables are added in a first
		/// pass and system tables in a second, so all user tables come first. DisplayName is
		/// "schema.table", or just the table name when the schema is empty.
		/// </summary>
		public virtual bool ReadDataTables(String _strCatalogNotUsed, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
		{
			bool fRet = true;
			if (_lstTables == null)
				_lstTables = new List<TableInfo>();
			else
				_lstTables.Clear();

			try
			{
				OpenConnection();

				// All three restrictions are null, so every catalog, schema and table is returned
				// and filtered by TABLE_TYPE below.
				DataTable dtbl = m_conn.GetSchema("Tables", new string[] { null, null, null });
				foreach (DataRow dataRow in dtbl.Rows)
				{
					if (dataRow["TABLE_TYPE"].ToString() == "TABLE")
					{
						TableInfo ti = new TableInfo();
						ti.DataTableName = dataRow["TABLE_NAME"].ToString();
						ti.SchemaName = dataRow["TABLE_SCHEM"].ToString();
						ti.DisplayName = (string.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
						_lstTables.Add(ti);
					}
				}

				if (_fIncludeSystemTables)
				{
					foreach (DataRow dataRow in dtbl.Rows)
					{
						if (dataRow["TABLE_TYPE"].ToString() == "SYSTEM TABLE")
						{
							TableInfo ti = new TableInfo();
							ti.DataTableName = dataRow["TABLE_NAME"].ToString();
							ti.SchemaName = dataRow["TABLE_SCHEM"].ToString();
							ti.DisplayName = (string.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
							_lstTables.Add(ti);
						}
					}
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
				fRet = false;
			}
			finally
			{
				CloseConnection();
			}

			return fRet;
		}

		/// <summary>
		/// Same two-pass order as ReadDataTables, using the "Views" collection and the VIEW and
		/// SYSTEM VIEW types.
		/// </summary>
		public virtual bool ReadDataViews(String _strCatalogNotUsed, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
		{
			bool fRet = true;
			if (_lstViews == null)
				_lstViews = new List<TableInfo>();
			else
				_lstViews.Clear();

			try
			{
				OpenConnection();

				DataTable dtbl = m_conn.GetSchema("Views", new string[] { null, null, null });
				foreach (DataRow dataRow in dtbl.Rows)
				{
					if (dataRow["TABLE_TYPE"].ToString() == "VIEW")
					{
						TableInfo ti = new TableInfo();
						ti.DataTableName = dataRow["TABLE_NAME"].ToString();
						ti.SchemaName = dataRow["TABLE_SCHEM"].ToString();
						ti.DisplayName = (string.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
						_lstViews.Add(ti);
					}
				}

				if (_fIncludeSystemViews)
				{
					foreach (DataRow dataRow in dtbl.Rows)
					{
						if (dataRow["TABLE_TYPE"].ToString() == "SYSTEM VIEW")
						{
							TableInfo ti = new TableInfo();
							ti.DataTableName = dataRow["TABLE_NAME"].ToString();
							ti.SchemaName = dataRow["TABLE_SCHEM"].ToString();
							ti.DisplayName = (string.IsNullOrEmpty(ti.SchemaName) ? "" : ti.SchemaName + ".") + ti.DataTableName;
							_lstViews.Add(ti);
						}
					}
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
				fRet = false;
			}
			finally
			{
				CloseConnection();
			}

			return fRet;
		}

		/// <summary>
		/// Always replaces the caller's list. Only the table name restricts the lookup; _strCatalog
		/// and _strSchemaName are not used, so same-named tables in other schemas add their columns
		/// as well.
		/// </summary>
		public virtual bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, String _strCatalog, String _strTableName, String _strSchemaName)
		{
			bool fRet = true;
			_lstColumnInfo = new List<ColumnInfo>();
			try
			{
				OpenConnection();

				DataTable dtblColumns = m_conn.GetSchema("Columns", new string[] { null, null, _strTableName, null });
				foreach (DataRow dataRow in dtblColumns.Rows)
				{
					// build Item
					ColumnInfo ci = new ColumnInfo();
					ci.ColumnName = dataRow["COLUMN_NAME"].ToString();
					// Per-column guard: if reading the type fields fails, the column is still
					// added with only its name set, and m_strLastError is left unchanged.
					try
					{
						string strProgressDataType = dataRow["DATA_TYPE"].ToString();
						string strTypeName = dataRow["TYPE_NAME"].ToString();
						ci.DBTypeName = strTypeName;
						// DATA_TYPE holds the numeric ODBC code, converted to text here; "4" maps
						// to Int32.
						ci.DataType = MapProgressTypeToColumnDataType(strProgressDataType);
						ci.Remarks = dataRow["REMARKS"].ToString();
					}
					catch (Exception ex)
					{
						IZDumpManager.DumpException(ex, string.Format("ReadDataColumns clm='{0}'", ci.ColumnName));
						string strError = ex.Message;
					}
					_lstColumnInfo.Add(ci);
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
				fRet = false;
			}
			finally
			{
				CloseConnection();
			}

			return fRet;
		}

		#endregion

		#region querying of data

		public virtual DataTable ReadTableSchema(String _strCatalogNotUsed, String _strTableName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// The table name is concatenated unquoted, so the caller must pass it already quoted if
		/// needed. The result table is named after _strTable.
		/// </summary>
		public virtual DataTable ReadTableContents(String _strCatalogNotUsed, String _strTable)
		{
			DataTable dtblRetVal = null;
			try
			{
				OpenConnection();

				String strSql = "SELECT * FROM " + _strTable;
				DbDataAdapter dataAdapter = GetDataAdapter(strSql);
				dtblRetVal = new DataTable(_strTable);
				dataAdapter.Fill(dtblRetVal);
			}

			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
				dtblRetVal = null;
			}
			finally
			{
				CloseConnection();
			}
			return dtblRetVal;
		}

		/// <summary>
		/// Returns 0 both on error and for an empty table. The reader is opened with
		/// CloseConnection outside a transaction, so closing it also closes m_conn.
		/// </summary>
		public virtual int ReadTableNumberOfRows(String _strCatalogNotUsed, String _strTable)
		{
			Int32 nRetVal = 0;
			try
			{
				OpenConnection();

				String strSql = "SELECT COUNT(*) AS Anzahl FROM " + _strTable;
				IDataReader dataReader = ExecuteSqlStatement(strSql);

				if (dataReader.Read())
				{
					// Converting through the string accepts whichever integer type the driver
					// returns for COUNT(*).
					nRetVal = Convert.ToInt32(dataReader["Anzahl"].ToString());
				}

				dataReader.Close();
			}

			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = ex.Message;
			}
			return nRetVal;
		}

		/// <summary>
		/// View definitions are not read; the result is always empty.
		/// </summary>
		public virtual string ReadViewSqlCommand(String _strCatalogNotUsed, String _strView)
		{
			return string.Empty;
		}

		#endregion

		#region querying of relation information

        /// <summary>
        /// Relations are not read; the result is always a new empty list.
        /// </summary>
        public IList<DataRelationInfo> GetRelations(string catalog)
        {
            return new List<DataRelationInfo>();
        }

		#endregion
		
		#region dynamic configuration
		
		/// <summary>
		/// Takes effect on the next OpenConnection, which rebuilds the connection string.
		/// </summary>
		public void SetHost(string strDatabaseSource)
		{
			Host = strDatabaseSource;
		}

		/// <summary>
		/// Has no effect; commands keep the driver's default timeout.
		/// </summary>
		public void SetTimeout(int timeout)
		{
		}
		#endregion

		#region capabilities

		/// <summary>
		/// These capability flags are constants, except DataDoesNotMatchSchema, which reads a
		/// field.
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
				return false;
			}
		}

		public bool CanPerformFilter
		{
			get
			{
				return true;
			}
		}

		public bool DataDoesNotMatchSchema
		{
			get
			{
				return m_bDataDoesNotMatchSchema;
			}
		}

		public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
		{
			get
			{
				return DateTimeFilterSyntaxMode.AllOfThem;
			}
		}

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
		/// Not a file source: the getter gives null and the setter always throws.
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

		#endregion
		#endregion

		#region IDatabase Member
		/// <summary>
		/// Driver names are tried in array order, and each attempt builds a new OdbcConnection from
		/// GetConnectionString. The first one that opens ends the loop. If none opens, the first
		/// exception caught is rethrown so the caller sees the earliest failure.
		/// </summary>
		public void OpenConnection()
		{									
			// The order decides which installed driver wins when several are present.
			String[] astrDrivers = new String[] 
			{
				"Progress OpenEdge 10.1B driver", // 3B 0011000
				"Progress OpenEdge 10.1C driver", // 3B 0001100 
				"Progress OpenEdge 10.1D driver", // 3B 0001101
				"Progress OpenEdge 10.1E driver", // 3B 0001110
				"Progress OpenEdge 10.2A driver", // 3C 0011100
				"Progress OpenEdge 10.2B driver", // 3D 0011101
				"Progress OpenEdge 10.2C driver", // 3D 0011110
				"Progress OpenEdge 10.3A driver", // 3E 0011110
				"Progress OpenEdge 11.5 Driver", 
				"Progress OpenEdge 11.5.1 driver", // 3F 0011111
				"Progress OpenEdge 11.6 Driver", // 40 "0100000"
				"Progress OpenEdge 11.1 driver", // 3F 1011111
				"Progress OpenEdge 11.2 driver", // 40 1100000
				"Progress OpenEdge 11.3 driver", // 41 1100100
				"Progress OpenEdge 11.3.1 driver", // 42 1111011
				"Progress OpenEdge 11.3.2 driver", // 43 1011101
				"Progress OpenEdge 11 driver", // 44 1010110                    
				"Progress OpenEdge 11.4 driver"	// 45 1111010 
			};

			// A pending transaction keeps using its open connection.
			if (m_transaction != null && m_conn != null && m_conn.State == ConnectionState.Open)
				return;

			bool fConnection = false;
			Exception exc = null;

			foreach (String strDriver in astrDrivers)
			{
				try
				{
					String strConnectString = GetConnectionString(strDriver);
					m_conn = new OdbcConnection(strConnectString);
					
					if (m_conn.State != ConnectionState.Open)
					{
						m_conn.Open();

						// Set right after Open, so a failure in the schema lookup below does not
						// make the loop try the next driver.
						fConnection = true;

						try
						{
							DataTable dtblInfos = m_conn.GetSchema("DataSourceInformation");
							foreach (DataRow dataRow in dtblInfos.Rows)
							{
								// just to check. OdbcConnection returns in Progress reliable info about join support
								SupportedJoinOperators = (SupportedJoinOperators)dataRow["SupportedJoinOperators"];
							}
						}
						catch (Exception ex)
						{
							IZDumpManager.DumpException(ex);
							String strError = ex.Message;
						}
					}
				}

				catch (Exception ex)
				{
					// Only the first failure is kept; later driver errors are logged only.
					if (exc == null)
						exc = ex;

					IZDumpManager.DumpException(ex);
					String strError = ex.Message;
				}

				if (fConnection)
					return;
			}

			if (exc != null)
				throw exc;
		}

		/// <summary>
		/// Does nothing while a transaction is set. Every exception is swallowed, including the one
		/// raised when m_conn was never created.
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
			}
		}

		public OdbcConnection Connection
		{
			get
			{
				return m_conn;
			}
			set
			{
				m_conn = value;
			}
		}

		/// <summary>
		/// Uses Connection as it is; the caller must have opened it.
		/// </summary>
		public virtual IDbCommand GetDbCommand(String _strSql)
		{
			IDbCommand dbCommand = new OdbcCommand(_strSql, Connection);

			if (m_transaction != null)
			{
				dbCommand.Transaction = m_transaction;
			}

			return dbCommand;
		}

		public virtual DbDataAdapter GetDataAdapter(String _strSql)
		{
			IDbCommand dbCommand = GetDbCommand(_strSql);
			DbDataAdapter dataAdapter = new OdbcDataAdapter(dbCommand as OdbcCommand);
			return dataAdapter;
		}

		/// <summary>
		/// Requires m_conn to be open. Commit and Rollback clear m_transaction but do not close the
		/// connection; a later CloseConnection call closes it.
		/// </summary>
		public IDbTransaction BeginTransaction()
		{
			m_transaction = m_conn.BeginTransaction();
			return m_transaction;
		}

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
			if (m_transaction != null)
			{
				m_transaction.Rollback();
			}

			m_transaction = null;
		}

		/// <summary>
		/// A transaction set here gets the same treatment as one from BeginTransaction in
		/// OpenConnection, CloseConnection and command enlistment.
		/// </summary>
		public IDbTransaction Transaction
		{
			get
			{
				return m_transaction;
			}
			set
			{
				m_transaction = value;
			}
		}

		/// <summary>
		/// Requires m_conn to be open. Exceptions are logged and rethrown to the caller.
		/// </summary>
		public IDataReader ExecuteSP(String _strSPName, IDataParameterCollection _parms)
		{
			OdbcDataReader dataReader = null;

			try
			{
				OdbcCommand command = new OdbcCommand();

				// zuweisen der Verbindung für diesen Befehl
				command.Connection = m_conn;
				command.CommandText = _strSPName;
				command.CommandType = CommandType.StoredProcedure;

				// ggf. verbinden mit aktuellem Transaktionsobjekt
				if (m_transaction != null)
				{
					command.Transaction = m_transaction as OdbcTransaction;
				}

				if (_parms != null)
				{
					// Every entry must be an OdbcParameter, or the loop throws. Only name and
					// value are copied, so direction, type and size are not carried over.
					foreach (OdbcParameter param in _parms)
					{
						OdbcParameter par = new OdbcParameter(param.ParameterName, param.Value);
						command.Parameters.Add(par);
					}
				}

				// Outside a transaction, closing the returned reader closes m_conn.
				dataReader = m_transaction != null ? command.ExecuteReader() : command.ExecuteReader(CommandBehavior.CloseConnection);
				// The parameters are cleared after the reader is created, so the command does not
				// keep the copies.
				command.Parameters.Clear();
			}

			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				throw ex;
			}

			return dataReader;
		}

		/// <summary>
		/// Requires m_conn to be open, and the caller owns the returned reader. Outside a
		/// transaction, closing the reader also closes m_conn.
		/// </summary>
		public IDataReader ExecuteSqlStatement(String _strSql)
		{
			OdbcDataReader dataReader = null;

			try
			{
				OdbcCommand command = new OdbcCommand();

				// zuweisen der Verbindung für diesen Befehl
				command.Connection = m_conn;
				command.CommandText = _strSql;
				command.CommandType = CommandType.Text;

				// ggf. verbinden mit aktuellem Transaktionsobjekt
				if (m_transaction != null)
				{
					command.Transaction = m_transaction as OdbcTransaction;
				}

				dataReader = m_transaction != null ? command.ExecuteReader() : command.ExecuteReader(CommandBehavior.CloseConnection);
			}

			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				throw ex;
			}

			return dataReader;
		}

		/// <summary>
		/// Opens the existing m_conn itself when it is closed, without the driver loop, so
		/// OpenConnection must have created m_conn before. Closes it afterwards only if this call
		/// opened it. Returns the affected row count reported by the driver.
		/// </summary>
		public int ExecuteNonQuerySqlStatement(String _strSql)
		{
			int nRetVal = 0;
			bool fAlreadyOpen = (m_conn.State == ConnectionState.Open);
			try
			{
				if (!fAlreadyOpen)
					m_conn.Open();

				OdbcCommand command = new OdbcCommand();

				// zuweisen der Verbindung für diesen Befehl
				command.Connection = m_conn;
				command.CommandText = _strSql;
				command.CommandType = CommandType.Text;

				// ggf. verbinden mit aktuellem Transaktionsobjekt
				if (m_transaction != null)
				{
					command.Transaction = m_transaction as OdbcTransaction;
				}

				nRetVal = command.ExecuteNonQuery();
			}

			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				throw ex;
			}
			finally
			{
				if (!fAlreadyOpen)
					CloseConnection();
			}
			return nRetVal;
		}
		#endregion

		#region Formatierungsvorschriften für SQL Teilstrings

		/// <summary>
		/// Keys are ODBC SQL type codes given as strings. Code "1" maps to String, and any code
		/// not listed maps to Unknown.
		/// </summary>
		public ColumnDataType MapProgressTypeToColumnDataType(String _strProgressDataType)
		{
			// Codes are compared as strings, matching the text ReadDataColumns reads from
			// DATA_TYPE. Both "6" and "7" map to Decimal, and both "12" and "1" map to String.
			switch (_strProgressDataType)
			{
				case "4": return ColumnDataType.Int32; // "INTEGER"
				case "12": return ColumnDataType.String; // "CHARACTER"
				case "5": return ColumnDataType.Double; // "DOUBLE"
				case "-5": return ColumnDataType.Int64; // "BIGINT"
				case "6": return ColumnDataType.Decimal; // "NUMERIC"
				case "7": return ColumnDataType.Decimal; // "DECIMAL"
				case "2": return ColumnDataType.Float; // "FLOAT"
				case "-3": return ColumnDataType.ByteArray; // "VARBINARY"
				case "-7": return ColumnDataType.Boolean; // "BIT"
				case "1": return ColumnDataType.String; // "NCHAR
				case "91": return ColumnDataType.Date; // "DATE" 
				case "92": return ColumnDataType.Time; // "TIME"
				case "93": return ColumnDataType.DateTime; // "TIMESTAMP"
				default: return ColumnDataType.Unknown;
			}
		}

		/// <summary>
		/// The single quote wraps string literals, and QuoteReplaceChar doubles it inside them.
		/// </summary>
		public virtual String QuoteChar
		{
			get
			{
				return @"'";
			}
		}

		public virtual String QuoteReplaceChar
		{
			get
			{
				return @"''";
			}
		}

		#endregion

		#region properties

		public SqlCreationFlags SqlCreationFlags
		{
			get { return m_flSqlCreation; }
			set { m_flSqlCreation = value; }
		}

		public SelectMaxRowsMode SelectMaxRowsMode
		{
			get { return m_selectMaxRowsMode; }
			set { m_selectMaxRowsMode = value; }
		}

		public SupportedJoinOperators SupportedJoinOperators
		{
			get { return m_joinSupport; }
			set { m_joinSupport = value; }
		}

		public string TableBeginQuoteChar
		{
			get { return m_strTableBeginQuoteChar; }
			set { m_strTableBeginQuoteChar = value; }
		}

		public string TableEndQuoteChar
		{
			get { return m_strTableEndQuoteChar; }
			set { m_strTableEndQuoteChar = value; }
		}

		public string ColumnBeginQuoteChar
		{
			get { return m_strColumnBeginQuoteChar; }
			set { m_strColumnBeginQuoteChar = value; }
		}

		public string ColumnEndQuoteChar
		{
			get { return m_strColumnEndQuoteChar; }
			set { m_strColumnEndQuoteChar = value; }
		}

		public string AliasQuoteChar
		{
			get { return m_strAliasQuoteChar; }
			set { m_strAliasQuoteChar = value; }
		}

		#endregion

		#region formatting functions on database level

		/// <summary>
		/// O'Neil becomes 'O''Neil'. A null argument throws.
		/// </summary>
		public virtual string FormatString(string _str)
		{
			string strRetVal = QuoteChar + _str.Replace(QuoteChar, QuoteReplaceChar) + QuoteChar;
			return strRetVal;
		}

		/// <summary>
		/// Only the date is written, as yyyy-MM-dd between # characters; the time of day is
		/// dropped.
		/// </summary>
		public virtual string FormatDateTime(DateTime _dtm)
		{
			CultureInfo prgr_DE_Info = new CultureInfo("en-US");
			string strRetVal = @"#" + _dtm.ToString(@"yyyy-MM-dd", prgr_DE_Info) + @"#";
			return strRetVal;
		}

		/// <summary>
		/// The en-US culture makes the decimal separator a period whatever the thread culture. The
		/// default format adds no grouping, so 1234.5 becomes "1234.5".
		/// </summary>
		public virtual string FormatDouble(double _r)
		{
			CultureInfo prgr_DE_Info = new CultureInfo("en-US");
			string strRetVal = _r.ToString(prgr_DE_Info);
			return strRetVal;
		}

		public virtual string FormatDecimal(decimal _dec)
		{
			CultureInfo prgr_DE_Info = new CultureInfo("en-US");
			string strRetVal = _dec.ToString(prgr_DE_Info);
			return strRetVal;
		}

		/// <summary>
		/// Booleans are written as the numeric literals 0 and 1.
		/// </summary>
		public virtual string FormatBool(bool _f)
		{
			if (_f == false)
				return "0";
			else
				return "1";
		}

		#endregion
	}
}
