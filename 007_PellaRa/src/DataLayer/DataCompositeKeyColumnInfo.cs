using System;
using System.Collections.Specialized;
using PrinoNex;
using System.Collections.Generic;
using IZLocalization;

namespace PellaRa.DataLayer
{
  /// <summary>
  /// A synthetic string column whose value is built from other columns of the same table,
  /// referenced by name and by UniqueID.
  /// </summary>
  public class DataCompositeKeyColumnInfo : DataColumnInfo, IDataCompositeKeyColumnInfo
  {

    #region member variables

    private StringCollection    m_lstDataColumnNameBase;         // Liste der Namen aller Spalten die im Key verwendet wurden
    private List<Guid>          m_lstDataColumnBase;          // Liste aller Spalten die im Key verwendet wurden

    #endregion

    #region constructor

    public DataCompositeKeyColumnInfo(IJoinDesignerManager _mngrJoinDesigner, IDataTableInfo _infoDataTable) : base(_mngrJoinDesigner, _infoDataTable) 
    {
      m_fCompositeKey          = true;
      BaseColumnNameList  = new StringCollection();
      BaseColumnList      = new List<Guid>();
      // This overrides the base defaults and also sets IsCompositeKey, regardless of the source
      // columns.
      DataType                = ColumnDataType.String;    // da wir die Spalte auch direkt in der DB speichern wollen, und hier mit diesem Datentyp einfach keinen Kompromiss eingehen wollen brauchen wir den DataTypeString!!!
      DataTypeOriginal        = ColumnDataType.String;
      DBTypeName              = string.Empty;
      ValidJalvoNixDataType   = true; // CompositeKeys sind immer valid
    }
    #endregion
    
    #region Implementation of ISerializable

    /// <summary>
    /// Written after all base fields: count, names, then from 2013-06-28 one Guid per name. A short
    /// Guid list is padded with Guid.Empty so the reader can read exactly count Guids.
    /// </summary>
    override public bool Serialize(SerializationWriter _sw, string _strSerializeInfoVersion) 
    {
      base.Serialize (_sw, _strSerializeInfoVersion);    

      // HIER stehen jetzt die normalen Daten nach denen DataColumnInfo drinne steht...
      // wir fügen hier jetzt noch unsere eigenen Daten ein!
      _sw.Write (this.BaseColumnNameList.Count);
      foreach (string strColumnName in this.BaseColumnNameList)
        _sw.Write (strColumnName);
      if (_strSerializeInfoVersion.CompareTo ("2013-06-28") >= 0)
      {
        for (int i = 0; i < this.BaseColumnNameList.Count; i++)
          _sw.Write (i < this.BaseColumnList.Count ? this.BaseColumnList[i] : Guid.Empty);
      }

      return true;
    }// Serialize

    override public bool Deserialize(SerializationReader _sr, string _strSerializeInfoVersion) 
    {
      bool fOk = true;
      try 
      {
        
        // Own data is read only after a successful base read, since it follows the base fields in
        // the stream.
        fOk = base.Deserialize(_sr, _strSerializeInfoVersion);
        if (fOk) 
        {
          int iColumnCount = _sr.ReadInt32();

          // now we read our own data
          if (iColumnCount > 0) 
          {
            BaseColumnNameList = new StringCollection();
            for (int i=0; i < iColumnCount; i++) 
            {
              string strColumnName = _sr.ReadString();
              BaseColumnNameList.Add (strColumnName);
            }
            if (_strSerializeInfoVersion.CompareTo ("2013-06-28") >= 0)
            {
              BaseColumnList = new List<Guid>();
              for (int i = 0; i < iColumnCount; i++)
              {
                Guid guidUniueID = _sr.ReadGuid();
                BaseColumnList.Add (guidUniueID);
              }
            }
            else
            {
              // Datei ist aus alter Version erzeugt worden. Da noch keine Guids in Datei gespeichert wurden, müssen wir hier manuell eine solche erzeugen.
              // Um dies zu tun benötigen wir allerdings erst die Tabellen- und Joincolumns
              CreateBaseColumnListFromBaseColumnNameList();
            }
          }
        }
      }
      catch (Exception _exp) 
      {
        IZDumpManager.DumpException (_exp);
        fOk = false;
      }
      return fOk;
    }// Deserialize

    /// <summary>
    /// Erzeugt aus der alten String-Liste eine neue GUID-Liste
    /// </summary>
    private void CreateBaseColumnListFromBaseColumnNameList()
    {
      this.BaseColumnList = new List<Guid>();
      // Names that are not found are dropped, so names and guids stay index-aligned.
      StringCollection lstColumnNames = new StringCollection();
      foreach (string strColumnName in this.BaseColumnNameList)
      {
        IDataColumnInfo infoColumn = this.DataTableInfo.DataColumnInfoList.FindElementByColumnName (strColumnName);
        if (infoColumn != null)
        {
          Guid guidUniqueID = infoColumn.UniqueID;
          BaseColumnList.Add (guidUniqueID);
          lstColumnNames.Add (strColumnName);
        }
      }
      this.BaseColumnNameList = lstColumnNames;
    }

    #endregion

    #region Implementation of IDataCompositeKeyColumnInfo

    public StringCollection BaseColumnNameList
    {
      get { return m_lstDataColumnNameBase; }
      set { m_lstDataColumnNameBase = value; }
    }

    public List<Guid> BaseColumnList
    {
      get { return m_lstDataColumnBase; }
      set { m_lstDataColumnBase = value; }
    }

    #endregion
  }// DataCompositeKeyColumnInfo
}
