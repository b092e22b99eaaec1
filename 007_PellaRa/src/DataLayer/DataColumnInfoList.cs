/*
 * A list of column infos with lookup helpers. CreateFrom turns provider column descriptions into
 * column infos, marking Object and ByteArray columns as invalid and hidden. The three
 * visible-column methods share one filter, a visible column that is also not a composite key when
 * the flag is set, so a count, an index into the filtered sequence and the collected names all
 * agree.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using PrinoNex;

namespace PellaRa.DataLayer
{
  // Liste der Informationen zu den Tabellenspalten
  internal class DataColumnInfoList : List<IDataColumnInfo>, IDataColumnInfoList
  {
    /// <summary>
    /// Creates one column info per input entry, keeping the input order; the new list holds no
    /// other entries.
    /// </summary>
    internal static IDataColumnInfoList CreateFrom (IJoinDesignerManager _mngrJoinDesigner, IDataTableInfo _infoDataTable, List<ColumnInfo> _lstColumnInfo)
    {
      IDataColumnInfoList infoColumnList = new DataColumnInfoList();
      foreach (ColumnInfo infoColumn in _lstColumnInfo)
      {
        IDataColumnInfo infoColumnNew = PellaRaFactory.CreateDataColumnInfo (_mngrJoinDesigner, _infoDataTable);
        infoColumnNew.ColumnName       = infoColumn.ColumnName;
        infoColumnNew.DataType         = infoColumn.DataType;
        infoColumnNew.DataTypeOriginal = infoColumn.DataType;
        // Übernahme des "BinaryIsString"
        infoColumnNew.BinaryIsString = infoColumn.BinaryIsStringValue;
        infoColumnNew.DBTypeName       = infoColumn.DBTypeName;
        
        // per default sind Arrays und Binary-Columns nicht verwendbar!
        infoColumnNew.ValidJalvoNixDataType        = (infoColumn.DataType != ColumnDataType.Object && infoColumn.DataType != ColumnDataType.ByteArray);
        // Visibility follows validity, so unusable column types start out hidden.
        infoColumnNew.VisibleInJalvoNix = infoColumnNew.ValidJalvoNixDataType;
        infoColumnList.Add (infoColumnNew);
      }
      return infoColumnList;
    }

    /// <summary>
    /// With the flag false, composite keys count like any other visible column; with it true, they
    /// are skipped.
    /// </summary>
    public int GetNumVisibleColumns (bool _fDontIncludeCompositeKeys)
    {
      int iNumVisibleColumns = 0;
      foreach (IDataColumnInfo infoColumn in this)
      {
        if (infoColumn.VisibleInJalvoNix)
        {
          if (_fDontIncludeCompositeKeys == false || infoColumn.IsCompositeKey == false)
          {
            iNumVisibleColumns++;
          }
        }
      }// foreach
      return iNumVisibleColumns;
    }

    /// <summary>
    /// _iColumn is a zero-based position among the filtered columns only. Example: A visible, B
    /// hidden, C visible gives "C" for index 1. A negative or too large index returns an empty
    /// string.
    /// </summary>
    public string GetVisibleColumnName (int _iColumn, bool _fDontIncludeCompositeKeys)
    {
      int iArrayIndexTemp = -1;
      foreach (IDataColumnInfo infoColumn in this)
      {
        if (infoColumn.VisibleInJalvoNix)
        {
          if (_fDontIncludeCompositeKeys == false || infoColumn.IsCompositeKey == false)
          {
            iArrayIndexTemp++;
            if (iArrayIndexTemp == _iColumn)
            {
              return infoColumn.ColumnName;
            }
          }
        }
      }// foreach
      return string.Empty;
    }// GetVisibleColumnName



    /// <summary>
    /// Returns null, not an empty collection, when no column passes the filter, so callers must
    /// test for null.
    /// </summary>
    public StringCollection GetVisibleColumnNames (bool _fDontIncludeCompositeKeys)
    {
      StringCollection oStrColl = null;
      foreach (IDataColumnInfo infoColumn in this)
      {
        if (infoColumn.VisibleInJalvoNix)
        {
          if (_fDontIncludeCompositeKeys == false || infoColumn.IsCompositeKey == false)
          {
            if (oStrColl == null)
            {
              oStrColl = new StringCollection();
            }
            oStrColl.Add(infoColumn.ColumnName);
          }
        }
      }
      return oStrColl;
    }

    /// <summary>
    /// Linear search; returns the first match or null.
    /// </summary>
    public IDataColumnInfo FindElementByUniqueID(Guid _guid)
    {
      foreach (IDataColumnInfo infoDataColumn in this)
      {
        if (infoDataColumn.UniqueID == _guid)
        {
          return infoDataColumn;
        }
      }
      return null;
    }

    /// <summary>
    /// The == test on strings is ordinal and case-sensitive, so "Name" does not find "NAME";
    /// returns the first match or null.
    /// </summary>
    public IDataColumnInfo FindElementByColumnName(string _strColumnName)
    {
      foreach (IDataColumnInfo infoColumnInfo in this)
      {
        if (infoColumnInfo.ColumnName==_strColumnName)
        {
          return infoColumnInfo;
        }
      }
      return null;
    }// FindElementByColumnName

    /// <summary>
    /// Lists at most the first ten names. A separator follows every name except the list's last, so
    /// with twelve columns and "," the text ends "c10," followed by "......"; three columns give
    /// "a,b,c".
    /// </summary>
    public string GetColumnNames(string _strSeparator)
    {
      string strResult = string.Empty;
      for (int i = 0; i < Math.Min(10, this.Count); ++i)
      {
        strResult += this[i].ColumnName;
        if (i < this.Count - 1)
          strResult += _strSeparator;
      }
      if (this.Count > 10)
        strResult += "......";
      return strResult;
    }

    /// <summary>
    /// Explicit Interface Implementation because we already have "GetEnumerator" declared in List();
    /// </summary>
    List<IDataColumnInfo>.Enumerator IDataColumnInfoList.GetEnumerator()
    {
      // Hands back List's own struct enumerator so foreach over the interface does not box.
      return this.GetEnumerator();
    }
  }// DataColumnInfoList
}
