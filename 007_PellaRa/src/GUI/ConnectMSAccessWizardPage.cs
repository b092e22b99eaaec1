/*
 * Wizard page that collects an MS Access database file path and an optional password, lets the
 * user test the connection, and writes the result into the connect manager's active data source.
 * The manager arrives through InitData or the ConnectManager property and is kept in one field
 * that every other method reads. DataToPresentation copies an existing MS Access database object
 * into the controls, and PresentationToData commits the database, catalog name, display name and
 * save-password flags only after TestConnection succeeds. Both the test button and
 * PresentationToData reuse the data source's existing IZMSAccessDatabase when there is one and
 * otherwise create a new one through PrinoNexFactory.
 */
using PrinoNex;
using PellaRa.DataLayer;
using IZWinForms;
using System;
using System.IO;
using System.Windows.Forms;

namespace PellaRa.GUI
{
    public class ConnectMSAccessWizardPage : IZWizardPage
    {
        /// <summary>
        /// Connect manager whose ActiveDataSource this page reads and writes; it stays null until
        /// InitData or the ConnectManager setter runs.
        /// </summary>
        private IConnectManager m_mngrConnect;
        #region Forms-Designer variables
        private System.ComponentModel.IContainer components;
        private Button btnMSAccessFilename;
        private TextBox etfMSAccessFilename;
        private Label lblFilename;
        private IZWizardHeader wzhMSAccessInfo;
        private Button btnFilename1;
        private Button btnTestConnection;
        private CheckBox chkSavePassword;
        private TextBox etfPassword;
        private Label lblPassword;
        private CheckBox chkPasswordSecurityUsed;
        private Button btnFilename2;
        private HelpProvider hlpProvider;
        #endregion

        /// <summary>
        /// JalvoNix default-constructor.
        /// </summary>
        public ConnectMSAccessWizardPage()
        {
            // Required for Windows.Forms Class Composition - Designer support
            InitializeComponent();
        }

        private void ConnectMSAccessWizardPage_Load(object _sender, EventArgs _e)
        {
            // A missing manager is treated like SQL edit mode and gets the same help topic.
            if (ConnectManager == null || ConnectManager.SqlEditMode)
            {
                hlpProvider.HelpNamespace = IZLocalization.IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");
            }
            else
            {
                hlpProvider.HelpNamespace = IZLocalization.IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Verbindungsdaten");
            }

            // Replaces the placeholder header texts set in InitializeComponent with localized
            // strings.
            wzhMSAccessInfo.Title = IZLocalization.IZResourceManager.GetString("Database.WzpConnectMSAccessTitle");
            wzhMSAccessInfo.Description = IZLocalization.IZResourceManager.GetString("Database.WzpConnectMSAccessDescription");
        }

        private void btnMSAccessFilename_Click(object _sender, EventArgs _e)
        {
            // Nutzung des Open-Dialog zum Setzen der Datenbankdatei
            OpenFileDialog opnFileDialog = new OpenFileDialog();
            // With an empty text field the dialog opens in the designer manager's work path;
            // otherwise the current text, a full file path, is passed as the initial directory.
            if (etfMSAccessFilename.Text.Length == 0)
            {
                opnFileDialog.InitialDirectory = ConnectManager.JoinDesignerManager.WorkPath;
            }
            else
            {
                opnFileDialog.InitialDirectory = etfMSAccessFilename.Text;
            }
            opnFileDialog.Filter = IZLocalization.IZResourceManager.GetString("Database.FilterOpenMSAccess");
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing does not change later relative paths.
            opnFileDialog.RestoreDirectory = true;

            // Only OK writes the chosen path; cancelling leaves the text field unchanged.
            if (opnFileDialog.ShowDialog() == DialogResult.OK)
            {
                etfMSAccessFilename.Text = opnFileDialog.FileName;
            }
        }

        private void chkPasswordSecurityUsed_CheckedChanged(object _sender, EventArgs _e)
        {
            // Keeps the password field, its label and the save-password checkbox enabled exactly
            // when password protection is checked; DataToPresentation and the two fill buttons
            // also set these states directly.
            if (chkPasswordSecurityUsed.Checked)
            {
                etfPassword.Enabled = true;
                lblPassword.Enabled = true;
                chkSavePassword.Enabled = true;
            }
            else
            {
                etfPassword.Enabled = false;
                lblPassword.Enabled = false;
                chkSavePassword.Enabled = false;
            }
        }

