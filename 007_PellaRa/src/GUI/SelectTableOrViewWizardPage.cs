/*
 * Shows the tables and the views of the active data source in two filterable lists, which are WPF
 * controls hosted in ElementHost controls, and hands the checked entries to the connect manager.
 * InitData supplies the connect manager. DataToPresentation reloads both lists from the database
 * and re-checks entries remembered in each view model's OrderedItemsSelected, forgetting them when
 * the catalog name has changed since the last load. PresentationToData rebuilds SelectedDataTables
 * from OrderedItemsSelected, so the result follows the order in which entries were checked and
 * lists tables before views. FilterListViewModel holds the items, a display-name filter and that
 * selection order, which it updates from each item's IsSelectedChanged event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using SearchListBox;
using IZLocalization;
using PrinoNex;
using PellaRa.DataLayer;
using IZWinForms;

namespace PellaRa.GUI
{
  /// <summary>
  /// Zusammenfassende Beschreibung für SelectTableOrViewWizardPage.
  /// </summary>
  public class SelectTableOrViewWizardPage : IZWizardPage
  {
    /// <summary>
    /// Catalog name seen at the last load; DataToPresentation compares it with the current one to
    /// decide whether the remembered selections still apply.
    /// </summary>
    string fileName;

    List<int> lstnSelectedTables = new List<Int32>();
    List<int> lstnSelectedViews = new List<Int32>();

    /// <summary>
    /// One view model and one control per list; the constructor pairs them and places each control
    /// in its ElementHost.
    /// </summary>
    FilterListViewModel _viewModelTables;
    FilterListViewModel _viewModelViews;
    FilterListBoxControl _filterListBoxControlTables;
    FilterListBoxControl _filterListBoxControlViews;

    #region Instance
    /// <summary>
    /// Set only through InitData or the ConnectManager setter; it stays null when InitData receives
    /// an object that is not an IConnectManager.
    /// </summary>
    private IConnectManager m_mngrConnect = null;
    #endregion

    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private IZWizardHeader wzhSelectTableOrView;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox chkIncludeSystemTables;
    private System.Windows.Forms.HelpProvider hlpProvider;
    private System.Windows.Forms.Integration.ElementHost elementHostTables;
    private System.Windows.Forms.Integration.ElementHost elementHostViews;

    /// <summary>
    /// InitializeComponent has to run first because it creates the element hosts whose Child is
    /// replaced by the filter controls here.
    /// </summary>
    public SelectTableOrViewWizardPage()
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();

      this._viewModelTables = new FilterListViewModel();
      this._filterListBoxControlTables = new FilterListBoxControl();
      this._filterListBoxControlTables.ViewModel = _viewModelTables;
      elementHostTables.Child = _filterListBoxControlTables;

      this._viewModelViews = new FilterListViewModel();
      this._filterListBoxControlViews = new FilterListBoxControl();
      this._filterListBoxControlViews.ViewModel = _viewModelViews;
      elementHostViews.Child = _filterListBoxControlViews;
    }

    #region eventhandler
    /// <summary>
    /// Besides the help link and the localized header texts, records the current catalog name; a
    /// DataToPresentation call after Load then sees no catalog change and keeps earlier selections.
    /// </summary>
    private void SelectTableOrViewWizardPage_Load(object _sender, EventArgs _e)
    {
      this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SelectTableOrViewWizardPage));

      wzhSelectTableOrView.Title = IZResourceManager.GetString("Database.WzpSelectTableOrViewTitle");
      wzhSelectTableOrView.Description = IZResourceManager.GetString("Database.WzpSelectTableOrViewDescription");

      if (this.ConnectManager != null)
      {
        fileName = this.ConnectManager.ActiveDataSource.CatalogName;
      }
      else
      {
        fileName = null;
      }
    }

    /// <summary>
    /// Writes the flag to the active data source and reloads both lists so that system tables are
    /// included or left out; DataToPresentation detaches this handler while it syncs the check box,
    /// so this reload does not recurse.
    /// </summary>
    private void chkIncludeSystemTables_CheckedChanged(object _sender, EventArgs _e)
    {
      this.ConnectManager.ActiveDataSource.SystemTablesIncluded = chkIncludeSystemTables.Checked;

      this.DataToPresentation();
    }
    #endregion



    #region IZWizardPage
    /// <summary>
    /// The cast yields null for any other type, which leaves ConnectManager null.
    /// </summary>
    public override void InitData(object _objBusiness)
    {
      m_mngrConnect = _objBusiness as IConnectManager;
    }

    /// <summary>
    /// Scans the full Items collections rather than the filtered view, so a checked entry that the
    /// current filter text hides still counts; the first checked table or view ends the search with
    /// true.
    /// </summary>
    public override bool IsDataValid()
    {
      foreach (TableInfo _tableInfo in _viewModelTables.Items)
      {
        if (_tableInfo.IsSelected)
        {
          return true;
        }
      }
      foreach (TableInfo _tableInfo in _viewModelViews.Items)
      {
        if (_tableInfo.IsSelected)
        {
          return true;
        }
      }

      IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.PleaseSelectTableOrView"));
      return false;
    }

    /// <summary>
    /// Returns false without filling the lists when there is no database object or when reading
    /// tables or views fails; on success it returns true with both lists filled and sorted.
    /// </summary>
    public override bool DataToPresentation()
    {
      string _fileName = null;
      if (this.ConnectManager != null)
      {
        _fileName = this.ConnectManager.ActiveDataSource.CatalogName;
      }
      // Any difference counts as a change, including null on one side only, and then the
      // remembered selections of both lists are dropped; with the same catalog they survive and
      // are re-applied below.
      if (fileName != _fileName)
      {
        this._viewModelTables.OrderedItemsSelected.Clear();
        this._viewModelViews.OrderedItemsSelected.Clear();
      }
      lstnSelectedTables.Clear();
      lstnSelectedViews.Clear();

      this._viewModelTables.Items.Clear();
      this._viewModelViews.Items.Clear();

      if (this.ConnectManager != null)
      {
        fileName = this.ConnectManager.ActiveDataSource.CatalogName;
      }
      IDataSourceInfo _dsiActive = this.ConnectManager.ActiveDataSource;

      IPrinoNex _Db = _dsiActive.Database;
      if (_Db == null)
      {
        return false;
      }

      // Every later return path sets the cursor back to Arrow.
      this.Cursor = Cursors.WaitCursor;

      // Without detaching, assigning Checked would raise CheckedChanged, whose handler writes the
      // flag back and calls DataToPresentation again.
      chkIncludeSystemTables.CheckedChanged -= chkIncludeSystemTables_CheckedChanged;
      chkIncludeSystemTables.Checked = _dsiActive.SystemTablesIncluded;
      chkIncludeSystemTables.CheckedChanged += chkIncludeSystemTables_CheckedChanged;

      List<TableInfo> _lstDataTableNames = new List<TableInfo>();
      // The tables list is already empty at this point, so on a read failure the page shows no
      // tables, and the error form receives the database's last error together with its display
      // info.
      if (!_Db.ReadDataTables(_dsiActive.CatalogName, ref _lstDataTableNames, _dsiActive.SystemTablesIncluded))
      {
        // Anzeige einer Fehlermeldung, e.g. "{0} kann nicht von der Datenbank {1} abgefragt werden."
        string strDataSourceCatalogName = this.ConnectManager.ActiveDataSource == null ? string.Empty : this.ConnectManager.ActiveDataSource.CatalogName;
        PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.TablesReadError"), _Db.GetLastError(), _Db.GetDisplayInfo(strDataSourceCatalogName, false));
        this.Cursor = Cursors.Arrow;

        return false;
      }

      TableInfoComparer _dtiComparerByName = new TableInfoComparer();
      _lstDataTableNames.Sort(_dtiComparerByName);

      foreach (TableInfo _tableInfo in _lstDataTableNames)
      {
        // Equal entries as decided by the TableInfo type are added only once.
        if (!_viewModelTables.Items.Contains(_tableInfo))
        {
          // An entry is re-checked when it comes back already flagged or when a remembered entry
          // has the same DataTableName and DisplayName.
          if (_tableInfo.IsSelected ||
              _viewModelTables.OrderedItemsSelected.Any(t => t.DataTableName == _tableInfo.DataTableName &&
                                                         t.DisplayName == _tableInfo.DisplayName))
          {
            _tableInfo.IsSelected = true;
          }
          _viewModelTables.Items.Add(_tableInfo);
        }

        FilterListViewModel filterListViewModelTables = new FilterListViewModel();
        filterListViewModelTables.TableInfo_IsSelectedChanged(_tableInfo);
      }
      // The full sorted list, system tables included when the flag is set, is stored on the data
      // source.
      _dsiActive.DataTableNames = _lstDataTableNames;

      List<TableInfo> _lstDataTableViews = new List<TableInfo>();
      if (!_Db.ReadDataViews(_dsiActive.CatalogName, ref _lstDataTableViews, _dsiActive.SystemTablesIncluded))
      {
        // Anzeige einer Fehlermeldung, e.g. "{0} kann nicht von der Datenbank {1} abgefragt werden."
        string strDataSourceCatalogName = this.ConnectManager.ActiveDataSource == null ? string.Empty : this.ConnectManager.ActiveDataSource.CatalogName;
        PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ViewsReadError"), _Db.GetLastError(), _Db.GetDisplayInfo(strDataSourceCatalogName, false));
        this.Cursor = Cursors.Arrow;

        return false;
      }
      _lstDataTableViews.Sort(_dtiComparerByName);

      foreach (TableInfo _tableInfo in _lstDataTableViews)
      {
        if (!_viewModelViews.Items.Contains(_tableInfo))
        {
          // Unlike tables, a remembered view is replaced in place by the fresh instance here,
          // keeping its position in the selection order; tables get that replacement in
          // PresentationToData.
          int nViewInfo = _viewModelViews.OrderedItemsSelected.FindIndex(t => t.DataTableName == _tableInfo.DataTableName &&
                                                                         t.DisplayName == _tableInfo.DisplayName);
          if (nViewInfo >= 0)
          {
            _tableInfo.IsSelected = true;
            _viewModelViews.OrderedItemsSelected[nViewInfo] = _tableInfo;
          }
          _viewModelViews.Items.Add(_tableInfo);
        }
      }
      _dsiActive.DataTableViews = _lstDataTableViews;

      // A lone entry is checked automatically: with 0 tables and exactly 1 view that view is
      // checked; with exactly 1 table that table is checked however many views exist; with 2 or
      // more tables nothing changes.
      if (_viewModelTables.Items.Count == 0)
      {
        if (_viewModelViews.Items.Count == 1)
        {
          _viewModelViews.Items[0].IsSelected = true;
        }
      }
      else
      {
        if (_viewModelTables.Items.Count == 1)
        {
          _viewModelTables.Items[0].IsSelected = true;
        }
      }

      this._filterListBoxControlTables.FilterListBox.Focus();
      this.Cursor = Cursors.Arrow;

      return true;
    }

    /// <summary>
    /// Runs the steps in order: store the system-table flag, reset the table prefix generator in
    /// wizard mode, rebuild the remembered selection, then create the result list.
    /// </summary>
    public override bool PresentationToData()
    {
      this.ConnectManager.ActiveDataSource.SystemTablesIncluded = chkIncludeSystemTables.Checked;

      if (this.ConnectManager.WizardMode)
      {
        SqlGenerator.InitializeNextTablePrefixChar(this.ConnectManager.ActiveDataSource, 0);
      }
      // A new list each call, so entries from an earlier pass never remain.
      this.ConnectManager.SelectedDataTables = new DataTableInfoList();

      foreach (TableInfo _tableInfo in _viewModelTables.Items)
      {
        // Each current item that is already in OrderedItemsSelected under its DataTableName and
        // SchemaName has its last matching entry replaced in place by the current instance if it
        // is still selected, or removed otherwise. A selected item without an entry is appended.
        // This way the stale instances from an earlier load are replaced and the order is kept.
        int nTableInfo = -1;
        // This match uses DataTableName and SchemaName, while DataToPresentation matched by
        // DataTableName and DisplayName.
        if (_viewModelTables.OrderedItemsSelected.Any(s => s.DataTableName == _tableInfo.DataTableName && s.SchemaName == _tableInfo.SchemaName))
        {
          // In den selektierten Tabellen sind mehrere Tabellen mit dem gleichen Namen vorhanden
          int n = -1;
          foreach (TableInfo _s in _viewModelTables.OrderedItemsSelected)
          {
            n++;
            if (_tableInfo.DataTableName == _s.DataTableName && _tableInfo.SchemaName == _s.SchemaName)
            {
              // Not stopping at the first match leaves the last one; with matches at indices 1 and
              // 3, nTableInfo ends as 3.
              nTableInfo = n;
            }
          }
        }
        if (_tableInfo.IsSelected)
        {
          if (nTableInfo >= 0)
          {
            _viewModelTables.OrderedItemsSelected[nTableInfo] = _tableInfo;
          }
          else
          {
            _viewModelTables.OrderedItemsSelected.Add(_tableInfo);
          }
        }
        else if (nTableInfo >= 0)
        {
          _viewModelTables.OrderedItemsSelected.RemoveAt(nTableInfo);
        }
      }

      // Walking OrderedItemsSelected instead of Items puts tables into the result in the order
      // they were checked, not in the sorted display order.
      foreach (TableInfo _s in _viewModelTables.OrderedItemsSelected)
      {
        if (_s.IsSelected)
        {
          IDataTableInfo _dataTableInfo = this.ConnectManager.CreateDataTableInfo();
          _dataTableInfo.DataTableName = _s.DataTableName;
          _dataTableInfo.DisplayName = _s.DisplayName;
          _dataTableInfo.SchemaName = _s.SchemaName;
          _dataTableInfo.IsDataView = false;
          // Equality of the created IDataTableInfo objects decides what counts as a duplicate
          // here.
          if (!this.ConnectManager.SelectedDataTables.Contains(_dataTableInfo))
          {
            this.ConnectManager.SelectedDataTables.Add(_dataTableInfo);
          }
        }
      }

      // Views are appended after all tables and without the duplicate check used for tables.
      foreach (TableInfo _tableInfo in _viewModelViews.OrderedItemsSelected)
      {
        if (_tableInfo.IsSelected)
        {
          IDataTableInfo _dataTableInfo = this.ConnectManager.CreateDataTableInfo();
          _dataTableInfo.DataTableName = _tableInfo.DataTableName;
          _dataTableInfo.DisplayName = _tableInfo.DisplayName;
          _dataTableInfo.SchemaName = _tableInfo.SchemaName;
          _dataTableInfo.IsDataView = true;
          this.ConnectManager.SelectedDataTables.Add(_dataTableInfo);
        }
      }

      return true;
    }

    #region Zugriffsmethoden
    public IConnectManager ConnectManager
    {
      get { return m_mngrConnect; }
      set { m_mngrConnect = value; }
    }
    #endregion
    #endregion

    private void elementHostTables_ChildChanged(object sender, System.Windows.Forms.Integration.ChildChangedEventArgs e)
    {

    }

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {

      // Only the designer container is disposed here; base.Dispose handles the rest.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTableOrViewWizardPage));
      this.wzhSelectTableOrView = new IZWinForms.IZWizardHeader();
      this.label3 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.chkIncludeSystemTables = new System.Windows.Forms.CheckBox();
      this.hlpProvider = new System.Windows.Forms.HelpProvider();
      this.elementHostViews = new System.Windows.Forms.Integration.ElementHost();
      this.elementHostTables = new System.Windows.Forms.Integration.ElementHost();
      this.SuspendLayout();
      // 
      // wzhSelectTableOrView
      // 
      this.wzhSelectTableOrView.BackColor = System.Drawing.SystemColors.Control;
      this.wzhSelectTableOrView.CausesValidation = false;
      this.wzhSelectTableOrView.Description = "{ Wählen Sie die Tabellen bzw. Ansichten aus, die für die Datenbank-Abfrage relev" +
          "ant sind. Mehrfachauswahl ist möglich. }";
      this.wzhSelectTableOrView.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
      resources.ApplyResources(this.wzhSelectTableOrView, "wzhSelectTableOrView");
      this.wzhSelectTableOrView.Name = "wzhSelectTableOrView";
      this.wzhSelectTableOrView.TabStop = false;
      this.wzhSelectTableOrView.Title = "{ Auswahl der Datenbanktabellen oder der Datenbankansichten }";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // chkIncludeSystemTables
      // 
      resources.ApplyResources(this.chkIncludeSystemTables, "chkIncludeSystemTables");
      this.chkIncludeSystemTables.Name = "chkIncludeSystemTables";
      this.chkIncludeSystemTables.UseVisualStyleBackColor = true;
      this.chkIncludeSystemTables.CheckedChanged += new System.EventHandler(this.chkIncludeSystemTables_CheckedChanged);
      // 
      // elementHostViews
      // 
      resources.ApplyResources(this.elementHostViews, "elementHostViews");
      this.elementHostViews.Name = "elementHostViews";
      this.hlpProvider.SetShowHelp(this.elementHostViews, ((bool)(resources.GetObject("elementHostViews.ShowHelp"))));
      this.elementHostViews.Child = null;
      // 
      // elementHostTables
      // 
      resources.ApplyResources(this.elementHostTables, "elementHostTables");
      this.elementHostTables.Name = "elementHostTables";
      this.hlpProvider.SetShowHelp(this.elementHostTables, ((bool)(resources.GetObject("elementHostTables.ShowHelp"))));
      this.elementHostTables.ChildChanged += new System.EventHandler<System.Windows.Forms.Integration.ChildChangedEventArgs>(this.elementHostTables_ChildChanged);
      this.elementHostTables.Child = null;
      // 
      // SelectTableOrViewWizardPage
      // 
      this.Controls.Add(this.elementHostViews);
      this.Controls.Add(this.elementHostTables);
      this.Controls.Add(this.chkIncludeSystemTables);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.wzhSelectTableOrView);
      this.Controls.Add(this.label3);
      this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.Name = "SelectTableOrViewWizardPage";
      this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      resources.ApplyResources(this, "$this");
      this.Load += new System.EventHandler(this.SelectTableOrViewWizardPage_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }

  /// <summary>
  /// Backs one filter list: Items holds every loaded entry, a default collection view filters it by
  /// FilterText, OrderedItemsSelected keeps the order in which entries were checked, and
  /// SelectedItems forms a group that is checked and unchecked together.
  /// </summary>
  public class FilterListViewModel
  {
    private string _filterText;
    /// <summary>
    /// The default view of Items is shared by bindings that use the default view of that
    /// collection, so the filter set here applies to what such a list shows.
    /// </summary>
    private readonly ICollectionView _itemsCollectionView;

    public FilterListViewModel()
    {
      Items = new System.Collections.ObjectModel.ObservableCollection<TableInfo>();
      Items.CollectionChanged += Items_CollectionChanged;

      this.OrderedItemsSelected = new List<TableInfo>();

      _itemsCollectionView = CollectionViewSource.GetDefaultView(Items);
      _itemsCollectionView.Filter = OnFilter;

      // SelectedItems-Liste
      this.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<TableInfo>();
    }

    // Liste aller Tabellen
    public System.Collections.ObjectModel.ObservableCollection<TableInfo> Items { get; private set; }

    // Liste der Tabellen, die gleichzeitig mit der jeweiligen selektiert/deselektiert werden sollen
    // (Datenbanktabellen inkl. Datenbankansichten)
    public System.Collections.ObjectModel.ObservableCollection<TableInfo> SelectedItems { get; set; }

    /// <summary>
    /// Each assignment re-runs OnFilter over all items at once through Refresh.
    /// </summary>
    public string FilterText
    {
      get { return _filterText; }
      set
      {
        _filterText = value;
        _itemsCollectionView.Refresh();
      }
    }

    /// <summary>
    /// A null or empty filter lets every item through; otherwise DisplayName must contain the text,
    /// ignoring case, so "ord" keeps "Orders" and "CustomerOrders" but drops "Products".
    /// </summary>
    private bool OnFilter(object value)
    {
      if (string.IsNullOrEmpty(this.FilterText))
      {
        return true;
      }
      var item = (TableInfo)value;
      return (item.DisplayName.IndexOf(this.FilterText, StringComparison.InvariantCultureIgnoreCase) >= 0);
    }

    /// <summary>
    /// Keeps the IsSelectedChanged subscription in step with membership: added items get the
    /// handler and removed items lose it, based on the NewItems and OldItems of the event.
    /// </summary>
    void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      if ((e.NewItems != null) && (e.NewItems.Count > 0))
      {
        foreach (TableInfo item in e.NewItems)
        {
          if (item != null)
          {
            item.IsSelectedChanged += TableInfo_IsSelectedChanged;
          }
        }
      }
      if ((e.OldItems != null) && (e.OldItems.Count > 0))
      {
        foreach (TableInfo item in e.OldItems)
        {
          if (item != null)
          {
            item.IsSelectedChanged -= TableInfo_IsSelectedChanged;
          }
        }
      }
    }

    /// <summary>
    /// Assigning IsSelected inside the handler can lead back into it when the setter raises
    /// IsSelectedChanged; while the flag is set such nested calls return at once, so only the outer
    /// call updates OrderedItemsSelected.
    /// </summary>
    private bool _duringIsSelectedChanged = false;

    /// <summary>
    /// A checked item is appended unless an entry with the same DataTableName and SchemaName
    /// exists; if it belongs to the SelectedItems group, every unchecked group member is checked
    /// and appended too. An unchecked item is removed, along with every checked group member.
    /// </summary>
    public void TableInfo_IsSelectedChanged(TableInfo tableInfo)
    {
      if (_duringIsSelectedChanged == true)
      {
        return;
      }

      _duringIsSelectedChanged = true;
      if (tableInfo.IsSelected)
      {
        bool found = false;
        foreach (TableInfo item in OrderedItemsSelected)
        {
          // Entries are matched by DataTableName and SchemaName, not by reference, so a table already
          // present is not appended a second time.
          if (item.DataTableName == tableInfo.DataTableName && item.SchemaName == tableInfo.SchemaName)
          {
            found = true;
          }
        }
        if (!found)
        {
          OrderedItemsSelected.Add(tableInfo);
        }

        // Verarbeitung der gemeinsam selektierbaren Tabellen bzw. Ansichten
        if (this.SelectedItems.Contains(tableInfo))
        {
          foreach (TableInfo s in this.SelectedItems)
          {
            if (s.IsSelected == false)
            {
              s.IsSelected = true;
              if (!OrderedItemsSelected.Contains(s))
              {
                OrderedItemsSelected.Add(s);
              }
            }
          }
        }
      }
      else
      {
        // List.Remove compares with the element's Equals, not by the name match used when adding,
        // and removes only the first equal entry.
        OrderedItemsSelected.Remove(tableInfo);

        // Verarbeitung der gemeinsam selektierbaren Tabellen bzw. Ansichten
        if (this.SelectedItems.Contains(tableInfo))
        {
          foreach (TableInfo s in this.SelectedItems)
          {
            if (s.IsSelected == true)
            {
              s.IsSelected = false;
              OrderedItemsSelected.Remove(s);
            }
          }
        }
      }

      _duringIsSelectedChanged = false;
    }

    /// <summary>
    /// Filled by TableInfo_IsSelectedChanged and rewritten by the page; the page reads it to build
    /// SelectedDataTables, so an item checked earlier comes earlier in the result.
    /// </summary>
    public List<TableInfo> OrderedItemsSelected { get; private set; }
  }
}
