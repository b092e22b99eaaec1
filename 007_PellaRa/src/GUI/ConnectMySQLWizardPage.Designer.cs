using PrinoNex;
using PellaRa.DataLayer;
using IZWinForms;
using System;
using System.Windows.Forms;

namespace PellaRa.GUI
{
	public class ConnectMySQLWizardPage : IZWizardPage
	{
        private IConnectManager m_mngrConnect;
        #region Forms-Designer variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private IZWizardHeader wzhConnectMySQL;
        private TextBox etfServer;
        private TextBox etfPassword;
        private System.Windows.Forms.Label label2;
        private TextBox etfUserID;
        private System.Windows.Forms.Label label3;
        private Button btnFill1;
        private Button btnTestConnection;
        private CheckBox chkSavePassword;
        private HelpProvider hlpProvider;
        private TextBox etfPort;
        private Label label4;
        private Button btnFill2;
        #endregion

        /// <summary>
        /// JalvoNix default-constructor.
        /// </summary>
        public ConnectMySQLWizardPage()
		{
            // Required for Windows.Forms Class Composition - Designer support
			InitializeComponent();
		}

        private void ConnectMySQLWizardPage_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZLocalization.IZHelpManager.GetJalvoNixHelpFileName(true);

            if (ConnectManager == null || ConnectManager.SqlEditMode)
            {
                hlpProvider.HelpNamespace = IZLocalization.IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");
            }
            else
            {
                hlpProvider.HelpNamespace = IZLocalization.IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Verbindungsdaten");
            }

            wzhConnectMySQL.Title = IZLocalization.IZResourceManager.GetString("Database.WzpConnectMySQLTitle");
            wzhConnectMySQL.Description = IZLocalization.IZResourceManager.GetString("Database.WzpConnectMySQLDescription");
        }

