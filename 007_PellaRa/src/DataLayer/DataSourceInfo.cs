/*
 * Describes one data source for the join designer: its provider type, catalog, display name, quote
 * characters, password flags, row limit and table lists, plus a database object that most settings
 * delegate to. Serialize and Deserialize handle the same fields in the same fixed order. Some
 * fields are present only when the version string compares at or above a given tag, so the two
 * methods must change together. Deserialize rebuilds the database object from the stored connect
 * info. The ordered list of column IDs is kept across saves so that queries rebuilt later keep
 * their join layout, and it is updated through the add and remove methods.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using PrinoNex;
using PrinoNex.Implementation;

using IZLocalization;


namespace PellaRa.DataLayer
{
  internal class DataSourceInfo : IDataSourceInfo
  {
    /// <summary>
    /// Tables of this source; FindDataColumnByUniqueID searches them in list order.
    /// </summary>
    public IDataTableInfoList DataTableInfoList { get; set; } =
      PellaRaFactory.CreateDataTableInfoList();

    /// <summary>
    /// Stays -1 until it is set or read from a stream whose version includes it, so older streams
    /// leave it at -1.
    /// </summary>
    public int MaxRows { get; set; } = -1;

    /// <summary>
    /// Constructor if no database instance is needed
    /// </summary>
    internal DataSourceInfo( IJoinDesignerManager _mngrJoinDesigner )
    {
      // With no connect manager, ConnectManager stays null and ProviderType keeps its default.
      // Database stays null until it is assigned, so the quote-character properties return their
      // fallback values.
      this.JoinDesignerManager = _mngrJoinDesigner;
      this.ConnectManager = null;

      UniqueID = Guid.NewGuid();

      // The prefix is requested only after the other members are assigned, since the generator
      // receives this instance.
      DataSourcePrefixName = SqlGenerator.GetNextDataSourcePrefix( this );
    }

    /// <summary>
    /// Constructor if db instance is needed
    /// </summary>
    /// <param name="_mngrConnect"></param>
    internal DataSourceInfo( IConnectManager _mngrConnect )
    {
      // The join designer manager and provider type come from the connect manager; Database is not
      // created here and must be assigned separately.
      this.JoinDesignerManager = _mngrConnect.JoinDesignerManager;
      this.ConnectManager = _mngrConnect;
      this.ProviderType = _mngrConnect.ProviderType;
      // db object create logic is now in "Database"

      UniqueID = Guid.NewGuid();

      DataSourcePrefixName = SqlGenerator.GetNextDataSourcePrefix( this );
    }

    /// <summary>
    /// Writes this source to the stream. If any write throws, it dumps the exception and returns
    /// false, and the stream may then hold a partial record.
    /// </summary>
    public bool Serialize( SerializationWriter _sw, bool _fIncludePasswords, string _strSerializeInfoVersion )
    {
      bool fRet = true;

      try
      {
        _sw.Write( this.UniqueID );
        // The provider type is stored by enum name rather than by number, and Deserialize parses
        // it back with Enum.Parse, so renaming an enum member breaks reading streams written
        // before the rename.
        _sw.Write( Enum.GetName( typeof( PrinoNex.ProviderType ), this.ProviderType ) );
        _sw.Write( this.CatalogName );
        _sw.Write( this.DisplayName );
        _sw.Write( this.TableBeginQuoteChar );
        _sw.Write( this.TableEndQuoteChar );
        _sw.Write( this.ColumnBeginQuoteChar );
        _sw.Write( this.ColumnEndQuoteChar );

        // Each optional field is written only when the version string compares at or above its
        // tag. Deserialize checks the same tags in the same order, so the two sequences must stay
        // identical.
        if( _strSerializeInfoVersion.CompareTo( "2012-05-08" ) >= 0 )
        {
          _sw.Write( this.AliasQuoteChar );
        }

        if( _strSerializeInfoVersion.CompareTo( "2012-06-12" ) >= 0 )
        {
          // Saves the position of the table prefix generator for this source so Deserialize can
          // resume handing out prefixes after the stored ones.
          _sw.Write( SqlGenerator.GetTablePrefixCharIndexForDataSource( this ) );
        }

        if( _strSerializeInfoVersion.CompareTo( "2011-04-19" ) >= 0 )
        {
          _sw.Write( this.SystemTablesIncluded );
        }

        if( _strSerializeInfoVersion.CompareTo( "2010-05-25" ) >= 0 )
        {
          _sw.Write( this.MaxRows );
        }

        _sw.Write( this.SavePasswordForSessionAllowed );
        // The saved-password flag is written as true only when passwords are included. A stream
        // written without them loads with PasswordForSessionSaved false, so NeedPassword returns
        // true whenever the loaded database needs a password.
        _sw.Write( _fIncludePasswords && this.PasswordForSessionSaved ); // don't write the password in the ini files

        // The argument is true when the caller asks for passwords or when session saving is
        // allowed for this source.
        Hashtable htConnectInfo = this.Database.GetConnectInfo( _fIncludePasswords || this.SavePasswordForSessionAllowed );

        // Written as a count followed by key and value strings, matching the loop in Deserialize.
        _sw.Write( htConnectInfo.Count );
        foreach( object objKey in htConnectInfo.Keys )
        {
          _sw.Write( objKey.ToString() );
          object objConnectInfoValue = htConnectInfo[objKey];

          // For a stream version below the tag that introduced the collate flag,
          // HasCollateInOrderBy is cleared from the flags before writing; for example, flags
          // holding that bit plus others keep only the others.
          if( objKey.ToString() == "SqlCreationFlags" &&
              _strSerializeInfoVersion.CompareTo( "2012-06-12" ) < 0 )
          {
            // sync HasCollateInOrderBy Flag with DataTable-Info -> remove flag if not supported
            objConnectInfoValue = ((SqlCreationFlags)htConnectInfo[objKey] & ~SqlCreationFlags.HasCollateInOrderBy);
          }

          // Values are written as strings, and a null entry becomes an empty string.
          _sw.Write( htConnectInfo[objKey] == null ? string.Empty : objConnectInfoValue.ToString() );
        }

        // write a list of "inner join"-DataColumnInfos of all database queries.
        // Adding new joins in "inner join"-list sometimes switch some DataColumnInfos into the table-list -
        // Then next time a query executes this table will become not "innerly joined" anymore ... and slows down.
        // Now all DataColumnInfos are stored in the prefered order the DataTabelInfos and DataColumnInfos so that
        // this never happens again
        if( _strSerializeInfoVersion.CompareTo( "2010-05-25" ) >= 0 )
        {
          // A null order list is written as a count of 0, and Deserialize turns a count of 0 back
          // into null.
          _sw.Write( DataColumnInfoOrderList == null
                     ? 0
                     : DataColumnInfoOrderList.Count );
          if( DataColumnInfoOrderList != null )
          {
            foreach( Guid guidDataColumnInfo in DataColumnInfoOrderList )
            {
              _sw.Write( guidDataColumnInfo );
            }
          }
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
    /// Reads the fields in exactly the order Serialize writes them for the same version string. If
    /// any read or parse fails, it dumps the exception and returns false, and the members read so
    /// far stay assigned.
    /// </summary>
    public bool Deserialize( SerializationReader _sr, string _strSerializeInfoVersion )
    {
      bool fRet = true;

      try
      {
        this.UniqueID = _sr.ReadGuid();
        string strProviderType = _sr.ReadString();
        this.ProviderType = (PrinoNex.ProviderType)Enum.Parse( typeof( PrinoNex.ProviderType ), strProviderType );
        this.CatalogName = _sr.ReadString();
        this.DisplayName = _sr.ReadString();
        this.TableBeginQuoteChar = _sr.ReadString();
        this.TableEndQuoteChar = _sr.ReadString();
        this.ColumnBeginQuoteChar = _sr.ReadString();
        this.ColumnEndQuoteChar = _sr.ReadString();

        if( _strSerializeInfoVersion.CompareTo( "2012-05-08" ) >= 0 )
        {
          this.AliasQuoteChar = _sr.ReadString();
        }

        if( _strSerializeInfoVersion.CompareTo( "2012-06-12" ) >= 0 )
        {
          int tablePrefixCharIndex = _sr.ReadInt32();
          // Restores the generator position so that new table prefixes continue after those
          // already in use.
          SqlGenerator.InitializeNextTablePrefixChar( this, tablePrefixCharIndex );
        }

        if( _strSerializeInfoVersion.CompareTo( "2011-04-19" ) >= 0 )
        {
          this.SystemTablesIncluded = _sr.ReadBoolean();
        }

        if( _strSerializeInfoVersion.CompareTo( "2010-05-25" ) >= 0 )
        {
          this.MaxRows = _sr.ReadInt32();
        }

        this.SavePasswordForSessionAllowed = _sr.ReadBoolean();
        this.PasswordForSessionSaved = _sr.ReadBoolean();

        Hashtable htConnectInfo = new Hashtable();
        {
          // Each entry is a key and value string pair; a duplicate key makes Hashtable.Add throw,
          // which ends the read with false.
          int iCount = _sr.ReadInt32();
          for( int i = 0; i < iCount; i++ )
          {
            string strKey = _sr.ReadString();
            string strConnectInfo = _sr.ReadString();

            htConnectInfo.Add( strKey, strConnectInfo );
          }
        }

        // The database object is created from the provider type and the string connect info just
        // read, and it replaces any existing one.
        this.Database = PrinoNexFactory.CreateDatabase( this.ProviderType, htConnectInfo );
        // Reset first so that a stream with no order list, or with a count of 0, leaves the list
        // null.
        this.DataColumnInfoOrderList = null;

        if( _strSerializeInfoVersion.CompareTo( "2010-05-25" ) >= 0 )
        {
          // Read order of all DataColumnInfos in all queries. When adding "innerly" joined DataColumnInfos they might
          // be added in the wrong order (see query) so that some DataColumnInfos are moved from the "inner join" list to the
          // table list slowing down the query-speed (caused by the table list). Afterwards we rearrange the DataColumnInfo order to the stored order-list
          int iCount = _sr.ReadInt32();
          if( iCount > 0 )
          {
            this.DataColumnInfoOrderList = new List<Guid>();
            for( int i = 0; i < iCount; i++ )
            {
              Guid guidDataColumnInfo = _sr.ReadGuid();
              this.DataColumnInfoOrderList.Add( guidDataColumnInfo );
            }
          }
        }
      }
      catch( Exception ex )
      {
        IZDumpManager.DumpException( ex );
        fRet = false;
      }

      return fRet;
    }

    public string DataSourcePrefixName { get; set; } // for parameters


    /// <summary>
    /// True only when a database is attached, it reports needing a password, and a password is not
    /// both allowed and saved for the session. For example, allowed true and saved false gives
    /// true, while allowed true and saved true gives false.
    /// </summary>
    public bool NeedPassword()
    {
      return (this.Database != null &&
              this.Database.NeedPassword() &&
              (!this.SavePasswordForSessionAllowed ||
               !this.PasswordForSessionSaved));
    }

    public void RemovePasswords()
    {
      if( Database != null )
      {
        Database.RemovePasswords();
      }
    }

    public bool SavePasswordForSessionAllowed { get; set; }

    public bool PasswordForSessionSaved { get; set; }

    /// <summary>
    /// Rebuilds both name lists from the given tables, replacing any earlier lists, and sizes each
    /// one to the full count. Views go to DataTableViews and the rest go to DataTableNames, in
    /// input order.
    /// </summary>
    public void InitDataTables( IDataTableInfoList _lstDataTableInfo )
    {
      this.DataTableNames = new List<TableInfo>( _lstDataTableInfo.Count );
      this.DataTableViews = new List<TableInfo>( _lstDataTableInfo.Count );

      foreach( IDataTableInfo dataTableInformation in _lstDataTableInfo )
      {
        TableInfo ti = new TableInfo();
        ti.DataTableName = dataTableInformation.DataTableName;
        ti.DisplayName = dataTableInformation.DisplayName;
        ti.SchemaName = dataTableInformation.SchemaName;
        ti.IsDataView = dataTableInformation.IsDataView;

        if( dataTableInformation.IsDataView )
        {
          this.DataTableViews.Add( ti );
        }
        else
        {
          this.DataTableNames.Add( ti );
        }
      }
    }

    public Guid UniqueID { get; set; }

    public ProviderType ProviderType { get; set; }

    public IPrinoNex Database { get; set; }

    public string CatalogName { get; set; }

    public string DisplayName { get; set; }

    /// <summary>
    /// Reads from Database when one is attached and otherwise falls back to "[". The setter stores
    /// only into Database, so with none attached the value is not kept. The other quote-character
    /// properties follow the same pattern with their own fallbacks.
    /// </summary>
    public string TableBeginQuoteChar
    {
      get
      {
        if( this.Database != null )
        {
          return this.Database.TableBeginQuoteChar;
        }
        return "[";
      }

      set
      {
        if( this.Database != null )
        {
          this.Database.TableBeginQuoteChar = value;
        }
      }
    }

    public string TableEndQuoteChar
    {
      get
      {
        if( this.Database != null )
        {
          return this.Database.TableEndQuoteChar;
        }
        return "]";
      }

      set
      {
        if( this.Database != null )
        {
          this.Database.TableEndQuoteChar = value;
        }
      }
    }

    public string ColumnBeginQuoteChar
    {
      get
      {
        if( this.Database != null )
        {
          return this.Database.ColumnBeginQuoteChar;
        }
        return "[";
      }

      set
      {
        if( this.Database != null )
        {
          this.Database.ColumnBeginQuoteChar = value;
        }
      }
    }

    public string ColumnEndQuoteChar
    {
      get
      {
        if( this.Database != null )
        {
          return this.Database.ColumnEndQuoteChar;
        }
        return "]";
      }

      set
      {
        if( this.Database != null )
        {
          this.Database.ColumnEndQuoteChar = value;
        }
      }
    }

    public string AliasQuoteChar
    {
      get
      {
        if( this.Database != null )
        {
          return this.Database.AliasQuoteChar;
        }
        return "\"";
      }

      set
      {
        if( this.Database != null )
        {
          this.Database.AliasQuoteChar = value;
        }
      }
    }

    /// <summary>
    /// Find the IDataColumnInfo based on its UniqueID
    /// </summary>
    /// <param name="_guidColumnID"></param>
    /// <returns></returns>
    public IDataColumnInfo FindDataColumnByUniqueID( Guid _guidColumnID )
    {
      // Returns the first match in table order, or null when no table holds the ID.
      foreach( IDataTableInfo currentDataTableInfo in this.DataTableInfoList )
      {
        IDataColumnInfo resultDataColumnInfo = currentDataTableInfo.FindDataColumnByUniqueID( _guidColumnID );
        if( resultDataColumnInfo != null )
        {
          return resultDataColumnInfo;
        }
      }

      return null;
    }

    /// <summary>
    /// Collect all DataColumnInfos to ensure that DataColumnInfoTable-List stay sorted over all DataTableInfo calls which
    /// caused by problem that after adding some inner joins the way how DataColumnInfos are spread into standard table
    /// list or inner join lists change which slows down performance
    /// </summary>
    /// <param name="_infoDataTable"></param>
    public void AddDataTableToDataColumnInfoOrderList( IDataTableInfo _infoDataTable )
    {
      // The order list must already exist. Column IDs already present are skipped, so each ID
      // appears once and keeps its first position, while new IDs are appended at the end.
      foreach( IDataColumnInfo dataColumnInfo in _infoDataTable.DataColumnInfoList )
      {
        if( !this.DataColumnInfoOrderList.Contains( dataColumnInfo.UniqueID ) )
        {
          this.DataColumnInfoOrderList.Add( dataColumnInfo.UniqueID );
        }
      }
    }

    public void RemoveDataTableFromDataColumnInfoOrderList( IDataTableInfo _infoDataTable )
    {
      // Removes this table's column IDs. Because adding prevents duplicates, each ID is removed
      // completely, and the remaining IDs keep their relative order.
      foreach( IDataColumnInfo dataColumnInfo in _infoDataTable.DataColumnInfoList )
      {
        if( this.DataColumnInfoOrderList.Contains( dataColumnInfo.UniqueID ) )
        {
          this.DataColumnInfoOrderList.Remove( dataColumnInfo.UniqueID );
        }
      }
    }

    public List<TableInfo> DataTableNames { get; set; }

    public List<TableInfo> DataTableViews { get; set; }

    public List<Guid> DataColumnInfoOrderList { get; set; }

    public bool HasMultipleCatalogs
    {
      get
      {
        return Database.HasMultipleCatalogs;
      }
    }

    public bool SystemTablesIncluded { get; set; }

    public IJoinDesignerManager JoinDesignerManager { get; set; }

    public IConnectManager ConnectManager { get; set; }
  }
}
