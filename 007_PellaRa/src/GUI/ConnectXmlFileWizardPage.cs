/*
 * Collects the path of one XML file and a create-records-for-each-entity option for a data-source
 * wizard, lets the user browse for the file or test the connection, and on commit stores an
 * XML-file database in the connect manager's active data source. InitData has to set
 * ConnectManager before browsing or committing. DataToPresentation restores both the path and the
 * checkbox from a stored XML database. PresentationToData builds the database directly with the
 * same three arguments the test uses, then registers one table named after the file, exactly as
 * the Excel page does. SqlCreationFlags is always None in both the test and the commit.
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
    /// Wizard-Page: XML-Schnittstelle - Verbindungsinformationen
    /// </summary>
    public class ConnectXmlFileWizardPage : IZWizardPage
    {
        #region MyMembers

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectXmlFileWizardPage()
        {
            // Init
            InitializeComponent();
        }
        #endregion

        #region Events

        /// <summary>
        /// Eventhandler method: ConnectJsonXmlFileWizardPage_Load
        /// </summary>
        /// <param name="_sender">The object that invoked this method</param>
        /// <param name="_e">The event parameter</param>
        private void ConnectJsonXmlFileWizardPage_Load(object _sender, System.EventArgs _e)
        {
            // Set help namespace
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ConnectXmlFileWizardPage));
            // Set header texts
            wzhCsvFileInfo.Title = IZResourceManager.GetString("Database.WzpConnectXmlFileTitle");
            // Replaces the placeholder header texts from InitializeComponent with localized
            // resource strings once the page loads.
            wzhCsvFileInfo.Description = IZResourceManager.GetString("Database.WzpConnectXmlFileDescription");
        }

        /// <summary>
        /// Eventhandler method: btnTestConnection_Click
        /// </summary>
        /// <param name="_sender">The object that invoked this method</param>
        /// <param name="_e">The event parameter</param>
        private void btnTestConnection_Click(object _sender, System.EventArgs _e)
        {
            // The wait cursor covers the whole check and is set back to the arrow at the end,
            // whether validation failed or the test passed or failed.
            this.Cursor = Cursors.WaitCursor;

            if (IsDataValid())
            {
                // The test reads the current path and checkbox state, so it checks exactly what a
                // later commit would build.
                string filename = txtXmlFilename.Text;
                bool createRecordsForEachEntity = checkBoxCreateRecordsForEachEntity.Checked;
                SqlCreationFlags sqlCreationFlags = SqlCreationFlags.None;
                IPrinoNex database = PrinoNexFactory.CreateXmlFileDatabase(filename, createRecordsForEachEntity, sqlCreationFlags);
                if (database.TestConnection())
                {
                    IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                }
                else
                {
                    // Passing null as the object name means the display info is built without a
                    // catalog name.
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(null, false));
                }
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Eventhandler method: btnXmlFilename_Click
        /// </summary>
        /// <param name="_sender">The object that invoked this method</param>
        /// <param name="_e">The event parameter</param>
        private void btnXmlFilename_Click(object _sender, System.EventArgs _e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The dialog opens in the designer work path when the box is empty, and otherwise at
            // the folder and file name already typed.
            if (txtXmlFilename.Text.Length == 0)
            {
                fileDialog.InitialDirectory = ConnectManager.JoinDesignerManager.WorkPath;
            }
            else
            {
                // If splitting the typed path throws, the exception is dropped silently and the
                // dialog opens with whatever defaults were set so far.
                try
                {
                    fileDialog.FileName = System.IO.Path.GetFileName(txtXmlFilename.Text);
                    fileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(txtXmlFilename.Text);
                }
                catch (System.Exception)
                {
                    // Just skip to work with default values
                }
            }

            fileDialog.Filter = IZResourceManager.GetString("Database.FilterOpenXmlTxt");
            fileDialog.RestoreDirectory = true;
            // The text box changes only when the user confirms with OK; cancelling leaves the
            // typed path as it was.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                txtXmlFilename.Text = fileDialog.FileName;
            }
        }
        #endregion

        #region overwritten IZWizardPage

        /// <summary>
        /// Method initializes the data at some presentation
        /// </summary>
        public override void InitData(object _objBusiness)
        {
            // If the object passed in is not an IConnectManager, ConnectManager becomes null.
            ConnectManager = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Method for checking some data for validity
        /// </summary>
        public override bool IsDataValid()
        {
            // Only emptiness is checked here; whether the file exists or parses is left to
            // TestConnection.
            if (string.IsNullOrEmpty(txtXmlFilename.Text))
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                txtXmlFilename.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method delivers business data to presentation controls
        /// </summary>
        public override bool DataToPresentation()
        {
            // The null-conditional access makes the cast yield null when there is no active
            // source, so both controls then keep their current values.
            PrinoNex.Implementation.Xml.IZXmlFileDatabase xmlFileDb = ConnectManager.ActiveDataSource?.Database as PrinoNex.Implementation.Xml.IZXmlFileDatabase;
            if (xmlFileDb != null)
            {
                txtXmlFilename.Text = xmlFileDb.Filename;
                // The checkbox is restored together with the path, so going back to this page
                // shows the option that was stored earlier.
                checkBoxCreateRecordsForEachEntity.Checked = xmlFileDb.CreateRecordsForEachEntity;
            }

            txtXmlFilename.Focus();

            return true;
        }

        /// <summary>
        /// Method delivers data from presentation controls to business
        /// </summary>
        public override bool PresentationToData()
        {
            string filename = txtXmlFilename.Text;
            bool createRecordsForEachEntity = checkBoxCreateRecordsForEachEntity.Checked;
            SqlCreationFlags sqlCreationFlags = SqlCreationFlags.None;
            // The database is constructed directly here, whereas the test button goes through
            // PrinoNexFactory, but both receive the same filename, checkbox value and None flags.
            PrinoNex.Implementation.Xml.IZXmlFileDatabase database = new PrinoNex.Implementation.Xml.IZXmlFileDatabase(filename, createRecordsForEachEntity, sqlCreationFlags);
            // The result of this first call is discarded; only the second call decides which
            // branch runs.
            database.TestConnection();
            if (database.TestConnection())
            {
                // set Database
                ConnectManager.ActiveDataSource.Database = database;

                // check catalog
                ConnectManager.ActiveDataSource.CatalogName = filename;

                ConnectManager.ActiveDataSource.DisplayName = System.IO.Path.GetFileNameWithoutExtension(filename) ; ;

                // Data_Source can be saved
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = true;
                ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;

                //in xml-file-datasource the table-name is the datasource displayname
                // we need to fill the  SelectedDataTables for that
                // so we avoid the wizard-page 4 selecttables
                ConnectManager.SelectedDataTables = new DataTableInfoList();

                // The active source's DataTableInfoList is reset to empty, while the single table
                // entry built from the display name goes into SelectedDataTables.
                ConnectManager.ActiveDataSource.DataTableInfoList = new DataTableInfoList();
                IDataTableInfo dti = ConnectManager.CreateDataTableInfo();
                dti.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
                dti.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
                dti.SchemaName = string.Empty;
                dti.IsDataView = false;
                ConnectManager.SelectedDataTables.Add(dti);

                // DataTableNames gets a matching TableInfo with an empty schema and the view flag
                // off, and DataTableViews is cleared, so the source lists exactly one table and no
                // views.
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
                // CatalogName has not been updated on this path, so the error shows the previously
                // stored catalog, or an empty string when there is no active source.
                string csvObject = (ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName);
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(csvObject, false));
                txtXmlFilename.Focus();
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

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// txtXmlFilename and checkBoxCreateRecordsForEachEntity hold the two inputs read by the
        /// test and commit, and the checkbox sits inside groupBox1.
        /// </summary>
        private Button btnXmlFilename;
        private TextBox txtXmlFilename;
        private IZWizardHeader wzhCsvFileInfo;
        private Button btnTestConnection;
        private HelpProvider hlpProvider;
        private Label labelXml;
        private CheckBox checkBoxCreateRecordsForEachEntity;
        private GroupBox groupBox1;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectXmlFileWizardPage));
            this.wzhCsvFileInfo = new IZWizardHeader();
            this.txtXmlFilename = new TextBox();
            this.btnXmlFilename = new Button();
            this.btnTestConnection = new Button();
            this.hlpProvider = new HelpProvider();
            this.labelXml = new Label();
            this.checkBoxCreateRecordsForEachEntity = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wzhCsvFileInfo
            // 
            this.wzhCsvFileInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhCsvFileInfo.CausesValidation = false;
            this.wzhCsvFileInfo.Description = "{ Geben Sie den Dateinamen für die Verbindung zu einer Fox-Datei an. }";
            this.wzhCsvFileInfo.Image = Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhCsvFileInfo, "wzhCsvFileInfo");
            this.wzhCsvFileInfo.Name = "wzhCsvFileInfo";
            this.wzhCsvFileInfo.TabStop = false;
            this.wzhCsvFileInfo.Title = "{ Fox-Datei Verbindungsdaten }";
            // 
            // txtXmlFilename
            // 
            resources.ApplyResources(this.txtXmlFilename, "txtXmlFilename");
            this.txtXmlFilename.Name = "txtXmlFilename";
            // 
            // btnXmlFilename
            // 
            resources.ApplyResources(this.btnXmlFilename, "btnXmlFilename");
            this.btnXmlFilename.Name = "btnXmlFilename";
            this.btnXmlFilename.UseVisualStyleBackColor = true;
            this.btnXmlFilename.Click += new System.EventHandler(this.btnXmlFilename_Click);
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // labelXml
            // 
            resources.ApplyResources(this.labelXml, "labelXml");
            this.labelXml.Name = "labelXml";
            this.hlpProvider.SetShowHelp(this.labelXml, ((bool)(resources.GetObject("labelXml.ShowHelp"))));
            // 
            // checkBoxCreateRecordsForEachEntity
            // 
            resources.ApplyResources(this.checkBoxCreateRecordsForEachEntity, "checkBoxCreateRecordsForEachEntity");
            this.checkBoxCreateRecordsForEachEntity.Name = "checkBoxCreateRecordsForEachEntity";
            this.checkBoxCreateRecordsForEachEntity.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxCreateRecordsForEachEntity);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ConnectXmlFileWizardPage
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labelXml);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnXmlFilename);
            this.Controls.Add(this.txtXmlFilename);
            this.Controls.Add(this.wzhCsvFileInfo);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConnectXmlFileWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ConnectJsonXmlFileWizardPage_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
