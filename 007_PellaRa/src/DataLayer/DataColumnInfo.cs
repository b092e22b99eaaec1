/*
 * Describes one table column: its name, alias, database type name, mapped ColumnDataType and
 * visibility flags. Serialize and Deserialize write and read the same fields in the same order,
 * and newer fields appear only when the version string compares at or above the version that
 * introduced them. FormatValue turns a value into text through the database object reached via
 * DataTableInfo and DataSourceInfo, and falls back to plain ToString text when that chain is
 * incomplete. Clone copies every field but gives the copy a new UniqueID.
 */
using System;
using PrinoNex;
using IZLocalization;

namespace PellaRa.DataLayer
{
  // Klasse, die Informationen in den Tabellenspalten enthält

  [System.Diagnostics.DebuggerDisplay ("DataColumnInfo ( {ColumnName} Guid={UniqueID} )")]
  public class DataColumnInfo : IDataColumnInfo
  {
    #region member variables
    /// <summary>
    /// Nothing in this class sets it, so it stays false for plain columns and IsCompositeKey
    /// returns false for them.
    /// </summary>
    protected bool m_fCompositeKey; // wird von DataCompositeKeyColumnInfo gesetzt, um nach deserialization den getter zu verwenden!
    #endregion

    /// <summary>
    /// Both flags default to true; DataColumnInfoList.CreateFrom overwrites them from the column's
    /// type.
    /// </summary>
    public bool VisibleInJalvoNix { get; set; } = true;

    public bool ValidJalvoNixDataType { get; set; } = true;

    #region constructor
    public DataColumnInfo(IJoinDesignerManager _mngrJoinDesigner, IDataTableInfo _infoDataTable)
    {
      // Deserialize replaces this ID only for versions at or above "2010-05-25"; data from older
      // versions keeps the fresh one made here.
      UniqueID = Guid.NewGuid();                                    // erstelle eine eindeutige ID
      this.JoinDesignerManager = _mngrJoinDesigner;
      this.DataTableInfo = _infoDataTable;
    }// DataColumnInfo
    #endregion

    #region Implementation of IDataColumnInfo

    /// <summary>
    /// The version is compared as a string, which matches the order of its year-month-day form:
    /// "2011-01-01" writes UniqueID but not ColumnAlias, while "2012-05-08" or later writes both.
    /// The write order here must stay in step with Deserialize. Returns true in every case.
    /// </summary>
    virtual public bool Serialize(SerializationWriter _sw, string _strSerializeInfoVersion)
    {
      _sw.Write (this.ColumnName);
      _sw.Write (this.DBTypeName);
      // The type is stored by enum name and read back with Enum.Parse, so renaming a
      // ColumnDataType member makes older data unreadable.
      _sw.Write (System.Enum.GetName (typeof (ColumnDataType), this.DataType));
      _sw.Write (this.VisibleInJalvoNix);
      _sw.Write (this.ValidJalvoNixDataType);
      if (_strSerializeInfoVersion.CompareTo ("2010-05-25") >= 0)
      {
        _sw.Write (this.UniqueID);
      }
      if (_strSerializeInfoVersion.CompareTo ("2012-05-08") >= 0)
      {
        _sw.Write (this.ColumnAlias);
      }

      return (true);
    }// Serialize

    /// <summary>
    /// Any exception, such as an unknown enum name or a stream that ends early, is dumped and makes
    /// the method return false; fields read before the failure keep their new values.
    /// </summary>
    virtual public bool Deserialize(SerializationReader _sr, string _strSerializeInfoVersion)
    {
      bool  fOk = true;
      try
      {
        this.ColumnName            = _sr.ReadString();
        this.DBTypeName            = _sr.ReadString();
        String sz                  = _sr.ReadString();
        this.DataType              = (ColumnDataType)Enum.Parse(typeof(ColumnDataType), sz);
        // Only DataType is stored, so after loading, the original type is the same as the stored
        // type.
        this.DataTypeOriginal      = this.DataType;
        this.VisibleInJalvoNix     = _sr.ReadBoolean();
        this.ValidJalvoNixDataType = _sr.ReadBoolean();
        if (_strSerializeInfoVersion.CompareTo ("2010-05-25") >= 0)
        {
          this.UniqueID = _sr.ReadGuid();
        }
        if (_strSerializeInfoVersion.CompareTo ("2012-05-08") >= 0)
        {
          this.ColumnAlias = _sr.ReadString();
        }
      }
      catch (Exception exp)
      {
        IZDumpManager.DumpException (exp);
        fOk = false;
      }
      return (fOk);
    }// Deserialize

