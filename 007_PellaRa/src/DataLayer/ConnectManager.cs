/*
 * Holds the state of one connection setup: provider type, active data source, selected tables, SQL
 * text and JSON objects, together with the join designer manager and the two mode flags passed to
 * the constructor. CreateDataTableInfo builds a table info bound to ActiveDataSource and appends
 * it to that source's table list, so ActiveDataSource must be set before it is called.
 */
using PrinoNex;
using System.Collections.Generic;

namespace PellaRa.DataLayer
{
  public class ConnectManager : IConnectManager
  {
    #region constructor
    public ConnectManager (IJoinDesignerManager _mngr, bool _fSqlEditMode, bool _fWizardMode)
    {
      this.JoinDesignerManager = _mngr;
      this.SqlEditMode = _fSqlEditMode;
      this.WizardMode = _fWizardMode;
    }// ConnectManager(...)
    #endregion

    #region Implementation of IConnectManager

    public ProviderType  ProviderType { get; set; }

    public IDataSourceInfo ActiveDataSource { get; set; }

    public IDataTableInfoList SelectedDataTables { get; set; }

    /// <summary>
    /// The new table info is created with this manager's JoinDesignerManager and is added to the
    /// list before it is returned, so the caller gets an entry that already belongs to the source.
    /// </summary>
    public IDataTableInfo CreateDataTableInfo() 
    {
      IDataTableInfo infoDataTable = PellaRaFactory.CreateDataTableInfo (JoinDesignerManager, ActiveDataSource);
      int iTabIndex = ActiveDataSource.DataTableInfoList.Count;
      if (iTabIndex > 0)
        iTabIndex += 1;
      ActiveDataSource.DataTableInfoList.Add (infoDataTable);
      return infoDataTable;
    }

    public bool SqlEditMode { get; set; }

    /// <summary>
    /// Get-only, so the value given to the constructor stays fixed for the object's lifetime.
    /// </summary>
    public bool WizardMode { get; }

    public string SqlStatement { get; set; }

    public Dictionary<string,string> JsonObjects { get; set; }

    public IJoinDesignerManager JoinDesignerManager { get; set; }

    #endregion
  }// ConnectManager
}
