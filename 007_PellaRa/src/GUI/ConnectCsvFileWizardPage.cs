/*
 * Collects the path of a CSV or text file and turns it into the active data source of the connect
 * manager passed to InitData. The path can be typed, chosen in a file dialog, or filled in by
 * fixed shortcut buttons. IsDataValid only rejects an empty path. DataToPresentation copies the
 * filename of an existing CSV database into the text box. PresentationToData tests a connection
 * and, on success, rebuilds the active data source's table lists around a single table named after
 * the file. The Test Connection button builds its own database object through the factory and only
 * reports the result, leaving the data source untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using PrinoNex;
using PellaRa;
using PellaRa.DataLayer;
using PellaRa.Properties;
using IZLocalization;
using IZWinForms;
using Win = System.Windows.Forms;

namespace PellaRa.GUI
{
    /// <summary>
    /// Wizard page to enter the Csv filename for an connection to a Csv file.
    /// </summary>
    public class ConnectCsvFileWizardPage : IZWizardPage
    {
        #region Fields

        /// <summary>
        /// Backing field of ConnectManager, set by InitData; the browse button, DataToPresentation
        /// and PresentationToData dereference it, so InitData must have received an IConnectManager
        /// before they run.
        /// </summary>
        private IConnectManager m_mngrConnect;

        private IContainer components;
        private Win.Button btnCsvFilename;
        private Win.TextBox etfCsvFilename;
        private Win.Label label6;
        /// <summary>
        /// The designer puts placeholder title and description texts into this header; the Load
        /// handler replaces both with localized strings.
        /// </summary>
        private IZWizardHeader wzhCsvFileInfo;
        private Win.Button btnFilename1;
        private Win.Button btnTestConnection;
        private Win.Button btnFilename2;
        private Win.Button btnFilename6;
        private Win.Button btnFilename5;
        private Win.Button btnFilename4;
        private Win.Button btnFilename3;
        /// <summary>
        /// Its help keyword, navigator and show-help flag come from the resources in
        /// InitializeComponent, while its HelpNamespace is only set in the Load handler.
        /// </summary>
        private Win.HelpProvider hlpProvider;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an instance of ConnectCsvFileWizardPage.
        /// </summary> 
        public ConnectCsvFileWizardPage()
        {
            // Builds the controls and wires the Click handlers and the Load handler, so none of
            // the event methods below run without this call.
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
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ConnectCsvFileWizardPage));

            // Localized texts of the page
            wzhCsvFileInfo.Title = IZResourceManager.GetString("Database.WzpConnectCsvFileTitle");
            wzhCsvFileInfo.Description = IZResourceManager.GetString("Database.WzpConnectCsvFileDescription");
        }

        /// <summary>
        /// Check the entries for the connection and try to connect.
        /// </summary>
        /// <param name="_sender">Table of the event call.</param>
        /// <param name="_e">Parameters of the connection.</param>
        private void btnTestConnection_Click(object _sender, EventArgs _e)
        {
            // The wait cursor stays while the connection test runs and is reset to the arrow at
            // the end, whether or not the data was valid.
            this.Cursor = Win.Cursors.WaitCursor;

            // Test the connection
            if (IsDataValid())
            {
                IPrinoNex database = null;
                
                // A fresh database object is made from the raw text box value, separate from
                // ConnectManager.ActiveDataSource, so a test never alters the stored data source.
                database = PrinoNexFactory.CreateCsvFileDatabase(etfCsvFilename.Text);

                // On failure the last error and the display info are shown, with a null catalog
                // name because no data source is involved here.
                if (database.TestConnection())
                    IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                else
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"),
                        database.GetLastError(), database.GetDisplayInfo(null, false));
            }

            this.Cursor = Win.Cursors.Arrow;
        }

        /// <summary>
        /// Let the user select the requested Csv filename.
        /// </summary>
        /// <param name="_sender">Object of the method call.</param>
        /// <param name="_e">Method parameters of the call.</param>
        private void btnCsvFilename_Click(object _sender, EventArgs _e)
        {
            Win.OpenFileDialog dlgOpen = new Win.OpenFileDialog(); // Dialog with which the user chooses a CSV filename.

            // 1. Automatically position to the working directory,
            //    if the user didn't jet enter an new workpath.
            if (etfCsvFilename.Text.Length == 0)
                dlgOpen.InitialDirectory = ConnectManager.JoinDesignerManager.WorkPath;

            else // 2. Automatically position to a new workpath if the user did put down one.
            {
                // When the box holds text, the dialog is pre-positioned on it; for example
                // "C:\data\sales.csv" gives FileName "sales.csv" and InitialDirectory "C:\data".
                try
                {
                    dlgOpen.FileName = Path.GetFileName(etfCsvFilename.Text);
                    dlgOpen.InitialDirectory = Path.GetDirectoryName(etfCsvFilename.Text);
                }

                catch (Exception)
                {
                    // Path.GetFileName() and Path.GetDirectoryName() threw an exception, in case of
                    // the entry wasn't valid. => Do nothing.
                }
            }

            // Filter:
            dlgOpen.Filter = IZResourceManager.GetString("Database.FilterOpenCsvTxt");
            // Makes the dialog put the process's current directory back after it closes, so
            // browsing does not change where relative paths resolve.
            dlgOpen.RestoreDirectory = true;

            // Show the CSV filename dialog
            if (dlgOpen.ShowDialog() == Win.DialogResult.OK)
                etfCsvFilename.Text = dlgOpen.FileName;
        }

        /// <summary>
        /// Each of these six handlers overwrites the text box with one fixed path; like a typed
        /// path, it is only checked when tested or taken over by PresentationToData.
        /// </summary>
        private void btnFilename1_Click(object sender, EventArgs e)
        {
            etfCsvFilename.Text = @"C:\Dev\TFS\JalvoNix .NET\Main\Application\source.apps\WPF\Import\Import\CSV Files\bundesliga.csv";
        }
        private void btnFilename2_Click(object sender, EventArgs e)
        {
            etfCsvFilename.Text = @"C:\Dev\TFS\JalvoNix .NET\Main\Application\source.apps\WPF\Import\Import\CSV Files\FormulaOne.csv";
        }

        private void btnFilename3_Click(object sender, EventArgs e)
        {
            etfCsvFilename.Text = @"C:\Dev\TFS\JalvoNix CPlusPlus\Main\izsrc\PellaRa\PellaRaTests\CsvFiles\printersBE - Header in 1.Zeile aber Daten nicht direkt hinter Header.csv";
        }

        private void btnFilename4_Click(object sender, EventArgs e)
        {
            etfCsvFilename.Text = @"C:\Dev\TFS\JalvoNix CPlusPlus\Main\izsrc\PellaRa\PellaRaTests\CsvFiles\printers.csv";
        }

        private void btnFilename5_Click(object sender, EventArgs e)
        {
            etfCsvFilename.Text = @"C:\Dev\TFS\JalvoNix CPlusPlus\Main\izsrc\PellaRa\PellaRaTests\CsvFiles\printersBE - Header nicht in 1.Zeile und auch Daten nicht direkt hinter Header.csv";
        }

        private void btnFilename6_Click(object sender, EventArgs e)
        {
            etfCsvFilename.Text = @"C:\Data\JalvoNix Tabellen\FillMemory 2.259.000 Records";
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Override the InitData method.
        /// </summary>
        /// <param name="_objBusiness">Insert a IConnectManager.</param>
        public override void InitData(object _objBusiness)
        {
            // The "as" cast leaves the field null when the object is not an IConnectManager,
            // instead of throwing.
            m_mngrConnect = _objBusiness as IConnectManager;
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
                // Because string.IsNullOrEmpty is used, a path of only spaces passes this check
                // and fails later in TestConnection instead.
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
            // Both a missing active data source and a database of another type yield null, and in
            // that case the text box keeps whatever it already shows.
            IZCsvFileDatabase database = ConnectManager.ActiveDataSource == null ?  null : ConnectManager.ActiveDataSource.Database  as IZCsvFileDatabase;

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
            // The text is read once, so the same value feeds the database, CatalogName and
            // DisplayName below.
            string filename = etfCsvFilename.Text;

            // Check if a new database object is needed:
            IZCsvFileDatabase database = ConnectManager.ActiveDataSource == null ?  
                null : ConnectManager.ActiveDataSource.Database  as IZCsvFileDatabase;

            // An existing CSV database object is reused with its Filename replaced before the
            // test, so after a failed test it already carries the new name.
            if (database == null)
                database = new IZCsvFileDatabase(filename);
            else
                database.Filename = filename;

            // Create a new database connection:
            if (database.TestConnection())
            {
                // Copy the data to the datasource:
                ConnectManager.ActiveDataSource.Database = database;
                // CatalogName keeps the full path, while DisplayName drops folder and extension:
                // "C:\data\sales.csv" becomes "sales".
                ConnectManager.ActiveDataSource.CatalogName = filename;
                ConnectManager.ActiveDataSource.DisplayName = Path.GetFileNameWithoutExtension(filename);
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = true;
                ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;

                // Clear the data tables list:
                ConnectManager.SelectedDataTables = new DataTableInfoList();

                // Both the selected list and the data source's list start empty, so tables from an
                // earlier file cannot remain.
                ConnectManager.ActiveDataSource.DataTableInfoList = new DataTableInfoList();

                // Add virtual TableInfo("Name", "Caption", "SchemaName", true/false):
                IDataTableInfo dti = ConnectManager.CreateDataTableInfo();
                // The whole file is exposed as one table whose table name and caption are both the
                // display name, with no schema and not a view.
                dti.DataTableName = ConnectManager.ActiveDataSource.DisplayName; // ALIAS
                dti.DisplayName =ConnectManager.ActiveDataSource.DisplayName; // Table
                dti.SchemaName = string.Empty;
                dti.IsDataView = false;
                ConnectManager.SelectedDataTables.Add(dti);
                // DataTableNames is rebuilt with a single entry mirroring the table info above,
                // and DataTableViews is left empty.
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
                // On this path CatalogName was not reassigned, so the error display gets the
                // catalog of the previous connection, or an empty string without an active data
                // source.
                string catalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"),
                    database.GetLastError(), database.GetDisplayInfo(catalogName, false));

                etfCsvFilename.Focus();
                // Focus is moved back to the path box, and false reports the failed connection to
                // the caller.
                return false;
            }

            return true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Access to the currently selected ConnectManager.
        /// </summary>
        public IConnectManager ConnectManager
        {
            // Shares m_mngrConnect with InitData, so assigning either way replaces the same
            // manager.
            get { return m_mngrConnect; }
            set { m_mngrConnect = value; }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only disposes the designer component container when called from Dispose(), not from
            // a finalizer, then lets the base class release the controls.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectCsvFileWizardPage));
            this.wzhCsvFileInfo = new IZWizardHeader();
            this.label6 = new Win.Label();
            this.etfCsvFilename = new Win.TextBox();
            this.btnCsvFilename = new Win.Button();
            this.btnFilename1 = new Win.Button();
            this.btnTestConnection = new Win.Button();
            this.btnFilename2 = new Win.Button();
            this.btnFilename6 = new Win.Button();
            this.btnFilename5 = new Win.Button();
            this.btnFilename4 = new Win.Button();
            this.btnFilename3 = new Win.Button();
            this.hlpProvider = new Win.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhCsvFileInfo
            // 
            this.wzhCsvFileInfo.BackColor = SystemColors.Control;
            this.wzhCsvFileInfo.CausesValidation = false;
            this.wzhCsvFileInfo.Description = "{ Geben Sie den Dateinamen für die Verbindung zu einer CSV- bzw. Textdatei an. }";
            this.wzhCsvFileInfo.Image = Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhCsvFileInfo, "wzhCsvFileInfo");
            this.wzhCsvFileInfo.Name = "wzhCsvFileInfo";
            this.wzhCsvFileInfo.TabStop = false;
            this.wzhCsvFileInfo.Title = "{ CSV-Datei Verbindungsdaten }";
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
            // btnFilename1
            // 
            resources.ApplyResources(this.btnFilename1, "btnFilename1");
            this.btnFilename1.Name = "btnFilename1";
            this.btnFilename1.UseVisualStyleBackColor = true;
            this.btnFilename1.Click += new EventHandler(this.btnFilename1_Click);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // btnFilename2
            // 
            resources.ApplyResources(this.btnFilename2, "btnFilename2");
            this.btnFilename2.Name = "btnFilename2";
            this.btnFilename2.UseVisualStyleBackColor = true;
            this.btnFilename2.Click += new EventHandler(this.btnFilename2_Click);
            // 
            // btnFilename6
            // 
            resources.ApplyResources(this.btnFilename6, "btnFilename6");
            this.btnFilename6.Name = "btnFilename6";
            this.btnFilename6.UseVisualStyleBackColor = true;
            this.btnFilename6.Click += new EventHandler(this.btnFilename6_Click);
            // 
            // btnFilename5
            // 
            resources.ApplyResources(this.btnFilename5, "btnFilename5");
            this.btnFilename5.Name = "btnFilename5";
            this.btnFilename5.UseVisualStyleBackColor = true;
            this.btnFilename5.Click += new EventHandler(this.btnFilename5_Click);
            // 
            // btnFilename4
            // 
            resources.ApplyResources(this.btnFilename4, "btnFilename4");
            this.btnFilename4.Name = "btnFilename4";
            this.btnFilename4.UseVisualStyleBackColor = true;
            this.btnFilename4.Click += new EventHandler(this.btnFilename4_Click);
            // 
            // btnFilename3
            // 
            resources.ApplyResources(this.btnFilename3, "btnFilename3");
            this.btnFilename3.Name = "btnFilename3";
            this.btnFilename3.UseVisualStyleBackColor = true;
            this.btnFilename3.Click += new EventHandler(this.btnFilename3_Click);
            // 
            // ConnectCsvFileWizardPage
            // 
            this.Controls.Add(this.btnFilename3);
            this.Controls.Add(this.btnFilename4);
            this.Controls.Add(this.btnFilename5);
            this.Controls.Add(this.btnFilename6);
            this.Controls.Add(this.btnFilename2);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnCsvFilename);
            this.Controls.Add(this.etfCsvFilename);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.wzhCsvFileInfo);
            this.Controls.Add(this.btnFilename1);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, (Win.HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "ConnectCsvFileWizardPage";
            this.hlpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            resources.ApplyResources(this, "$this");
            this.Load += new EventHandler(this.ConnectCsvFileWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
