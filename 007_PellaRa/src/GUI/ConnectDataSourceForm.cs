/*
 * Runs a multi-page dialog for connecting a data source, in which the provider type held by the
 * connect manager decides which page comes next. The constructor stores the manager and two mode
 * flags, builds all pages, and hands the manager to every page. When the wizard control loads, it
 * creates a WizardPageChainManager and opens the first page for the current provider type. Each
 * page's CloseFromNext or CloseFromBack handler then asks that chain manager for the neighbouring
 * page and writes it into the event args. A few handlers also set or clear IsFinishPage on the
 * page they return, depending on the provider type.
 */
using PrinoNex;
using PellaRa.DataLayer;
using IZLocalization;
using IZWinForms;
using System;
using System.Windows.Forms;

namespace PellaRa.GUI
{
    /// <summary>
    /// Every routing handler reads ConnectManager.ProviderType when it fires, so a provider type
    /// changed on an earlier page takes effect on the next page change.
    /// </summary>
    public class ConnectDataSourceForm : Form
    {
        //  Constructors

        public ConnectDataSourceForm(IConnectManager _mngrConnect, bool _fEditPropertiesOnly, bool _fSqlEditMode)
        {
            // The manager and both flags are stored before InitializeComponent runs, so they are
            // already set when the wizard's Load handler builds the chain manager.
            ConnectManager = _mngrConnect;
            // EditPropertiesOnly is read in wizConnect_Load, both to build the chain manager and
            // to fill the first page from existing data.
            EditPropertiesOnly = _fEditPropertiesOnly;
            SqlEditMode = _fSqlEditMode;
            // Creates and registers every page in wizConnect.Pages; the loop below needs that list
            // to be complete.
            InitializeComponent();
            // The designer code sets ConnectManager to null on most pages, so this loop is where
            // each page gets the shared manager through InitData, in the order the pages were
            // added to Pages.
            foreach (IZWizardPage page in wizConnect.Pages)
            {
                page.InitData(ConnectManager);
            }
        }

        //  Event Handlers

        private void ConnectDataSourceForm_Load(object _sender, System.EventArgs _e)
        {
            // Reads the SqlEditMode flag from the manager, not the SqlEditMode field passed to the
            // constructor; the flag picks one of two help topics for the dialog's HelpProvider.
            if (ConnectManager.SqlEditMode)
            {
                this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/sql_assistent_.htm");
            }
            else
            {
                this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl("/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Datenquellenart_auswaehlen");
            }
        }

        private void wizConnect_Load(object _sender, System.EventArgs _e)
        {
            // The chain manager is created only here, so every CloseFromNext or CloseFromBack
            // handler that calls it depends on this Load event having fired first.
            WizardPageChainManager = new WizardPageChainManager(this, EditPropertiesOnly, SqlEditMode);
            // The first page shown depends on the provider type already held by the manager. For a
            // new connection this is typically the provider selection page, and when editing it
            // can be a provider's own page.
            var page = WizardPageChainManager.GetFirstWizardPage(ConnectManager.ProviderType);
            wizConnect.ActivatePage(page);
            // In edit-only mode the first page is filled from the existing data after it is
            // activated, and Back is disabled, so the user cannot leave that page backwards.
            if (EditPropertiesOnly)
            {
                page.DataToPresentation();
                wizConnect.BackEnabled = false;
            }
        }

        private void wpgSelectDataSource_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {

        }

