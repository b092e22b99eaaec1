#region Using directives

using System;
using System.IO;
using System.Windows.Forms;

using PrinoNex;
using IZLocalization;
using PellaRa.DataLayer;
using IZWinForms;

#endregion

namespace PellaRa.GUI
{
    /// <summary>
    /// Connect Wizard data table page.
    /// </summary>
    public class ConnectJsonFileWizardPage : IZWizardPage
    {
        #region Private members

        private System.ComponentModel.IContainer components;
        private Button btnXmlFilename;
        private System.Windows.Forms.TextBox txtXmlFilename;
        private IZWinForms.IZWizardHeader wzhCsvFileInfo;
        private Button btnTestConnection;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.Label labelXml;

        #endregion

        /// <summary>
        /// Default constructor, intializes all UI controls.
        /// </summary>
        public ConnectJsonFileWizardPage()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Load event of the ConnectJsonFileWizardPage control.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ConnectJsonXmlFileWizardPage_Load (object _sender, EventArgs _e)
        {
            // Set the help URL from Manifest.
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ConnectJsonFileWizardPage));

            // Set dynamically data
            wzhCsvFileInfo.Title = IZResourceManager.GetString("Database.WzpConnectJsonFileTitle");
            wzhCsvFileInfo.Description = IZResourceManager.GetString("Database.WzpConnectJsonFileDescription");
        }

        /// <summary>
        /// Handles the Click event of the btnTestConnection control.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnTestConnection_Click (object _sender, EventArgs _e)
        {
            // The wait cursor is reset at the end of the method, also when validation fails and no
            // test runs.
            this.Cursor = Cursors.WaitCursor;

            // Only a non-empty name is checked here, so an empty name never reaches the factory.
            // Whether the file can be opened is left to TestConnection.
            if (IsDataValid())
            {
                PrinoNex.IPrinoNex database = 
                    PrinoNex.PrinoNexFactory.CreateJsonFileDatabase(txtXmlFilename.Text);

                // This only tests the file. The active data source is changed only in
                // PresentationToData.
                if (database.TestConnection())
                {
                    // Information message box.
                    IZErrorManager.ShowInformationMessageBox(IZResourceManager.GetString("Database.TestConnectionSuccessful"));
                }
                else
                {
                    // Error message box.
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), database.GetLastError(), database.GetDisplayInfo(null, false));
                }
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Handles the Click event of the btnXmlFilename control.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnXmlFilename_Click (object _sender, EventArgs _e)
        {
            // With an empty box the dialog starts in the work path. Otherwise it is preset to the
            // file and folder already entered.
            OpenFileDialog dlg = new OpenFileDialog();

            if (txtXmlFilename.Text.Length == 0)
            {
                dlg.InitialDirectory = ConnectManager.JoinDesignerManager.WorkPath;
            }
            else
            {
                // On .NET Framework, Path.GetFileName and GetDirectoryName throw ArgumentException
                // for invalid path characters. Catching it lets the dialog still open, just
                // without the preset. Existence of the folder is not checked here.
                try
                {
                    dlg.FileName = System.IO.Path.GetFileName(txtXmlFilename.Text);
                    // For a bare name such as "data.json" this is an empty string, and the dialog
                    // then uses its own start folder.
                    dlg.InitialDirectory = System.IO.Path.GetDirectoryName(txtXmlFilename.Text);
                }
                catch (Exception)
                {
                    // Catch exception if directory does no exist.
                }
            }

            dlg.Filter = IZResourceManager.GetString("Database.FilterOpenJsonTxt");
            // Puts the process current directory back after the dialog closes, so relative paths
            // used elsewhere are not moved by browsing.
            dlg.RestoreDirectory = true;

            // On Cancel the text box keeps its previous value.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtXmlFilename.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Gets / sets the connect maneger.
        /// </summary>
        public IConnectManager ConnectManager
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes the page presentation data. This function should not change the object structure,
        /// it only creates the presentation data.
        /// </summary>
        /// <param name="_objBusiness">The business object.</param>
        public override void InitData (object _objBusiness)
        {
            // The "as" cast yields null for any other object type. The later methods dereference
            // ConnectManager without a check, so the wizard must pass an IConnectManager.
            ConnectManager = _objBusiness as PellaRa.DataLayer.IConnectManager;
        }

        /// <summary>
        /// Returns true if the page data is valid (called in from wizard after transition to the next page),
        /// otherwise false. false breaks the transition.
        /// If data is invalid - this function should show an error message and focus the erronous control.
        /// </summary>
        /// <returns>
        /// True if page data is valid, otherwise False and breaks page transition.
        /// </returns>
        public override bool IsDataValid()
        {
            // Validate filename
            if (String.IsNullOrEmpty(txtXmlFilename.Text))
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.FilenameMustNotBeEmpty"));
                txtXmlFilename.Focus();
                return false;
            }

            // Only a non-empty name is required. A missing or unreadable file is caught by the
            // connection test in PresentationToData.
            return true;
        }

        /// <summary>
        /// Converts the business object data to the presentation data.
        /// </summary>
        /// <returns><b>True</b> if all went fine; otherwise <b>False</b>.</returns>
        public override bool DataToPresentation()
        {
            // The box is prefilled only when the active source already holds an IZXmlFileDatabase.
            // Otherwise the text the user typed is kept.
            PrinoNex.Implementation.Xml.IZXmlFileDatabase xmlFileDatabase =
                ConnectManager.ActiveDataSource == null ? null : ConnectManager.ActiveDataSource.Database as PrinoNex.Implementation.Xml.IZXmlFileDatabase;

            // Update user interface.
            if (xmlFileDatabase != null)
            {
                txtXmlFilename.Text = xmlFileDatabase.Filename;
            }

            txtXmlFilename.Focus();

            return true;
        }

        /// <summary>
        /// Converts the presentation data to the business object data. This function should show a message box
        /// with an error message if necessary.
        /// </summary>
        /// <returns>
        /// <b>True</b> if all went fine; otherwise <b>False</b> breaks the transition to the next page.
        /// </returns>
        public override bool PresentationToData()
        {
            string filename = txtXmlFilename.Text;
            var dataSource = ConnectManager.ActiveDataSource;

            // Testing a fresh database object first means a failed test leaves the active data
            // source exactly as it was.
            PrinoNex.Implementation.IZJsonFileDatabase xmlDatabase = new PrinoNex.Implementation.IZJsonFileDatabase(filename);

            if (xmlDatabase.TestConnection())
            {
                // Update object model.
                ConnectManager.ActiveDataSource.Database = xmlDatabase;
                // The full path is the catalog name, and the table and display name are the file
                // name without extension. For example, "C:\data\sales.json" gives catalog
                // "C:\data\sales.json" and table "sales".
                ConnectManager.ActiveDataSource.CatalogName = filename;
                ConnectManager.ActiveDataSource.DisplayName = System.IO.Path.GetFileNameWithoutExtension(filename);
                ConnectManager.ActiveDataSource.SavePasswordForSessionAllowed = true;
                ConnectManager.ActiveDataSource.PasswordForSessionSaved = true;

                // Set the default selcted data tables and all data tables for the current database - null.
                ConnectManager.SelectedDataTables = new PellaRa.DataLayer.DataTableInfoList();
                // The lists are replaced, not appended to, so finishing this page again does not
                // pile up duplicate tables.
                ConnectManager.ActiveDataSource.DataTableInfoList = new PellaRa.DataLayer.DataTableInfoList();

                // A JSON file is exposed as exactly one table. It is both preselected and the only
                // entry in the table list.
                PellaRa.DataLayer.IDataTableInfo table = ConnectManager.CreateDataTableInfo();

                table.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
                table.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
                table.SchemaName = string.Empty;
                table.IsDataView = false;

                ConnectManager.SelectedDataTables.Add(table);

                // This TableInfo mirrors the IDataTableInfo above field by field. A change to the
                // name or schema must be made in both.
                ConnectManager.ActiveDataSource.DataTableNames = new System.Collections.Generic.List<TableInfo>();
                var nameRecord = new TableInfo();
                nameRecord.DataTableName = ConnectManager.ActiveDataSource.DisplayName;
                nameRecord.DisplayName = ConnectManager.ActiveDataSource.DisplayName;
                nameRecord.SchemaName = string.Empty;
                nameRecord.IsDataView = false;
                ConnectManager.ActiveDataSource.DataTableNames.Add(nameRecord);

                // No views are offered for a file source, so the list is empty rather than null.
                ConnectManager.ActiveDataSource.DataTableViews = new System.Collections.Generic.List<TableInfo>();
            }
            else
            {
                // Error occured.
                var databaseName = ConnectManager.ActiveDataSource == null ? String.Empty : ConnectManager.ActiveDataSource.CatalogName;
                // Nothing has been written to the data source yet, so CatalogName is still the
                // previous connection's name.
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ConnectionError"), xmlDatabase.GetLastError(), xmlDatabase.GetDisplayInfo(databaseName, false));
                txtXmlFilename.Focus();
                // Returning false keeps the wizard on this page, with focus back on the file name.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool _disposing)
        {
            if (_disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(_disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectJsonFileWizardPage));
            this.wzhCsvFileInfo = new IZWinForms.IZWizardHeader();
            this.txtXmlFilename = new System.Windows.Forms.TextBox();
            this.btnXmlFilename = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.labelXml = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // wzhCsvFileInfo
            // 
            this.wzhCsvFileInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhCsvFileInfo.CausesValidation = false;
            this.wzhCsvFileInfo.Description = "{ Geben Sie den Dateinamen für die Verbindung zu einer Fox-Datei an. }";
            this.wzhCsvFileInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhCsvFileInfo, "wzhCsvFileInfo");
            this.wzhCsvFileInfo.Name = "wzhCsvFileInfo";
            this.wzhCsvFileInfo.TabStop = false;
            this.wzhCsvFileInfo.Title = "{ Json-Datei Verbindungsdaten }";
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
            // ConnectJsonFileWizardPage
            // 
            this.Controls.Add(this.labelXml);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnXmlFilename);
            this.Controls.Add(this.txtXmlFilename);
            this.Controls.Add(this.wzhCsvFileInfo);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConnectJsonFileWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ConnectJsonXmlFileWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
