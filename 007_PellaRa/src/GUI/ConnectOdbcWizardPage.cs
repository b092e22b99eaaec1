using System;
using System.Windows.Forms;

using IZLocalization;
using PrinoNex;
using IZWinForms;

using PellaRa.DataLayer;

namespace PellaRa.GUI
{
	/// <summary>
	///		Dialog zum Eingeben der Verbindungsdaten für das Anlegen einer ODBC-Datenquelle
	/// </summary>
	public partial class ConnectOdbcWizardPage : IZWizardPage
	{
		private const string c_strDsnPrefix = "DSN=";

		private IConnectManager m_mngrConnect;

		/// <summary>
		/// Initializes a new instance of <see cref="T:PellaRa.GUI.ConnectOdbcWizardPage"/> class.
		/// </summary>
		public ConnectOdbcWizardPage()
		{
			InitializeComponent();
		}

		private void ConnectOdbcWizardPage_Load(object _sender, System.EventArgs _e)
		{
			if (ConnectManager != null && !ConnectManager.SqlEditMode)
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Verbindungsdaten");
			else
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");

			wzhOdbcInfo.Title = IZResourceManager.GetString("Database.WzpConnectOdbcTitle");
			wzhOdbcInfo.Description = IZResourceManager.GetString("Database.WzpConnectOdbcDescription");

			FillDsnList();
		}

		/// <summary>
		/// Offers the system and user data source names registered on this machine. The field stays
		/// editable, so a name that is not listed can be typed.
		/// </summary>
		private void FillDsnList()
		{
			string strDsn = cbxDsn.Text;
			cbxDsn.Items.Clear();
			AddDsnNames(Microsoft.Win32.Registry.LocalMachine);
			AddDsnNames(Microsoft.Win32.Registry.CurrentUser);
			cbxDsn.Text = strDsn;
		}

		private void AddDsnNames(Microsoft.Win32.RegistryKey _keyRoot)
		{
			try
			{
				using (Microsoft.Win32.RegistryKey key = _keyRoot.OpenSubKey(@"Software\ODBC\ODBC.INI\ODBC Data Sources"))
				{
					// A machine without registered data sources has no such key.
					if (key == null)
						return;

					foreach (string strName in key.GetValueNames())
					{
						if (!cbxDsn.Items.Contains(strName))
							cbxDsn.Items.Add(strName);
					}
				}
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
			}
		}

		/// <summary>
		/// Creates the database object from the field values. The settings for creating SQL of an
		/// ODBC database already held by the active data source are kept.
		/// </summary>
		private IZOdbcDatabase CreateDatabaseFromFields()
		{
			// A registered name is opened as "DSN=<name>"; text holding '=' is taken as a complete
			// connection string.
			string strDsn = cbxDsn.Text.Trim();
			if (strDsn.IndexOf('=') < 0)
				strDsn = c_strDsnPrefix + strDsn;

			IZOdbcDatabase iDatabaseOld = m_mngrConnect == null || m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZOdbcDatabase;
			IZOdbcDatabase iDatabase;
			if (iDatabaseOld == null)
				iDatabase = (IZOdbcDatabase)PrinoNexFactory.CreateOdbcDatabase(strDsn);
			else
				iDatabase = (IZOdbcDatabase)PrinoNexFactory.CreateOdbcDatabase(strDsn, string.Empty, string.Empty, string.Empty,
					iDatabaseOld.SqlCreationFlags, iDatabaseOld.SelectMaxRowsMode,
					iDatabaseOld.TableBeginQuoteChar, iDatabaseOld.TableEndQuoteChar,
					iDatabaseOld.ColumnBeginQuoteChar, iDatabaseOld.ColumnEndQuoteChar);

			if (etfUserID.Text != string.Empty || etfPassword.Text != string.Empty)
				iDatabase.SetCredentials(etfUserID.Text, etfPassword.Text);

			return iDatabase;
		}

		private void btnTestConnection_Click(object _sender, System.EventArgs _e)
		{
			Cursor = Cursors.WaitCursor;
			if (IsDataValid())
			{
				// The test uses a separate database object, so testing never changes the active
				// data source.
				IZOdbcDatabase iDatabase = CreateDatabaseFromFields();
				if (iDatabase.TestConnection())
					IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
				else
					PellaRaErrorManager.ShowErrorMessageForm(
						IZResourceManager.GetString("Database.ConnectionError"),
						iDatabase.GetLastError(), iDatabase.GetDisplayInfo(string.Empty, false));
			}
			Cursor = Cursors.Arrow;
		}

		#region IZSeite overrides
		public override void InitData(object _objBusiness)
		{
			m_mngrConnect = _objBusiness as IConnectManager;
		}

		/// <summary>
		/// Only the data source name is required; user ID and password are optional, since the
		/// DSN or the driver may hold them.
		/// </summary>
		public override bool IsDataValid()
		{
			if (cbxDsn.Text.Trim() == string.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.DsnMustNotBeEmpty"));
				cbxDsn.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// The DSN is shown when the active data source already holds an ODBC database. The
		/// password is never shown again.
		/// </summary>
		public override bool DataToPresentation()
		{
			IZOdbcDatabase iDatabase = m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZOdbcDatabase;
			if (iDatabase != null)
			{
				string strDsn = iDatabase.DSN ?? string.Empty;
				// "DSN=<name>" without further attributes is shown as the plain name.
				if (strDsn.StartsWith(c_strDsnPrefix, StringComparison.OrdinalIgnoreCase) && strDsn.IndexOf(';') < 0)
					strDsn = strDsn.Substring(c_strDsnPrefix.Length);
				cbxDsn.Text				= strDsn;
				etfPassword.Text		= string.Empty;
				chkSavePassword.Checked	= m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed;
			}

			cbxDsn.Focus();

			return true;
		}

		public override bool PresentationToData()
		{
			IZOdbcDatabase iDatabaseNew = CreateDatabaseFromFields();

			// A successful test also reads the driver name, the server version and the catalog of
			// the connection.
			if (iDatabaseNew.TestConnection())
			{
				m_mngrConnect.ActiveDataSource.Database = iDatabaseNew;
				m_mngrConnect.ActiveDataSource.DisplayName = cbxDsn.Text.Trim();
				m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed = chkSavePassword.Checked;
				if (m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed)
					m_mngrConnect.ActiveDataSource.PasswordForSessionSaved = true;
			}
			else
			{
				PellaRaErrorManager.ShowErrorMessageForm(
					IZResourceManager.GetString("Database.ConnectionError"),
					iDatabaseNew.GetLastError(), iDatabaseNew.GetDisplayInfo(string.Empty, false));
				cbxDsn.Focus();
				return false;
			}
			return true;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets connection manager (that has a reference to the selected data source).
		/// </summary>
		public IConnectManager ConnectManager
		{
			get { return m_mngrConnect; }
			set { m_mngrConnect = value; }
		}
		#endregion
	}
}
