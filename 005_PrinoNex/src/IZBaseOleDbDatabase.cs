using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;

using System.Data.OleDb;
using System.Data.Common;

using PellaRa.DataLayer;
using PrinoNex.Model;

namespace PrinoNex
{
  /// <summary>
  /// Eine abstrakte Klasse, die das Interface für die OleDb-Datenbanken implementiert.
  /// </summary>
  public abstract class IZBaseOleDbDatabase : IPrinoNex
  {
    /// <summary>
    /// This base class keeps a single connection and at most one transaction per instance. Every
    /// read method opens its own connection and closes it again when done, unless a transaction is
    /// active.
    /// </summary>
    public IZBaseOleDbDatabase()
    {      
    }

    #region Properties

    #region Berechtigungen
    public virtual bool CanUnderstandSql => true;

    public abstract bool HasMultipleCatalogs { get; }  // DataProvider unterstützt mehrere Datenbanken im selben Host
    public abstract bool CanPerformFilter { get; }     // DataProvider kann Filterung durchführen
    /// <summary>
    /// In the code shown, m_bDataDoesNotMatchSchema is never assigned, so this stays false unless a
    /// derived class overrides the property.
    /// </summary>
    public virtual bool DataDoesNotMatchSchema => m_bDataDoesNotMatchSchema;
    public abstract DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get; }   // Suchfilter für DateTime verwendet #
    public abstract bool MustSpecifyDataTypes { get; }
    public abstract bool MustSpecifyDataFormats { get; }

    public virtual bool NeedVisibleColumnInfo => false;

    private bool m_bDataDoesNotMatchSchema;
    #endregion

    #region Zeitbegrenzung
    public int Timeout
    {
      get
      {
        return m_nTimeout;
      }
      set
      {
        m_nTimeout = value;
      }
    }
    private int m_nTimeout;
    #endregion

    #endregion

    #region Datenbank-Login 

    /// <summary>
    /// Soll der DataProvider nach einem Passwort fragen.
    /// </summary>
    /// <returns></returns>
    public abstract bool NeedPassword();

    /// <summary>
    /// Setze UserId und Passwort für den DataProvider.
    /// </summary>
    /// <param name="_strUserId"></param>
    /// <param name="_strPassword"></param>
    public abstract void SetCredentials(string _strUserId, string _strPassword);

    /// <summary>
    /// Entferne alle Passwörter im DataProvider.
    /// </summary>
    public abstract void RemovePasswords();

    /// <summary>
    /// Teste die Verbindung bzw. die Daten.
    /// </summary>
    /// <returns></returns>
    public abstract bool TestConnection();
    #endregion

    #region Datenbank-Informationen

