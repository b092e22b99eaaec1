/*
 * A list of table infos that refuses a second entry with the same UniqueID and offers linear
 * lookups by ID, by name and, across all tables, for a visible column by ID. DebuggerDisplayInfo
 * builds the summary the debugger shows for the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PellaRa.DataLayer
{
  [DebuggerDisplay("{DebuggerDisplayInfo}")]
  public class DataTableInfoList : List<IDataTableInfo>, IDataTableInfoList
  {
    #region Implementation of IDataTableInfoList

    /// <summary>
    /// This hides List.Add rather than overriding it, so the duplicate check runs only when the
    /// call is bound to this class; a call through a List&lt;IDataTableInfo&gt; reference adds
    /// without it.
    /// </summary>
    public new void Add(IDataTableInfo _item)
    {
      if (FindElementByUniqueID(_item.UniqueID) != null)
        throw (new Exception("Tabelle bereits in Liste vorhanden"));
      base.Add(_item);
    }

    /// <summary>
    /// Linear search; returns the first table with the ID or null.
    /// </summary>
    public IDataTableInfo FindElementByUniqueID(Guid _guidUniqueID) 
    {
      foreach (IDataTableInfo infoDataTable in this) 
      {
        if (infoDataTable.UniqueID == _guidUniqueID) 
          return infoDataTable;
      }
      return null;
    }

    public IDataTableInfo FindElementByName(string tableName)
    {
      foreach (IDataTableInfo infoDataTable in this)
      {
        if (infoDataTable.DataTableName==tableName)
          return infoDataTable;
      }
      return null;
    }

    /// <summary>
    /// Searches every table's columns in order; a column with the ID that is hidden yields null
    /// rather than the column.
    /// </summary>
    public IDataColumnInfo FindVisibleDataColumnInfoByUniqueID(Guid _guidUniqueID) 
    {
      foreach (IDataTableInfo infoDataTable in this) 
      {
        foreach (IDataColumnInfo infoDataColumn in infoDataTable.DataColumnInfoList) 
        {
          if (infoDataColumn.UniqueID == _guidUniqueID && infoDataColumn.VisibleInJalvoNix) 
          {
            return infoDataColumn;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Example: two tables "Kunden" and "Orders" show as "Count=2 [Kunden, Orders]".
    /// </summary>
    public string DebuggerDisplayInfo
    {
      get
      {
        string strInfo = "Count=";
        strInfo += Count.ToString();
        strInfo += " [";
        bool fFirst = true;
        foreach (IDataTableInfo infoDataTable in this)
        {
          if (fFirst)
            fFirst = false;
          else
            strInfo += ", ";
          strInfo += infoDataTable.DataTableName;
        }
        strInfo += "]";
        return strInfo;
      }
    }

    #endregion

    /// <summary>
    /// Explicit Interface Implementation because we already have "GetEnumerator" declared in List();
    /// </summary>
    List<IDataTableInfo>.Enumerator IDataTableInfoList.GetEnumerator() {
      return this.GetEnumerator();
    }
  }
}
