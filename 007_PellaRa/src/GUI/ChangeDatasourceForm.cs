using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IZLocalization;
using IZWinForms;
using PrinoNex;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Changes the connection of the active data source (another server, file or catalog of the
    /// same provider type) while the tables, joins and columns of the definition are kept. It shows
    /// the connect page of the provider and, for servers with catalogs, the catalog page. Tables
    /// that the new connection does not offer under their name are chosen again by the user.
    /// </summary>
    public partial class ChangeDatasourceForm : Form
    {
        private readonly List<IZWizardPage> m_lstPages = new List<IZWizardPage>();
        private int m_iPage = -1;

        // State of the data source before the change, restored when the change is given up.
        private IPrinoNex m_databaseOld;
        private string m_strCatalogNameOld;
        private string m_strDisplayNameOld;
        private IDataTableInfoList m_lstDataTableInfoOld;
        private List<TableInfo> m_lstDataTableNamesOld;
        private List<TableInfo> m_lstDataTableViewsOld;

        public ChangeDatasourceForm(IConnectManager _mngrConnect)
        {
            InitializeComponent();
            ConnectManager = _mngrConnect;

            IDataSourceInfo infoDataSource = ConnectManager.ActiveDataSource;
            // The pages decide by the provider type of the connect manager.
            ConnectManager.ProviderType = infoDataSource.ProviderType;

            m_lstPages.Add(CreateConnectWizardPage(infoDataSource.ProviderType));
            // As in the wizard chains: servers with catalogs let the catalog be chosen after
            // connecting. The page skips itself when the server has only one catalog.
            if (HasCatalogPage(infoDataSource.ProviderType))
            {
                m_lstPages.Add(new SelectCatalogWizardPage());
            }

            foreach (IZWizardPage page in m_lstPages)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = false;
                pnlPage.Controls.Add(page);
                page.InitData(ConnectManager);
            }

            m_databaseOld = infoDataSource.Database;
            // Some connect pages change the database object in place, so they get a copy of it;
            // the original stays untouched until the change is confirmed.
            IPrinoNex databaseCopy = CopyDatabase(infoDataSource);
            if (databaseCopy != null)
            {
                infoDataSource.Database = databaseCopy;
            }
            m_strCatalogNameOld = infoDataSource.CatalogName;
            m_strDisplayNameOld = infoDataSource.DisplayName;
            m_lstDataTableInfoOld = infoDataSource.DataTableInfoList;
            m_lstDataTableNamesOld = infoDataSource.DataTableNames;
            m_lstDataTableViewsOld = infoDataSource.DataTableViews;
        }

        public IConnectManager ConnectManager { get; }

        private static IZWizardPage CreateConnectWizardPage(ProviderType _typeProvider)
        {
            switch (_typeProvider)
            {
                case ProviderType.MSSqlServer:  return new ConnectSqlServerWizardPage();
                case ProviderType.Oracle:       return new ConnectOracleWizardPage();
                case ProviderType.Progress:     return new ConnectProgressWizardPage();
                case ProviderType.MySQL:        return new ConnectMySQLWizardPage();
                case ProviderType.MSAccess:     return new ConnectMSAccessWizardPage();
                case ProviderType.MSExcel:      return new ConnectMSExcelFileWizardPage();
                case ProviderType.JalvoNixFox:  return new ConnectFoxFileWizardPage();
                case ProviderType.XmlFile:      return new ConnectXmlFileWizardPage();
                case ProviderType.JsonFile:     return new ConnectJsonFileWizardPage();
                case ProviderType.CsvFile:      return new ConnectCsvFileWizardPage();
                case ProviderType.ODBC:         return new ConnectOdbcWizardPage();
                case ProviderType.GalvelioApi:  return new ConnectGalvelioApiFileWizardPage();
                default:                        return new NotImplementedWizardPage();
            }
        }

        private static IPrinoNex CopyDatabase(IDataSourceInfo _infoDataSource)
        {
            try
            {
                return PrinoNexFactory.CreateDatabase(_infoDataSource.ProviderType, _infoDataSource.Database.GetConnectInfo(true));
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
                return null;
            }
        }

        private static bool HasCatalogPage(ProviderType _typeProvider)
        {
            return _typeProvider == ProviderType.MSSqlServer ||
                   _typeProvider == ProviderType.Oracle ||
                   _typeProvider == ProviderType.MySQL ||
                   _typeProvider == ProviderType.ODBC;
        }

        private void ChangeDatasourceForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ChangeDatasourceForm));
        }

        private void ChangeDatasourceForm_Shown(object _sender, EventArgs _e)
        {
            ShowPage(0);
        }

        private void ShowPage(int _iPage)
        {
            if (m_iPage >= 0)
            {
                m_lstPages[m_iPage].Visible = false;
            }

            m_iPage = _iPage;
            IZWizardPage page = m_lstPages[m_iPage];
            page.Visible = true;
            page.DataToPresentation();

            // Next is offered while later pages exist; a page that turns out to be skipped ends the
            // dialog from Next as well.
            btnBack.Enabled = m_iPage > 0;
            bool fLastPage = m_iPage == m_lstPages.Count - 1;
            btnNext.Visible = !fLastPage;
            btnOK.Visible = fLastPage;
            AcceptButton = fLastPage ? btnOK : btnNext;
        }

        private void btnBack_Click(object _sender, EventArgs _e)
        {
            for (int i = m_iPage - 1; i >= 0; i--)
            {
                if (!m_lstPages[i].SkipPageInPageChain())
                {
                    ShowPage(i);
                    return;
                }
            }
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            btnNext_Click(_sender, _e);
        }

        private void btnNext_Click(object _sender, EventArgs _e)
        {
            IZWizardPage page = m_lstPages[m_iPage];
            Cursor = Cursors.WaitCursor;
            try
            {
                if (!page.IsDataValid() || !page.PresentationToData())
                {
                    return;
                }

                for (int i = m_iPage + 1; i < m_lstPages.Count; i++)
                {
                    if (!m_lstPages[i].SkipPageInPageChain())
                    {
                        ShowPage(i);
                        return;
                    }
                }

                if (TakeOverDataTables())
                {
                    ConnectManager.JoinDesignerManager.SignalJoinChanged();
                    DialogResult = DialogResult.OK;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ChangeDatasourceForm_FormClosing(object _sender, FormClosingEventArgs _e)
        {
            // Any way out other than OK leaves the data source as it was.
            if (DialogResult != DialogResult.OK)
            {
                RestoreDataSource();
            }
        }

        private void RestoreDataSource()
        {
            IDataSourceInfo infoDataSource = ConnectManager.ActiveDataSource;
            infoDataSource.Database = m_databaseOld;
            infoDataSource.CatalogName = m_strCatalogNameOld;
            infoDataSource.DisplayName = m_strDisplayNameOld;
            infoDataSource.DataTableInfoList = m_lstDataTableInfoOld;
            infoDataSource.DataTableNames = m_lstDataTableNamesOld;
            infoDataSource.DataTableViews = m_lstDataTableViewsOld;
        }

        /// <summary>
        /// Keeps the tables of the definition on the new connection. The connect pages start a
        /// fresh table list for a new source, so the list of the definition is put back. A table
        /// the new connection does not offer under its name is chosen again; a source offering
        /// exactly one table (a file) replaces its one table without asking. Returns false when
        /// the tables cannot be read or the user cancels a choice; the dialog then stays open.
        /// </summary>
        private bool TakeOverDataTables()
        {
            IDataSourceInfo infoDataSource = ConnectManager.ActiveDataSource;
            infoDataSource.DataTableInfoList = m_lstDataTableInfoOld;

            List<TableInfo> lstTableInfo = ReadTablesAndViews(infoDataSource);
            if (lstTableInfo.Count == 0)
            {
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.TablesReadError"),
                    infoDataSource.Database.GetLastError(),
                    infoDataSource.Database.GetDisplayInfo(infoDataSource.CatalogName, false));
                return false;
            }

            var lstDataTableInfo = new List<IDataTableInfo>();
            foreach (IDataTableInfo infoDataTable in ConnectManager.JoinDesignerManager.DataTableInfoList)
            {
                if (infoDataTable.DataSourceInfo.UniqueID == infoDataSource.UniqueID)
                {
                    lstDataTableInfo.Add(infoDataTable);
                }
            }

            // The choices are collected first and applied together, so a cancelled choice leaves
            // every table as it was.
            var dictTableInfoNew = new Dictionary<IDataTableInfo, TableInfo>();
            foreach (IDataTableInfo infoDataTable in lstDataTableInfo)
            {
                if (lstTableInfo.Exists(t => t.DataTableName == infoDataTable.DataTableName))
                {
                    continue;
                }

                TableInfo tableInfoNew = null;
                if (lstTableInfo.Count == 1 && lstDataTableInfo.Count == 1)
                {
                    tableInfoNew = lstTableInfo[0];
                }
                else
                {
                    var selectTableOrViewForm = new SelectTableOrViewForm();
                    selectTableOrViewForm.Text += " - " + infoDataTable.DataTableName;
                    selectTableOrViewForm.Init(lstTableInfo, "", true);
                    if (selectTableOrViewForm.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    tableInfoNew = selectTableOrViewForm.SelectedTableInfo;
                }
                dictTableInfoNew.Add(infoDataTable, tableInfoNew);
            }

            foreach (KeyValuePair<IDataTableInfo, TableInfo> pair in dictTableInfoNew)
            {
                // Name, display name, view flag and schema are taken over together, so later
                // column reads address the chosen object.
                pair.Key.DataTableName = pair.Value.DataTableName;
                pair.Key.DisplayName = pair.Value.DisplayName;
                pair.Key.IsDataView = pair.Value.IsDataView;
                pair.Key.SchemaName = pair.Value.SchemaName;
            }

            return true;
        }

        /// <summary>
        /// Tables and views of the new connection. File sources that cannot list tables report the
        /// table their connect page has set up.
        /// </summary>
        private static List<TableInfo> ReadTablesAndViews(IDataSourceInfo _infoDataSource)
        {
            var lstTableInfo = new List<TableInfo>();
            try
            {
                var lstTables = new List<TableInfo>();
                var lstViews = new List<TableInfo>();
                if (_infoDataSource.Database.ReadDataTables(_infoDataSource.CatalogName, ref lstTables, _infoDataSource.SystemTablesIncluded))
                {
                    lstTableInfo.AddRange(lstTables);
                }
                if (_infoDataSource.Database.ReadDataViews(_infoDataSource.CatalogName, ref lstViews, _infoDataSource.SystemTablesIncluded))
                {
                    foreach (TableInfo tableInfo in lstViews)
                    {
                        tableInfo.IsDataView = true;
                        lstTableInfo.Add(tableInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
                lstTableInfo.Clear();
            }

            if (lstTableInfo.Count == 0 && _infoDataSource.DataTableNames != null)
            {
                lstTableInfo.AddRange(_infoDataSource.DataTableNames);
                if (_infoDataSource.DataTableViews != null)
                {
                    lstTableInfo.AddRange(_infoDataSource.DataTableViews);
                }
            }

            return lstTableInfo;
        }
    }
}