    public abstract Hashtable GetConnectInfo(bool _fIncludePassword);
    public abstract string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly);

    public abstract bool IsFileDatabase { get; }
    public abstract string Filename
    { 
      get;
      set; 
    }

    /// <summary>
    /// Liefert den Connection-String für den Katalog.
    /// </summary>
    /// <param name="_strCatalog">Der Katalog oder null</param>
    /// <returns>Der Connection-String</returns>
    public abstract string GetConnectionString(string _strCatalog);

    #endregion

    #region Chained DataProvider Vereinbarung
    /// <summary>
    /// Gibt die von diesem DataProvider unterstützten Relations weiter.
    /// </summary>
    /// <param name="catalog">Der aktuell angezeigte Katalog beim anfordernden DataProvider.</param>
    /// <returns>Eine Liste mit allen Beziehungen, die von dieser Datenquelle stammen.</returns>
    public virtual IList<DataRelationInfo> GetRelations(string catalog)
    {
      // Relations are cached per catalog name. Once a catalog has been read, later calls return
      // the same list object without asking the provider again.
      if (_cachedRelations.ContainsKey(catalog))
        return _cachedRelations[catalog];

      List<DataRelationInfo> relations = new List<DataRelationInfo>();
      try
      {
        // The foreign keys are always read over a connection built for the null catalog, whatever
        // catalog was asked for. Only the cache key depends on the catalog.
        GetOleDbRelations(relations);
      }
      catch (Exception e)
      {
        Console.WriteLine(e);
      }
      // The list is cached even when reading failed, so an empty or partial result is also
      // returned for that catalog from then on.
      _cachedRelations[catalog] = relations;
      return relations;
    }
    private Dictionary<string, List<DataRelationInfo>> _cachedRelations = new Dictionary<string, List<DataRelationInfo>>();
    #endregion

    #region IPrinoNex-Schnittstelle

    /// <summary>
    /// Der letzte Fehlertext
    /// </summary>
    protected string m_strLastError = string.Empty;
    public string GetLastError()
    {
      return m_strLastError;
    }

    /// <summary>
    /// File-based providers have no host, so the value passed in is ignored.
    /// </summary>
    public void SetHost(string strDatabaseSource)
    {
      //  Es gibt keinen Host bei einer Datei
    }

    /// <summary>
    /// The value is applied only by ExecuteSqlStatement(string). ExecuteSP and
    /// ExecuteNonQuerySqlStatement keep the command default.
    /// </summary>
    public void SetTimeout(int timeout)
    {
      Timeout = timeout;
    }
    #endregion

    #region Befehle
    private void GetOleDbRelations(List<DataRelationInfo> relations)
    {
      OpenConnection(this.GetConnectionString(null));
      DataTable dt = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, null);
      foreach (DataRow row in dt.Rows)
      {
        DataRelationInfo relation = new DataRelationInfo();
        // Each schema row becomes its own relation with one column pair. A foreign key over two
        // columns therefore gives two separate relations.
        relation.PrimaryTableName = (string)row["PK_TABLE_NAME"];
        relation.SecondaryTableName = (string)row["FK_TABLE_NAME"];
        relation.PrimaryColumnNames.Add((string)row["PK_COLUMN_NAME"]);
        relation.SecondaryColumnNames.Add((string)row["FK_COLUMN_NAME"]);
        relations.Add(relation);
      }
    }

    /// <summary>
    /// Führe den SQL-Befehl aus.
    /// </summary>
    /// <param name="_strSql">Der SQL-Befehl</param>
    /// <param name="_strCatalog">Der Katalog, der abgefragt wird</param>
    /// <returns>Das Ergebnis dieser Anfrage</returns>
    public virtual DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
    {
      // Returns null on any failure. The message is then available through GetLastError.
      DataTable g_table = null;
      try
      {
        OpenConnection(GetConnectionString(_strCatalog));
        DbDataAdapter g_adapter = GetDataAdapter(_strSql);  
        g_table = new DataTable(_strCatalog);
        g_adapter.Fill(g_table);        
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err, $"ExecuteSqlStatement _strCatalog={_strCatalog}, _strSql='{_strSql}'");
        m_strLastError = _err.Message;
        g_table = null;
      }
      finally
      {
        CloseConnection();
      }
      return g_table;
    }

    private static Hashtable s_htExecuteReader = new Hashtable();
    private static Hashtable s_htExecuteSchema = new Hashtable();
    /// <summary>
    /// Handles are counted in a static field and stored in static tables shared by all instances.
    /// The first handle is 1, so a return value of 0 from PreExecuteSqlStatement means it failed.
    /// </summary>
    private static int s_nExecuteHandle = 0;

    /// <summary>
    /// Vorbereitung für das Ausführen eines SQL-Befehls.
    /// </summary>
    /// <param name="query"> Der Query, der dieses SQL-Statement erzeugt hat.
    /// </param>
    /// <param name="_strSql">Der SQL-Befehl</param>
    /// <param name="_strCatalog">Der Katalog, der abgefragt wird</param>
    /// <param name="_anVisibleColumnsNotUsed"></param>
    /// <param name="_dtSchema">Das Ergebnis für den Tabellenkopf</param>
    /// <returns>Eine Anwendungsnummer, die für Folgebefehle gebraucht wird</returns>
    public int PreExecuteSqlStatement(IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumnsNotUsed, out DataTable _dtSchema)
    {
      int nPreExecuteHandle = 0;

      _dtSchema = null;
      try
      {
        OpenConnection(GetConnectionString(_strCatalog));  
        // The reader is kept open after this method returns, so the connection stays open until
        // PostExecuteSqlStatement closes the reader.
        IDataReader g_Reader = ExecuteSqlStatement(_strSql);  
        _dtSchema = g_Reader.GetSchemaTable();

        // The counter is raised before the reader is stored. The reader and its schema are stored
        // under the same key, so both tables always have matching keys.
        s_nExecuteHandle++;
        s_htExecuteReader.Add(s_nExecuteHandle, g_Reader);  
        s_htExecuteSchema.Add(s_nExecuteHandle, _dtSchema);  
        nPreExecuteHandle = s_nExecuteHandle;
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err, $"PreExecuteSqlStatement _strCatalog={_strCatalog}, _strSql='{_strSql}'");
        m_strLastError = _err.Message;
      }
      return nPreExecuteHandle;
    } 

    /// <summary>
    /// Ausführen des SQL-Statements.
    /// </summary>
    /// <param name="_nExecuteHandle">Die Nummer für diese Transaktion</param>
    /// <param name="query">Query der die Filter und Sortierungen 
    /// enthält
    /// </param>
    /// <param name="_nStartRecord">Der Start der Daten</param>
    /// <param name="_nMaxRecords">Die Anzahl der Zeilengenerell</param>
    /// <param name="numCompositeKeys">Anzahl zusätzlicher Schlüsselspalten
    /// </param>
    /// <returns>Die Daten</returns>
    public DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys = 0)
    {
      DataRecordTable g_Records = null;
      try
      {
        int nRecord = 0;

        // If the handle is unknown, the reader is null and the exception is caught, so the method
        // returns null and sets the last error.
        IDataReader g_Reader = s_htExecuteReader[_nExecuteHandle] as IDataReader;  
        // Each record has FieldCount plus numCompositeKeys slots. GetValues fills only the first
        // FieldCount slots. For example, 5 fields and 2 composite keys give 7 slots, and slots 5
        // and 6 keep whatever NewRecord put there.
        g_Records = new DataRecordTable(g_Reader.FieldCount + numCompositeKeys);

        // _nStartRecord does not skip any rows. Each call reads on from wherever the open reader
        // stopped, so repeated calls with the same handle return the next page. The count is
        // checked before Read, so no row is consumed beyond _nMaxRecords.
        while (nRecord < _nMaxRecords && g_Reader.Read())
        {
          object[] g_data = g_Records.NewRecord();
          g_Reader.GetValues(g_data);
          g_Records.Add(g_data);
          nRecord++;
        }
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err, $"ExecuteSqlStatement _nExecuteHandle={_nExecuteHandle}, _nStartRecord={_nStartRecord}, _nMaxRecords='{_nMaxRecords}'");
        m_strLastError = _err.Message;
        g_Records = null;
      }
      return g_Records;
    }

    /// <summary>
    /// Nachbereitung für das Ausführen eines SQL-Befehls.
    /// </summary>
    /// <param name="_nExecuteHandle">Die Nummer für diese Transaktion</param>
    /// <param name="query">Der jetzt abgeschlossene Query. </param>
    public void PostExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query)
    {
      try
      {
        // An unknown or already finished handle gives null, and the reader is then not closed.
        IDataReader g_Reader = s_htExecuteReader[_nExecuteHandle] as IDataReader;  
        if (g_Reader != null)
        {
          g_Reader.Close();
        }
        else
        {
          CloseConnection();
        }

        // The entry is set to null but its key stays in the table. The handle number is never
        // handed out again, because the counter only grows.
        s_htExecuteReader[_nExecuteHandle] = null;
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err, $"PostExecuteSqlStatement");
        m_strLastError = _err.Message;
      }
    }

    /// <summary>
    /// Gibt die Formatierung des SELECT-Befehls zurück.
    /// </summary>
    /// <param name="_strTableName">Der Tabellenname</param>
    /// <param name="_collstrColumnNames">Die Spaltennamen, oder null für alle.</param>
    /// <returns>Der SQL-String.</returns>
    public virtual string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames)
    {
      string str = "SELECT ";
      // A null collection selects all columns with "*".
      if (_collstrColumnNames == null)
      {
        str += "*";
      }
      else
      {
        // The column names are inserted exactly as given, without quoting. For example, ["A","B"]
        // and table "T" give "SELECT A, B FROM T".
        for (int n = 0; n < _collstrColumnNames.Count; n++)
        {
          str += _collstrColumnNames[n];
          if (n != _collstrColumnNames.Count - 1)
          {
            str += ", ";
          }
        }
      }
      str += " FROM ";
      str += _strTableName;

      return str;
    }

    /// <summary>
    /// Lies die Datenbankkataloge im Host.
    /// </summary>
    /// <param name="_collstrCatalogs">Ausgabe mit den Datenbanknamen optional in einer Liste<./param>
    /// <returns>True, falls es geklappt hat.</returns>
    public virtual bool ReadCatalogs(ref StringCollection _collstrCatalogs)
    {
      bool fOk = true;
      if (_collstrCatalogs == null)
      {
        _collstrCatalogs = new StringCollection();
      }
      else
      {
        _collstrCatalogs.Clear();
      }

      try
      {
        OpenConnection(this.GetConnectionString(null));
        DataTable schemaTable = null;
        DataRow dataRow = null;

        // A one-element restriction array that holds null places no limit on the catalog, so every
        // catalog on the host is listed.
        schemaTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Catalogs, new Object[1]);

        for (int i = 0; i < schemaTable.Rows.Count; i++)
        {
          dataRow = schemaTable.Rows[i];
          _collstrCatalogs.Add(dataRow["CATALOG_NAME"].ToString());
        }
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err);
        m_strLastError = _err.Message;
        fOk = false;
      }
      finally
      {
        CloseConnection();
      }
      return fOk;
    }

    /// <summary>
    /// Sucht die Tabellen im Catalog.
    /// </summary>
    /// <param name="_strCatalog">Der Name des Catalogs</param>
    /// <param name="_lstTables">Ausgabe mit den Tabellennamen optional in einer Liste<./param>
    /// <param name="_fIncludeSystemTables">True, falls System-Tabellen auch einbezogen werden sollen.</param>
    /// <returns>True, falls es funktioniert hat.</returns>
    public virtual bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
    {
      bool fOk = true;
      if (_lstTables == null)
      {
        _lstTables = new List<TableInfo>();
      }
      else
      {
        _lstTables.Clear();
      }
      try
      {
        OpenConnection(GetConnectionString(_strCatalog));
        // The restrictions are, in order, catalog, schema, table name and table type. Only the
        // type is limited, to "TABLE".
        DataTable schemaTable = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

        foreach(DataRow row in schemaTable.Rows )
        {
          TableInfo tableInfo = new TableInfo();
          tableInfo.DataTableName = row["TABLE_NAME"].ToString();
          // Column 1 of the OLE DB tables schema rowset is TABLE_SCHEMA. It is read by position,
          // not by name.
          tableInfo.SchemaName = row[1].ToString();
          // The schema prefix is added only when a schema is present. For example, schema "dbo"
          // and table "Kunden" give "dbo.Kunden", and an empty schema gives just "Kunden".
          tableInfo.DisplayName = (string.IsNullOrEmpty(tableInfo.SchemaName) ? "" : tableInfo.SchemaName + ".") + tableInfo.DataTableName;
          _lstTables.Add(tableInfo);
        }

        if (_fIncludeSystemTables)
        {
          schemaTable = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "SYSTEMTABLE" });

          // Some providers return nothing for "SYSTEMTABLE". In that case the generic GetSchema
          // call is tried with the type spelled "SYSTEM TABLE" and the catalog given as a
          // restriction.
          if (schemaTable == null || schemaTable.Rows.Count == 0)
            schemaTable = m_conn.GetSchema("TABLES", new string[] { null, _strCatalog, null, "SYSTEM TABLE" });

          foreach (DataRow row in schemaTable.Rows)
          {
            TableInfo tableInfo = new TableInfo();
            tableInfo.DataTableName = row["TABLE_NAME"].ToString();
            tableInfo.SchemaName = row[1].ToString();
            tableInfo.DisplayName = (string.IsNullOrEmpty(tableInfo.SchemaName) ? "" : tableInfo.SchemaName + ".") + tableInfo.DataTableName;
            _lstTables.Add(tableInfo);
          }
        }
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err);
        m_strLastError = _err.Message;
        fOk = false;
      }
      finally
      {
        CloseConnection();
      }

      return fOk;
    }

    /// <summary>
    /// Sucht die Views im Catalog.
    /// </summary>
    /// <param name="_strCatalog">Der Name des Catalogs</param>
    /// <param name="_lstViews">Ausgabe mit den View-Namen optional in einer Liste<./param>
    /// <param name="_fIncludeSystemViews">True, falls System-Tabellen auch einbezogen werden sollen.</param>
    /// <returns>True, falls es funktioniert hat.</returns>
    public virtual bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
    {
      bool fOk = true;
      if (_lstViews == null)
      {
        _lstViews = new List<TableInfo>();
      }
      else
      {
        _lstViews.Clear();
      }
      try
      {
        OpenConnection(GetConnectionString(_strCatalog));
        DataTable schemaTable = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "VIEW" });

        foreach (DataRow row in schemaTable.Rows)
        {
          TableInfo viewInfo = new TableInfo();
          viewInfo.DataTableName = row["TABLE_NAME"].ToString();
          viewInfo.SchemaName = row[1].ToString();
          viewInfo.DisplayName = (string.IsNullOrEmpty(viewInfo.SchemaName) ? "" : viewInfo.SchemaName + ".") + viewInfo.DataTableName;
          _lstViews.Add(viewInfo);
        }

        if (_fIncludeSystemViews)
        {
          schemaTable = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "SYSTEMVIEW" });
          // This is the same fallback as for system tables, using the spelling "SYSTEM VIEW".
          if (schemaTable == null || schemaTable.Rows.Count == 0)
            schemaTable = m_conn.GetSchema("TABLES", new string[] { null, _strCatalog, null, "SYSTEM VIEW" });

          foreach (DataRow row in schemaTable.Rows)
          {
            TableInfo viewInfo = new TableInfo();
            viewInfo.DataTableName = row["TABLE_NAME"].ToString();
            viewInfo.SchemaName = row[1].ToString();
            viewInfo.DisplayName = (string.IsNullOrEmpty(viewInfo.SchemaName) ? "" : viewInfo.SchemaName + ".") + viewInfo.DataTableName; 
            _lstViews.Add(viewInfo);
          }
        }
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err);
        m_strLastError = _err.Message;
        fOk = false;
      }
      finally
      {
        CloseConnection();
      }

      return fOk;
    }


    /// <summary>
    /// Lies den Inhalt der Tabelle.
    /// </summary>
    /// <param name="_strCatalog">Der Catalog</param>
    /// <param name="_strTable">Der Tabellenname</param>
    /// <returns>Die Tabelle mit den Werten</returns>
    public virtual DataTable ReadTableContents(string _strCatalog, string _strTable)
    {
      DataTable dtTable = null;

      try
      {
        OpenConnection(GetConnectionString(_strCatalog));

        string strSql = "SELECT * FROM " + _strTable;

        DbDataAdapter g_adapter = GetDataAdapter(strSql);
        dtTable = new DataTable(_strTable);
        g_adapter.Fill(dtTable);
      }
      catch (Exception _err)
      {
        m_strLastError = _err.Message;
        dtTable = null;
      }
      finally
      {
        CloseConnection();
      }
      return dtTable;
    }

    
    /// <summary>
    /// Holt die Spalteninfo mit Typ-Information der aktuellen Datenbank.
    /// </summary>
    /// <param name="_lstColumnInfo">In diesem Kollektor liegt dann die Column-Info.</param>
    /// <param name="_strCatalog">Der Catalog,falls es ein Unterprovider ist</param>
    /// <param name="_strTableName">Die Tabelle</param>
    /// <param name="_strSchemaName">Das Schema.</param>    
    /// <returns>True, falls das ganze geklappt hat.</returns>
    public virtual bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, string _strCatalog, string _strTableName, string _strSchemaName)
    {
      bool fOk = true;
      bool fColumnOrdinalOk = true;

      // The list passed in is always replaced by a new one and is never cleared in place.
      _lstColumnInfo = new List<ColumnInfo>();
      try
      {
        OpenConnection(GetConnectionString(_strCatalog));

        DataTable schemaTable = null;
        DataRow dataRow = null;
        ColumnInfo columnInfo = null;

        // The columns are restricted by table name only, and _strSchemaName is not passed on.
        // Tables with the same name in other schemas may therefore add to the list.
        schemaTable = m_conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, _strTableName });

        for (int i = 0; i < schemaTable.Rows.Count; i++)
        {
          dataRow = schemaTable.Rows[i];

          columnInfo = new ColumnInfo();

          columnInfo.ColumnName = dataRow["COLUMN_NAME"].ToString();

          try
          {
            // If this cast or the DESCRIPTION lookup fails, the catch below logs it and the column
            // is still added, with only its name set.
            OleDbType type = (OleDbType)dataRow["DATA_TYPE"];
            columnInfo.DataType = MapOleDbTypeToColumnDataType(type);

            columnInfo.DBTypeName = type.ToString();
            columnInfo.Remarks = dataRow["DESCRIPTION"].ToString();
            try
            {
              columnInfo.Ordinal = Convert.ToInt32(dataRow["ORDINAL_POSITION"]);
            }
            catch (Exception err)
            {
              string _ = err.Message;
              // A single column without a usable ordinal turns off sorting for the whole list, and
              // the provider's order is kept.
              fColumnOrdinalOk = false;
            }
            try
            {
              IZLocalization.IZDumpManager.DumpInfoText($"ReadDataColumns Name='{columnInfo.ColumnName}'  Type='{type}'  TypeName='{columnInfo.DBTypeName}'   DataType='{columnInfo.DataType}'");
              // Every field of the schema row is logged. This inner catch keeps a logging failure
              // from discarding the type information already set.
              for (int n = 0; n < dataRow.ItemArray.Length; n++)
              {
                IZLocalization.IZDumpManager.DumpInfoText($"     ReadDataColumns Name='{columnInfo.ColumnName}'  Row['{n}'] ='{ dataRow[n]}'");
              } // for
            }
            catch (Exception)
            {
            }
          } // try
          catch (Exception err)
          {
             IZLocalization.IZDumpManager.DumpException(err, $"ReadDataColumns _strCatalog={_strCatalog}, clm='{columnInfo.ColumnName}'");   
             string _ = err.Message;
          }

          _lstColumnInfo.Add(columnInfo);
        }
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err, $"ReadDataColumns _strCatalog={_strCatalog}");
        m_strLastError = _err.Message;
        fOk = false;
      }
      finally
      {
        CloseConnection();
      }

      // Sorting also runs after a failed read, and then applies to the partial list.
      if ( fColumnOrdinalOk )
      {
         IComparer<ColumnInfo> cmp = new ColumnInfoComparer(); 
        _lstColumnInfo.Sort(cmp);
      }
      return fOk;
    }

    public virtual DataTable ReadTableSchema(string _strCatalog, string _strTableName)
    {
      // Derived classes must override this method. The base version always throws.
      throw new Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Holt die Anzahl der Datenzeilen.
    /// </summary>
    /// <param name="_strCatalog">Der Datenbankname</param>
    /// <param name="_strTable">Die Tabelle</param>
    /// <returns>Die Anzahl oder 0, falls der Query fehlschlug.</returns>
    public virtual int ReadTableNumberOfRows(string _strCatalog, string _strTable)
    {
      int nNumber = 0;
      try
      {
        OpenConnection(GetConnectionString(_strCatalog));

        string strSql = "SELECT COUNT(*) AS Anzahl FROM " + _strTable;

        IDataReader g_Reader = ExecuteSqlStatement(strSql);
        if (g_Reader.Read())
        {
          // Going through ToString lets Convert accept COUNT(*) whether the provider returns it as
          // Int32, Int64 or decimal.
          nNumber = Convert.ToInt32(g_Reader["Anzahl"].ToString());
        }
        // Closing the reader also closes the connection, because of CloseConnection.
        g_Reader.Close();
      }
      catch (Exception _err)
      {
        m_strLastError = _err.Message;
      }
      return nNumber;
    }

    /// <summary>
    /// Liefert bei einem View's den SQL-Recordselector.
    /// </summary>
    /// <param name="_strCatalog">Der Catalog</param>
    /// <param name="_strView">Der Viewname</param>
    /// <returns>Der SQL-String, bei Fehlern aber null.</returns>
    public virtual string ReadViewSqlCommand(string _strCatalog, string _strView)
    {
      //  Die meisten Datenbanken unterstützen dies nicht. 
      return string.Empty;     
    }
    #endregion

    #region OleDb-Provider
    /// <summary>
    /// Erstelle eine Verbindung.
    /// </summary>
    /// <param name="_strConnection">Der Connection-String</param>
    public void OpenConnection(string _strConnection)
    {
      // Unless a transaction is active, every call creates a new OleDbConnection and replaces the
      // previous reference. Any earlier connection that is still open is no longer reachable through m_conn.
      if (m_transaction == null)
      {
        m_conn = new OleDbConnection(_strConnection);  
      }
      if (m_conn.State != ConnectionState.Open)
      {
        m_conn.Open();
      }
    }

    public void CloseConnection()
    {
      try
      {
        // While a transaction is active the connection is left open, because closing it would end
        // the transaction that later commands still use.
        if (m_transaction == null)
        {
          m_conn.Close();  
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Die aktuelle Verbindung.
    /// </summary>
    public OleDbConnection Connection
    {
      get
      {
        return m_conn;
      }
      set
      {
        m_conn = value;
      }
    }
    private OleDbConnection m_conn;

    /// <summary>
    /// Erstelle ein Command-Objekt für diese Verbindung.
    /// </summary>
    /// <param name="_strSql">Der SQL-Text</param>
    /// <returns>Das OleDbCommand-Objekt</returns>
    public virtual IDbCommand GetDbCommand(string _strSql)
    {
      IDbCommand g_Command = new OleDbCommand(_strSql, Connection);
      if (m_transaction != null)
      {
        g_Command.Transaction = m_transaction;
      }
      return g_Command;
    }

    /// <summary>
    /// Erzeuge ein DataAdapter-Objekt, um Daten zu ziehen
    /// </summary>
    /// <param name="_strSql">Der SQL-String</param>
    /// <returns>Das Objekt</returns>
    public virtual DbDataAdapter GetDataAdapter(string _strSql)
    {
      OleDbCommand g_Command = GetDbCommand(_strSql) as OleDbCommand;
      return new OleDbDataAdapter(g_Command);
    }

    /// <summary>
    /// Eine neue Transaktion beginnen.
    /// </summary>
    /// <returns>Das Transaction-Objekt</returns>
    public IDbTransaction BeginTransaction()
    {
      // The connection must already be open. Commands built afterwards are enlisted in this
      // transaction until Commit or Rollback clears it.
      m_transaction = m_conn.BeginTransaction();
      return m_transaction;
    }

    /// <summary>
    /// Mache die Transaktion perfekt.
    /// </summary>
    public void Commit()
    {
      if (m_transaction != null)
      {
        m_transaction.Commit();
      }
      // The field is cleared so that CloseConnection closes the connection again. If Commit
      // throws, this line is not reached and the transaction stays set.
      m_transaction = null;
    }

    /// <summary>
    /// Verwerfe die letzten Transaktionen
    /// </summary>
    public void Rollback()
    {
      if (m_transaction != null)
      {
        m_transaction.Rollback();
      }
      // Clearing the field here lets CloseConnection close the connection again.
      m_transaction = null;
    }

    /// <summary>
    /// Die aktuelle Transaktion.
    /// </summary>
    public IDbTransaction Transaction
    {
      get
      {
        return m_transaction;
      }
      set
      {
        m_transaction = value;
      }
    }
    private IDbTransaction m_transaction = null;

    /// <summary>
    /// Starte eine parametrisierte Stored Procedure.
    /// </summary>
    /// <param name="_strSPName">Name der SP</param>
    /// <param name="_parms">Die Parameter, die übergeben werden</param>
    /// <returns>Das Ergebnis</returns>
    public IDataReader ExecuteSP(string _strSPName, IDataParameterCollection _parms) 
    {
      OleDbDataReader g_Reader = null;
      try
      {
        OleDbCommand g_Command = new OleDbCommand();
        g_Command.Connection = m_conn;
        g_Command.CommandText = _strSPName;
        g_Command.CommandType = CommandType.StoredProcedure;

        if (m_transaction != null)
        {
          g_Command.Transaction = m_transaction as OleDbTransaction;
        }

        if (_parms != null)
        {
          foreach (OleDbParameter param in _parms)
          {
            // Only the name and value of each parameter are copied into a new OleDbParameter.
            // Direction, type and size are not carried over, so every parameter goes in as input
            // with an inferred type.
            OleDbParameter g_Param = new OleDbParameter(param.ParameterName, param.Value);
            g_Command.Parameters.Add(g_Param);
          }
        }
        // Outside a transaction CommandBehavior.CloseConnection ties the connection to the reader.
        // Closing the returned reader also closes m_conn, so the caller must close the reader and not the connection.
        g_Reader = m_transaction != null ? g_Command.ExecuteReader() : g_Command.ExecuteReader(CommandBehavior.CloseConnection);  
        // The parameters are removed after execution. The copies exist only for this call.
        g_Command.Parameters.Clear();
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err);
        throw _err;
      }
      return g_Reader;
    }

    /// <summary>
    /// Führe den SQL-Befehl aus.
    /// </summary>
    /// <param name="_strSql">Der Text des Statements</param>
    /// <returns>Das Ergebnis der Anfrage</returns>
    public IDataReader ExecuteSqlStatement(string _strSql)
    {
      OleDbDataReader g_Reader = null;
      try
      {
        OleDbCommand g_Command = new OleDbCommand();
        g_Command.Connection = m_conn;
        g_Command.CommandText = _strSql;
        g_Command.CommandType = CommandType.Text;

        // A Timeout of 0 or less keeps the command's default timeout, which for OleDbCommand is 30
        // seconds.
        if (Timeout > 0)
        {
          g_Command.CommandTimeout = Timeout;
        }

        if (m_transaction != null)
        {
          g_Command.Transaction = m_transaction as OleDbTransaction;
        }
        // Outside a transaction, closing this reader closes m_conn. PostExecuteSqlStatement and
        // ReadTableNumberOfRows rely on this when they close the reader.
        g_Reader = m_transaction != null ? g_Command.ExecuteReader() : g_Command.ExecuteReader(CommandBehavior.CloseConnection);
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err);
        throw _err;
      }
      return g_Reader;
    }

    /// <summary>
    /// Führe den SQL-DDL-Befehl aus.
    /// </summary>
    /// <param name="_strSql">DDL-Anweisungen wie CREATE</param>
    /// <returns>Anzahl der betroffenen Datenzeilen</returns>
    public int ExecuteNonQuerySqlStatement(string _strSql)
    {
      int nReturn = 0;
      // The method closes the connection only when it opened it itself, so a connection opened by
      // the caller, for example for a transaction, stays open.
      bool fAlreadyOpen = m_conn.State == ConnectionState.Open;
      try
      {
        if (!fAlreadyOpen)
        {
          m_conn.Open();
        }
        OleDbCommand g_Command = new OleDbCommand();
        g_Command.Connection = m_conn;
        g_Command.CommandText = _strSql;
        g_Command.CommandType = CommandType.Text;
        if (m_transaction != null)
        {
          g_Command.Transaction = m_transaction as OleDbTransaction;
        }
        nReturn = g_Command.ExecuteNonQuery();
      }
      catch (Exception _err)
      {
        IZLocalization.IZDumpManager.DumpException(_err);
        throw _err;
      }
      finally
      {
        if (!fAlreadyOpen)
        {
          CloseConnection();
        }
      }      
      return nReturn;
    }
    #endregion

    #region String- und Syntax-Konvertierung 

    /// <summary>
    /// Konvertiert den OLDEDB-Type in eine Column-Type.
    /// </summary>
    /// <param name="_typeOleDb">Der OLEDB-Datentype</param>    
    /// <returns>der Column-Type</returns>
    public ColumnDataType MapOleDbTypeToColumnDataType(OleDbType _typeOleDb)
    {
      switch (_typeOleDb)
      {
      case OleDbType.BigInt:
        return ColumnDataType.Int64; 

      case OleDbType.Integer:
      // The mapping goes by storage size, not by sign. Unsigned types map to the signed type of
      // the same width.
      case OleDbType.UnsignedInt:
        return ColumnDataType.Int32; 

      case OleDbType.SmallInt:
      case OleDbType.UnsignedSmallInt:
        return ColumnDataType.Int16; 

      case OleDbType.TinyInt:
      case OleDbType.UnsignedTinyInt:
        // Both one-byte types map to Int8, whether or not the source type is signed.
        return ColumnDataType.Int8; 

      case OleDbType.UnsignedBigInt:
        // UnsignedBigInt maps to Int64, the same as BigInt.
        return ColumnDataType.Int64; 

      case OleDbType.BSTR:
      case OleDbType.Char:
      case OleDbType.LongVarChar:
      case OleDbType.WChar:
      case OleDbType.LongVarWChar:
      case OleDbType.VarChar:
      case OleDbType.VarWChar:
        return ColumnDataType.String; 

      case OleDbType.Currency:
      case OleDbType.Decimal:
      case OleDbType.Numeric:
      case OleDbType.VarNumeric:
        return ColumnDataType.Decimal; 

      case OleDbType.Date:
      case OleDbType.DBTimeStamp:
      case OleDbType.Filetime:
        return ColumnDataType.DateTime; 

      case OleDbType.DBDate:
        return ColumnDataType.Date; 

      case OleDbType.DBTime:
        return ColumnDataType.Time; 

      case OleDbType.Double:
        return ColumnDataType.Double; 

      case OleDbType.Single:
        return ColumnDataType.Float; 

      case OleDbType.Boolean:
        return ColumnDataType.Boolean; 

      case OleDbType.Empty:
        return ColumnDataType.DBNull; 

      case OleDbType.Guid:
        return ColumnDataType.Guid; 

      case OleDbType.Binary:
      case OleDbType.LongVarBinary:
      case OleDbType.VarBinary:
        // All binary types map to ByteArray.
        return ColumnDataType.ByteArray;
        
      case OleDbType.Error:
      case OleDbType.IDispatch: 
      case OleDbType.IUnknown:
      case OleDbType.PropVariant:
      case OleDbType.Variant:
        return ColumnDataType.Object; 
        
      default:
        // Any type not listed here, for example Chapter or Interval types, maps to Unknown.
        return ColumnDataType.Unknown; 
      }
    }

    /// <summary>
    /// String-Begrenzung.
    /// </summary>
    public virtual string QuoteChar
    {
      get
      {
        return "'";
      }
    }

    /// <summary>
    /// Ersetzungsschemat für den Begrenzer bei Strings.
    /// </summary>
    public virtual string QuoteReplaceChar
    {
      get
      {
        return "''";
      }
    }

    /// <summary>
    /// Wie werden die SQL-Strings erzeugt.
    /// </summary>
    public virtual SqlCreationFlags SqlCreationFlags
    {
      get
      {
        return m_flSqlCreation;
      }
      set
      {
        m_flSqlCreation = value;
      }
    }
    /// <summary>
    /// By default SQL is built with real names, the table name on all columns, and foreign keys
    /// resolved.
    /// </summary>
    private SqlCreationFlags m_flSqlCreation = SqlCreationFlags.RealName | SqlCreationFlags.SpecifyColumnTableName | SqlCreationFlags.ResolveFk;

    /// <summary>
    /// Wie soll der Select Max Row Generator arbeiten.
    /// </summary>
    public virtual SelectMaxRowsMode SelectMaxRowsMode
    {
      get
      {
        return m_selectMaxRowsMode;
      }
      set
      {
        m_selectMaxRowsMode = value;
      }
    }
    private SelectMaxRowsMode m_selectMaxRowsMode;

    /// <summary>
    /// Die vom DataProvider unterstützen Joins.
    /// </summary>
    public virtual SupportedJoinOperators SupportedJoinOperators
    {
      get
      {
        return m_joinSupport;
      }
      set
      {
        m_joinSupport = value;
      }
    }

    /// <summary>
    /// By default all four join kinds are reported as supported. Derived providers narrow this
    /// through the setter.
    /// </summary>
    private SupportedJoinOperators m_joinSupport = SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter |
      SupportedJoinOperators.RightOuter | SupportedJoinOperators.FullOuter;


    /// <summary>
    /// MyColumn[ ]
    /// </summary>
    public virtual string TableBeginQuoteChar
    {
      get
      {
        return m_strTableBeginQuoteChar;
      }
      set
      {
        m_strTableBeginQuoteChar = value;
      }
    }

    /// <summary>
    /// MyColumn[
    /// ]
    /// </summary>
    public virtual string TableEndQuoteChar
    {
      get
      {
        return m_strTableEndQuoteChar;
      }
      set
      {
        m_strTableEndQuoteChar = value;
      }
    }

    /// <summary>
    /// [MyColumn ]
    /// </summary>
    public virtual string ColumnBeginQuoteChar
    {
      get
      {
        return m_strColumnBeginQuoteChar;
      }
      set
      {
        m_strColumnBeginQuoteChar = value;
      }
    }

    /// <summary>
    /// [ MyColumn]
    /// </summary>
    public virtual string ColumnEndQuoteChar
    {
      get
      {
        return m_strColumnEndQuoteChar;
      }
      set
      {
        m_strColumnEndQuoteChar = value;
      }
    }
    /// <summary>
    /// Table and column names are quoted with square brackets by default.
    /// </summary>
    private string  m_strTableBeginQuoteChar  = "[";
    private string  m_strTableEndQuoteChar    = "]";
    private string  m_strColumnBeginQuoteChar = "[";
    private string  m_strColumnEndQuoteChar   = "]";

    public string AliasQuoteChar
    {
      set
      {
        m_strAliasQuoteChar = value;
      }
      get
      {
        return m_strAliasQuoteChar;
      }
    }
    /// <summary>
    /// Aliases are quoted with double quotes by default, which is separate from the bracket quoting
    /// of names.
    /// </summary>
    private string m_strAliasQuoteChar = "\"";

    public virtual string FormatString(string _str)
    {
      // Every quote inside the value is doubled before the value is wrapped. For example, O'Neil
      // becomes 'O''Neil'.
      return this.QuoteChar + _str.Replace(QuoteChar, QuoteReplaceChar) + QuoteChar;
    }

    public virtual string FormatDateTime(DateTime _dtm)
    {
      CultureInfo cul = new System.Globalization.CultureInfo("en-US");
      // Only the date part is written, between # delimiters. The time of day is dropped.
      return "#" + _dtm.ToString("yyyy-MM-dd", cul) + "#";
    }

    public virtual string FormatDouble(double _r)
    {
      CultureInfo cul = new System.Globalization.CultureInfo("en-US");
      // The en-US culture always writes "." as the decimal separator. For example, 1234.5 gives
      // "1234.5" even where the local culture would write "1234,5".
      return _r.ToString(cul);
    }

    public virtual string FormatDecimal(decimal _dec)
    {
      CultureInfo cul = new System.Globalization.CultureInfo("en-US");
      return _dec.ToString(cul);
    }

    public virtual string FormatBool(bool _f)
    {
      // Booleans are written as the numbers 1 and 0, not as TRUE and FALSE.
      if (_f) 
      {
        return "1";
      }
      else
      {
        return "0";
      }
    }
    #endregion
  }
}
