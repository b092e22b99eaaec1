/*
 * Lets the user pick sheets (tables) and named ranges (views) from the active Excel data source
 * and turns the picks into ConnectManager.SelectedDataTables. InitData sets the ConnectManager,
 * Load caches the catalog name and the ExcelReader, and DataToPresentation reads tables and views
 * from the database to fill two WPF filter lists and the sheet combo box. IsDataValid requires at
 * least one selected entry, and PresentationToData rebuilds each list's remembered selection order
 * and then the selected tables. The fileName and excelReader fields link these steps: a changed
 * catalog name resets the selections and the reader's ranges, and the Add button adds a range to
 * the reader before rerunning both data passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using PrinoNex;
using PrinoNex.Implementation;
using PellaRa.DataLayer;
using IZWinForms;
using IZLocalization;

namespace PellaRa.GUI
{
    /// <summary>
    /// JalvoNixSelectTableOrViewExcelWizardPage.
    /// </summary>
    public partial class SelectTableOrViewExcelWizardPage : IZWizardPage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the connect manager.
        /// </summary>
        /// <value>The connect manager.</value>
        public IConnectManager ConnectManager { get; set; }
        /// <summary>
        /// Catalog name of the last loaded file. DataToPresentation compares it with the current
        /// catalog name to detect a file change.
        /// </summary>
        string fileName;
        /// <summary>
        /// Reader of the current Excel database. DataToPresentation refreshes it because each pass
        /// of the connect page creates a new database.
        /// </summary>
        ExcelReader excelReader;
        /// <summary>
        /// Items holds the entries shown in a list, and OrderedItemsSelected holds the selection
        /// order, which survives reloads as long as the file stays the same.
        /// </summary>
        readonly FilterListViewModel _viewModelTables;
        readonly FilterListViewModel  _viewModelViews;
        /// <summary>
        /// Kept as a field so DataToPresentation can focus its list; the views control is held only
        /// by its ElementHost.
        /// </summary>
        readonly SearchListBox.FilterListBoxControl _filterListBoxControlTables;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTableOrViewExcelWizardPage"/> class.
        /// </summary>
        public SelectTableOrViewExcelWizardPage()
        {
            this.InitializeComponent();
            _viewModelTables = new FilterListViewModel();
            _filterListBoxControlTables = new SearchListBox.FilterListBoxControl { ViewModel = _viewModelTables };
            // The WPF filter list is shown inside the WinForms page through the ElementHost.
            this.elementHostTables.Child = _filterListBoxControlTables;

            _viewModelViews = new FilterListViewModel();
            var _filterListBoxControlViews = new SearchListBox.FilterListBoxControl { ViewModel = _viewModelViews };
            this.elementHostViews.Child = _filterListBoxControlViews;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Handles the Load event of the SelectTableOrViewExcelWizardPage control.
        /// Loads the base file information and initializes controls.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SelectTableOrViewExcelWizardPage_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SelectTableOrViewExcelWizardPage));

            wzhSelectTableOrView.Title = IZResourceManager.GetString("Database.WzpSelectTableOrViewTitle");
            wzhSelectTableOrView.Description = IZResourceManager.GetString("Database.WzpSelectTableOrViewDescription");

            // If the database is not an Excel database, fileName becomes null, so a later pass
            // with a non-null catalog name counts as a file change. excelReader keeps its previous
            // value.
            var db = ConnectManager?.ActiveDataSource.Database as IZExcelFileDatabase;
            if (db != null)
            {
                fileName = ConnectManager.ActiveDataSource.CatalogName;
                excelReader = db.ExcelReader;
            }
            else
            {
                fileName = null;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="_objBusiness">The business object.</param>
        public override void InitData(object _objBusiness)
        {
            ConnectManager = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Determines whether data of this page is valid.
        /// </summary>
        /// <returns>
        /// true if data is valid
        /// </returns>
        public override bool IsDataValid()
        {
            // Returns true at the first selected entry in either list. Only when no entry is
            // selected does it show the error and return false.
            foreach (var dataControlItem in _viewModelTables.Items)
            {
                if (dataControlItem.IsSelected)
                {
                    return true;
                }
            }
            foreach (var tableInfo in _viewModelViews.Items)
            {
                if (tableInfo.IsSelected)
                {
                    return true;
                }
            }

            IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.PleaseSelectTableOrView"));
            return false;
        }

        /// <summary>
        /// Prepares the data to control.
        /// </summary>
        /// <returns>
        /// true if data was changed on the control.
        /// </returns>
        public override bool DataToPresentation()
        {
            // fn stays null when there is no ConnectManager.
            string fn = null;
            if (ConnectManager != null)
                fn = ConnectManager.ActiveDataSource.CatalogName;
            // Every pass of the connect page makes a new database with its own reader.
            var excelDb = ConnectManager?.ActiveDataSource.Database as IZExcelFileDatabase;
            if (excelDb != null)
                excelReader = excelDb.ExcelReader;
            // Example: fileName "a.xlsx" and fn "b.xlsx" clear both selection orders, the table
            // items, the sheet combo and the reader's ranges before "b.xlsx" is stored. With the
            // same name, all of these are kept.
            if (fileName != fn)
            {
                // FileName changed, therefore empty the ComboBox
                _viewModelTables.OrderedItemsSelected.Clear();
                _viewModelViews.OrderedItemsSelected.Clear();
                _viewModelTables.Items.Clear();
                cmbSelectTable.Items.Clear();
                excelReader.ClearRanges();

                cmbSelectTable.Text = "";

                fileName = fn;
            }

            // Both lists are rebuilt on every pass. For tables, selection state is restored from
            // OrderedItemsSelected below.
            _viewModelTables.Items.Clear();
            _viewModelViews.Items.Clear();

            var ds = ConnectManager?.ActiveDataSource;
            var db = ds?.Database;

            if (db == null)
                return false;

            this.Cursor = Cursors.WaitCursor;

            //Tables
            var alTables = new List<TableInfo>();
            // On a read failure, the error form shows the database's last error, the cursor is
            // reset, and false is returned with both lists still empty.
            if (!db.ReadDataTables(ds.CatalogName, ref alTables, ds.SystemTablesIncluded))
            {
                var datasourceId = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.TablesReadError"), db.GetLastError(), db.GetDisplayInfo(datasourceId, false));

                this.Cursor = Cursors.Arrow;
                return false;
            }

            var tic = new TableInfoComparer();
            alTables.Sort(tic);

            foreach (var table in alTables)
            {
                if (!_viewModelTables.Items.Contains(table))
                {
                    // A table is marked if it is already selected or if an entry in the remembered
                    // order has the same DataTableName and DisplayName.
                    if (table.IsSelected || _viewModelTables.OrderedItemsSelected.Any(t => t.DataTableName == table.DataTableName && t.DisplayName == table.DisplayName))
                        table.IsSelected = true;
                    _viewModelTables.Items.Add(table);
                }

                var filterListViewModel = new FilterListViewModel();
                filterListViewModel.TableInfo_IsSelectedChanged(table);

            }

            // A sheet name is added only if it is absent, so the combo keeps its entries across
            // passes until the file changes.
            foreach (var sheetName in excelReader.GetSheetNames())
            {
                if (!cmbSelectTable.Items.Contains(sheetName))
                {
                    cmbSelectTable.Items.Add(sheetName);
                }
            }

            // The data source receives every sorted table. Views are stored the same way below,
            // even those the list hides.
            ds.DataTableNames = alTables;

            //Views

            var alViews = new List<TableInfo>();
            if (!db.ReadDataViews(ds.CatalogName, ref alViews, ds.SystemTablesIncluded))
            {
                var datasourceId = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ViewsReadError"), db.GetLastError(), db.GetDisplayInfo(datasourceId, false));

                this.Cursor = Cursors.Arrow;
                return false;
            }

            alViews.Sort(tic);

            // A view is listed only if the reader has a range with the same DisplayName. For
            // example, a view "Sales" appears only after a range named "Sales" has been added.
            var ranges = excelReader.GetRanges();
            foreach (var view in alViews)
            {
                if (ranges.Any(r => r.DisplayName == view.DisplayName))
                {
                    _viewModelViews.Items.Add(view);
                }
            }

            ds.DataTableViews = alViews;

            // Auto-selection: with no tables and exactly one view, that view is selected; with
            // exactly one table, that table is selected; otherwise nothing changes.
            if (_viewModelTables.Items.Count == 0)
            {
                if (_viewModelViews.Items.Count == 1)
                {
                    _viewModelViews.Items[0].IsSelected = true; //autoselect view if there is no table
                }
            }
            else if (_viewModelTables.Items.Count == 1)
            {
                _viewModelTables.Items[0].IsSelected = true; //autoselect the only table
            }

            _filterListBoxControlTables.FilterListBox.Focus();

            this.Cursor = Cursors.Arrow;

            // Selecting the first sheet raises SelectedIndexChanged, which puts that sheet's range
            // string into rangeInput.
            if (cmbSelectTable.Text == "" && cmbSelectTable.Items.Count != 0)
            {
                cmbSelectTable.SelectedIndex = 0;
                cmbSelectTable.Text = cmbSelectTable.SelectedItem.ToString();
            }

            return true;
        }

        /// <summary>
        /// Stores data from control.
        /// </summary>
        /// <returns>
        /// true if data was valid and was stored 
        /// </returns>
        public override bool PresentationToData()
        {
            if (ConnectManager.WizardMode)
            {
                // In wizard mode, the table prefix sequence restarts at 0 before the selection is
                // rebuilt.
                SqlGenerator.InitializeNextTablePrefixChar(ConnectManager.ActiveDataSource, 0);
            }

            ConnectManager.SelectedDataTables = new DataTableInfoList();
            foreach (var table in _viewModelTables.Items)
            {
                // Each listed item loses its last order entry with the same DataTableName and is
                // appended again if selected. Example: order [B, A] with list [A, B], both
                // selected: A gives [B, A], then B gives [A, B]. Selected listed items thus end up
                // in list order, after any remembered entries that are not listed.
                if (_viewModelTables.OrderedItemsSelected.Any(s => s.DataTableName == table.DataTableName))
                {
                    int counter = -1;
                    int matchedCounter = -1;
                    foreach (var s in _viewModelTables.OrderedItemsSelected)
                    {
                        counter++;

                        if (table.DataTableName == s.DataTableName)
                            matchedCounter = counter;
                        
                    }

                    _viewModelTables.OrderedItemsSelected.RemoveAt(matchedCounter);
                }
                if (table.IsSelected)
                {
                    _viewModelTables.OrderedItemsSelected.Add(table);
                }
            }
            foreach (var table in _viewModelViews.Items)
            {
                if (_viewModelViews.OrderedItemsSelected.Any(s => s.DataTableName == table.DataTableName))
                {
                    int counter = -1;
                    int matchedCounter = -1;
                    foreach (var s in _viewModelViews.OrderedItemsSelected)
                    {
                        counter++;
                        
                        if (table.DataTableName == s.DataTableName)
                            matchedCounter = counter;

                    }

                    _viewModelViews.OrderedItemsSelected.RemoveAt(matchedCounter);
                }
                if (table.IsSelected)
                {
                    _viewModelViews.OrderedItemsSelected.Add(table);
                }
            }

            // Only entries still selected produce a DataTableInfo. Tables are skipped if the list
            // already contains an equal one, while views are added without this check.
            foreach (var table in _viewModelTables.OrderedItemsSelected)
            {
                if (table.IsSelected)
                {
                    var dti = ConnectManager.CreateDataTableInfo();
                    dti.DataTableName = table.DataTableName;
                    dti.DisplayName = table.DisplayName;
                    dti.SchemaName = table.SchemaName;
                    dti.IsDataView = false;

                    //when duplicated display name was added then do not add 
                    if (!ConnectManager.SelectedDataTables.Contains(dti))
                    {
                        ConnectManager.SelectedDataTables.Add(dti);
                    }
                }
            }

            foreach (var view in _viewModelViews.OrderedItemsSelected)
            {
                if (view.IsSelected)
                {
                    var dti = ConnectManager.CreateDataTableInfo();
                    dti.DataTableName = view.DataTableName;
                    dti.DisplayName = view.DisplayName;
                    dti.SchemaName = view.SchemaName;
                    dti.IsDataView = true;

                    ConnectManager.SelectedDataTables.Add(dti);
                }
            }

            return true;
        }

        #endregion

        private void addButton_Click(object sender, EventArgs e)
        {
            // The range is named by the typed text. Rerunning both passes lists the matching view
            // and refreshes SelectedDataTables.
            excelReader.AddRange(new RangeInformation
            {
                DisplayName = rangeInput.Text
            });

            DataToPresentation();
            PresentationToData();
        }

        private void elementHostTables_ChildChanged(object sender, System.Windows.Forms.Integration.ChildChangedEventArgs e)
        {

        }

        private void selectTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sheetName = cmbSelectTable.Text;

            // The range string depends on the cached file name and the sheet currently in the
            // combo, and it is shown so the user can edit it or add it.
            var range = excelReader.GetRangeString(fileName, sheetName);

            rangeInput.Text = range;
        }
    }
}
