/*
 * Serves one XML or JSON file as a single-table IPrinoNex source. The file is loaded into
 * s_DataSet, with JSON first converted to a temporary XML file. XmlDenormalizer then flattens
 * nested tables into the root table, and rows are handed out in pages. Calls run in order:
 * PreExecuteSqlStatement loads, flattens and hides columns, then returns a handle.
 * ExecuteSqlStatement returns the next batch for that handle from the static s_nextRecordState.
 * PostExecuteSqlStatement clears the data. The handle counter and per-handle tables are static and
 * shared by all instances, but each instance has its own data set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PrinoNex.Model;
using PellaRa.DataLayer;
using IZLocalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IxroTo;

namespace PrinoNex.Implementation.Xml
{
    public partial class IZXmlFileDatabase : IPrinoNex
    {
        private string _lastError;
        /// <summary>
        /// GetRelations creates an empty list the first time a catalog is asked for and returns
        /// that same list object on later calls.
        /// </summary>
        private readonly Dictionary<string, List<DataRelationInfo>> _cachedRelations = new Dictionary<string, List<DataRelationInfo>>();

        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get; } = DateTimeFilterSyntaxMode.SqlServerLike;
        public bool MustSpecifyDataTypes { get; } = true;
        public bool MustSpecifyDataFormats { get; } = true;
        public bool IsFileDatabase { get; } = true;
        public bool NeedVisibleColumnInfo { get; } = true;

        /// <summary>
        /// Only stores settings, and no file is read until LoadXmlFile runs. Format is set to Xml
        /// here, so a JSON file needs Format changed to Json afterwards.
        /// </summary>
        public IZXmlFileDatabase(
            string xmlFilename,
            bool createRecordsForEachEntity = false,
            SqlCreationFlags sqlCreationFlags = SqlCreationFlags.None)
        {
            Filename = xmlFilename;
            CreateRecordsForEachEntity = createRecordsForEachEntity;
            Format = JsonXmlFileDatabaseFormat.Xml;
            SqlCreationFlags = sqlCreationFlags;
        }

        protected IZXmlFileDatabase()
        {
        }

        /// <summary>
        /// Clear removes rows from every table but keeps the tables, so a reload does not add to
        /// old rows. Loadpath holds the file actually read, which for JSON is the temporary XML
        /// file.
        /// </summary>
        protected void LoadXmlFile()
        {
            s_DataSet.Clear();
            Loadpath = LoadXmlDataToDataSet(s_DataSet, Filename, Format);
        }

        #region IPrinoNex Members.

        /// <summary>
        /// Besides testing, this fills s_DataSet. On failure the exception message is kept for
        /// GetLastError.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                LoadXmlFile();
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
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
            if (Format == JsonXmlFileDatabaseFormat.Xml) {return $"Xml ('{Filename}')";}
            if (Format == JsonXmlFileDatabaseFormat.Json) {return $"Json ('{Filename}')";}
            return "Wrong file type. Expected json or xml";
        }

        /// <summary>
        /// Reads whatever s_DataSet holds at the time, so it depends on an earlier load. On failure
        /// the message goes to the dump file and not to _lastError.
        /// </summary>
        public bool ReadDataColumns(ref List<ColumnInfo> columnInfos, string catalogName, string tableName, string schemaName)
        {
            try
            {
                // Passes !CreateRecordsForEachEntity as the 1:1 detection flag, the same value
                // CreateDenormalizer uses, so the listed column names match the flattened result.
                var uniqueColumns = XmlDenormalizer.GetUniqueVisibleColumns(s_DataSet, !CreateRecordsForEachEntity);
                //used to select the columns
                columnInfos = new List<ColumnInfo>();
                Helper.CreateColumnInfos(columnInfos, uniqueColumns);
            }
            catch (Exception ex)
            {
                IZDumpManager.WriteToDumpFile(ex.Message);
                return false;
            }

            return true;
        }

        public System.Collections.Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            // The quote entries are reported as empty strings whatever the quote-character
            // properties hold.
            return new System.Collections.Hashtable()
            {
                { "SqlCreationFlags", SqlCreationFlags },
                { "TableBeginQuoteChar", string.Empty },
                { "TableEndQuoteChar", string.Empty },
                { "ColumnBeginQuoteChar", string.Empty },
                { "ColumnEndQuoteChar", string.Empty },
                { "Filename", Filename},
                { "CreateRecordsForEachEntity", CreateRecordsForEachEntity }
            };
        }

        public bool NeedPassword()
        {
            return false;
        }

        public IList<DataRelationInfo> GetRelations(string catalog)
        {
            if (_cachedRelations.ContainsKey(catalog))
            {
                return _cachedRelations[catalog];
            }
            else
            {
                List<DataRelationInfo> relationInfos = new List<DataRelationInfo>();
                _cachedRelations[catalog] = relationInfos;
                return relationInfos;
            }
        }

        public void SetHost(string strDatabaseSource)
        {
        }

        public void SetTimeout(int timeout)
        {
        }

        /// <summary>
        /// Reloads the file on every call, flattens it and builds a schema table of
        /// ColumnName/DataType rows for the visible columns. s_ExecuteHandle is incremented twice,
        /// so starting from 0 the first call returns 2 and the next returns 4. The read position
        /// for the returned handle starts at row 0.
        /// </summary>
        public int PreExecuteSqlStatement(IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumns,
            out DataTable schema)
        {
            LoadXmlFile();

            s_ExecuteHandle++;

            schema = new DataTable();
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("DataType", typeof(Type));

            var denomalizer = CreateDenormalizer();
            denomalizer.DenormalizeDataSet();
            var root = s_DataSet.GetRootTable();
            // Requires at least one entry in DataTableInfoList. This runs after DenormalizeDataSet
            // so that columns copied up from child tables are also shown or hidden, and the schema
            // loop below then lists only the columns left visible.
            HideColumns(root, query.DataTableInfoList[0].GetVisibleColumnNames(true));
            foreach (DataColumn column in denomalizer.GetVisibleColumns())
            {
                schema.Rows.Add(column.ColumnName, column.DataType);
            }

            s_ExecuteHandle++;
            s_nextRecordState.Add(s_ExecuteHandle, 0);
            
            s_htExecuteSchema.Add(s_ExecuteHandle, schema);

            return s_ExecuteHandle;
        }

        /// <summary>
        /// Returns up to _nMaxRecords rows of the root table, continuing where the last call for
        /// this handle stopped; _nStartRecord only appears in the dump message. Each record has
        /// room for the visible columns plus numCompositeKeys. With 25 rows and _nMaxRecords 10,
        /// the calls return rows 0–9, then 10–19, then 20–24, and then an empty table. Any
        /// exception sets _lastError and returns null.
        /// </summary>
        public DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys = 0)
        {
            DataRecordTable dataRecordTable = null;

            try
            {
                DataTable root = s_DataSet.GetRootTable();

                var numberVisibleColumns = root.GetVisibleColumns().ToList().Count;
                dataRecordTable = new DataRecordTable(numberVisibleColumns + numCompositeKeys);
                // After PostExecuteSqlStatement the stored value is null, and this cast throws, so
                // the call returns null.
                int nextRecord = (int)s_nextRecordState[_nExecuteHandle];

                if (nextRecord == root.Rows.Count)
                {
                    return dataRecordTable;
                }

                // Caps the batch at the table end. For example, nextRecord 20 with _nMaxRecords 10
                // on 25 rows gives num = 25, so 5 rows are returned.
                int num = Math.Min(nextRecord + _nMaxRecords, root.Rows.Count);
                for (int i = nextRecord; i < num; i++)
                {
                    DataRow dataRow = root.Rows[i];
                    var visibleItemArray = dataRow.GetVisibleItemArray();
                    dataRecordTable.Add((visibleItemArray.ToArray()));
                    nextRecord += 1;
                }

                s_nextRecordState[_nExecuteHandle] = nextRecord;
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex, $"ExecuteSqlStatement _nExecuteHandle={_nExecuteHandle}, _nStartRecord={_nStartRecord}, _nMaxRecords='{_nMaxRecords}'");
                _lastError = ex.Message;
                dataRecordTable = null;
            }

            return dataRecordTable;
        }

        /// <summary>
        /// Columns named in visibleColumns get Element and all others get Hidden, and the
        /// visibility filters treat Hidden as invisible. StringCollection.Contains compares names
        /// case-sensitively.
        /// </summary>
        private void HideColumns(DataTable root, StringCollection visibleColumns)
        {
            foreach (DataColumn column in root.Columns)
            {
                if (visibleColumns.Contains(column.ColumnName))
                {
                    column.ColumnMapping = MappingType.Element;
                }
                else
                {
                    column.ColumnMapping = MappingType.Hidden;
                }
            }
        }

        private IList<object> GetVisibleItems(DataRow row, IList<DataColumn> columns)
        {
            var items = new List<object>();
            foreach (DataColumn column in columns)
            {
                var val = row[column.ColumnName];
                if (val == DBNull.Value)
                {
                    val = null;
                }
                items.Add(val);
            }
            return items;
        }

        /// <summary>
        /// 1:1 detection is on when CreateRecordsForEachEntity is false. Child tables are emptied
        /// after merging, which is why the file is reloaded before each flattening.
        /// </summary>
        protected XmlDenormalizer CreateDenormalizer()
        {
            return new XmlDenormalizer(s_DataSet, !CreateRecordsForEachEntity) {CleanTablesAfterDenormalization = true};
        }

        /// <summary>
        /// Keeps the handle key in s_nextRecordState but sets its value to null, and leaves the
        /// schema in s_htExecuteSchema.
        /// </summary>
        public void PostExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query)
        {
            try
            {
                s_DataSet.Clear();

                s_nextRecordState[_nExecuteHandle] = null;
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex, "PostExecuteSqlStatement");
                _lastError = ex.Message;
            }
        }

        /// <summary>
        /// Appends one selected table named after the file without its extension, so
        /// "data/orders.xml" gives "orders". The caller's list must not be null.
        /// </summary>
        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {
            TableInfo tableInfo = new TableInfo();
            tableInfo.IsSelected = true;
            string tableName = System.IO.Path.GetFileNameWithoutExtension(Filename);
            tableInfo.DataTableName = tableName;
            tableInfo.DisplayName = tableInfo.DataTableName;
            _lstTables.Add(tableInfo);

            return true;
        }

        public void RemovePasswords()
        {
        }

        public void SetCredentials(string _strUserId, string _strPassword)
        {
        }

        /// <summary>
        /// Reports success without adding any views.
        /// </summary>
        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            return true;
        }

        public bool CanUnderstandSql { get; }
        public bool HasMultipleCatalogs { get; }
        public bool CanPerformFilter { get; }
        public bool DataDoesNotMatchSchema { get; }
        public SqlCreationFlags SqlCreationFlags { get; set; }
        public SelectMaxRowsMode SelectMaxRowsMode { get; set; }
        public SupportedJoinOperators SupportedJoinOperators { get; set; }
        public string TableBeginQuoteChar { get; set; }
        public string TableEndQuoteChar { get; set; }
        public string ColumnBeginQuoteChar { get; set; }
        public string ColumnEndQuoteChar { get; set; }
        public string AliasQuoteChar { get; set; }
        public string Filename { get; set; }
        public JsonXmlFileDatabaseFormat Format { get; set; }
        public bool CreateRecordsForEachEntity { get; set; }
        private string Loadpath { get; set; }
        #endregion

        /// <summary>
        /// Both tables are keyed by execute handle and are shared across all instances.
        /// </summary>
        private static Hashtable s_htExecuteSchema = new Hashtable();
        private static Hashtable s_nextRecordState = new Hashtable();
        private static int s_ExecuteHandle = 0;

        /// <summary>
        /// Each database object has its own data set, which the static handle tables above do not
        /// share.
        /// </summary>
        protected DataSet s_DataSet = new DataSet();

        /// <summary>
        /// The returned path is the file actually opened, which for JSON is the converted temporary
        /// file.
        /// </summary>
        private static string LoadXmlDataToDataSet(DataSet dataSet, string xmlFilename, JsonXmlFileDatabaseFormat format)
        {
            string loadPath = xmlFilename;

            if (format == JsonXmlFileDatabaseFormat.Json)
            {
                loadPath = ConvertJsonToXml(xmlFilename);
            }

            using (var stream = File.OpenRead(loadPath))
            {
                dataSet.LoadXml(stream);
            }

            return loadPath;
        }

        private static string ConvertJsonToXml(string jsonPath)
        {
            var xDocument = DeserializeXNode(AddRootObjectToJsonFile(jsonPath));

            // GetTempFileName creates a new empty file for each conversion, and the XML overwrites
            // it.
            var path = System.IO.Path.GetTempFileName();
            xDocument.Save(path);
            return path;
        }

        /// <summary>
        /// EncodeSpecialCharacters makes characters such as '@', '$' or ':' in JSON property names
        /// part of the element names, instead of turning them into attributes, namespaces or
        /// directives.
        /// </summary>
        private static XDocument DeserializeXNode(string json)
        {
            var settings = new JsonSerializerSettings
            {
                Converters =
                {
                    new XmlNodeConverter {EncodeSpecialCharacters = true}
                }
            };

            return JsonConvert.DeserializeObject<XDocument>(json, settings);
        }

        /// <summary>
        /// XmlNodeConverter needs a single root property. An array [1,2] becomes {"root": { "data":
        /// [1,2]}}, so its items turn into repeated data elements, and an object {"a":1} becomes
        /// {"root":{"a":1}}.
        /// </summary>
        private static string AddRootObjectToJsonFile(string jsonPath)
        {                       
            string json = File.ReadAllText(jsonPath);

            if (StartsWithArray(json))
            {
                json = "{\"root\": { \"data\": " + json + "}}";
            }
            else
            {
                json = "{\"root\":" + json + "}";
            }

            return json;
        }

        /// <summary>
        /// Decides by whichever of '{' or '[' appears first and ignores every other character. Text
        /// containing neither counts as not an array.
        /// </summary>
        private static bool StartsWithArray(string json)
        {
            var jsonMinified = json;
            foreach (char character in jsonMinified)
            {
                if (character == '{') return false;
                if (character == '[') return true;
            }

            return false;
        }

        /// <summary>
        /// Counts on a separate instance so this object's data set and handle state are left alone.
        /// The count is taken after flattening, so child rows of 1:N relations add to it. Returns
        /// null when the root table lookup gives null.
        /// </summary>
        public int? GetRecordsCount()
        {
            var database = new IZXmlFileDatabase(Filename, CreateRecordsForEachEntity);
            database.Format = Format;
            database.LoadXmlFile();

            var denomalizer = database.CreateDenormalizer();
            denomalizer.DenormalizeDataSet();
            var root = database.s_DataSet.GetRootTable();


            if (root != null)
            {
                return root.Rows.Count;
            }

            return null;
        }
    }
}
