/*
 * Static creation methods that return the data layer's objects as interfaces, so callers depend
 * only on the interfaces and can reach internal types such as DataColumnInfoList and the internal
 * DataFilterInfo constructor. Each call builds a new object and nothing is cached or shared
 * between calls.
 */
using System.Collections.Generic;
using PrinoNex;

namespace PellaRa.DataLayer
{
  public class PellaRaFactory
  {
    #region Erzeugung von Objekten des PellaRa-DataLayer

    /// <summary>
    /// The two flags are passed on unchanged to the JoinDesignerManager constructor.
    /// </summary>
    public static IJoinDesignerManager CreateJoinDesignerManager (bool _fNoVisibleGui, bool _fEditSqlAllowed)
    {
      return new JoinDesignerManager (_fNoVisibleGui, _fEditSqlAllowed);
    }

    public static IDataQueryInfo CreateDataQueryInfo (IJoinDesignerManager _mngrJoinDesigner, IDataSourceInfo _infoDataSource)
    {
      return new DataQueryInfo (_mngrJoinDesigner, _infoDataSource);
    }

    public static IDataTableInfo CreateDataTableInfo (IJoinDesignerManager _mngrJoinDesigner, IDataSourceInfo _infoDataSource )
    {
      return new DataTableInfo (_mngrJoinDesigner, _infoDataSource);
    }

    public static IDataJoinInfo CreateDataJoinInfo (IJoinDesignerManager _mngrJoinDesigner)
    {
      return new DataJoinInfo (_mngrJoinDesigner);
    }

    /// <summary>
    /// This overload builds the source from a join designer manager, the next one from a connect
    /// manager.
    /// </summary>
    public static IDataSourceInfo CreateDataSourceInfo (IJoinDesignerManager _mngrJoinDesigner )
    {
      return new DataSourceInfo (_mngrJoinDesigner);
    }

    public static IDataSourceInfo CreateDataSourceInfo (IConnectManager _mngrConnect) 
    {
      return new DataSourceInfo (_mngrConnect);
    }

    /// <summary>
    /// Creates a plain column; composite key columns come from CreateDataCompositeKeyColumnInfo.
    /// </summary>
    public static IDataColumnInfo CreateDataColumnInfo (IJoinDesignerManager _mngrJoinDesigner, IDataTableInfo _infoDataTable ) 
    {
      return new DataColumnInfo (_mngrJoinDesigner, _infoDataTable);
    }

    public static IDataCompositeKeyColumnInfo CreateDataCompositeKeyColumnInfo(IJoinDesignerManager _mngrJoinDesigner, IDataTableInfo _infoDataTable)
    {
      return new DataCompositeKeyColumnInfo (_mngrJoinDesigner, _infoDataTable);
    }

    /// <summary>
    /// The wizard flag is fixed here for the manager's lifetime because ConnectManager.WizardMode
    /// has no setter.
    /// </summary>
    public static IConnectManager CreateConnectManager (IJoinDesignerManager _mngr, bool _fSqlEditMode, bool _fWizardMode)
    {
      return new ConnectManager (_mngr, _fSqlEditMode, _fWizardMode);
    }

    public static IDataFilterInfo CreateDataFilterInfo (IJoinDesignerManager _mngr, IDataTableInfo _infoDataTable)
    {
      return new DataFilterInfo(_mngr, _infoDataTable);
    }

    /// <summary>
    /// Builds a filled list in which every entry points to _infoDataTable and whose visibility
    /// follows the column's type.
    /// </summary>
    public static IDataColumnInfoList CreateDataColumnInfoList (IJoinDesignerManager _mngrJoinDesigner, IDataTableInfo _infoDataTable, List<ColumnInfo> _lstColumnInfo)
    {
      return DataColumnInfoList.CreateFrom (_mngrJoinDesigner, _infoDataTable, _lstColumnInfo);
    }

    /// <summary>
    /// Returns an empty list, to be filled by the caller.
    /// </summary>
    public static IDataColumnInfoList CreateDataColumnInfoList ()
    {
      return new DataColumnInfoList ();
    }

    public static IDataQueryInfoList CreateDataQueryInfoList ()
    {
      return new DataQueryInfoList ();
    }

    /// <summary>
    /// The returned list rejects a second table with the same UniqueID when Add is called through
    /// DataTableInfoList.
    /// </summary>
    public static IDataTableInfoList CreateDataTableInfoList ()
    {
      return new DataTableInfoList ();
    }

    public static IDataJoinInfoList CreateDataJoinInfoList ()
    {
      return new DataJoinInfoList ();
    }

    #endregion
  }
}