        private void btnTestConnection_Click(object _sender, EventArgs _e)
        {
            // The wait cursor stays until the arrow is restored at the end of the handler, after
            // any message box has closed.
            Cursor = Cursors.WaitCursor;

            if (IsDataValid() == true)
            {
                // The `as` cast yields null when the data source holds no database or a non-Access
                // one, and a new object is then created below. An existing object is changed in
                // place, so a test already writes the entered file name and password into it.
                IZMSAccessDatabase database = ConnectManager.ActiveDataSource.Database as IZMSAccessDatabase;

                string fileName = etfMSAccessFilename.Text;

                if (chkPasswordSecurityUsed.Checked)
                {
                    string pwd = etfPassword.Text;
                    if (database == null)
                    {
                        database = PrinoNexFactory.CreateMSAccessDatabase(fileName, pwd) as IZMSAccessDatabase;
                    }
                    else
                    {
                        database.Filename = fileName;
                        database.Password = pwd;
                    }
                }
                else
                {
                    // Without password protection an existing object keeps whatever Password it
                    // had; only Filename is replaced.
                    if (database == null)
                    {
                        database = PrinoNexFactory.CreateMSAccessDatabase(fileName) as IZMSAccessDatabase;
                    }
                    else
                    {
                        database.Filename = fileName;
                    }
                }

                if (database.TestConnection())
                {
                    IZLocalization.IZErrorManager.ShowInformationMessageBox(IZLocalization.IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                }
                else
                {
                    // The error form gets the database's last error and its display info built
                    // from the catalog name, which is an empty string when there is no active data
                    // source.
                    string catalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                    PellaRaErrorManager.ShowErrorMessageForm(IZLocalization.IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(catalogName, false));
                }
            }

            Cursor = Cursors.Arrow;
        }

        private void btnFilename1_Click(object _sender, EventArgs _e)
        {
            etfMSAccessFilename.Text = @"C:\Data\Database\Nordwind.mdb";
            // Setting Checked raises CheckedChanged only when the value changes; the Enabled lines
            // below set the same states either way.
            chkPasswordSecurityUsed.Checked = false;
            etfPassword.Enabled = false;
            lblPassword.Enabled = false;
            chkSavePassword.Enabled = false;
        }

        private void btnFilename2_Click(object _sender, EventArgs _e)
        {
            etfMSAccessFilename.Text = @"C:\Data\Database\Nordwind-PasswordProtected.mdb";
            // This second sample also fills the password field and turns protection on.
            etfPassword.Text = "123";
            chkPasswordSecurityUsed.Checked = true;
            etfPassword.Enabled = true;
            lblPassword.Enabled = true;
            chkSavePassword.Enabled = true;
        }

        /// <summary>
        /// Gibt die Businesslogik zur Übergabe an die Page.
        /// </summary>
        /// <param name="_objBusiness">Businesslogik die an die Page übergeben wird.</param>
        public override void InitData(object _objBusiness)
        {
            // The `as` cast leaves the manager null for any object that is not an IConnectManager.
            m_mngrConnect = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Prüft die Eingaben auf dieser Page.
        /// </summary>
        /// <returns>Wahr, wenn alle Presentation-Eingaben gültig sind.</returns>
        public override bool IsDataValid()
        {
            // Only null or empty text fails; whitespace-only text passes, and whether the file
            // exists is not checked here.
            if (string.IsNullOrEmpty(etfMSAccessFilename.Text))
            {
                IZLocalization.IZErrorManager.ShowErrorMessageBox(IZLocalization.IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                etfMSAccessFilename.Focus();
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
            // With no active data source, or a database that is not MS Access, the controls keep
            // their current values.
            IZMSAccessDatabase database = ConnectManager.ActiveDataSource == null ? null : ConnectManager.ActiveDataSource.Database as IZMSAccessDatabase;
            if (database != null)
            {
                etfMSAccessFilename.Text = database.Filename;
                // The stored password is never shown. If protection stays checked and the field
                // stays empty, PresentationToData writes an empty password to the existing
                // database.
                etfPassword.Text = string.Empty;
                if (database.PasswordSecurityUsed == true)
                {
                    chkPasswordSecurityUsed.Checked = true;
                    etfPassword.Enabled = true;
                    lblPassword.Enabled = true;
                    chkSavePassword.Enabled = true;
                    // The save-password checkbox mirrors SavePasswordForSessionAllowed only when
                    // protection is used; otherwise it is forced unchecked.
                    chkSavePassword.Checked = ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed;
                }
                else
                {
                    chkPasswordSecurityUsed.Checked = false;
                    etfPassword.Enabled = false;
                    lblPassword.Enabled = false;
                    chkSavePassword.Enabled = false;
                    chkSavePassword.Checked = false;
                }
            }
            // Focus always goes to the file name and the method always returns true.
            etfMSAccessFilename.Focus();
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
            IZMSAccessDatabase database;
            // Any exception in this block, including one from a missing active data source, ends
            // in the catch, which returns false.
            try
            {
                string strFilename = etfMSAccessFilename.Text;
                database = ConnectManager.ActiveDataSource.Database as IZMSAccessDatabase;
                if (database == null)
                {
                    if (chkPasswordSecurityUsed.Checked)
                    {
                        string password = etfPassword.Text;
                        database = PrinoNexFactory.CreateMSAccessDatabase(strFilename, password) as IZMSAccessDatabase;
                    }
                    else
                    {
                        database = PrinoNexFactory.CreateMSAccessDatabase(strFilename) as IZMSAccessDatabase;
                    }
                }
                else
                {
                    // With protection unchecked, the existing object's previous Password is left
                    // as it was.
                    database.Filename = strFilename;
                    if (chkPasswordSecurityUsed.Checked)
                    {
                        string password = etfPassword.Text;
                        database.Password = password;
                    }
                }
                // Values reach the data source only after a successful test; on failure the error
                // form appears, focus returns to the file name and false is returned.
                if (database.TestConnection() == true)
                {
                    ConnectManager.ActiveDataSource.Database = database;
                    // The catalog name is the full path, and the display name is the file name
                    // without its extension, so a path ending in "\Sales.mdb" gives "Sales".
                    ConnectManager.ActiveDataSource.CatalogName = strFilename;
                    ConnectManager.ActiveDataSource.DisplayName = Path.GetFileNameWithoutExtension(strFilename);
                    ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = chkSavePassword.Checked;
                    // PasswordForSessionSaved is only ever set to true here; unchecking the box
                    // does not reset it.
                    if (ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed == true)
                    {
                        ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;
                    }
                }
                else
                {
                    string catalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                    PellaRaErrorManager.ShowErrorMessageForm(IZLocalization.IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(catalogName, false));
                    etfMSAccessFilename.Focus();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                string errmsg = ex.Message;
                // The exception is only dumped, with no message box, and false is returned.
                IZLocalization.IZDumpManager.DumpException(ex);
                return false;
            }
        }

        /// <summary>
        /// Shares its backing field with InitData, so whichever runs last decides the manager used.
        /// </summary>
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
            // Designer components are released only on an explicit Dispose; the base call runs in
            // both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectMSAccessWizardPage));
            this.wzhMSAccessInfo = new IZWinForms.IZWizardHeader();
            this.lblFilename = new System.Windows.Forms.Label();
            this.etfMSAccessFilename = new System.Windows.Forms.TextBox();
            this.btnMSAccessFilename = new System.Windows.Forms.Button();
            this.btnFilename1 = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.etfPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.chkPasswordSecurityUsed = new System.Windows.Forms.CheckBox();
            this.btnFilename2 = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhMSAccessInfo
            // 
            this.wzhMSAccessInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhMSAccessInfo.CausesValidation = false;
            this.wzhMSAccessInfo.Description = "{ Geben Sie die Daten für die Verbindung zu einer MS-Access-Datendatei ein. }";
            this.wzhMSAccessInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhMSAccessInfo, "wzhMSAccessInfo");
            this.wzhMSAccessInfo.Name = "wzhMSAccessInfo";
            this.wzhMSAccessInfo.TabStop = false;
            this.wzhMSAccessInfo.Title = "{ MS-Access-Verbindungsdaten }";
            // 
            // lblFilename
            // 
            resources.ApplyResources(this.lblFilename, "lblFilename");
            this.lblFilename.Name = "lblFilename";
            // 
            // etfMSAccessFilename
            // 
            resources.ApplyResources(this.etfMSAccessFilename, "etfMSAccessFilename");
            this.etfMSAccessFilename.Name = "etfMSAccessFilename";
            // 
            // btnMSAccessFilename
            // 
            resources.ApplyResources(this.btnMSAccessFilename, "btnMSAccessFilename");
            this.btnMSAccessFilename.Name = "btnMSAccessFilename";
            this.btnMSAccessFilename.UseVisualStyleBackColor = true;
            this.btnMSAccessFilename.Click += new System.EventHandler(this.btnMSAccessFilename_Click);
            // 
            // btnFilename1
            // 
            resources.ApplyResources(this.btnFilename1, "btnFilename1");
            this.btnFilename1.Name = "btnFilename1";
            this.btnFilename1.UseVisualStyleBackColor = true;
            this.btnFilename1.Click += new System.EventHandler(this.btnFilename1_Click);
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
            // etfPassword
            // 
            resources.ApplyResources(this.etfPassword, "etfPassword");
            this.etfPassword.Name = "etfPassword";
            this.etfPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // chkPasswordSecurityUsed
            // 
            resources.ApplyResources(this.chkPasswordSecurityUsed, "chkPasswordSecurityUsed");
            this.chkPasswordSecurityUsed.Name = "chkPasswordSecurityUsed";
            this.chkPasswordSecurityUsed.UseVisualStyleBackColor = true;
            this.chkPasswordSecurityUsed.CheckedChanged += new System.EventHandler(this.chkPasswordSecurityUsed_CheckedChanged);
            // 
            // btnFilename2
            // 
            resources.ApplyResources(this.btnFilename2, "btnFilename2");
            this.btnFilename2.Name = "btnFilename2";
            this.btnFilename2.UseVisualStyleBackColor = true;
            this.btnFilename2.Click += new System.EventHandler(this.btnFilename2_Click);
            // 
            // ConnectMSAccessWizardPage
            // 
            this.Controls.Add(this.btnFilename2);
            this.Controls.Add(this.chkPasswordSecurityUsed);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.chkSavePassword);
            this.Controls.Add(this.etfPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.btnMSAccessFilename);
            this.Controls.Add(this.etfMSAccessFilename);
            this.Controls.Add(this.lblFilename);
            this.Controls.Add(this.wzhMSAccessInfo);
            this.Controls.Add(this.btnFilename1);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConnectMSAccessWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ConnectMSAccessWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