        private void btnTestConnection_Click(object _sender, EventArgs _e)
        {
            Cursor = Cursors.WaitCursor;

            if (IsDataValid() == true)
            {
                string server = etfServer.Text;
                string port = etfPort.Text;
                string uid = etfUserID.Text;
                string pwd = etfPassword.Text;

                IZMySQLDatabase database = ConnectManager.ActiveDataSource.Database as IZMySQLDatabase;
                if (database == null)
                {
                    database = PrinoNexFactory.CreateMySQLDatabase(server, port, uid, pwd) as IZMySQLDatabase;
                }
                else
                {
                    database.Server = server;
                    database.Port = port;
                    database.UserId = uid;
                    database.Password = pwd;
                }

                if (database.TestConnection() == true)
                {
                    IZLocalization.IZErrorManager.ShowInformationMessageBox(IZLocalization.IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                }
                else
                {
                    string catalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                    PellaRaErrorManager.ShowErrorMessageForm(IZLocalization.IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(catalogName, false));
                }
            }

            Cursor = Cursors.Arrow;
        }

        private void btnFill1_Click(object _sender, EventArgs _e)
        {
            etfServer.Text = @"10.15.60.17";
            etfPort.Text = @"3306";
            etfUserID.Text = @"root";
            etfPassword.Text = @"";
        }

        private void btnFill2_Click(object _sender, EventArgs _e)
        {
            etfServer.Text = @"localhost";
            etfPort.Text = @"3306";
            etfUserID.Text = @"root";
            etfPassword.Text = @"";
        }

        /// <summary>
        /// Gibt die Businesslogik zur Übergabe an die Page.
        /// </summary>
        /// <param name="_objBusiness">Businesslogik die an die Page übergeben wird.</param>
        public override void InitData(object _objBusiness)
        {
            m_mngrConnect = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Prüft die Eingaben auf dieser Page.
        /// </summary>
        /// <returns>Wahr, wenn alle Presentation-Eingaben gültig sind.</returns>
        public override bool IsDataValid()
        {
            if (etfServer.Text.Length == 0)
            {
                IZLocalization.IZErrorManager.ShowErrorMessageBox(IZLocalization.IZResourceManager.GetString("Database.ServerMustNotBeEmpty"));
                etfServer.Focus();
                return false;
            }

            if (etfUserID.Text.Length == 0)
            {
                IZLocalization.IZErrorManager.ShowErrorMessageBox(IZLocalization.IZResourceManager.GetString("Database.UserIDMustNotBeEmpty"));
                etfUserID.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Übergibt die Daten des Projektes an die Page-Controls auf dieser Page.
        /// Wird aufgerufen, wenn die Page über den WizardManager.SetCurrentPage() angezeigt wird.
        /// </summary>
        /// <returns>Wahr, wenn die Daten an die Page übergeben wurden. Falsch, wenn der Vorgang abgebrochen wird.</returns>
        public override bool DataToPresentation()
        {
            IZMySQLDatabase database = ConnectManager.ActiveDataSource == null ? null : ConnectManager.ActiveDataSource.Database as IZMySQLDatabase;
            if (database != null)
            {
                etfServer.Text = database.Server;
                etfPort.Text = database.Port;
                etfUserID.Text = database.UserId;
                etfPassword.Text = string.Empty;
                chkSavePassword.Checked = ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed;
            }
            etfServer.Focus();
            return true;
        }

        /// <summary>
        /// Übernimmt die Page-Control-Daten zurück in das Businessobjekt.
        /// Wird aufgerufen, wenn der Benutzer auf den Weiter-Button klickt oder die Page mit der Methode
        /// NextPage() des Wizard-Managers wieder verlässt.
        /// </summary>
        /// <returns>Wahr, wenn die Daten zum Businessobjekt übergeben wurden. Falsch, wenn der Vorgang abgebrochen wird.</returns>
        public override bool PresentationToData()
        {
            string server = etfServer.Text;
            string port = etfPort.Text;
            string uid = etfUserID.Text;
            string pwd = etfPassword.Text;

            IZMySQLDatabase database = ConnectManager.ActiveDataSource == null ? null : ConnectManager.ActiveDataSource.Database as IZMySQLDatabase;
            if (database == null)
            {
                database = PrinoNexFactory.CreateMySQLDatabase(server, port, uid, pwd) as IZMySQLDatabase;
            }
            else
            {
                database.Server = server;
                database.Port = port;
                database.UserId = uid;
                database.Password = pwd;
            }

            if (database.TestConnection() == true)
            {
                ConnectManager.ActiveDataSource.Database = database;
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = chkSavePassword.Checked;
                if (ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed == true)
                {
                    ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;
                }
            }
            else
            {
                string catalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                PellaRaErrorManager.ShowErrorMessageForm(IZLocalization.IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(catalogName, false));
                etfServer.Focus();
                return false;
            }
            return true;
        }

        public PellaRa.DataLayer.IConnectManager ConnectManager
        {
            set { m_mngrConnect = value; }
            get { return m_mngrConnect; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectMySQLWizardPage));
            this.label1 = new System.Windows.Forms.Label();
            this.wzhConnectMySQL = new IZWinForms.IZWizardHeader();
            this.etfServer = new System.Windows.Forms.TextBox();
            this.etfPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.etfUserID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnFill1 = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.etfPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnFill2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // wzhConnectMySQL
            // 
            this.wzhConnectMySQL.BackColor = System.Drawing.SystemColors.Control;
            this.wzhConnectMySQL.CausesValidation = false;
            this.wzhConnectMySQL.Description = "{ Geben Sie die Daten für die Verbindung zum Datenbank-Server der MySQL-Datenbank" +
    " ein. }";
            this.wzhConnectMySQL.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhConnectMySQL, "wzhConnectMySQL");
            this.wzhConnectMySQL.Name = "wzhConnectMySQL";
            this.wzhConnectMySQL.TabStop = false;
            this.wzhConnectMySQL.Title = "{ MySQL-Datenbank Verbindungsdaten }";
            // 
            // etfServer
            // 
            resources.ApplyResources(this.etfServer, "etfServer");
            this.etfServer.Name = "etfServer";
            // 
            // etfPassword
            // 
            resources.ApplyResources(this.etfPassword, "etfPassword");
            this.etfPassword.Name = "etfPassword";
            this.etfPassword.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // etfUserID
            // 
            resources.ApplyResources(this.etfUserID, "etfUserID");
            this.etfUserID.Name = "etfUserID";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnFill1
            // 
            resources.ApplyResources(this.btnFill1, "btnFill1");
            this.btnFill1.Name = "btnFill1";
            this.btnFill1.UseVisualStyleBackColor = true;
            this.btnFill1.Click += new System.EventHandler(this.btnFill1_Click);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // chkSavePassword
            // 
            resources.ApplyResources(this.chkSavePassword, "chkSavePassword");
            this.chkSavePassword.Name = "chkSavePassword";
            this.chkSavePassword.UseVisualStyleBackColor = true;
            // 
            // etfPort
            // 
            resources.ApplyResources(this.etfPort, "etfPort");
            this.etfPort.Name = "etfPort";
            this.hlpProvider.SetShowHelp(this.etfPort, ((bool)(resources.GetObject("etfPort.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.hlpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // btnFill2
            // 
            resources.ApplyResources(this.btnFill2, "btnFill2");
            this.btnFill2.Name = "btnFill2";
            this.hlpProvider.SetShowHelp(this.btnFill2, ((bool)(resources.GetObject("btnFill2.ShowHelp"))));
            this.btnFill2.UseVisualStyleBackColor = true;
            this.btnFill2.Click += new System.EventHandler(this.btnFill2_Click);
            // 
            // ConnectMySQLWizardPage
            // 
            this.Controls.Add(this.etfPort);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.chkSavePassword);
            this.Controls.Add(this.btnFill2);
            this.Controls.Add(this.btnFill1);
            this.Controls.Add(this.etfUserID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.etfPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.etfServer);
            this.Controls.Add(this.wzhConnectMySQL);
            this.Controls.Add(this.label1);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConnectMySQLWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ConnectMySQLWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
