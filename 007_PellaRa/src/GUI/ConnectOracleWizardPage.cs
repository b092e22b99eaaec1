using System;
using System.Windows.Forms;

using IZLocalization;
using PrinoNex;
using IZWinForms;

using PellaRa.DataLayer;

namespace PellaRa.GUI
{
	/// <summary>
	///		Dialog zum Eingeben der Verbindungsdaten für das Anlegen der Oracle-Datenquelle
	/// </summary>
	public partial class ConnectOracleWizardPage : IZWizardPage
	{
		private IConnectManager m_mngrConnect;

		/// <summary>
		/// Initializes a new instance of <see cref="T:PellaRa.GUI.ConnectOracleWizardPage"/> class.
		/// </summary>
		public ConnectOracleWizardPage()
		{
			InitializeComponent();
		}

		private void ConnectOracleWizardPage_Load(object _sender, System.EventArgs _e)
		{
			if (ConnectManager != null && !ConnectManager.SqlEditMode)
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Verbindungsdaten");
			else
				hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");

			wzhOracleInfo.Title = IZResourceManager.GetString("Database.WzpConnectOracleTitle");
			wzhOracleInfo.Description = IZResourceManager.GetString("Database.WzpConnectOracleDescription");
		}

		/// <summary>
		/// Creates the database object from the field values. The settings for creating SQL of an
		/// Oracle database already held by the active data source are kept; its password is not
		/// reused, so the entered one is always taken as plain text.
		/// </summary>
		private IPrinoNex CreateDatabaseFromFields()
		{
			string strServiceName	= etfServiceName.Text;
			string strUserID		= etfUserID.Text;
			string strPassword		= etfPassword.Text;
			// IsDataValid has already confirmed that the timeout parses as an int.
			int	 iTimeout			= Convert.ToInt32(etfTimeout.Text);

			IZOracleDatabase iDatabaseOld = m_mngrConnect == null || m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZOracleDatabase;
			if (iDatabaseOld == null)
				return PrinoNexFactory.CreateOracleDatabase(strServiceName, strUserID, strPassword, iTimeout);

			return PrinoNexFactory.CreateOracleDatabase(strServiceName, strUserID, strPassword, iTimeout,
				iDatabaseOld.SqlCreationFlags, iDatabaseOld.SelectMaxRowsMode,
				iDatabaseOld.TableBeginQuoteChar, iDatabaseOld.TableEndQuoteChar,
				iDatabaseOld.ColumnBeginQuoteChar, iDatabaseOld.ColumnEndQuoteChar);
		}

		private void btnTestConnection_Click(object _sender, System.EventArgs _e)
		{
			Cursor = Cursors.WaitCursor;
			if (IsDataValid())
			{
				// The test uses a separate database object, so testing never changes the active
				// data source.
				IPrinoNex iDatabase = CreateDatabaseFromFields();
				if (iDatabase.TestConnection())
					IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
				else
				{
					string strCatalog = m_mngrConnect == null || m_mngrConnect.ActiveDataSource == null ? string.Empty : m_mngrConnect.ActiveDataSource.CatalogName;
					PellaRaErrorManager.ShowErrorMessageForm(
						IZResourceManager.GetString("Database.ConnectionError"),
						iDatabase.GetLastError(), iDatabase.GetDisplayInfo(strCatalog, false));
				}
			}
			Cursor = Cursors.Arrow;
		}

		#region IZSeite overrides
		public override void InitData(object _objBusiness)
		{
			m_mngrConnect = _objBusiness as IConnectManager;
		}

		/// <summary>
		/// Service name and user ID must not be empty and the timeout must be a whole number. The
		/// first failing field gets the focus.
		/// </summary>
		public override bool IsDataValid()
		{
			if (etfServiceName.Text == string.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.ServiceNameMustNotBeEmpty"));
				etfServiceName.Focus();
				return false;
			}

			if (etfUserID.Text == string.Empty)
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.UserIDMustNotBeEmpty"));
				etfUserID.Focus();
				return false;
			}

			int iTest = 0;
			if (!int.TryParse(etfTimeout.Text, out iTest))
			{
				IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.TimeoutValueIncorrect"));
				etfTimeout.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fields are filled only when the active data source already holds an Oracle database.
		/// The password is never shown again and must be re-entered.
		/// </summary>
		public override bool DataToPresentation()
		{
			IZOracleDatabase iDatabase = m_mngrConnect.ActiveDataSource == null ? null : m_mngrConnect.ActiveDataSource.Database as IZOracleDatabase;
			if (iDatabase != null)
			{
				etfServiceName.Text		= iDatabase.ServiceName;
				etfUserID.Text			= iDatabase.UserId;
				etfPassword.Text		= string.Empty;
				etfTimeout.Text			= iDatabase.Timeout.ToString();
				chkSavePassword.Checked	= m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed;
			}
			else
				etfTimeout.Text = "15";

			etfServiceName.Focus();

			return true;
		}

		public override bool PresentationToData()
		{
			IPrinoNex iDatabaseNew = CreateDatabaseFromFields();

			if (iDatabaseNew.TestConnection())
			{
				m_mngrConnect.ActiveDataSource.Database = iDatabaseNew;
				// The session-password flags are written only after a successful connection test.
				m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed = chkSavePassword.Checked;
				if (m_mngrConnect.ActiveDataSource.SavePasswordForSessionAllowed)
					m_mngrConnect.ActiveDataSource.PasswordForSessionSaved = true;
			}
			else
			{
				string strCatalog = m_mngrConnect.ActiveDataSource == null ? string.Empty : m_mngrConnect.ActiveDataSource.CatalogName;
				PellaRaErrorManager.ShowErrorMessageForm(
					IZResourceManager.GetString("Database.ConnectionError"),
					iDatabaseNew.GetLastError(), iDatabaseNew.GetDisplayInfo(strCatalog, false));
				etfServiceName.Focus();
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
