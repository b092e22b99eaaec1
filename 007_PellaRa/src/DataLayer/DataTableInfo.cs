/*
 * Describes one table placed in a join design: its name, schema, column list, optional filter,
 * prefix character and diagram position. It builds SQL fragments for itself through SqlGenerator,
 * and it takes its quote characters and database object from the owning data source. Serialize and
 * Deserialize handle a fixed, version-gated sequence that nests each column's and the filter's own
 * serialization. ReadDataColumnInfos loads the columns from the database schema, CalcNumRows
 * counts the rows, and Clone makes an independent copy that shares the same data source.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;

using PrinoNex;
using PrinoNex.Implementation;
using PrinoNex.Implementation.Xml;

using IZLocalization;

namespace PellaRa.DataLayer
{
  /// <summary>
  /// The debugger shows the table name together with its ID, which differs between clones of the
  /// same table.
  /// </summary>
  [DebuggerDisplay("DataTableInfo ( {DataTableName} Guid={UniqueID} )")]
  public class DataTableInfo : IDataTableInfo
  {
    /// <summary>
    /// table prefix char, needed when one data table is selected several times
    /// </summary>
    string m_strTablePrefixChar = null;

    public DataTableInfo( IJoinDesignerManager _mngrJoinDesigner,
                          IDataSourceInfo _infoDataSource )
    {
      UniqueID = Guid.NewGuid(); // guid to determine if a certain DataColumnInfo is included in a compatible Query

      this.JoinDesignerManager = _mngrJoinDesigner;
      this.DataSourceInfo = _infoDataSource;

      // Position values start at -1, the same value Deserialize sets for streams that do not store
      // them.
      X = -1;
      Y = -1;
      CX = -1;
      CY = -1;
    }

    /// <summary>
    /// Writes the table, then each column and the filter through their own Serialize methods.
    /// Exceptions are not caught here, and the method returns true whenever it completes.
    /// </summary>
    public bool Serialize( SerializationWriter _sw, string _strSerializeInfoVersion )
    {
      _sw.Write( UniqueID ); // ver >= 2007-03-20
      _sw.Write( this.DataTableName );
      _sw.Write( this.SchemaName );
      if (_strSerializeInfoVersion.CompareTo("2012-05-08") >= 0)
      {
        // Reading TablePrefixChar here allocates a new prefix from the data source if none is set
        // yet, so saving also fixes the prefix.
        _sw.Write(this.TablePrefixChar);
      }

      _sw.Write(this.DataColumnInfoList.Count);
      foreach( IDataColumnInfo dataColumnInfo in this.DataColumnInfoList )
      {
        // For versions that have the composite-key flag, each column is preceded by that flag so
        // Deserialize knows which column type to create before reading it.
        if( _strSerializeInfoVersion.CompareTo( "2008-09-10" ) >= 0 )
        {
          _sw.Write( dataColumnInfo.IsCompositeKey );
        }
        dataColumnInfo.Serialize( _sw, _strSerializeInfoVersion );
      }

      // A single flag tells Deserialize whether a filter record follows.
      if ( this.DataFilterInfo == null )
      {
        _sw.Write( false );
      }
      else
      {
        _sw.Write( true );
        this.DataFilterInfo.Serialize( _sw, _strSerializeInfoVersion );
      }

      if (_strSerializeInfoVersion.CompareTo("2016-09-05") >= 0)
      {
        _sw.Write(this.X);
        _sw.Write(this.Y);
        _sw.Write(this.CX);
        _sw.Write(this.CY);
      }

      return true;
    }

    /// <summary>
    /// Reads the sequence Serialize wrote for the same version. Column and filter results are
    /// combined with &amp;=, so one failing part makes the result false while reading continues; an
    /// exception stops reading and returns false.
    /// </summary>
    public bool Deserialize( SerializationReader _sr, string _strSerializeInfoVersion )
    {
      bool fRet = true;

      try
      {
        this.UniqueID = _sr.ReadGuid();
        this.DataTableName = _sr.ReadString();
        // DisplayName is not stored in the stream, so after loading it starts equal to the table
        // name.
        this.DisplayName = this.DataTableName; // set specific display name later by user
        this.SchemaName = _sr.ReadString();
        if (_strSerializeInfoVersion.CompareTo("2012-05-08") >= 0)
        {
          this.TablePrefixChar = _sr.ReadString();
        }

        int iCount = _sr.ReadInt32();
        // The list is created even for zero columns, so a table saved without columns loads with
        // an empty list.
        this.DataColumnInfoList = PellaRaFactory.CreateDataColumnInfoList();
        if( iCount > 0 )
        {
          for( int i = 0; i < iCount; i++ )
          {
            // Streams older than the composite-key flag carry no flag, so every column in them is
            // read as a plain column.
            bool fIsCompositeKey = false;
            if( _strSerializeInfoVersion.CompareTo( "2008-09-10" ) >= 0 )
            {
              fIsCompositeKey = _sr.ReadBoolean();
            }

            if( fIsCompositeKey )
            {
              // The column object is created first with this table as its parent, and then it
              // fills itself from the stream.
              IDataCompositeKeyColumnInfo dataCompositeKeyColumnInfo = PellaRaFactory.CreateDataCompositeKeyColumnInfo( JoinDesignerManager, this );
              fRet &= dataCompositeKeyColumnInfo.Deserialize( _sr, _strSerializeInfoVersion );
              this.DataColumnInfoList.Add( dataCompositeKeyColumnInfo );
            }
            else
            {
              IDataColumnInfo dataColumnInfo = PellaRaFactory.CreateDataColumnInfo( JoinDesignerManager, this );
              fRet &= dataColumnInfo.Deserialize( _sr, _strSerializeInfoVersion );
              this.DataColumnInfoList.Add( dataColumnInfo );
            }
          }
        }

        // When the flag is false, DataFilterInfo keeps whatever value it had before this call.
        bool fHasDataFilterInfo = _sr.ReadBoolean();
        if( fHasDataFilterInfo )
        {
          this.DataFilterInfo = PellaRaFactory.CreateDataFilterInfo( JoinDesignerManager, this );
          fRet &= this.DataFilterInfo.Deserialize( _sr, _strSerializeInfoVersion );
        }

        if (_strSerializeInfoVersion.CompareTo("2016-09-05") >= 0)
        {
          this.X = _sr.ReadInt32();
          this.Y = _sr.ReadInt32();
          this.CX = _sr.ReadInt32();
          this.CY = _sr.ReadInt32();
        }
        else
        {
          // Older streams have no position data, so -1 is set, as in the constructor.
          this.X = -1;
          this.Y = -1;
          this.CX = -1;
          this.CY = -1;
        }
      }
      catch( Exception ex )
      {
        IZDumpManager.DumpException( ex );
        fRet = false;
      }

      return fRet;
    }

    /// <summary>
    /// Determines number of visible columns - used for OrderBy fields
    /// </summary>
    /// <param name="_fDontIncludeCompositeKeys"></param>
    /// <returns></returns>
    public int GetNumVisibleColumns( bool _fDontIncludeCompositeKeys )
    {
      // With no column list, the count is 0. The methods below guard the same way before
      // delegating, returning an empty string for a name, null for the name collection, and null
      // for lookups.
      if( this.DataColumnInfoList == null )
      {
        return 0;
      }

      int iRet = this.DataColumnInfoList.GetNumVisibleColumns( _fDontIncludeCompositeKeys );
      return iRet;
    }

    /// <summary>
    /// Determines the visible column name - used for OrderBy fields
    /// </summary>
    /// <param name="_fDontIncludeCompositeKeys"></param>
    /// <returns></returns>
    public string GetVisibleColumnName( int _iColumn, bool _fDontIncludeCompositeKeys )
    {
      if( this.DataColumnInfoList == null )
      {
        return string.Empty;
      }

      return this.DataColumnInfoList.GetVisibleColumnName( _iColumn, _fDontIncludeCompositeKeys );
    }

    /// <summary>
    /// Used for Sort-Orders
    /// </summary>
    /// <param name="_fDontIncludeCompositeKeys"></param>
    /// <returns></returns>
    public StringCollection GetVisibleColumnNames( bool _fDontIncludeCompositeKeys )
    {
      if( this.DataColumnInfoList == null )
      {
        return null;
      }

      StringCollection stringCollection = this.DataColumnInfoList.GetVisibleColumnNames( _fDontIncludeCompositeKeys );
      return stringCollection;
    }

    /// <summary>
    /// The the IDataColumnInfo by its UniqueID
    /// </summary>
    /// <param name="_guidColumnID"></param>
    /// <returns></returns>
    public IDataColumnInfo FindDataColumnByUniqueID( Guid _guidColumnID )
    {
      if( this.DataColumnInfoList == null )
      {
        return null;
      }

      IDataColumnInfo dataColumnInfo = this.DataColumnInfoList.FindElementByUniqueID( _guidColumnID );
      return dataColumnInfo;
    }

    /// <summary>
    /// Get the IDataColumnInfo by its name (used as fallback if `MostDisplayName` parameter is used in the
    /// SQL SELECT-Statement
    /// </summary>
    /// <param name="columnName"></param>
    /// <returns></returns>
    public IDataColumnInfo FindDataColumnByName( string columnName )
    {
      if( this.DataColumnInfoList == null )
      {
        return null;
      }

      IDataColumnInfo dataColumnInfo = this.DataColumnInfoList.FindElementByColumnName( columnName );
      return dataColumnInfo;
    }

    /// <summary>
    /// Find all composite keys that are contained in the DataColumList
    /// </summary>
    /// <returns></returns>
    public IList<IDataCompositeKeyColumnInfo> GetCompositeKeyColumns()
    {
      // Returns a new list of the columns flagged as composite keys, in column order; the list is
      // empty when none are flagged.
      List<IDataCompositeKeyColumnInfo> resultDataColumnInfoList = new List<IDataCompositeKeyColumnInfo>();
      foreach( IDataColumnInfo dataColumnInfo in this.DataColumnInfoList )
      {
        if( dataColumnInfo.IsCompositeKey )
        {
          resultDataColumnInfoList.Add( dataColumnInfo as IDataCompositeKeyColumnInfo );
        }
      }

      return resultDataColumnInfoList;
    }

    public int? NumCalculatedRows { get; set; }

    public IDataSourceInfo DataSourceInfo { get; set; }

    public Guid UniqueID { get; set; }

    public string DataTableName { get; set; }

    public string DataTableNameWithAlias
    {
      get
      {
        // For a table "Orders" with prefix "B" this yields "Orders [ B]"; reading TablePrefixChar
        // may allocate a prefix first.
        return string.Format( "{0} [ {1}]", this.DataTableName, this.TablePrefixChar );
      }
    }

    public string DisplayName { get; set; }

    public bool IsDataView { get; set; }

    public string JalvoNixJoinDisplayName
    {
      get
      {
        // For a data source display name "Sales" and table "Orders" the result is
        // "[Sales].[Orders]"; with no data source, or an empty display name, it is just
        // "[Orders]".
        StringBuilder stringBuilder = new StringBuilder();

        if( this.DataSourceInfo != null && !string.IsNullOrEmpty( this.DataSourceInfo.DisplayName ) )
        {
          stringBuilder.Append( '[' );
          stringBuilder.Append( this.DataSourceInfo.DisplayName );
          stringBuilder.Append( "]." );
        }

        stringBuilder.Append( '[' );
        stringBuilder.Append( this.DataTableName );
        stringBuilder.Append( ']' );

        return stringBuilder.ToString();
      }
    }

    public string TablePrefixChar
    {
      get
      {
        // The prefix is allocated lazily on first read, so even a plain getter call draws a prefix
        // from the data source's sequence. Setting null or empty makes the next read allocate
        // again.
        if( string.IsNullOrEmpty( this.m_strTablePrefixChar ) )
        {
          // when user checks the "Apply/Save" button always get a new TablePrefixChar -> thus, enabling the JoinForm
          // to fill in a new Prefix char for current DataSourceInfo independe from the DataTableInfo
          this.m_strTablePrefixChar = SqlGenerator.GetNextTablePrefixChar( this.DataSourceInfo );
        }
        return this.m_strTablePrefixChar;
      }
      set
      {
        this.m_strTablePrefixChar = value;
      }
    }

    public string SchemaName { get; set; }

    public string TableBeginQuoteChar
    {
      // Delegates to the data source, which in turn delegates to its database object. Without a
      // data source it falls back to "[" and the setter does nothing; the other quote properties
      // below follow this pattern.
      get
      {
        if (this.DataSourceInfo != null)
        {
          return this.DataSourceInfo.TableBeginQuoteChar;
        }
        return "[";
      }

      set
      {
        if (this.DataSourceInfo != null)
        {
          this.DataSourceInfo.TableBeginQuoteChar = value;
        }
      }
    }

    public string TableEndQuoteChar
    {
      get
      {
        if (this.DataSourceInfo != null)
        {
          return this.DataSourceInfo.TableEndQuoteChar;
        }
        return "]";
      }

      set
      {
        if (this.DataSourceInfo != null)
        {
          this.DataSourceInfo.TableEndQuoteChar = value;
        }
      }
    }

    public string ColumnBeginQuoteChar
    {
      get
      {
        if (this.DataSourceInfo != null)
        {
          return this.DataSourceInfo.ColumnBeginQuoteChar;
        }
        return "[";
      }

      set
      {
        if (this.DataSourceInfo != null)
        {
          this.DataSourceInfo.ColumnBeginQuoteChar = value;
        }
      }
    }

    public string ColumnEndQuoteChar
    {
      get
      {
        if (this.DataSourceInfo != null)
        {
          return this.DataSourceInfo.ColumnEndQuoteChar;
        }
        return "]";
      }

      set
      {
        if (this.DataSourceInfo != null)
        {
          this.DataSourceInfo.ColumnEndQuoteChar = value;
        }
      }
    }

    public string AliasQuoteChar
    {
      get
      {
        if (this.DataSourceInfo != null)
        {
          return this.DataSourceInfo.AliasQuoteChar;
        }
        return "\"";
      }

      set
      {
        if (this.DataSourceInfo != null)
        {
          this.DataSourceInfo.AliasQuoteChar = value;
        }
      }
    }

    public string GetSqlTableText( SqlCreationFlags _flagsSqlCreation )
    {
      // These three SQL helpers pass this table to SqlGenerator, and the flags choose which
      // variant of the text is produced.
      return SqlGenerator.GetSqlTableText( this, _flagsSqlCreation );
    }

    public string GetSqlColumnListText( bool _fAppendFirstComma,
                                        SqlCreationFlags _flagsSqlCreation )
    {
      return SqlGenerator.GetSqlColumnListText( this, _fAppendFirstComma, _flagsSqlCreation );
    }

    public string GetSqlColumnText( IDataColumnInfo _infoDataColumn,
                                    SqlCreationFlags _flagsSqlCreation )
    {
      return SqlGenerator.GetSqlColumnText( this, _infoDataColumn, _flagsSqlCreation );
    }

    public IDataFilterInfo DataFilterInfo { get; set; }

    /// <summary>
    /// Read the all DataColumnInfo list. Automatically create DataCompositeKeyColumnInfos if specific
    /// Database supports this feature (Like Celerity DB)
    /// </summary>
    /// <returns></returns>
    public bool ReadDataColumnInfos()
    {
      bool fRet = true;

      try
      {
        // Requires a data source with a database attached.
        IPrinoNex prinoNex = this.DataSourceInfo.Database;

        List<ColumnInfo> lstColumnInfo = null;
        // The schema is read using this table's catalog, name and schema. On failure the error
        // form is shown, false is returned, and the current column list is left unchanged.
        fRet = prinoNex.ReadDataColumns( ref lstColumnInfo, this.DataSourceInfo.CatalogName, this.DataTableName, this.SchemaName );
        if( !fRet )
        {
          PellaRaErrorManager.ShowErrorMessageForm( IZResourceManager.GetString( "Database.SchemaReadError" ),
                 prinoNex.GetLastError(),
                 prinoNex.GetDisplayInfo( this.DataSourceInfo.CatalogName, false ) );
          return false;
        }

        // this function creates comp key columns for Celerity DB, no comp key colums for SQL Server len, lowchange and highvalue -> very slow
        this.DataColumnInfoList = PellaRaFactory.CreateDataColumnInfoList( this.JoinDesignerManager, this, lstColumnInfo );
      }
      catch( Exception ex )
      {
        IZDumpManager.DumpException( ex );
        fRet = false;
      }

      return fRet;
    }

    public int? CalcNumRows()
    {
      int? iRet = null;

      string strSql = string.Empty;
      DataTable dataTable = null;
      try
      {
        IPrinoNex prinoNex = this.DataSourceInfo.Database;

        // File-based databases report their record count directly, and every other database runs a
        // count query.
        if( prinoNex is IZFoxFileDatabase )
        {
          // read very fast number of rows
          IZFoxFileDatabase IZFoxFileDatabase = (IZFoxFileDatabase)prinoNex;
          iRet = IZFoxFileDatabase.GetRecordsCount();
        }
        else if (prinoNex is IZJsonFileDatabase)
        {
          // read very fast number of rows
          IZJsonFileDatabase IZJsonFileDatabase = (IZJsonFileDatabase)prinoNex;
          iRet = IZJsonFileDatabase.GetRecordsCount();
        }
        else if (prinoNex is IZXmlFileDatabase)
        {
          // read very fast number of rows
          IZXmlFileDatabase IZXmlFileDatabase = (IZXmlFileDatabase)prinoNex;
          iRet = IZXmlFileDatabase.GetRecordsCount();
        }
        else
        {
          // The count query uses the source's own flags plus two flags that leave out
          // composite-key and calculated columns.
          strSql = SqlGenerator.GetSqlSelectCountText( this, this.DataSourceInfo.Database.SqlCreationFlags |
            SqlCreationFlags.DontCreateComposedKeyColumns |
            SqlCreationFlags.DontCreateCalculatedColumns ); // as fast as possible

          dataTable = prinoNex.ExecuteSqlStatement( strSql, this.DataSourceInfo.CatalogName );
          // The count is read from the first row's column named "CalculatedNumRows"; a null or
          // empty result leaves the return value null.
          if( dataTable != null && dataTable.Rows.Count > 0 )
          {
            iRet = Convert.ToInt32( dataTable.Rows[0]["CalculatedNumRows"] );
          }
        }
      }
      catch( Exception ex )
      {
        // On an exception, the message and the SQL text are stored in the join designer manager's
        // LastError and dumped, and null is returned. NumCalculatedRows is not updated by this
        // method.
        this.JoinDesignerManager.LastError = string.Format( IZResourceManager.GetString( "Database.ExecuteSqlError" ) + "\r\n\r\n{0}\r\n\r\nSQL-Statement:\r\n{1}\r\n", ex.Message, strSql );
        IZDumpManager.DumpException( ex, this.JoinDesignerManager.LastError );
        iRet = null;
      }

      return iRet;
    }

    /// <summary>
    /// Clone DataTableInfo based on MemberwiseClone - Ensure that DataColumnInfoList and mostly all other properties are cloned to
    /// ensure that contents be separated; DataSourceInfo is _not_ cloned so no new database is queried which would create new layout
    /// </summary>
    /// <returns></returns>
    public IDataTableInfo Clone()
    {
      // MemberwiseClone copies every field, so DataSourceInfo, JoinDesignerManager, the prefix
      // string, the name, the schema and the position carry over as they are. The ID, column list
      // and filter are then replaced, so changes to the clone's columns do not reach the original.
      DataTableInfo clonedDataTableInfo = MemberwiseClone() as DataTableInfo;
      clonedDataTableInfo.UniqueID = Guid.NewGuid();

      // Each column is cloned into a fresh list in the same order.
      clonedDataTableInfo.DataColumnInfoList = new DataColumnInfoList();
      foreach( IDataColumnInfo dataColumnInfo in this.DataColumnInfoList )
      {
        clonedDataTableInfo.DataColumnInfoList.Add( dataColumnInfo.Clone() );
      }
      // A null filter stays null in the clone.
      clonedDataTableInfo.DataFilterInfo = this.DataFilterInfo?.Clone();

      return clonedDataTableInfo;
    }

    /// <summary>
    /// X pos in Join diagram
    /// </summary>
    public int X { get; set; }

    /// <summary>
    /// Y pos in Join diagram
    /// </summary>
    public int Y { get; set; }

    public int CX { get; set; }

    public int CY { get; set; }

    public IDataColumnInfoList DataColumnInfoList { get; set; }

    public IJoinDesignerManager JoinDesignerManager { get; set; }
  }
}