        private void wpgSelectDataSource_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            // The Excel, Fox, XML and JSON chains mark the column page as finish page; a newly chosen
            // provider starts without that mark.
            this.wpgSelectTableColumns.IsFinishPage = false;
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgSelectDataSource));
        }

        /// <summary>
        /// The routing handlers all follow the same pattern: they pass the current provider type
        /// and their own page to the chain manager and replace _e.Page with the page it returns.
        /// </summary>
        private void wpgConnectSqlServer_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectSqlServer));
        }

        private void wpgConnectSqlServer_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectSqlServer));
        }

        private void wpgConnectOdbc_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectOdbc));
        }

        private void wpgConnectOdbc_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectOdbc));
        }

        private void wpgSelectTableOrView_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgSelectTableOrView));
        }

        private void wpgSelectTableOrView_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgSelectTableOrView));
        }

        /// <summary>
        /// The chain manager picks the page after the Excel table selection, and this handler then
        /// marks that page as the last one.
        /// </summary>
        private void wpgselectTableOrViewExcel_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgselectTableOrViewExcel));
            // Whatever page follows the Excel table selection is marked as the finish page. The mark
            // is removed again when the provider type is chosen anew.
            _e.Page.IsFinishPage = true;
        }

        private void wpgselectTableOrViewExcel_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {            
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgselectTableOrViewExcel));
        }

        private void wpgConnectMSAccess_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectMSAccess));
        }

        private void wpgConnectMSAccess_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectMSAccess));
        }

        private void wpgConnectProgress_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectProgress));
        }

        private void wpgConnectProgress_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectProgress));
        }

        private void wpgConnectCsvFile_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectCsvFile));
        }

        /// <summary>
        /// Only the JalvoNixFox provider makes the page after the Fox file page a finish page. Any
        /// other provider that routes through this page leaves the returned page's mark as it was.
        /// </summary>
        private void wpgConnectFoxFile_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectFoxFile));
            // The reset in wpgSelectDataSource_CloseFromNext clears only wpgSelectTableColumns. If
            // the chain manager returns some other page here, a true mark set on it stays until
            // code elsewhere changes it.
            if (ConnectManager.ProviderType == ProviderType.JalvoNixFox)
            {
                _e.Page.IsFinishPage = true;
            }
        }

        private void wpgConnectFoxFile_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectFoxFile));
        }

        /// <summary>
        /// The XML file page marks the next page as the finish page only when the provider type is
        /// XmlFile.
        /// </summary>
        private void wpgConnectXmlFile_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectXmlFile));
            if (ConnectManager.ProviderType == ProviderType.XmlFile)
            {
                _e.Page.IsFinishPage = true;
            }
        }

        private void wpgConnectXmlFile_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectXmlFile));
        }

        /// <summary>
        /// The JSON file page marks the next page as the finish page only when the provider type is
        /// JsonFile.
        /// </summary>
        private void wpgConnectJsonFile_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectJsonFile));
            if (ConnectManager.ProviderType == ProviderType.JsonFile)
            {
                _e.Page.IsFinishPage = true;
            }
        }

        private void wpgConnectJsonFile_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectJsonFile));
        }

        private void wpgConnectCsvFile_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectCsvFile));
        }

        private void wpgEnterCsvFileProperties_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgEnterCsvFileProperties));
        }

        /// <summary>
        /// For ManualFileData, the page after the CSV properties page becomes the finish page.
        /// Other providers that pass through the CSV properties page go on without that mark.
        /// </summary>
        private void wpgEnterCsvFileProperties_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgEnterCsvFileProperties));
            if (ConnectManager.ProviderType == ProviderType.ManualFileData)
            {
                _e.Page.IsFinishPage = true;
            }
        }

        private void wpgEnterSqlCreationProperties_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgEnterSqlCreationProperties));
        }

        /// <summary>
        /// The designer sets IsFinishPage to true on this page, and this handler leaves _e.Page
        /// unchanged.
        /// </summary>
        private void wpgEnterSqlCreationProperties_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {

        }

        private void wpgConnectOracle_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectOracle));
        }

        private void wpgConnectOracle_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectOracle));
        }

        private void wpgConnectMySQL_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectMySQL));
        }

        private void wpgConnectGalvelioApi_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectGalvelioApi));
        }

        private void wpgConnectGalvelioApi_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectGalvelioApi));
        }

        private void wpgConnectMySQL_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectMySQL));
        }

        private void wpgConnectMSExcel_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgConnectMSExcel));
        }

        private void wpgConnectMSExcel_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgConnectMSExcel));
        }

        private void wpgSelectCatalog_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgSelectCatalog));
        }

        private void wpgSelectCatalog_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgSelectCatalog));
        }
        
        private void wpgSelectTableColumns_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgSelectTableColumns));
        }

        private void wpgSelectAttributesGalvelioApi_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgSelectAttributesGalvelioApi));
        }

        /// <summary>
        /// The designer sets IsFinishPage to true on the Galvelio attributes page, and this handler
        /// leaves _e.Page unchanged.
        /// </summary>
        private void wpgSelectAttributesGalvelioApi_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
        }

        private void wpgSelectProjectGalvelioApi_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgSelectProjectGalvelioApi));
        }

        private void wpgSelectProjectGalvelioApi_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgSelectProjectGalvelioApi));
        }

        /// <summary>
        /// The column page is shared by several chains. When an earlier handler has marked it as
        /// finish page, asking the chain manager for a next page is skipped.
        /// </summary>
        private void wpgSelectTableColumns_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            // Checks the mark on the page that the event args carry on entry, and returns with
            // _e.Page untouched when it is set. Example: after the Excel table page,
            // wpgselectTableOrViewExcel_CloseFromNext marks the following page as finish; if that
            // page is the column page, this check returns early when it is closed with Next.
            if (_e.Page.IsFinishPage)
                return;

            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgSelectTableColumns));
        }

        private void wpgNotImplemented_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgNotImplemented));
        }

        private void wpgNotImplemented_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromNext(ConnectManager.ProviderType, (this.wpgNotImplemented));
        }

        private void wpgEditSqlStatement_CloseFromBack(object _sender, IZWizardPageEventArgs _e)
        {
            _e.Page = WizardPageChainManager.GetWizardPageOnCloseFromBack(ConnectManager.ProviderType, (this.wpgEditSqlStatement));
        }

        /// <summary>
        /// The designer sets IsFinishPage to true on the SQL statement page, and this handler
        /// leaves _e.Page unchanged.
        /// </summary>
        private void wpgEditSqlStatement_CloseFromNext(object _sender, IZWizardPageEventArgs _e)
        {

        }

        /// <summary>
        /// Stays null until wizConnect_Load runs, and every routing handler calls through it.
        /// </summary>
        internal WizardPageChainManager WizardPageChainManager { get; set; }
        /// <summary>
        /// Read-only after construction; passed to the chain manager and checked in wizConnect_Load
        /// to prefill the first page and disable Back.
        /// </summary>
        internal readonly bool EditPropertiesOnly;
        /// <summary>
        /// Passed only to the chain manager. The help topic in ConnectDataSourceForm_Load reads the
        /// manager's own SqlEditMode instead.
        /// </summary>
        internal readonly bool SqlEditMode;

        /// <summary>
        /// The same instance is handed to every page in the constructor and is read by all the
        /// routing handlers to get the provider type.
        /// </summary>
        public IConnectManager ConnectManager { get; set; }

        /// <summary>
        /// Disposes the designer's component container only when the call comes from Dispose, not
        /// from a finalizer, and then lets the base Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectDataSourceForm));
            this.wizConnect = new IZWizard();
            this.wpgEditSqlStatement = new EditSqlStatementWizardPage();
            this.wpgEnterSqlCreationProperties = new EnterSqlCreationPropertiesWizardPage();
            this.wpgSelectTableColumns = new SelectTableColumnsWizardPage();
            this.wpgselectTableOrViewExcel = new SelectTableOrViewExcelWizardPage();
            this.wpgSelectTableOrView = new SelectTableOrViewWizardPage();
            this.wpgSelectCatalog = new SelectCatalogWizardPage();
            this.wpgNotImplemented = new NotImplementedWizardPage();
            this.wpgConnectOdbc = new ConnectOdbcWizardPage();
            this.wpgEnterCsvFileProperties = new EnterCsvFilePropertiesWizardPage();
            this.wpgConnectGalvelioApi = new ConnectGalvelioApiFileWizardPage();
            this.wpgConnectJsonFile = new ConnectJsonFileWizardPage();
            this.wpgConnectXmlFile = new ConnectXmlFileWizardPage();
            this.wpgConnectFoxFile = new ConnectFoxFileWizardPage();
            this.wpgConnectCsvFile = new ConnectCsvFileWizardPage();
            this.wpgConnectMSExcel = new ConnectMSExcelFileWizardPage();
            this.wpgConnectProgress = new ConnectProgressWizardPage();
            this.wpgConnectMSAccess = new ConnectMSAccessWizardPage();
            this.wpgConnectOracle = new ConnectOracleWizardPage();
            this.wpgConnectMySQL = new ConnectMySQLWizardPage();
            this.wpgConnectSqlServer = new ConnectSqlServerWizardPage();
            this.wpgSelectDataSource = new SelectDatasourceTypeWizardPage();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.wpgSelectAttributesGalvelioApi = new SelectGalvelioAttributesWizardPage();
            this.wpgSelectProjectGalvelioApi = new SelectGalvelioProjectWizardPage();            
            this.wizConnect.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizConnect
            // 
            this.wizConnect.Controls.Add(this.wpgEditSqlStatement);
            this.wizConnect.Controls.Add(this.wpgEnterSqlCreationProperties);
            this.wizConnect.Controls.Add(this.wpgSelectProjectGalvelioApi);
            this.wizConnect.Controls.Add(this.wpgSelectTableColumns);
            this.wizConnect.Controls.Add(this.wpgselectTableOrViewExcel);
            this.wizConnect.Controls.Add(this.wpgSelectTableOrView);
            this.wizConnect.Controls.Add(this.wpgSelectAttributesGalvelioApi);
            this.wizConnect.Controls.Add(this.wpgSelectCatalog);
            this.wizConnect.Controls.Add(this.wpgNotImplemented);
            this.wizConnect.Controls.Add(this.wpgConnectOdbc);
            this.wizConnect.Controls.Add(this.wpgEnterCsvFileProperties);
            this.wizConnect.Controls.Add(this.wpgConnectGalvelioApi);
            this.wizConnect.Controls.Add(this.wpgConnectJsonFile);
            this.wizConnect.Controls.Add(this.wpgConnectXmlFile);
            this.wizConnect.Controls.Add(this.wpgConnectFoxFile);
            this.wizConnect.Controls.Add(this.wpgConnectCsvFile);
            this.wizConnect.Controls.Add(this.wpgConnectMSExcel);
            this.wizConnect.Controls.Add(this.wpgConnectProgress);
            this.wizConnect.Controls.Add(this.wpgConnectMSAccess);
            this.wizConnect.Controls.Add(this.wpgConnectOracle);
            this.wizConnect.Controls.Add(this.wpgConnectMySQL);
            this.wizConnect.Controls.Add(this.wpgConnectSqlServer);
            this.wizConnect.Controls.Add(this.wpgSelectDataSource);
            resources.ApplyResources(this.wizConnect, "wizConnect");
            this.hlpProvider.SetHelpNavigator(this.wizConnect, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("wizConnect.HelpNavigator"))));
            this.wizConnect.Name = "wizConnect";
            this.wizConnect.Pages.AddRange(new IZWizardPage[] {
            this.wpgSelectDataSource,
            this.wpgConnectSqlServer,
            this.wpgConnectMySQL,
            this.wpgConnectOracle,
            this.wpgConnectMSAccess,
            this.wpgConnectProgress,            
            this.wpgConnectMSExcel,                        
            this.wpgConnectCsvFile,
            this.wpgConnectFoxFile,
            this.wpgConnectXmlFile,
            this.wpgConnectJsonFile,
            this.wpgConnectGalvelioApi,
            this.wpgEnterCsvFileProperties,
            this.wpgConnectOdbc,
            this.wpgNotImplemented,
            this.wpgSelectCatalog,
            this.wpgSelectAttributesGalvelioApi,
            this.wpgSelectTableOrView,
            this.wpgselectTableOrViewExcel,
            this.wpgSelectTableColumns,
            this.wpgSelectProjectGalvelioApi,
            this.wpgEnterSqlCreationProperties,
            this.wpgEditSqlStatement});
            this.hlpProvider.SetShowHelp(this.wizConnect, ((bool)(resources.GetObject("wizConnect.ShowHelp"))));
            this.wizConnect.Load += new System.EventHandler(this.wizConnect_Load);
            // 
            // wpgEditSqlStatement
            // 
            this.wpgEditSqlStatement.ConnectManager = null;
            resources.ApplyResources(this.wpgEditSqlStatement, "wpgEditSqlStatement");
            this.wpgEditSqlStatement.IsFinishPage = true;
            this.wpgEditSqlStatement.Name = "wpgEditSqlStatement";
            this.wpgEditSqlStatement.CloseFromBack += new PageEventHandler(this.wpgEditSqlStatement_CloseFromBack);
            this.wpgEditSqlStatement.CloseFromNext += new PageEventHandler(this.wpgEditSqlStatement_CloseFromNext);
            // 
            // wpgEnterSqlCreationProperties
            // 
            this.wpgEnterSqlCreationProperties.ConnectManager = null;
            resources.ApplyResources(this.wpgEnterSqlCreationProperties, "wpgEnterSqlCreationProperties");
            this.wpgEnterSqlCreationProperties.IsFinishPage = true;
            this.wpgEnterSqlCreationProperties.Name = "wpgEnterSqlCreationProperties";
            this.wpgEnterSqlCreationProperties.CloseFromBack += new PageEventHandler(this.wpgEnterSqlCreationProperties_CloseFromBack);
            this.wpgEnterSqlCreationProperties.CloseFromNext += new PageEventHandler(this.wpgEnterSqlCreationProperties_CloseFromNext);
            // 
            // wpgSelectTableColumns
            // 
            this.wpgSelectTableColumns.ConnectManager = null;
            resources.ApplyResources(this.wpgSelectTableColumns, "wpgSelectTableColumns");
            this.wpgSelectTableColumns.IsFinishPage = false;
            this.wpgSelectTableColumns.Name = "wpgSelectTableColumns";
            this.wpgSelectTableColumns.CloseFromBack += new PageEventHandler(this.wpgSelectTableColumns_CloseFromBack);
            this.wpgSelectTableColumns.CloseFromNext += new PageEventHandler(this.wpgSelectTableColumns_CloseFromNext);
            // 
            // wpgselectTableOrViewExcel
            // 
            this.wpgselectTableOrViewExcel.ConnectManager = null;
            resources.ApplyResources(this.wpgselectTableOrViewExcel, "wpgselectTableOrViewExcel");
            this.wpgselectTableOrViewExcel.IsFinishPage = false;
            this.wpgselectTableOrViewExcel.Name = "wpgselectTableOrViewExcel";
            this.wpgselectTableOrViewExcel.CloseFromBack += new PageEventHandler(this.wpgselectTableOrViewExcel_CloseFromBack);
            this.wpgselectTableOrViewExcel.CloseFromNext += new PageEventHandler(this.wpgselectTableOrViewExcel_CloseFromNext);
            // 
            // wpgSelectTableOrView
            // 
            this.wpgSelectTableOrView.ConnectManager = null;
            resources.ApplyResources(this.wpgSelectTableOrView, "wpgSelectTableOrView");
            this.wpgSelectTableOrView.IsFinishPage = false;
            this.wpgSelectTableOrView.Name = "wpgSelectTableOrView";
            this.wpgSelectTableOrView.CloseFromBack += new PageEventHandler(this.wpgSelectTableOrView_CloseFromBack);
            this.wpgSelectTableOrView.CloseFromNext += new PageEventHandler(this.wpgSelectTableOrView_CloseFromNext);
            // 
            // wpgSelectCatalog
            // 
            this.wpgSelectCatalog.ConnectManager = null;
            resources.ApplyResources(this.wpgSelectCatalog, "wpgSelectCatalog");
            this.wpgSelectCatalog.IsFinishPage = false;
            this.wpgSelectCatalog.Name = "wpgSelectCatalog";
            this.wpgSelectCatalog.CloseFromBack += new PageEventHandler(this.wpgSelectCatalog_CloseFromBack);
            this.wpgSelectCatalog.CloseFromNext += new PageEventHandler(this.wpgSelectCatalog_CloseFromNext);
            // 
            // wpgNotImplemented
            // 
            this.wpgNotImplemented.ConnectManager = null;
            resources.ApplyResources(this.wpgNotImplemented, "wpgNotImplemented");
            this.wpgNotImplemented.IsFinishPage = false;
            this.wpgNotImplemented.Name = "wpgNotImplemented";
            this.wpgNotImplemented.CloseFromBack += new PageEventHandler(this.wpgNotImplemented_CloseFromBack);
            this.wpgNotImplemented.CloseFromNext += new PageEventHandler(this.wpgNotImplemented_CloseFromNext);
            // 
            // wpgConnectOdbc
            // 
            this.wpgConnectOdbc.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectOdbc, "wpgConnectOdbc");
            this.wpgConnectOdbc.IsFinishPage = false;
            this.wpgConnectOdbc.Name = "wpgConnectOdbc";
            this.wpgConnectOdbc.CloseFromBack += new PageEventHandler(this.wpgConnectOdbc_CloseFromBack);
            this.wpgConnectOdbc.CloseFromNext += new PageEventHandler(this.wpgConnectOdbc_CloseFromNext);
            // 
            // wpgEnterCsvFileProperties
            // 
            this.wpgEnterCsvFileProperties.ConnectManager = null;
            resources.ApplyResources(this.wpgEnterCsvFileProperties, "wpgEnterCsvFileProperties");
            this.wpgEnterCsvFileProperties.IsFinishPage = false;
            this.wpgEnterCsvFileProperties.Name = "wpgEnterCsvFileProperties";
            this.wpgEnterCsvFileProperties.Parser = null;
            this.wpgEnterCsvFileProperties.CloseFromBack += new PageEventHandler(this.wpgEnterCsvFileProperties_CloseFromBack);
            this.wpgEnterCsvFileProperties.CloseFromNext += new PageEventHandler(this.wpgEnterCsvFileProperties_CloseFromNext);
            // 
            // wpgConnectJsonFile
            // 
            this.wpgConnectJsonFile.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectJsonFile, "wpgConnectJsonFile");
            this.wpgConnectJsonFile.IsFinishPage = false;
            this.wpgConnectJsonFile.Name = "wpgConnectJsonFile";
            this.wpgConnectJsonFile.CloseFromBack += new PageEventHandler(this.wpgConnectJsonFile_CloseFromBack);
            this.wpgConnectJsonFile.CloseFromNext += new PageEventHandler(this.wpgConnectJsonFile_CloseFromNext);
            // 
            // wpgConnectXmlFile
            // 
            this.wpgConnectXmlFile.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectXmlFile, "wpgConnectXmlFile");
            this.wpgConnectXmlFile.IsFinishPage = false;
            this.wpgConnectXmlFile.Name = "wpgConnectXmlFile";
            this.wpgConnectXmlFile.CloseFromBack += new PageEventHandler(this.wpgConnectXmlFile_CloseFromBack);
            this.wpgConnectXmlFile.CloseFromNext += new PageEventHandler(this.wpgConnectXmlFile_CloseFromNext);
            // 
            // wpgConnectFoxFile
            // 
            this.wpgConnectFoxFile.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectFoxFile, "wpgConnectFoxFile");
            this.wpgConnectFoxFile.IsFinishPage = false;
            this.wpgConnectFoxFile.Name = "wpgConnectFoxFile";
            this.wpgConnectFoxFile.CloseFromBack += new PageEventHandler(this.wpgConnectFoxFile_CloseFromBack);
            this.wpgConnectFoxFile.CloseFromNext += new PageEventHandler(this.wpgConnectFoxFile_CloseFromNext);
            // 
            // wpgConnectCsvFile
            // 
            this.wpgConnectCsvFile.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectCsvFile, "wpgConnectCsvFile");
            this.wpgConnectCsvFile.IsFinishPage = false;
            this.wpgConnectCsvFile.Name = "wpgConnectCsvFile";
            this.wpgConnectCsvFile.CloseFromBack += new PageEventHandler(this.wpgConnectCsvFile_CloseFromBack);
            this.wpgConnectCsvFile.CloseFromNext += new PageEventHandler(this.wpgConnectCsvFile_CloseFromNext);
            // 
            // wpgConnectMSExcel
            // 
            this.wpgConnectMSExcel.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectMSExcel, "wpgConnectMSExcel");
            this.wpgConnectMSExcel.IsFinishPage = false;
            this.wpgConnectMSExcel.Name = "wpgConnectMSExcel";
            this.wpgConnectMSExcel.CloseFromBack += new PageEventHandler(this.wpgConnectMSExcel_CloseFromBack);
            this.wpgConnectMSExcel.CloseFromNext += new PageEventHandler(this.wpgConnectMSExcel_CloseFromNext);
            // 
            // wpgConnectProgress
            // 
            this.wpgConnectProgress.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectProgress, "wpgConnectProgress");
            this.wpgConnectProgress.IsFinishPage = false;
            this.wpgConnectProgress.Name = "wpgConnectProgress";
            this.wpgConnectProgress.CloseFromBack += new PageEventHandler(this.wpgConnectProgress_CloseFromBack);
            this.wpgConnectProgress.CloseFromNext += new PageEventHandler(this.wpgConnectProgress_CloseFromNext);
            // 
            // wpgConnectMSAccess
            // 
            this.wpgConnectMSAccess.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectMSAccess, "wpgConnectMSAccess");
            this.wpgConnectMSAccess.IsFinishPage = false;
            this.wpgConnectMSAccess.Name = "wpgConnectMSAccess";
            this.wpgConnectMSAccess.CloseFromBack += new PageEventHandler(this.wpgConnectMSAccess_CloseFromBack);
            this.wpgConnectMSAccess.CloseFromNext += new PageEventHandler(this.wpgConnectMSAccess_CloseFromNext);
            // 
            // wpgConnectOracle
            // 
            this.wpgConnectOracle.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectOracle, "wpgConnectOracle");
            this.wpgConnectOracle.IsFinishPage = false;
            this.wpgConnectOracle.Name = "wpgConnectOracle";
            this.wpgConnectOracle.CloseFromBack += new PageEventHandler(this.wpgConnectOracle_CloseFromBack);
            this.wpgConnectOracle.CloseFromNext += new PageEventHandler(this.wpgConnectOracle_CloseFromNext);
            // 
            // wpgConnectMySQL
            // 
            this.wpgConnectMySQL.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectMySQL, "wpgConnectMySQL");
            this.wpgConnectMySQL.IsFinishPage = false;
            this.wpgConnectMySQL.Name = "wpgConnectMySQL";
            this.wpgConnectMySQL.CloseFromBack += new PageEventHandler(this.wpgConnectMySQL_CloseFromBack);
            this.wpgConnectMySQL.CloseFromNext += new PageEventHandler(this.wpgConnectMySQL_CloseFromNext);
            // 
            // wpgConnectSqlServer
            // 
            this.wpgConnectSqlServer.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectSqlServer, "wpgConnectSqlServer");
            this.wpgConnectSqlServer.IsFinishPage = false;
            this.wpgConnectSqlServer.Name = "wpgConnectSqlServer";
            this.wpgConnectSqlServer.CloseFromBack += new PageEventHandler(this.wpgConnectSqlServer_CloseFromBack);
            this.wpgConnectSqlServer.CloseFromNext += new PageEventHandler(this.wpgConnectSqlServer_CloseFromNext);
            // 
            // wpgConnectGalvelioApi
            // 
            this.wpgConnectGalvelioApi.ConnectManager = null;
            resources.ApplyResources(this.wpgConnectGalvelioApi, "wpgConnectGalvelioApi");
            this.wpgConnectGalvelioApi.IsFinishPage = false;
            this.wpgConnectGalvelioApi.Name = "wpgConnectGalvelioApi";
            this.wpgConnectGalvelioApi.CloseFromBack += new PageEventHandler(this.wpgConnectGalvelioApi_CloseFromBack);
            this.wpgConnectGalvelioApi.CloseFromNext += new PageEventHandler(this.wpgConnectGalvelioApi_CloseFromNext);
            // 
            // wpgSelectDataSource
            // 
            this.wpgSelectDataSource.ConnectManager = null;
            resources.ApplyResources(this.wpgSelectDataSource, "wpgSelectDataSource");
            this.wpgSelectDataSource.IsFinishPage = false;
            this.wpgSelectDataSource.Name = "wpgSelectDataSource";
            this.wpgSelectDataSource.CloseFromBack += new PageEventHandler(this.wpgSelectDataSource_CloseFromBack);
            this.wpgSelectDataSource.CloseFromNext += new PageEventHandler(this.wpgSelectDataSource_CloseFromNext);
            // 
            // wpgSelectAttributesGalvelioApi
            // 
            this.wpgSelectAttributesGalvelioApi.IsFinishPage = true;
            resources.ApplyResources(this.wpgSelectAttributesGalvelioApi, "wpgSelectAttributesGalvelioApi");
            this.wpgSelectAttributesGalvelioApi.Name = "wpgSelectAttributesGalvelioApi";
            this.wpgSelectAttributesGalvelioApi.CloseFromBack += new PageEventHandler(this.wpgSelectAttributesGalvelioApi_CloseFromBack);
            this.wpgSelectAttributesGalvelioApi.CloseFromNext += new PageEventHandler(this.wpgSelectAttributesGalvelioApi_CloseFromNext);
            // 
            // wpgSelectProjectGalvelioApi
            // 
            this.wpgSelectProjectGalvelioApi.IsFinishPage = false;
            resources.ApplyResources(this.wpgSelectProjectGalvelioApi, "wpgSelectProjectGalvelioApi");
            this.wpgSelectProjectGalvelioApi.Name = "wpgSelectProjectGalvelioApi";
            this.wpgSelectProjectGalvelioApi.CloseFromBack += new PageEventHandler(this.wpgSelectProjectGalvelioApi_CloseFromBack);
            this.wpgSelectProjectGalvelioApi.CloseFromNext += new PageEventHandler(this.wpgSelectProjectGalvelioApi_CloseFromNext);
            // 
            // ConnectDataSourceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;            
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectDataSourceForm";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ConnectDataSourceForm_Load);            
            this.wizConnect.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts every page. The order given to Pages.AddRange fixes the order in which the
        /// constructor calls InitData.
        /// </summary>
        private IZWizard wizConnect;
        /// <summary>
        /// Its CloseFromNext handler clears the finish mark on wpgSelectTableColumns whenever the
        /// user moves on from choosing a provider.
        /// </summary>
        internal SelectDatasourceTypeWizardPage wpgSelectDataSource;
        internal SelectTableOrViewWizardPage wpgSelectTableOrView;
        internal SelectTableOrViewExcelWizardPage wpgselectTableOrViewExcel;
        internal ConnectSqlServerWizardPage wpgConnectSqlServer;
        internal ConnectOdbcWizardPage wpgConnectOdbc;
        internal ConnectMSAccessWizardPage wpgConnectMSAccess;
        internal ConnectMySQLWizardPage wpgConnectMySQL;
        internal ConnectProgressWizardPage wpgConnectProgress;
        internal ConnectCsvFileWizardPage wpgConnectCsvFile;
        internal ConnectFoxFileWizardPage wpgConnectFoxFile;
        internal ConnectXmlFileWizardPage wpgConnectXmlFile;
        internal ConnectJsonFileWizardPage wpgConnectJsonFile;
        internal SelectCatalogWizardPage wpgSelectCatalog;
        /// <summary>
        /// The designer starts this page with IsFinishPage false, and the handlers then set or
        /// clear it while the dialog runs, depending on the chosen chain.
        /// </summary>
        internal SelectTableColumnsWizardPage wpgSelectTableColumns;
        internal ConnectMSExcelFileWizardPage wpgConnectMSExcel;
        internal ConnectOracleWizardPage wpgConnectOracle;
        /// <summary>
        /// Its CloseFromNext handler can turn the following page into the finish page for
        /// ManualFileData.
        /// </summary>
        internal EnterCsvFilePropertiesWizardPage wpgEnterCsvFileProperties;        
        internal EnterSqlCreationPropertiesWizardPage wpgEnterSqlCreationProperties;
        internal NotImplementedWizardPage wpgNotImplemented;
        internal EditSqlStatementWizardPage wpgEditSqlStatement;
        /// <summary>
        /// Its HelpNamespace is set in ConnectDataSourceForm_Load, and the designer code attaches
        /// it to both the form and the wizard.
        /// </summary>
        private System.Windows.Forms.HelpProvider hlpProvider;
        internal ConnectGalvelioApiFileWizardPage wpgConnectGalvelioApi;
        internal SelectGalvelioProjectWizardPage wpgSelectProjectGalvelioApi;
        /// <summary>
        /// The designer marks this page as a finish page, and its CloseFromNext handler sets no
        /// page.
        /// </summary>
        internal SelectGalvelioAttributesWizardPage wpgSelectAttributesGalvelioApi;
    }
}
