/*
 * Collects the path of one Excel file for a data-source wizard, lets the user browse for it or
 * test it, and on commit writes an Excel-file database into the connect manager's active data
 * source. InitData has to run first, because the browse, load-back and commit steps all read
 * ConnectManager. DataToPresentation fills the text box from an Excel database that is already
 * stored. PresentationToData tests the connection again and, only on success, stores the database
 * and registers one table named after the file. The test button and the commit both build the
 * database through the same factory call and report failures through the same error form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using IZWinForms;
using PellaRa.DataLayer;
using IZLocalization;
using PrinoNex;

namespace PellaRa.GUI
{
    /// <summary>
    /// Wizard-Page: Excel-Schnittstelle - Verbindungsinformationen
    /// </summary>
    public class ConnectMSExcelFileWizardPage : IZWizardPage
    {
        #region MyMembers

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectMSExcelFileWizardPage()
        {
            // Init
            InitializeComponent();
        }
        #endregion

        #region Events

        /// <summary>
        /// Eventhandler method: ConnectCsvFileWizardPage_Load
        /// </summary>
        /// <param name="_sender">The object that invoked this method</param>
        /// <param name="_e">The event parameter</param>
        private void ConnectCsvFileWizardPage_Load(object _sender, System.EventArgs _e)
        {
            // Set help namespace
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ConnectMSExcelFileWizardPage));
            // Set header texts
            wzhCsvFileInfo.Title = IZResourceManager.GetString("Database.WzpConnectExcelFileTitle");
            // Replaces the German placeholder header texts set in InitializeComponent with
            // localized resource strings once the page loads.
            wzhCsvFileInfo.Description = IZResourceManager.GetString("Database.WzpConnectExcelFileDescription");
        }

        /// <summary>
        /// Eventhandler method: btnTestConnection_Click
        /// </summary>
        /// <param name="_sender">The object that invoked this method</param>
        /// <param name="_e">The event parameter</param>
        private void btnTestConnection_Click(object _sender, System.EventArgs _e)
        {
            // The wait cursor covers the whole check and is set back to the arrow at the end,
            // whether the name was empty, the test passed or the test failed.
            this.Cursor = Cursors.WaitCursor;

            // IsDataValid shows its own error box and focuses the text box when the name is empty,
            // so this handler does nothing more in that case.
            if (IsDataValid())
            {
                // This database object exists only for the test and is never stored in
                // ConnectManager.
                IPrinoNex database = PrinoNexFactory.CreateExcelFileDatabase(etfExcelFilename.Text);
                if (database.TestConnection())
                {
                    IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                }
                else
                {
                    // Passing null as the object name means the display info is built without a
                    // catalog name, unlike the commit path.
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(null, false));
                }
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Eventhandler method: btnCsvFilename_Click
        /// </summary>
        /// <param name="_sender">The object that invoked this method</param>
        /// <param name="_e">The event parameter</param>
        private void btnCsvFilename_Click(object _sender, System.EventArgs _e)
        {
            // The dialog opens in the designer work path when the box is empty, and otherwise at
            // the folder and file name already typed.
            OpenFileDialog fileDialog = new OpenFileDialog();
            if (etfExcelFilename.Text.Length == 0)
            {
                fileDialog.InitialDirectory = ConnectManager.JoinDesignerManager.WorkPath;
            }
            else
            {
                // If splitting the typed path throws, the message is written to the console and
                // the dialog opens with whatever defaults were set so far.
                try
                {
                    fileDialog.FileName = System.IO.Path.GetFileName(etfExcelFilename.Text);
                    fileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(etfExcelFilename.Text);
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    // Just skip to work with default values
                }
            }

            fileDialog.Filter = IZResourceManager.GetString("Database.FilterOpenExcelTxt");
            // RestoreDirectory makes the dialog reset the process's current directory after it
            // closes.
            fileDialog.RestoreDirectory = true;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // The text box changes only when the user confirms with OK; cancelling leaves the
                // typed path as it was.
                etfExcelFilename.Text = fileDialog.FileName;
            }
        }
        #endregion

        #region overwritten IZWizardPage

        /// <summary>
        /// Method initializes the data at some presentation
        /// </summary>
        public override void InitData(object _objBusiness)
        {
            // If the object passed in is not an IConnectManager, the cast yields null and
            // ConnectManager becomes null.
            ConnectManager = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Method for checking some data for validity
        /// </summary>
        public override bool IsDataValid()
        {
            // Only emptiness is checked here; whether the file exists or opens is left to
            // TestConnection.
            if (string.IsNullOrEmpty(etfExcelFilename.Text))
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                etfExcelFilename.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method delivers business data to presentation controls
        /// </summary>
        public override bool DataToPresentation()
        {
            // The filename is shown only when the active source already holds an Excel-file
            // database; any other database type leaves the text box unchanged.
            PrinoNex.Implementation.IZExcelFileDatabase csvFileDb = ConnectManager.ActiveDataSource.Database as PrinoNex.Implementation.IZExcelFileDatabase;
            if (csvFileDb != null)
            {
                etfExcelFilename.Text = csvFileDb.Filename;
            }

            etfExcelFilename.Focus();

            return true;
        }

        /// <summary>
        /// Method delivers data from presentation controls to business
        /// </summary>
        public override bool PresentationToData()
        {
            // IsDataValid is not called here, so an empty name is passed straight to the factory
            // and TestConnection decides the outcome.
            string filename = etfExcelFilename.Text;
                
            IPrinoNex database = PrinoNexFactory.CreateExcelFileDatabase(filename);
            if (database.TestConnection())
            {
                // set Database
                ConnectManager.ActiveDataSource.Database = database;

                // check catalog
                ConnectManager.ActiveDataSource.CatalogName = filename;

                // The display name drops folder and extension, for example C:\data\Sales.xlsx
                // gives Sales, and that same name becomes the table name below.
                ConnectManager.ActiveDataSource.DisplayName = System.IO.Path.GetFileNameWithoutExtension(filename);

                // Data_Source can be saved
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = true;
                ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;

                //in excel-file-datasource the table-name is the datasource displayname
                // we need to fill the  SelectedDataTables for that
                // so we avoid the wizard-page 4 selecttables
                ConnectManager.SelectedDataTables = new DataTableInfoList();

                // The active source's DataTableInfoList is reset to empty, while the single table
                // entry goes into SelectedDataTables.
                ConnectManager.ActiveDataSource.DataTableInfoList = new DataTableInfoList();
                IDataTableInfo dti = ConnectManager.CreateDataTableInfo();
                dti.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
                dti.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
                dti.SchemaName = string.Empty;
                dti.IsDataView = false;
                ConnectManager.SelectedDataTables.Add(dti);

                // DataTableNames gets a matching TableInfo with the same name, an empty schema and
                // the view flag off, and DataTableViews is cleared, so the source lists exactly
                // one table and no views.
                ConnectManager.ActiveDataSource.DataTableNames = new System.Collections.Generic.List<TableInfo>();
                TableInfo ti = new TableInfo();
                ti.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
                ti.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
                ti.SchemaName = string.Empty;
                ti.IsDataView = false;
                ConnectManager.ActiveDataSource.DataTableNames.Add(ti);

                ConnectManager.ActiveDataSource.DataTableViews = new System.Collections.Generic.List<TableInfo>();
            }
            else
            {
                // On this path CatalogName has not yet been updated, so the error shows the
                // previously stored catalog, or an empty string when there is no active source.
                string csvObject = (ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName);
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(csvObject, false));
                etfExcelFilename.Focus();
                return false;
            }

            return true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property ConnectManager
        /// </summary>
        public IConnectManager ConnectManager { get; set; }
        #endregion
        #region Designer generated code - do not modify

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// btnCsvFilename is the browse button for the Excel path, and etfExcelFilename holds the
        /// path that every handler reads.
        /// </summary>
        private Button btnCsvFilename;
        private TextBox etfExcelFilename;
        private Label label6;
        private IZWizardHeader wzhCsvFileInfo;
        private Button btnTestConnection;
        private HelpProvider hlpProvider;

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
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectMSExcelFileWizardPage));
            this.wzhCsvFileInfo = new IZWizardHeader();
            this.label6 = new Label();
            this.etfExcelFilename = new TextBox();
            this.btnCsvFilename = new Button();
            this.btnTestConnection = new Button();
            this.hlpProvider = new HelpProvider();
            this.SuspendLayout();
            // 
            // wzhCsvFileInfo
            // 
            this.wzhCsvFileInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhCsvFileInfo.CausesValidation = false;
            this.wzhCsvFileInfo.Description = "{ Geben Sie den Dateinamen für die Verbindung zu einer Excel-Datei an. }";
            this.wzhCsvFileInfo.Image = Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhCsvFileInfo, "wzhCsvFileInfo");
            this.wzhCsvFileInfo.Name = "wzhCsvFileInfo";
            this.wzhCsvFileInfo.TabStop = false;
            this.wzhCsvFileInfo.Title = "{ Excel-Datei Verbindungsdaten }";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // etfExcelFilename
            // 
            resources.ApplyResources(this.etfExcelFilename, "etfExcelFilename");
            this.etfExcelFilename.Name = "etfExcelFilename";
            // 
            // btnCsvFilename
            // 
            resources.ApplyResources(this.btnCsvFilename, "btnCsvFilename");
            this.btnCsvFilename.Name = "btnCsvFilename";
            this.btnCsvFilename.UseVisualStyleBackColor = true;
            this.btnCsvFilename.Click += new System.EventHandler(this.btnCsvFilename_Click);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // ConnectMSExcelFileWizardPage
            // 
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnCsvFilename);
            this.Controls.Add(this.etfExcelFilename);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.wzhCsvFileInfo);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConnectMSExcelFileWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ConnectCsvFileWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion  
    }
}
