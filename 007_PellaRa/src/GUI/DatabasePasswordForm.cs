using System;
using System.Collections;
using System.Windows.Forms;
using IZLocalization;
using PrinoNex;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Asks for the login of a data source whose password is not stored (for example after a
    /// definition was loaded without passwords). On OK the data source gets a database object
    /// built from its stored connect information and the entered login.
    /// </summary>
    public partial class DatabasePasswordForm : Form
    {
        private const string c_strKeyUserId = "UserId";
        private const string c_strKeyPassword = "Password";
        private const string c_strKeyPasswordSecurityUsed = "PasswordSecurityUsed";

        private readonly bool m_fTestConnection;

        public DatabasePasswordForm(IDataSourceInfo _infoDataSource, IConnectManager _mngrConnect, bool _fTestConnection)
        {
            InitializeComponent();
            DataSourceInfo = _infoDataSource;
            ConnectManager = _mngrConnect;
            m_fTestConnection = _fTestConnection;
        }

        public IDataSourceInfo DataSourceInfo { get; }

        public IConnectManager ConnectManager { get; }

        private void DatabasePasswordForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(DatabasePasswordForm));

            IPrinoNex database = DataSourceInfo.Database;
            lblDataSource.Text = database.GetDisplayInfo(DataSourceInfo.CatalogName, false);

            // Sources without a user (e.g. a password-protected file) only ask for the password.
            Hashtable htConnectInfo = database.GetConnectInfo(false);
            bool fHasUserId = htConnectInfo.ContainsKey(c_strKeyUserId);
            lblUserID.Enabled = fHasUserId;
            etfUserID.Enabled = fHasUserId;
            if (fHasUserId && htConnectInfo[c_strKeyUserId] != null)
            {
                etfUserID.Text = htConnectInfo[c_strKeyUserId].ToString();
            }

            chkSavePassword.Checked = DataSourceInfo.SavePasswordForSessionAllowed;

            if (fHasUserId && etfUserID.Text == string.Empty)
                etfUserID.Select();
            else
                etfPassword.Select();
        }

        /// <summary>
        /// Builds a new database object of the same provider from the stored connect information,
        /// with the entered user and password in plain text. Returns null when the stored
        /// information is incomplete.
        /// </summary>
        private IPrinoNex CreateDatabaseWithLogin()
        {
            Hashtable htConnectInfo = DataSourceInfo.Database.GetConnectInfo(false);
            if (etfUserID.Enabled)
            {
                htConnectInfo[c_strKeyUserId] = etfUserID.Text;
            }
            htConnectInfo[c_strKeyPassword] = etfPassword.Text;
            if (htConnectInfo.ContainsKey(c_strKeyPasswordSecurityUsed))
            {
                htConnectInfo[c_strKeyPasswordSecurityUsed] = true;
            }

            return PrinoNexFactory.CreateDatabase(DataSourceInfo.ProviderType, htConnectInfo);
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            if (etfUserID.Enabled && etfUserID.Text == string.Empty)
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.UserIDMustNotBeEmpty"));
                etfUserID.Focus();
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                IPrinoNex database = CreateDatabaseWithLogin();
                if (database == null)
                {
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"),
                        string.Empty, lblDataSource.Text);
                    return;
                }

                // With the test requested, a wrong login keeps the dialog open for another try.
                if (m_fTestConnection && !database.TestConnection())
                {
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"),
                        database.GetLastError(), database.GetDisplayInfo(DataSourceInfo.CatalogName, false));
                    etfPassword.Focus();
                    etfPassword.SelectAll();
                    return;
                }

                DataSourceInfo.Database = database;
                DataSourceInfo.SavePasswordForSessionAllowed = chkSavePassword.Checked;
                if (DataSourceInfo.SavePasswordForSessionAllowed)
                    DataSourceInfo.PasswordForSessionSaved = true;

                ConnectManager.ActiveDataSource = DataSourceInfo;
                DialogResult = DialogResult.OK;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
