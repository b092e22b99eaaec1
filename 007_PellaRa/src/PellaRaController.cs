/*
 * Exposes a join designer and its query results to a host that passes window handles and indexes
 * as plain integers. CreatePellaRaController must run first: it sets the thread culture and
 * creates the JoinDesignerManager that nearly every other member reads, either directly or through
 * DataQueryInfoList. The Open*Dialog methods show modal forms owned by the caller's window and
 * rebuild the manager's query list from what the user confirms. The Get* methods then read joins,
 * columns and rows by zero-based index. Dynamic filters, stored passwords, dump files and timing
 * stamps are handled against the same shared manager or in static state.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using PrinoNex;
using PrinoNex.Implementation;
using PellaRa.DataLayer;
using PellaRa.GUI;
using IZLocalization;
using System.Globalization;

namespace PellaRa
{
	public class PellaRaController
	{
		/// <summary>
		/// Last handle given out by CreateTimeStamp; it is static, so handles keep counting up
		/// across every controller instance, starting at 1.
		/// </summary>
		private static int s_nTimeStampHandle = 0;
		/// <summary>
		/// Maps each timestamp handle to the time it was created. It is created on first use and
		/// entries are never removed.
		/// </summary>
		private static Hashtable s_htTimeStamps = null;
		public IJoinDesignerManager JoinDesignerManager { get; set; }

		/// <summary>
		/// Join designer form from the most recent OpenJoinDialog call that showed it. It is
		/// replaced only on that path, and GetFormHandle reads it.
		/// </summary>
		protected JoinDesignerForm m_frm;
		protected bool m_fShowErrorMessage = true;
		/// <summary>
		/// Owner window handle from the latest dialog call. It is wrapped in MfcWindowWrapper and
		/// passed to ShowDialog so each form is modal to the caller's window.
		/// </summary>
		protected int m_hwndOwner;
		protected int m_cnErrorMessages;

		private static PellaRaController s_ctrllr;

		private PellaRaController()
		{
		}

		public static PellaRaController GetPellaRaController()
		{
			// A single shared instance is created lazily. RemovePellaRaController disposes its
			// last join designer form and its manager so the next call starts fresh.
			if (s_ctrllr == null)
				s_ctrllr = new PellaRaController();

			return s_ctrllr;
		}

		public static void RemovePellaRaController()
		{
			if (s_ctrllr != null)
			{
				// The form is disposed before the manager, and the static field is then cleared so
				// GetPellaRaController builds a new instance.
				s_ctrllr.m_frm?.Dispose();
				if (s_ctrllr.JoinDesignerManager != null)
					s_ctrllr.JoinDesignerManager.Dispose();
			}

			s_ctrllr = null;
		}

		/// <summary>
		/// Sets the culture on the calling thread only, so resource strings and formatting on that
		/// thread follow the given LCID. It then builds the manager the other members depend on. It
		/// always returns true; an unknown LCID throws from CultureInfo instead of returning false.
		/// </summary>
		public bool CreatePellaRaController(int _nLcid, string _strProductName, bool _fNoVisibleGui, bool _fEditSqlAllowed, bool sqlInErrorsAllowed)
		{
			bool fResult = true;
			var culture = new CultureInfo(_nLcid);
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;

			JoinDesignerManager = PellaRaFactory.CreateJoinDesignerManager(_fNoVisibleGui, _fEditSqlAllowed);
			JoinDesignerManager.SqlInErrorsAllowed = sqlInErrorsAllowed;

			return fResult;
		}

		public bool OpenJoinDialog(int _hwndOwner, bool _fChangeMode)
		{
			bool fResult = false;

			try
			{
				// get handle of calling windows -> set in dialog template
				m_hwndOwner = _hwndOwner;
				// Each Open*Dialog call wraps the raw integer handle so WinForms can use the
				// caller's window as the dialog owner.
				IWin32Window win = new MfcWindowWrapper(m_hwndOwner);

				// open form in primary mode
				bool fUseSqlEdit = (_fChangeMode && JoinDesignerManager.UserDefinedSqlStatement);
				bool fShowSqlStatement = false;
				if (!fUseSqlEdit)
				{
					// The form of the last call is kept for GetFormHandle until the next one.
					m_frm?.Dispose();
					m_frm = new JoinDesignerForm(this, JoinDesignerManager, _fChangeMode);
					DialogResult res = m_frm.ShowDialog(win);

					// OK builds the query list from the designed joins. Ignore means the user
					// asked to see the SQL, so the code switches to SQL mode and shows the
					// generated view text. Any other result leaves fResult false.
					if (res == DialogResult.OK)
						fResult = JoinDesignerManager.CreateQueryInfoList();
					else if (res == DialogResult.Ignore)
					{
						fShowSqlStatement = true;
						JoinDesignerManager.UserDefinedSqlStatement = true;
						fUseSqlEdit = true;
					}
					else
						fResult = false;
				}

				if (fUseSqlEdit)
				{
					var sqlDlg = new EditSqlForm(JoinDesignerManager);
					// With fShowSqlStatement the dialog starts from the designer's generated SQL.
					// Otherwise it starts from the stored user statement and is read-only when
					// editing is not allowed.
					if (fShowSqlStatement)	// show sql statement
						sqlDlg.SqlStatement = JoinDesignerManager.GetSqlViewText();
					else
					{                       // edit sql
						sqlDlg.SqlStatement = JoinDesignerManager.GetUserDefinedSqlStatement();
						if (!JoinDesignerManager.EditSqlAllowed)
							sqlDlg.ReadonlyModus = true;
					}

					if (sqlDlg.ShowDialog(win) == DialogResult.OK)
						fResult = JoinDesignerManager.CreateQueryFromSqlStatement(sqlDlg.SqlStatement, fShowSqlStatement, null);
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				// dump, message box, cancel wizzard
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.InternalError") + "\r\n\r\n" + IZResourceManager.GetString("Database.WizardAborted"));
				fResult = false;
			}

			return fResult;
		}

		public bool OpenSqlEditDialog(int _hwndOwner)
		{
			bool fResult = false;

			try
			{
				// get handle of calling windows -> set in dialog template
				m_hwndOwner = _hwndOwner;
				IWin32Window win = new MfcWindowWrapper(m_hwndOwner);
				DialogResult res = DialogResult.None;

				// This connect manager carries the SQL text and active data source through either
				// branch to the shared CreateQueryFromSqlStatement call at the end.
				var connectMgr = PellaRaFactory.CreateConnectManager(JoinDesignerManager, true, false);   // show SQL Panel, no advanced button

				if (JoinDesignerManager.UserDefinedSqlStatement)
				{
					// This requires at least one query. The first query's data source becomes the
					// active one, so the edited statement is parsed against that source.
					connectMgr.ActiveDataSource = JoinDesignerManager.DataQueryInfoList[0].DataSourceInfo;      // set active datasource otherwise table and column shema will be corrupt
					
					var sqlDlg = new EditSqlForm(JoinDesignerManager);
					sqlDlg.SqlStatement = JoinDesignerManager.GetUserDefinedSqlStatement();
					if (!JoinDesignerManager.EditSqlAllowed)
						sqlDlg.ReadonlyModus = true;

					res = sqlDlg.ShowDialog(win);
					if (res == DialogResult.OK)
						connectMgr.SqlStatement = sqlDlg.SqlStatement;
				}
				else
				{
						
					string strMessage = IZResourceManager.GetString("Database.ExclamationUserWantsToEditSql");
					// When no user SQL exists yet, the user must confirm the switch. Answering No
					// returns false without touching the manager.
					res = MessageBox.Show(win, strMessage, IZErrorManager.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
					
					if (res == DialogResult.No)
						return false;

					// ConnectDataSourceForm is expected to leave the chosen data source and typed
					// SQL in connectMgr. Both are read after an OK result.
					var connectDlg = new ConnectDataSourceForm(connectMgr, false, true);
					res = connectDlg.ShowDialog(win);
				}

				// Only an OK from whichever dialog ran marks the statement as user-defined and
				// rebuilds the queries from it.
				if (res == DialogResult.OK)
				{
					JoinDesignerManager.UserDefinedSqlStatement = true;
					fResult = JoinDesignerManager.CreateQueryFromSqlStatement(connectMgr.SqlStatement, false, connectMgr.ActiveDataSource);
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				// dump, message box, cancel wizzard
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.InternalError") + "\r\n\r\n" + IZResourceManager.GetString("Database.WizardAborted"));
				fResult = false;
			}

			return fResult;
		}

		public bool OpenChangeDatasourceDialog(int hwndOwner)
		{
			bool fResult = false;

			try
			{
				// get handle of calling windows -> set in dialog template
				m_hwndOwner = hwndOwner;
				IWin32Window win = new MfcWindowWrapper(m_hwndOwner);

				var connectMgr = PellaRaFactory.CreateConnectManager(JoinDesignerManager, false, false);   // no SQL Panel, no advanced button
				// set active datasource
				connectMgr.ActiveDataSource = JoinDesignerManager.DataQueryInfoList[0].DataSourceInfo;
				// Changing the data source is only offered for a single query. With two or more,
				// an error box is shown and the method returns false.
				if(connectMgr.JoinDesignerManager.DataQueryInfoList.Count > 1)
				{
					string strMessage = IZResourceManager.GetString("Database.ErrorOnlyOneDatasourceCanBeEdit");
					MessageBox.Show(win, strMessage, "JalvoNix", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				var changeDlg = new ChangeDatasourceForm(connectMgr);
				// Returns true only when the change dialog is confirmed. Cancel falls through to
				// the false result.
				if (changeDlg.ShowDialog(win) == DialogResult.OK)
					return true;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				// dump, message box, cancel wizzard
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.InternalError") + "\r\n\r\n" + IZResourceManager.GetString("Database.WizardAborted"));
				fResult = false;
			}

			return fResult;
		}

		public bool OpenDynamicFilterDialog(int hwndOwner)
		{ 
			bool fResult = false;

			try
			{
				// get handle of calling windows -> set in dialog template
				m_hwndOwner = hwndOwner;
				IWin32Window win = new MfcWindowWrapper(m_hwndOwner);

				var connectMgr = PellaRaFactory.CreateConnectManager(JoinDesignerManager, false, false);
				connectMgr.ActiveDataSource = JoinDesignerManager.DataQueryInfoList[0].DataSourceInfo;


				// save current filter and masterdata dynamic filter
				JoinDesignerManager.DynamicFilterList = DynamicFilterController.SaveDynamicFilter(JoinDesignerManager.DataTableInfoList);

				// One filter dialog opens per filterable table, in list order. The first Cancel
				// returns false at once, and the remaining tables get no dialog.
				foreach (IDataTableInfo dataTableInfo in DynamicFilterController.GetFilterableTables(JoinDesignerManager.DataTableInfoList).ToList())
				{
					// call filter dialog for this table
					var filterDlg = new DataFilterForm(JoinDesignerManager, dataTableInfo);
					filterDlg.DisableDynamicFilterCheckBox();
					DialogResult res = filterDlg.ShowDialog(win);

					if (res == DialogResult.Cancel)
						return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				// dump, message box, cancel wizzard
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.InternalError") + "\r\n\r\n" + IZResourceManager.GetString("Database.WizardAborted"));
				fResult = false;
			}

			return fResult;
		}

		/// <summary>
		/// Applies a filter string to every filterable table without any UI. It saves the previous
		/// filters first so ResetDynamicFilter can undo the change. Problems are only written to
		/// the dump.
		/// </summary>
		public void SetDynamicFilter(string filter)
		{
			try
			{
				var connectMgr = PellaRaFactory.CreateConnectManager(JoinDesignerManager, false, false);
				connectMgr.ActiveDataSource = JoinDesignerManager.DataQueryInfoList[0].DataSourceInfo;

				// save current filter
				JoinDesignerManager.DynamicFilterList = DynamicFilterController.SaveDynamicFilter(JoinDesignerManager.DataTableInfoList);

				// set new dynamic filter
				var filterableTables = DynamicFilterController.GetFilterableTables(JoinDesignerManager.DataTableInfoList).ToList();
				// Returned error messages are logged as dump text, not shown. An exception is
				// likewise only dumped, and the caller gets no result value.
				var errorMessages = DynamicFilterController.SetDynamicFilter(filter, filterableTables);

				// dump error messages
				foreach (var msg in errorMessages)
					IZDumpManager.DumpInfoText(msg);
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
			}
		}

		/// <summary>
		/// Restores the filters saved by the last SetDynamicFilter or OpenDynamicFilterDialog call.
		/// Without such a call there is no saved list to restore.
		/// </summary>
		public void ResetDynamicFilter()
		{
			try
			{
				// restore filter settings
				DynamicFilterController.LoadDynamicFilter(JoinDesignerManager.DataTableInfoList, JoinDesignerManager.DynamicFilterList);
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				string strMessage = ex.Message;
				DoHandleShowErrorMessage(strMessage);
			}
		}

		/// <summary>
		/// A null or empty string leaves the manager unchanged and returns true. Otherwise the
		/// result comes from Serializer.Deserialize, and an exception gives false.
		/// </summary>
		public bool Deserialize(string _strSerializedDatabaseJoinInfo)
		{
			bool fResult = true;

			try
			{
				if (!string.IsNullOrEmpty(_strSerializedDatabaseJoinInfo))
					fResult = Serializer.Deserialize(JoinDesignerManager, _strSerializedDatabaseJoinInfo);
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				string strMessage = ex.Message;
				DoHandleShowErrorMessage(strMessage);
				fResult = false;
			}

			return fResult;
		}

		/// <summary>
		/// Walks every query's data source and applies credentials, host, catalog and timeout
		/// overrides from the host. A source that needs a password when none was passed gets a
		/// login dialog. Cancelling one dialog makes the result false, but the loop still goes on
		/// to the remaining queries.
		/// </summary>
		public bool SetDatabasePasswordsOrAskForIt(int _hwndOwner, int _hwndTable, string _strDatabaseUserId, string _strDatabasePassword, string _strDatabaseSource, string _strDatabaseTimeout, string _strDatabaseCatalogue)
		{
			var fResult = true;

			try
			{
				var cntQueries = JoinDesignerManager.DataQueryInfoList.Count;

				// find out if a password has been specified at all
				var fPasswordSpecified = !string.IsNullOrEmpty(_strDatabasePassword);

				// for each query/database
				foreach (var queryInfo in JoinDesignerManager.DataQueryInfoList)
				{
					var dataSourceInfo = queryInfo.DataSourceInfo;

					// for each query/database
					if (dataSourceInfo.NeedPassword() && !fPasswordSpecified)
					{
						// opens login dialog
						var connectManager = PellaRaFactory.CreateConnectManager(JoinDesignerManager, false, false);
						connectManager.ActiveDataSource = dataSourceInfo;
						connectManager.ProviderType = dataSourceInfo.ProviderType;
						var connectForm = new DatabasePasswordForm(dataSourceInfo, connectManager, true);
						IWin32Window win = new MfcWindowWrapper(_hwndOwner);
						DialogResult dlgResult = connectForm.ShowDialog(win);

						if (dlgResult == DialogResult.OK)
							dataSourceInfo = connectManager.ActiveDataSource;
						else
							fResult = false;
					}
					else if(fPasswordSpecified)
					{
						// set hle "login" password in connect manager
						dataSourceInfo.Database.SetCredentials(_strDatabaseUserId, _strDatabasePassword);
					}

					// Each override is applied only when its string is non-empty. A timeout that
					// does not parse as an integer, such as "30s", is skipped.
					if (!string.IsNullOrEmpty(_strDatabaseSource))
						dataSourceInfo.Database.SetHost(_strDatabaseSource);

					if(!string.IsNullOrEmpty(_strDatabaseCatalogue))
						dataSourceInfo.CatalogName = _strDatabaseCatalogue;

					if (!string.IsNullOrEmpty(_strDatabaseTimeout))
					{
						int nTimeout = 0;
						if (int.TryParse(_strDatabaseTimeout, out nTimeout))
							dataSourceInfo.Database.SetTimeout(nTimeout);
					}
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				string strMessage = ex.Message;
				DoHandleShowErrorMessage(strMessage);
				fResult = false;
			}

			return fResult;
		}

		/// <summary>
		/// Splits the serialized manager state into pieces of at most 3980 characters for the host.
		/// It returns the piece count, or 0 when an exception occurs before the count is set.
		/// </summary>
		public int GetSerializeInfo(bool _fIncludePasswords, string _strProductVersion, ref string[] _astrData)
		{
			int nResult = 0;

			try
			{
				const int bufferSize = 3980;

				string strSerializeInfo = JoinDesignerManager.GetSerializeInfo(_fIncludePasswords, _strProductVersion);

				// Example: a length of 8000 gives 8000 / 3980 + 1 = 3 slots, filled with 3980,
				// 3980 and 40 characters. An empty string gives one slot holding the empty string.
				nResult = strSerializeInfo.Length / bufferSize + 1;

				_astrData = new string[nResult];

				for (int i = 0; i < nResult; i++)
				{
					if (strSerializeInfo.Length > bufferSize)
					{
						_astrData[i] = strSerializeInfo.Substring(0, bufferSize);
						strSerializeInfo = strSerializeInfo.Substring(bufferSize);
					}
					else
					{
						_astrData[i] = strSerializeInfo;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				// database raises this error if a query contains no result columns
				// -> no message box
			}

			return nResult;
		}

		public string GetDisplayInfo(bool _fShortInfoOnly)
		{
			return JoinDesignerManager.GetDisplayInfo(_fShortInfoOnly);
		}

		public int GetNumJoins()
		{
			if (JoinDesignerManager.InterQueryDataJoinInfoList != null)
				return JoinDesignerManager.InterQueryDataJoinInfoList.Count;
			else
				return 0;
		}

		/// <summary>
		/// Fills the outputs for one inter-query join. Only the first key-column pair of the join
		/// is reported. The query numbers are the positions of the primary and secondary tables in
		/// DataQueryInfoList.
		/// </summary>
		public bool GetJoinInfo(int _iJoin, out int _nQueryLeft, out int _nQueryRight, out string _strColumnNameLeft, out string _strColumnNameRight, out string _joinType)
		{
			// The defaults are set before validation, so an out-of-range index returns false with
			// -1, empty names and "LeftOuter". The single-value wrappers below return those
			// defaults, so GetJoinType(99) gives "LeftOuter" when fewer joins exist.
			_nQueryLeft = -1;
			_nQueryRight = -1;
			_strColumnNameLeft = string.Empty;
			_strColumnNameRight = string.Empty;
			_joinType = "LeftOuter";

			try
			{
				if (JoinDesignerManager.InterQueryDataJoinInfoList == null || _iJoin < 0 || _iJoin >= JoinDesignerManager.InterQueryDataJoinInfoList.Count)
					return false;

				var joinInfo = JoinDesignerManager.InterQueryDataJoinInfoList[_iJoin];
				_strColumnNameLeft = joinInfo.JoinInfoItems[0].KeyColumnPrimary.ColumnName;
				_strColumnNameRight = joinInfo.JoinInfoItems[0].KeyColumnSecondary.ColumnName;
				_nQueryLeft = JoinDesignerManager.DataQueryInfoList.GetElementIndexByDataTableInfo(joinInfo.DataTableInfoPrimary);
				_nQueryRight = JoinDesignerManager.DataQueryInfoList.GetElementIndexByDataTableInfo(joinInfo.DataTableInfoSecondary);
				_joinType = Enum.GetName(typeof(JoinType), joinInfo.JoinType);
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				string strMessage = ex.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// The five single-value getters each call GetJoinInfo and return one output, ignoring its
		/// boolean result.
		/// </summary>
		public int GetJoinInfoQueryLeft(int _iJoin)
		{
			int iQueryLeft = -1;
			int iQueryRight = -1;
			string strColumnNameLeft = string.Empty;
			string strColumnNameRight = string.Empty;
			string joinType = string.Empty;

			GetJoinInfo(_iJoin, out iQueryLeft, out iQueryRight, out strColumnNameLeft, out strColumnNameRight, out joinType);

			return iQueryLeft;
		}

		public int GetJoinInfoQueryRight(int _iJoin)
		{
			int iQueryLeft = -1;
			int iQueryRight = -1;
			string strColumnNameLeft = string.Empty;
			string strColumnNameRight = string.Empty;
			string joinType = string.Empty;

			GetJoinInfo(_iJoin, out iQueryLeft, out iQueryRight, out strColumnNameLeft, out strColumnNameRight, out joinType);

			return iQueryRight;
		}

		public string GetJoinType(int _iJoin)
		{
			int iQueryLeft = -1;
			int iQueryRight = -1;
			string strColumnNameLeft = string.Empty;
			string strColumnNameRight = string.Empty;
			string joinType = string.Empty;

			GetJoinInfo(_iJoin, out iQueryLeft, out iQueryRight, out strColumnNameLeft, out strColumnNameRight, out joinType);

			return joinType;
		}

		public string GetJoinInfoColumnNameLeft(int _iJoin)
		{
			int iQueryLeft = -1;
			int iQueryRight = -1;
			string strColumnNameLeft = string.Empty;
			string strColumnNameRight = string.Empty;
			string joinType = string.Empty;

			GetJoinInfo(_iJoin, out iQueryLeft, out iQueryRight, out strColumnNameLeft, out strColumnNameRight, out joinType);

			return strColumnNameLeft;
		}

		public string GetJoinInfoColumnNameRight(int _iJoin)
		{
			int iQueryLeft = -1;
			int iQueryRight = -1;
			string strColumnNameLeft = string.Empty;
			string strColumnNameRight = string.Empty;
			string joinType = string.Empty;

			GetJoinInfo(_iJoin, out iQueryLeft, out iQueryRight, out strColumnNameLeft, out strColumnNameRight, out joinType);

			return strColumnNameRight;
		}

		public int GetNumQueries()
		{
			if (JoinDesignerManager.DataQueryInfoList != null)
				return JoinDesignerManager.DataQueryInfoList.Count;
			else
				return 0;
		}

		/// <summary>
		/// Unlike most getters here, this one and the pass-throughs below have no try block, so an
		/// invalid index surfaces as an exception to the caller.
		/// </summary>
		public string GetQueryName(int _iQuery)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].DisplayName;
		}

		public int GetNumColumns(int _iQuery)
		{
			int nResult = 0;

			try
			{
				// The schema table holds one row per result column, so its row count is the column
				// count. A failure is dumped and reported as 0.
				nResult = JoinDesignerManager.DataQueryInfoList[_iQuery].DataTableSchema.Rows.Count;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				string strMessage = ex.Message;
			}

			return nResult;
		}

		/// <summary>
		/// Returns the schema name of a column, capped at 4095 characters. When AddPrefixes is
		/// true, the name is prefixed with the source and table prefix unless it already starts
		/// with it. Any failure yields a 1-based placeholder, for example "Attribute 1 - 3" for
		/// query 0 and column 2.
		/// </summary>
		public string GetColumnName(int _iQuery, int _iColumn)
		{
			try
			{
				var text = JoinDesignerManager.DataQueryInfoList[_iQuery].DataTableSchema.Rows[_iColumn][0].ToString();
				if (text.Length > 4095)
					text = text.Substring(0, 4095);

				if (!AddPrefixes())
					return text;

				var text2 = GetColumnTablePrefix(_iQuery, _iColumn);

				if (string.IsNullOrEmpty(text2) || text.StartsWith(text2))
					return text;

				// The prefixed result is also capped at 4095 characters by shortening the column
				// name, not the prefix.
				if (text.Length + text2.Length > 4095)
					text = text.Substring(0, 4095 - text2.Length);

				return text2 + text;

			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
			}
			return string.Format("Attribute {0} - {1}", _iQuery + 1, _iColumn + 1);
		}

		/// <summary>
		/// Builds the column's table prefix. When prefixes are on, brackets and '#' are stripped
		/// from the source prefix name, so a source prefix "[A#]" with table prefix "T" gives
		/// "nA_T.". A failure returns an empty string, and GetColumnName then keeps the bare name.
		/// </summary>
		string GetColumnTablePrefix(int _iQuery, int _iColumn)
		{
			try
			{
				var queryInfo = JoinDesignerManager.DataQueryInfoList[_iQuery];
				string tablePrefix = queryInfo.GetVisibleDataColumnInfo(_iColumn).DataTableInfo.TablePrefixChar;

				if (!AddPrefixes())
					return tablePrefix + @".";

				string dbPrefix = queryInfo.DataSourceInfo.DataSourcePrefixName.Replace("[", "").Replace("]", "").Replace("#", "");
				return "n" + dbPrefix + "_" + tablePrefix + @".";
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
			}
			return (string.Empty);
		}

		public string GetColumnTableName(int _iQuery, int _iColumn)
		{
			try
			{
				return JoinDesignerManager.DataQueryInfoList[_iQuery].GetVisibleDataColumnInfo(_iColumn).DataTableInfo.DataTableName;
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Only the first table's database flags decide this for all queries. Both SQL-Server-like
		/// joins and source-prefix column naming must be set, and an empty table list gives false.
		/// </summary>
		bool AddPrefixes()
		{
			return JoinDesignerManager.DataTableInfoList.Count > 0 && JoinDesignerManager.DataTableInfoList[0].DataSourceInfo.Database.SqlCreationFlags.HasFlag(SqlCreationFlags.CreateSqlServerLikeJoinStatement)
																   && JoinDesignerManager.DataTableInfoList[0].DataSourceInfo.Database.SqlCreationFlags.HasFlag(SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix);
		}

		/// <summary>
		/// Starts from "Object", then takes the .NET type name from the schema's DataType column,
		/// such as "String". For sources other than the fox-file database, this is replaced by the
		/// ColumnDataType enum name of the visible column, when one exists.
		/// </summary>
		public string GetColumnDataTypeName(int _iQuery, int _iColumn)
		{
			var strResult = typeof(object).Name;

			try
			{
				var queryInfo = JoinDesignerManager.DataQueryInfoList[_iQuery];

				strResult = ((Type)queryInfo.DataTableSchema.Rows[_iColumn]["DataType"]).Name;

				if (queryInfo.DataSourceInfo.Database is PrinoNex.Implementation.IZFoxFileDatabase)
					return strResult; // IZFoxFile uses Schema.ini to know column types

				var dataColumnInfo = queryInfo.GetVisibleDataColumnInfo(_iColumn);
				if (dataColumnInfo != null)
					strResult = Enum.GetName(typeof(ColumnDataType), dataColumnInfo.DataType);
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				string strMessage = ex.Message;
			}

			return strResult;
		}

		/// <summary>
		/// Returns the schema's Format value for the column. It returns an empty string when the
		/// schema has no Format column or the lookup fails.
		/// </summary>
		public string GetColumnJalvoNixFormat(int iQuery, int iColumn)
		{
			var text = string.Empty;

			try
			{
				var queryInfo = JoinDesignerManager.DataQueryInfoList[iQuery];
				var dataTableSchemaRow = queryInfo.DataTableSchema.Rows[iColumn];

				if (queryInfo.DataTableSchema.Columns.Contains("Format"))
					text = dataTableSchemaRow["Format"].ToString();
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
			}
			return text;
		}

		public bool IsUserDefinedSqlStatement()
		{
			return JoinDesignerManager.UserDefinedSqlStatement;
		}

		public string GetLastError(int _iQuery)
		{
			return JoinDesignerManager.LastError;
		}

		public int GetNumDataRows(int _iQuery)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].GetNumDataRows();
		}

		public bool GetDataTextArrayValue(int _iQuery, int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref string[] _astrData)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].GetDataTextArrayValue(_iRowStart, _cnRows, _iColumn, _strColumnName, ref _astrData);
		}

		public bool GetDataDoubleArrayValue(int _iQuery, int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref double[] _arData)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].GetDataDoubleArrayValue(_iRowStart, _cnRows, _iColumn, _strColumnName, ref _arData);
		}

		public bool GetDataBooleanArrayValue(int _iQuery, int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref int[] _afData)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].GetDataBooleanArrayValue(_iRowStart, _cnRows, _iColumn, _strColumnName, ref _afData);
		}

		public bool GetDataDateTimeArrayValue(int _iQuery, int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref double[] _adtmData)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].GetDataDateTimeArrayValue(_iRowStart, _cnRows, _iColumn, _strColumnName, ref _adtmData);
		}

		/// <summary>
		/// PreExecuteQuery, ExecuteQuery and PostExecuteQuery forward to the query object of the
		/// given index. The caller supplies the execute handle, start record and record limit
		/// unchanged.
		/// </summary>
		public int PreExecuteQuery(int _iQuery)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].PreExecuteQuery();
		}

		public bool ExecuteQuery(int _iQuery, int _nExecuteHandle, int _nStartRecord, int _nMaxRecords, out int _nRecordsRead)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].ExecuteQuery(_nExecuteHandle, _nStartRecord, _nMaxRecords, out _nRecordsRead);
		}

		public void PostExecuteQuery(int _iQuery, int _nExecuteHandle)
		{
			JoinDesignerManager.DataQueryInfoList[_iQuery].PostExecuteQuery(_nExecuteHandle);
		}

		public bool HasOwnGroupForEachTable()
		{
			return JoinDesignerManager.HasOwnGroupForEachTable;
		}

		public bool MustSpecifyDataFormats(int _iQuery)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].DataSourceInfo.Database.MustSpecifyDataFormats;
		}

		public bool DataDoesNotMatchSchema(int _iQuery)
		{
			return JoinDesignerManager.DataQueryInfoList[_iQuery].DataSourceInfo.Database.DataDoesNotMatchSchema;
		}

		/// <summary>
		/// For every query, turns off session password saving and clears the stored passwords
		/// unconditionally.
		/// </summary>
		public void RemovePasswords()
		{
			foreach (var queryInfo in JoinDesignerManager.DataQueryInfoList)
			{
				var dataSourceInfo = queryInfo.DataSourceInfo;

				// prevent saving of password
				dataSourceInfo.SavePasswordForSessionAllowed = false;
				dataSourceInfo.PasswordForSessionSaved = false;
				dataSourceInfo.RemovePasswords();
			}
		}

		/// <summary>
		/// Clears passwords only for sources that saved one for the session although saving is not
		/// allowed. It returns true if at least one source was cleared.
		/// </summary>
		public bool RemovePasswordsIfNecessary()
		{
			var fResult = false;

			foreach (var queryInfo in JoinDesignerManager.DataQueryInfoList)
			{
				var dataSourceInfo = queryInfo.DataSourceInfo;

                if (!dataSourceInfo.SavePasswordForSessionAllowed
                    && dataSourceInfo.PasswordForSessionSaved)
                {
                    dataSourceInfo.RemovePasswords();
                    fResult = true;
                }
			}

			return fResult;
		}

		public IntPtr GetFormHandle()
		{
			// m_frm is set only when OpenJoinDialog has shown the designer form, so calling this
			// earlier dereferences null.
			return m_frm.Handle;
		}

		public void SetWorkPath(string _strWorkPath)
		{
			JoinDesignerManager.WorkPath = _strWorkPath;
		}

		public void DoHandleShowErrorMessage(string _strMessage)
		{
		}

		public bool CreateDumpFile(IntPtr _hfile)
		{
			// A zero handle closes the current dump file. Any other handle opens a dump on it, and
			// on success the PrinoNex and PellaRa assembly details are written first.
			if (_hfile == IntPtr.Zero)
			{
				IZDumpManager.CloseDumpFile();
				return true;
			}

			bool fResult = IZDumpManager.CreateDumpFile(_hfile);

			if (fResult)
				IZDumpManager.DumpAssemblyInfos(Assembly.GetAssembly(typeof(IPrinoNex)),
										Assembly.GetAssembly(typeof(PellaRaController))
										);

			return fResult;
		}

		public void DumpInfoText(string _strInfo)
		{
			IZDumpManager.DumpInfoText(_strInfo);
		}

		/// <summary>
		/// Returns a new handle stamped with the current local time. Pass it to DumpTimeStamp later
		/// to log the elapsed time.
		/// </summary>
		public int CreateTimeStamp()
		{
			s_nTimeStampHandle++;
			if (s_htTimeStamps == null)
				s_htTimeStamps = new Hashtable();

			s_htTimeStamps.Add(s_nTimeStampHandle, DateTime.Now);

			return s_nTimeStampHandle;
		}

		public void DumpTimeStamp(int _nTimeStampHandle, string _strInfo)
		{
			try
			{
				// An unknown handle, or no earlier CreateTimeStamp call, makes this cast or lookup
				// throw. The exception is caught, and nothing is logged.
				var time = (DateTime)s_htTimeStamps[_nTimeStampHandle];
				var span = DateTime.Now - time;

				// Writes the caller's text, the elapsed TimeSpan and a marker line to the dump,
				// for example "load   00:00:01.2500000  <<<<<<<<<<<<<<<<<".
				IZDumpManager.DumpInfoText(_strInfo + "   " + span.ToString() + "  <<<<<<<<<<<<<<<<<");
			}
			catch (Exception ex)
			{
				string strMessage = ex.Message;
			}
		}
	}
}