    /// <summary>
    /// A null value throws. Otherwise the result starts as ToString text and is replaced by the
    /// database formatter for string, date/time, floating-point, decimal and boolean types; other
    /// types keep the ToString text. A failing conversion is dumped and the ToString text is
    /// returned.
    /// </summary>
    public string FormatValue (object _obj)
    {
      if (_obj == null)
        throw (new ArgumentException ("Ein Null-Wert kann nicht formatiert werden"));

      string strValue = _obj.ToString();
      try
      {
        IPrinoNex   database    = this.DataTableInfo == null ? null : this.DataTableInfo.DataSourceInfo == null ? null : this.DataTableInfo.DataSourceInfo.Database;
        if (database != null)
        {
          switch (this.DataType)
          {
            case ColumnDataType.String:       strValue = database.FormatString   (strValue);                          break;
            case ColumnDataType.Date:
            case ColumnDataType.Time:
            case ColumnDataType.DateTime:    strValue = database.FormatDateTime (System.Convert.ToDateTime (_obj)); break;
            case ColumnDataType.Double:
            case ColumnDataType.Float:        strValue = database.FormatDouble   (System.Convert.ToDouble   (_obj)); break;
            case ColumnDataType.Decimal:      strValue = database.FormatDecimal  (System.Convert.ToDecimal  (_obj)); break;
            case ColumnDataType.Boolean:         strValue = database.FormatBool     (System.Convert.ToBoolean  (_obj)); break;
          }
        }// if
      }// try
      catch (Exception exp)
      {
        IZDumpManager.DumpException (exp);
      }// catch
      return (strValue);
    }// FormatValue

    /// <summary>
    /// Das JoinDesignerManager-Objekt, von dem diese Liste abhängt..
    /// </summary>
    public IJoinDesignerManager JoinDesignerManager { get; set; }

    /// <summary>
    /// Die dazugehörige DataTableInfo-Klasse
    /// </summary>
    public IDataTableInfo DataTableInfo { get; set; }

    /// <summary>
    /// Der Name der Spalte
    /// </summary>
    public string ColumnName { get; set; }

    /// <summary>
    /// Alias für den Spaltennamen
    /// </summary>
    public string ColumnAlias { get; set; }

    /// <summary>
    /// Der Name der Spalte incl. Alias
    /// </summary>
    public string ColumnNameIncludingAlias
    {
      get
      {
        // Example: alias "Kunde" and name "KD_NR" give "Kunde (KD_NR)"; a null or empty alias
        // gives only the name.
        if (!String.IsNullOrEmpty(this.ColumnAlias))
        {
          return String.Format("{0} ({1})", this.ColumnAlias, this.ColumnName);
        }
        return this.ColumnName;
      }
    }

    /// <summary>
    /// Der DatenTyp der Spalte als IZ-Datentyp.
    /// </summary>
    public ColumnDataType DataType { get; set; }

    /// <summary>
    /// Hält den ursprünglichen Datentyp, wenn ein anderer eingestellt wurde
    /// </summary>
    public ColumnDataType DataTypeOriginal { get; set; }

    /// <summary>
    /// Der Name des Datentyps provider-spezifisch
    /// </summary>
    public string DBTypeName { get; set; }

    public Guid UniqueID { get; set; }

    public bool IsCompositeKey
    {
      get { return m_fCompositeKey; }
    }

    /// <summary>
    /// Get the valid JoinDataType!
    /// </summary>
    public bool ValidDatabaseJoinDataType
    {
      get
      {
        // Object and ByteArray columns cannot be join columns; ValidJalvoNixJoinDataType applies
        // the same test.
        return (DataType != ColumnDataType.Object && DataType != ColumnDataType.ByteArray);
      }
    }

    /// <summary>
    /// Get the valid JoinDataType!
    /// </summary>
    public bool ValidJalvoNixJoinDataType
    {
      get
      {
        return (DataType != ColumnDataType.Object && DataType != ColumnDataType.ByteArray);
      }
    }

    public bool SchemaRefreshNewColumn { get; set; }

    public bool SchemaRefreshRemovedColumn { get; set; }

    public bool SchemaRefreshDataTypeChanged { get; set; }

    public bool BinaryIsString { get; set; }

    public IDataColumnInfo Clone()
    {
      // MemberwiseClone is shallow, so the copy shares JoinDesignerManager and DataTableInfo and
      // keeps the runtime type; a composite key copy shares its base column lists. The new
      // UniqueID keeps lookups by ID from finding the copy in place of the source.
      var result = this.MemberwiseClone() as DataColumnInfo;
      result.UniqueID = Guid.NewGuid();
      return result;
    }
    #endregion // Implementation of IDataColumnInfo
  }// DataColumnInfo
}
