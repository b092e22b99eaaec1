/*
 * Exposes one Fox file as a single-table, read-only data source behind IPrinoNex, with all parsing
 * done by a per-instance FoxLoader. Schema reads first load only the startup query and do the full
 * load only when one is set. Queries run in three steps: PreExecuteSqlStatement allocates a handle
 * and a string-typed schema, ExecuteSqlStatement pages through records for that handle column by
 * column, and PostExecuteSqlStatement cleans up the loader and clears the handle's state. That
 * per-handle state lives in static tables shared by all instances. SQL text, catalogs and value
 * formatting throw NotSupportedException.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

namespace PrinoNex.Implementation
{
    public class IZFoxFileDatabase : PrinoNex.IPrinoNex
    {
        /// <summary>
        /// Capability flags for callers: date filters are not supported, data types must be given,
        /// the source is a file, and a visible column list is needed, which PreExecuteSqlStatement
        /// uses to pick schema columns.
        /// </summary>
        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get; } = DateTimeFilterSyntaxMode.NotSupported;

        public bool MustSpecifyDataTypes { get; } = true;
        
        public bool IsFileDatabase { get; } = true;

        public bool NeedVisibleColumnInfo { get; } = true;

        /// <summary>
        /// Every load, value read, count and cleanup below goes through this one loader, so the
        /// calls on one instance share whatever it has loaded.
        /// </summary>
        private global::FoxLoader _foxLoader;
        public IZFoxFileDatabase(string filename, SqlCreationFlags flagsSqlCreation)
        {
            Filename = filename;
            SqlCreationFlags = flagsSqlCreation;
            _foxLoader = new global::FoxLoader();
        }

        #region IMyDatabase Members
        /// <summary>
        /// Set only by a failed TestConnection; it stays null until then.
        /// </summary>
        private string _lastError;

        /// <summary>
        /// Only checks that the file exists; its content is not opened.
        /// </summary>
        public bool TestConnection()
        {
            if (!System.IO.File.Exists(Filename))
            {
                _lastError = "Fehler: Datei existiert nciht";
                return false;
            }
            return true;
        }

        public string GetLastError()
        {
            return _lastError;
        }

        public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            return String.Format("Fox ('{0}')", Filename);
        }
        /// <summary>
        /// Replaces the caller's list through ref with one ColumnInfo per Fox attribute, typed
        /// through GetColumnDataType. If anything throws, the message goes to the dump file and
        /// false is returned. A throw inside the loop leaves the caller holding the entries added
        /// so far.
        /// </summary>
        public bool ReadDataColumns(ref List<ColumnInfo> columnInfos, string catalogName, string tableName, string schemaName)
        {
            try
            {
                // Loads just the startup query first; the full load follows only when the loader
                // reports that a startup query is set.
                _foxLoader.LoadFox(Filename, startupQueryOnly: true);
                if (_foxLoader.HasSetStartupQuery())
                {
                    _foxLoader.LoadFox(Filename, startupQueryOnly: false); 
                }

                columnInfos = new List<ColumnInfo>();
                foreach (FoxAttribute attribute in _foxLoader.GetAttributes())
                {                    
                    ColumnInfo columnInfo = new ColumnInfo() { ColumnName = attribute.Name, DataType = GetColumnDataType (attribute.DataType) };
                    columnInfos.Add(columnInfo);
                }
            }
            catch (Exception ex)
            {
                IZLocalization.IZDumpManager.WriteToDumpFile (ex.Message);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the loader's type names case-sensitively. "Integer" becomes Int64, both "Time"
        /// and "Timespan" become Time, and any unlisted name, null included, gives Unknown.
        /// </summary>
        private ColumnDataType GetColumnDataType (string dataType)
        {
            switch (dataType)
            {
                case "String": return ColumnDataType.String; 
                case "Integer": return ColumnDataType.Int64;
                case "Double": return ColumnDataType.Double;
                case "DateTime": return ColumnDataType.DateTime;
                case "Date": return ColumnDataType.Date;
                case "Time": return ColumnDataType.Time;
                case "Timespan": return ColumnDataType.Time;
                case "Invalid": return ColumnDataType.Unknown;
                case "Unknown": return ColumnDataType.Unknown;
            }
            return ColumnDataType.Unknown;
        }

        /// <summary>
        /// Reverse mapping: Date and Time both come back as DateTime, DBNull and Unknown as void.
        /// Any enum value without a case throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Type GetDotnetDataType(ColumnDataType dataType)
        {
            switch (dataType)
            {
                case ColumnDataType.Int32: return typeof(Int32);
                case ColumnDataType.Int64: return typeof(Int64);
                case ColumnDataType.Int16: return typeof(Int16);
                case ColumnDataType.Int8: return typeof(byte);
                case ColumnDataType.String: return typeof(string);
                case ColumnDataType.Guid: return typeof(Guid);
                case ColumnDataType.DateTime: return typeof(DateTime);
                case ColumnDataType.Date: return typeof(DateTime);
                case ColumnDataType.Time: return typeof(DateTime);
                case ColumnDataType.Double: return typeof(double);
                case ColumnDataType.Float: return typeof(float);
                case ColumnDataType.Decimal: return typeof(decimal);
                case ColumnDataType.Boolean: return typeof(bool);
                case ColumnDataType.DBNull: return typeof(void);
                case ColumnDataType.ByteArray: return typeof(byte[]);
                case ColumnDataType.Object: return typeof(object);
                case ColumnDataType.Unknown: return typeof(void);

                default: throw new ArgumentOutOfRangeException("dataType", dataType, null);
            }
        }

        /// <summary>
        /// Empty quote strings mean table and column names are used unquoted. The password flag has
        /// no effect because no credentials are kept.
        /// </summary>
        public Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            return new Hashtable()
            {
                { "SqlCreationFlags", SqlCreationFlags },
                { "TableBeginQuoteChar", string.Empty },
                { "TableEndQuoteChar", string.Empty },
                { "ColumnBeginQuoteChar", string.Empty },
                { "ColumnEndQuoteChar", string.Empty },
                { "Filename", Filename }
            };
        }

        public bool NeedPassword()
        {
            return false;
        }

        public System.Data.DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Per-handle state keyed by handle number and shared by all instances because the fields
        /// are static: the schema table, the next record to read, and whether the full file is
        /// loaded.
        /// </summary>
        static Hashtable s_schemaState = new Hashtable();
        static Hashtable s_nextRecordState = new Hashtable();
        /// <summary>
        /// Incremented by each PreExecuteSqlStatement call, so handles start at 1 and no handle
        /// number is handed out twice in a process.
        /// </summary>
        static int s_ExecuteHandle = 0;
        static Dictionary<int, bool> s_dataLoadedState = new Dictionary<int, bool> ();

        /// <summary>
        /// Starts a paged read. It takes a new handle, builds a schema with ColumnName, DataType,
        /// Id and Format for each visible attribute, stores it with read position 0, and returns
        /// the handle. ExecuteSqlStatement and PostExecuteSqlStatement need that handle.
        /// </summary>
        public int PreExecuteSqlStatement(PellaRa.DataLayer.IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumns, out DataTable schema)
        {
            s_ExecuteHandle++;

            schema = new DataTable();
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("DataType", typeof(System.Type));
            schema.Columns.Add("Id", typeof(string));
            schema.Columns.Add("Format", typeof(string));

            // A full load done here is recorded so ExecuteSqlStatement does not repeat it. Without
            // one, ExecuteSqlStatement loads on its first call.
            s_dataLoadedState[s_ExecuteHandle] = false;
            _foxLoader.LoadFox(Filename, startupQueryOnly: true);
            if (_foxLoader.HasSetStartupQuery())
            {
                _foxLoader.LoadFox(Filename, startupQueryOnly: false);
                s_dataLoadedState[s_ExecuteHandle] = true;
            }

            var attributes = _foxLoader.GetAttributes();
            for (int i = 0; i < attributes.Count; i++)
            {                   
                // _anVisibleColumns holds attribute indices. Attributes not in it get no schema
                // row, so schema row positions can differ from attribute indices.
                if (_anVisibleColumns.Contains(i))
                {
                    FoxAttribute attribute = attributes[i];

                    // Every schema column is declared as string whatever the attribute's type,
                    // which sends ExecuteSqlStatement down its string branch. Id is the key used
                    // to fetch values, and Format is passed through unchanged.
                    System.Type dataType = typeof(string);
                    string format = attribute.Format;
                    string columnName = GetColumnName(attribute, query, i);
                    schema.Rows.Add(new object [] {columnName, dataType, attribute.Id, format});
                }
            }

            s_schemaState[s_ExecuteHandle] = schema;
            s_nextRecordState[s_ExecuteHandle] = 0;
            return s_ExecuteHandle;
        }

        /// <summary>
        /// With SpecifyColumnTablePrefix set, the name is built from the data source prefix with '[', ']'
        /// and '#' stripped, then the table prefix character. For example, a data source prefix
        /// "[#A]", table prefix "T" and attribute "Price" give "nA_T.Price". Column infos are
        /// looked up by the attribute index i.
        /// </summary>
        string GetColumnName (FoxAttribute attribute, PellaRa.DataLayer.IDataQueryInfo dataQueryInfo, int i)
        {
            if (!SqlCreationFlags.HasFlag(SqlCreationFlags.SpecifyColumnTablePrefix))
            {                
                return attribute.Name;
            }
            string tablePrefix = dataQueryInfo.GetVisibleDataColumnInfo(i).DataTableInfo.TablePrefixChar;
            string dataSourcePrefix = dataQueryInfo.DataSourceInfo.DataSourcePrefixName.Replace("[", "").Replace("]", "").Replace("#", ""); 
            return $"n{dataSourcePrefix}_{tablePrefix}.{attribute.Name}";
        }

        /// <summary>
        /// Returns the next page for a handle from PreExecuteSqlStatement and advances its read
        /// position. The first column creates one record per fetched value, and later columns fill
        /// those records by row index. The last numCompositeKeys schema rows are not read, but
        /// records are still sized to include them.
        /// </summary>
        public DataRecordTable ExecuteSqlStatement(int executeHandle, PellaRa.DataLayer.IDataQueryInfo query, int startRecord, int maxRecords, int numCompositeKeys = 0)
        {
            if (!s_dataLoadedState[executeHandle])
            {
                _foxLoader.LoadFox(Filename, startupQueryOnly: false);
                s_dataLoadedState[executeHandle] = true;
            }
            DataTable schema = (DataTable)s_schemaState[executeHandle];
            // Example: 5 schema rows with numCompositeKeys 2 read 3 columns into records of width
            // 5, and this method writes nothing into the last 2 slots.
            int numCols = schema.Rows.Count - numCompositeKeys;
                
            var tableData = new DataRecordTable (numCols + numCompositeKeys);
            // Every column reads from the same stored start. The position returned by the last
            // column read is saved as the start of the next call.
            int recordNumber = (int)s_nextRecordState[executeHandle];
            int nextRecordNumber = recordNumber;

            for (int currentColumn = 0; currentColumn < numCols; currentColumn++)
            {
                DataRow schemaRow = schema.Rows [currentColumn];

                string id = schemaRow ["Id"] as string;
                System.Type dataType = schemaRow["DataType"] as System.Type;
                List<string> stringList = new List<string>();
                List<double> doubleList = new List<double>();
                List<DateTime> dateList = new List<DateTime>();

                int numRows = 0;
                // The schema type picks the loader call: string, DateTime, or double values for
                // any other type.
                if (dataType == typeof (string))
                {
                    nextRecordNumber = _foxLoader.GetStringValues(recordNumber, maxRecords, id, stringList);
                    numRows = stringList.Count;
                }
                else if (dataType == typeof(DateTime))
                {
                    nextRecordNumber = _foxLoader.GetDateValues(recordNumber, maxRecords, id, dateList);
                    numRows = dateList.Count;
                }
                else
                {
                    nextRecordNumber = _foxLoader.GetNumericValues(recordNumber, maxRecords, id, doubleList);
                    numRows = doubleList.Count;
                }

                for (int rownum = 0; rownum < numRows; rownum++)
                {
                    object[] values = null;
                    // Column 0 decides how many records the page has. Later columns index into
                    // those records, so they rely on returning no more values than column 0.
                    if (currentColumn == 0)
                    {
                        values = tableData.NewRecord();

                        tableData.Add(values);
                    }
                    else
                    {
                        values = tableData[rownum];
                    }

                    if (dataType == typeof (string))
                    {
                        values[currentColumn] = stringList[rownum];
                    }
                    else if (dataType == typeof(DateTime))
                    {
                        DateTime dt = dateList[rownum];
                        // DateTime.MinValue from the loader is stored as null.
                        if (dt == DateTime.MinValue)
                        {
                            values[currentColumn] = null;
                        }
                        else
                        {
                            values[currentColumn] = dt;
                        }
                    }
                    else
                    {
                        double d = doubleList[rownum];
                        // NaN from the loader is stored as null.
                        if (double.IsNaN (d))
                        {
                            values[currentColumn] = null;
                        }
                        else
                        {
                            values[currentColumn] = d;
                        }
                    }
                }
            }


            s_nextRecordState[executeHandle] = nextRecordNumber;

            return tableData;
        }

        /// <summary>
        /// Ends a read. It cleans up the loader and clears the handle's schema and position, but
        /// leaves its entry in s_dataLoadedState.
        /// </summary>
        public void PostExecuteSqlStatement(int executeHandle, PellaRa.DataLayer.IDataQueryInfo query)
        {            
            _foxLoader.CleanUp ();
            s_schemaState[executeHandle] = null;
            s_nextRecordState[executeHandle] = null;
        }

        /// <summary>
        /// Always does a full load before asking the loader for its count.
        /// </summary>
        public int GetRecordsCount()
        {
            _foxLoader.LoadFox(Filename, startupQueryOnly: false);
            return _foxLoader.GetRecordsCount();
        }

        public void RemovePasswords()
        {
        }

        public void SetCredentials(string _strUserId, string _strPassword)
        {
        }

        public bool ReadCatalogs(ref StringCollection _collstrCatalogs)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds the file as the only table, already selected. DataTableName drops the extension and
        /// DisplayName keeps it, so "orders.fox" gives "orders" and "orders.fox". Only the path is
        /// used; the file is not opened.
        /// </summary>
        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {            
            var fileInfo = new FileInfo (Filename);
            string displayName = string.IsNullOrEmpty(fileInfo.Extension)
                ? fileInfo.Name
                : fileInfo.Name.Replace(fileInfo.Extension, string.Empty);
            TableInfo tableInfo = new TableInfo() { DataTableName = displayName, DisplayName = fileInfo.Name, IsSelected = true };
            _lstTables.Add (tableInfo);

            return true;
        }

        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            return true;
        }

        public IList<PrinoNex.Model.DataRelationInfo> GetRelations(string catalog)
        {
            return new List<PrinoNex.Model.DataRelationInfo>();
        }

        public void SetHost(string strDatabaseSource)
        {
        }

        public void SetTimeout(int timeout)
        {
        }

        #endregion

        #region PrinoNex Members
        public DataTable ReadTableContents(string _strCatalog, string _strTableName)
        {
            throw new NotSupportedException();
        }

        public DataTable ReadTableSchema(string _strCatalog, string _strTableName)
        {
            throw new NotSupportedException();
        }

        public int ReadTableNumberOfRows(string _strCatalog, string _strTable)
        {
            throw new NotSupportedException();
        }

        public string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These are get-only with no initializer, so they always read false.
        /// </summary>
        public bool CanUnderstandSql { get; }
        public bool HasMultipleCatalogs { get; }
        public bool CanPerformFilter { get; }
        public bool MustSpecifyDataFormats { get; }
        public bool DataDoesNotMatchSchema { get; }
        /// <summary>
        /// Only SqlCreationFlags is set by the constructor, and GetColumnName checks it for the
        /// table-prefix option.
        /// </summary>
        public SqlCreationFlags SqlCreationFlags { get; set; }
        public SelectMaxRowsMode SelectMaxRowsMode { get; set; }
        public SupportedJoinOperators SupportedJoinOperators { get; set; }
        public string TableBeginQuoteChar { get; set; }
        public string TableEndQuoteChar { get; set; }
        public string ColumnBeginQuoteChar { get; set; }
        public string ColumnEndQuoteChar { get; set; }
        public string AliasQuoteChar { get; set; }
        #endregion

        public string Filename { get; set; }

        #region Formatting Virtual Members

        public string FormatString(string _str)
        {
            throw new NotSupportedException();
        }

        public string FormatDateTime(DateTime _dtm)
        {
            throw new NotSupportedException();
        }

        public string FormatDouble(double _r)
        {
            throw new NotSupportedException();
        }

        public string FormatDecimal(decimal _dec)
        {
            throw new NotSupportedException();
        }

        public string FormatBool(bool _f)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
