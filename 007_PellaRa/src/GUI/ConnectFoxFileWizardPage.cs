using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using PrinoNex;
using PrinoNex.Implementation;
using PellaRa;
using PellaRa.DataLayer;
using PellaRa.Properties;
using IZLocalization;
using IZWinForms;
using Win = System.Windows.Forms;

namespace PellaRa.GUI
{
    /// <summary>
    /// Wizard page to enter data for the connection to a Fox file.
    /// </summary>
    public class ConnectFoxFileWizardPage : IZWizardPage
    {
        #region Designer Fields

        private IContainer components;
        private Win.Button btnCsvFilename;
        private Win.TextBox etfCsvFilename;
        private Win.Label label6;
        private IZWizardHeader wzhCsvFileInfo;
        private Win.Button btnTestConnection;
        private Win.HelpProvider hlpProvider;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an instance of ConnectFoxFileWizardPage.
        /// </summary> 
        public ConnectFoxFileWizardPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// A form is loading
        /// </summary>
        /// <param name="_sender">Object description of the page</param>
        /// <param name="_e">Some information of parameter loading.</param>
        private void ConnectCsvFileWizardPage_Load(object _sender, EventArgs _e)
        {
            // Context sensitive help
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ConnectFoxFileWizardPage));

            // Localized texts of the page
            wzhCsvFileInfo.Title = IZResourceManager.GetString("Database.WzpConnectFoxFileTitle");
            wzhCsvFileInfo.Description = IZResourceManager.GetString("Database.WzpConnectFoxFileDescription");
        }

        /// <summary>
        /// Check the entries for the connection and try to connect.
        /// </summary>
        /// <param name="_sender">Table of the event call.</param>
        /// <param name="_e">Parameters of the connection.</param>
        private void btnTestConnection_Click(object _sender, EventArgs _e)
        {
            this.Cursor = Win.Cursors.WaitCursor;

            // Test the connection
            if (IsDataValid())
            {
                IPrinoNex database = null;

                // A separate database object is used only for the test. The active data source
                // stays unchanged whatever the result.
                database = PrinoNexFactory.CreateFoxFileDatabase(etfCsvFilename.Text, SqlCreationFlags.None);

                if (database.TestConnection())
                    IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                else
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"),
                        database.GetLastError(), database.GetDisplayInfo(null, false));
            }

            // The test and its message box run synchronously, so the cursor is reset only after
            // the message has been closed.
            this.Cursor = Win.Cursors.Arrow;
        }

        /// <summary>
        /// Let the user select the requested Fox filename.
        /// </summary>
        /// <param name="_sender">Object of the method call.</param>
        /// <param name="_e">Method parameters of the call.</param>
        private void btnCsvFilename_Click(object _sender, EventArgs _e)
        {
            Win.OpenFileDialog dlgOpen = new Win.OpenFileDialog(); // Dialog with which the user chooses a Fox filename.

            // 1. Automatically position to the working directory,
            //    if the user didn't jet enter an new workpath.
            if (etfCsvFilename.Text.Length == 0)
                dlgOpen.InitialDirectory = ConnectManager.JoinDesignerManager.WorkPath;

            else // 2. Automatically position to a new workpath if the user did put down one.
            {
                try
                {
                    dlgOpen.FileName = Path.GetFileName(etfCsvFilename.Text);
                    // For "C:\Data\orders.dbf" the dialog preselects "orders.dbf" in "C:\Data". A
                    // bare file name gives an empty directory, and the dialog then picks its own
                    // start folder.
                    dlgOpen.InitialDirectory = Path.GetDirectoryName(etfCsvFilename.Text);
                }
            
                catch (Exception)
                {
                    // Path.GetFileName() and Path.GetDirectoryName() threw an exception, in case of
                    // the entry wasn't valid. => Do nothing.
                }
            }

            // Filter:
            dlgOpen.Filter = IZResourceManager.GetString("Database.FilterOpenFoxTxt");
            // The process's current directory is restored after the dialog closes, so browsing
            // does not change how relative paths resolve later.
            dlgOpen.RestoreDirectory = true;

            // Show the Fox filename dialog
            if (dlgOpen.ShowDialog() == Win.DialogResult.OK)
                etfCsvFilename.Text = dlgOpen.FileName;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Override the InitData method.
        /// </summary>
        /// <param name="_objBusiness">Insert a IConnectManager.</param>
        public override void InitData(object _objBusiness)
        {
            // A non-matching object yields null, and the other members use ConnectManager without
            // a null check. So an IConnectManager must be passed before the page is used.
            ConnectManager = _objBusiness as IConnectManager;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Override the IsDataValid function of the IZWizardPage.
        /// Need to check if the connection is valid.
        /// </summary>
        /// <returns>true = connection is valid
        /// false = connection is not valid</returns>
        public override bool IsDataValid()
        {
            // Test for empty Filename
            if (string.IsNullOrEmpty(etfCsvFilename.Text))
            {
                // Only emptiness is checked here. Whether the file exists or can be read is left
                // to TestConnection.
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                etfCsvFilename.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Move the data of the business layer to the presentation layer.
        /// </summary>
        /// <returns>Action is correct performed.</returns>
        public override bool DataToPresentation()
        {
            // The active data source may be unset, or may hold a database of another kind; "as"
            // then yields null and the text box keeps its current text. Only an existing Fox file
            // source refills the field.
            IZFoxFileDatabase database = ConnectManager.ActiveDataSource == null ? null : ConnectManager.ActiveDataSource.Database as IZFoxFileDatabase;

            if (database != null)
                etfCsvFilename.Text = database.Filename;

            etfCsvFilename.Focus();

            return true;
        }

        /// <summary>
        /// Copy the presentation data in the business layer at the recent position.
        /// </summary>
        /// <returns>Action is correct performed.</returns>
        public override bool PresentationToData()
        {
            string filename = etfCsvFilename.Text;

            // Check if a new database object is needed:
            IZFoxFileDatabase database = ConnectManager.ActiveDataSource == null ? null : ConnectManager.ActiveDataSource.Database as IZFoxFileDatabase;

            // Create a new database connection:
            database = new IZFoxFileDatabase(filename, SqlCreationFlags.None);

            // The active data source changes only after a successful test. On failure it is not
            // touched at all.
            if (database.TestConnection())
            {
                // Copy the data to the datasource:
                ConnectManager.ActiveDataSource.Database = database;
                ConnectManager.ActiveDataSource.CatalogName = filename;
                // The display name is the file name without folder and extension, e.g.
                // "C:\Data\orders.dbf" gives "orders". It also serves as the name of the single
                // table below.
                ConnectManager.ActiveDataSource.DisplayName = Path.GetFileNameWithoutExtension(filename);
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = true;
                ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;

                // Clear the data tables list:
                ConnectManager.SelectedDataTables = new DataTableInfoList();

                // Both table lists are replaced rather than cleared, so no table of a previously
                // chosen source remains selected.
                ConnectManager.ActiveDataSource.DataTableInfoList = new DataTableInfoList();

                // Add virtual TableInfo("Name", "Caption", "SchemaName", true/false):
                IDataTableInfo dti = ConnectManager.CreateDataTableInfo();
                // A Fox file is treated as one virtual table whose alias and caption both equal
                // the display name.
                dti.DataTableName = ConnectManager.ActiveDataSource.DisplayName; // ALIAS
                dti.DisplayName = ConnectManager.ActiveDataSource.DisplayName; // Table
                dti.SchemaName = string.Empty;
                dti.IsDataView = false;
                ConnectManager.SelectedDataTables.Add(dti);
                // DataTableNames always holds exactly this one entry, and the view list is always
                // empty.
                ConnectManager.ActiveDataSource.DataTableNames = new List<TableInfo>();
                TableInfo ti = new TableInfo();
                ti.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
                ti.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
                ti.SchemaName = string.Empty;
                ti.IsDataView = false;
                ConnectManager.ActiveDataSource.DataTableNames.Add(ti);
                ConnectManager.ActiveDataSource.DataTableViews = new List<TableInfo>();
            }

            else
            {
                // The catalog name of the current source shown in the error details is empty when
                // no source is set.
                string catalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"),
                    database.GetLastError(), database.GetDisplayInfo(catalogName, false));

                // Focus goes back to the file name so the user can correct it. The false result
                // reports that nothing was stored.
                etfCsvFilename.Focus();
                return false;
            }

            return true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Access to the currently selected ConnectManager.
        /// </summary>
        public IConnectManager ConnectManager { get; set; }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectFoxFileWizardPage));
            this.wzhCsvFileInfo = new IZWizardHeader();
            this.label6 = new Win.Label();
            this.etfCsvFilename = new Win.TextBox();
            this.btnCsvFilename = new Win.Button();
            this.btnTestConnection = new Win.Button();
            this.hlpProvider = new Win.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhCsvFileInfo
            // 
            this.wzhCsvFileInfo.BackColor = SystemColors.Control;
            this.wzhCsvFileInfo.CausesValidation = false;
            this.wzhCsvFileInfo.Description = "{ Geben Sie den Dateinamen für die Verbindung zu einer Fox-Datei an. }";
            this.wzhCsvFileInfo.Image = Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhCsvFileInfo, "wzhCsvFileInfo");
            this.wzhCsvFileInfo.Name = "wzhCsvFileInfo";
            this.wzhCsvFileInfo.TabStop = false;
            this.wzhCsvFileInfo.Title = "{ Fox-Datei Verbindungsdaten }";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // etfCsvFilename
            // 
            resources.ApplyResources(this.etfCsvFilename, "etfCsvFilename");
            this.etfCsvFilename.Name = "etfCsvFilename";
            // 
            // btnCsvFilename
            // 
            resources.ApplyResources(this.btnCsvFilename, "btnCsvFilename");
            this.btnCsvFilename.Name = "btnCsvFilename";
            this.btnCsvFilename.UseVisualStyleBackColor = true;
            this.btnCsvFilename.Click += new EventHandler(this.btnCsvFilename_Click);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // ConnectFoxFileWizardPage
            // 
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnCsvFilename);
            this.Controls.Add(this.etfCsvFilename);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.wzhCsvFileInfo);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, (Win.HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "ConnectFoxFileWizardPage";
            this.hlpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            resources.ApplyResources(this, "$this");
            this.Load += new EventHandler(this.ConnectCsvFileWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
