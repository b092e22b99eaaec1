/*
 * Presents one remote project, reached through an API proxy built from a URL and a token, as a
 * single-table data source behind the IPrinoNex interface. Project metadata (project, attribute
 * list, record count, attribute groups) is saved into and restored from a Hashtable as JSON, and
 * the proxy is rebuilt whenever the token changes. Queries run in three steps:
 * PreExecuteSqlStatement builds a string-column schema from Attributes, ExecuteSqlStatement
 * downloads the whole content once into Contents and serves row windows from that cache, and
 * PostExecuteSqlStatement does nothing. GetContent downloads columns in chunks sized by a cell
 * budget. Many SQL-oriented members throw NotSupportedException or do nothing.
 */
using PrinoNex.Model;
using PellaRa.DataLayer;
using IZLocalization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Collections;

namespace PrinoNex
{
    public class IZGalvelioApiDatabase : IPrinoNex
    {
        private readonly string token;

        //in future this could maybe be loaded from globals
        private const int MAX_CELLS_PER_DOWNLOAD_ITERATION = 4000000;

        /// <summary>
        /// Every remote call goes through this proxy. It takes the token at construction, so
        /// RemovePasswords and SetCredentials replace it to make a token change take effect.
        /// </summary>
        private IApiProxy galvelioProxy;

        /// <summary>
        /// Holds the message of the most recent exception caught by the query and column methods.
        /// Success never clears it, so it may describe an earlier failure.
        /// </summary>
        private string lastError;

        /// <summary>
        /// Only the URL and token are set here; ProjectDto, Attributes, AttributeGroups and
        /// NumberOfRecords stay unset until ReadConnectInfo runs or a caller assigns them.
        /// </summary>
        public IZGalvelioApiDatabase(string apiUrl, string token)
        {
            this.ApiUrl = apiUrl;
            this.Token = token;
            galvelioProxy = new GalvelioProxy(ApiUrl, token);
        }

        #region IPrinoNex implementations (MainInterface)

        /// <summary>
        /// The token is written only when _fIncludePassword is true. The metadata is stored as JSON
        /// strings so ReadConnectInfo can rebuild it. The quote-character entries are always empty,
        /// whatever the quote properties hold.
        /// </summary>
        public Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            return new Hashtable()
            {
                {"Token", _fIncludePassword ? this.Token : string.Empty},
                {"ApiUrl", this.ApiUrl},
                {"ProjectDto",JsonConvert.SerializeObject(this.ProjectDto)},
                {"Attributes",JsonConvert.SerializeObject(this.Attributes)},
                {"NumberOfRecords",JsonConvert.SerializeObject(this.NumberOfRecords)},
                {"AttributeGroups",JsonConvert.SerializeObject(this.AttributeGroups)},

                {"SqlCreationFlags", this.SqlCreationFlags},
                {"TableBeginQuoteChar",string.Empty },
                {"TableEndQuoteChar",string.Empty },
                {"ColumnBeginQuoteChar",string.Empty },
                {"ColumnEndQuoteChar",string.Empty },
                {"Filename",Filename },
            };
        }

        /// <summary>
        /// Only the JSON metadata is restored here; Token and ApiUrl are not read back, so
        /// credentials must come through SetCredentials. A missing ProjectDto, Attributes or
        /// NumberOfRecords key makes ToString throw.
        /// </summary>
        public void ReadConnectInfo(Hashtable htConnectInfo)
        {
            this.ProjectDto = JsonConvert.DeserializeObject<GalvelioProjectDto>(htConnectInfo["ProjectDto"].ToString());
            this.Attributes = JsonConvert.DeserializeObject<List<AttributeDto>>(htConnectInfo["Attributes"].ToString());
            this.NumberOfRecords = JsonConvert.DeserializeObject<int>(htConnectInfo["NumberOfRecords"].ToString());
            // When the AttributeGroups key is absent, the Attributes JSON is deserialized as the
            // attribute-group list instead.
            this.AttributeGroups = JsonConvert.DeserializeObject<List<JalvoNixAttributeGroupDto>>((htConnectInfo["AttributeGroups"] ?? htConnectInfo["Attributes"]).ToString());
        }

        /// <summary>
        /// Both parameters are ignored; the text depends only on the project name.
        /// </summary>
        public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            if (ProjectDto == null)
            {
                return string.Empty;
            }

            return $"GalvelioAPI: {ProjectDto.ProjectName}";
        }

        /// <summary>
        /// The token acts as the password, so one is always asked for.
        /// </summary>
        public bool NeedPassword()
        {
            return true;
        }

        public void RemovePasswords()
        {
            Token = string.Empty;
            galvelioProxy = new GalvelioProxy(ApiUrl, Token);
        }

        public void SetCredentials(string _strUserId, string _strPassword)
        {
            // The user id is ignored. The password becomes the token, and a new proxy is built so
            // later calls send it.
            Token = _strPassword;
            galvelioProxy = new GalvelioProxy(ApiUrl, Token);
        }

        /// <summary>
        /// SQL text, catalog and visible columns are ignored. The schema has one column per
        /// attribute, in Attributes order, and Columns.Add(name) gives each the string type. The
        /// handle is always 1, even when the try block fails and leaves _dtSchema null, for example
        /// when Attributes is null or has duplicate names.
        /// </summary>
        public int PreExecuteSqlStatement(IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumns, out DataTable _dtSchema)
        {
            int nExecuteHandle = 1;
            _dtSchema = null;

            try
            {
                // Gather columns
                DataTable dtData = new DataTable();
                dtData.BeginLoadData();
                foreach (AttributeDto columnInfo in Attributes)
                {
                    dtData.Columns.Add(columnInfo.Name);
                }
                dtData.EndLoadData();
                // A reader over the empty table yields a schema table with one row per column.
                _dtSchema = dtData.CreateDataReader().GetSchemaTable();
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex, "ExecuteSqlStatement _strSql='" + _strSql + "'");
                this.lastError = ex.Message;
            }

            return nExecuteHandle;
        }

        /// <summary>
        /// The handle and query are ignored. Rows come from the cached Contents. Example: 250
        /// cached rows, _nStartRecord 200, _nMaxRecords 100 gives end min(250, 300) = 250, so rows
        /// 200 to 249 are copied. A start at or past the end gives an empty table. On failure it
        /// returns null and sets lastError.
        /// </summary>
        public DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys = 0)
        {
            DataRecordTable drt;
            try
            {
                // The download runs only while Contents is null. After the project or attributes
                // change, Contents must be set to null again to fetch fresh data.
                if (Contents == null)
                {
                    Contents = GetContent(ProjectDto, Attributes, NumberOfRecords);
                }

                // The width comes from the downloaded attribute list, not from the Attributes
                // property.
                drt = new DataRecordTable(Contents.Attributes.Count);
                int recordsToReadEnd = Math.Min(Contents.Values.Count, _nStartRecord + _nMaxRecords);
                // Transfer the desired rows to the result record table
                for (int n = _nStartRecord; n < recordsToReadEnd; n++)
                {
                    drt.Add(Contents.Values[n]);
                }
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex, string.Format("ExecuteSqlStatement _nExecuteHandle={0}, _nStartRecord={1}, _nMaxRecords='{2}'", _nExecuteHandle, _nStartRecord, _nMaxRecords));
                drt = null;
                this.lastError = ex.Message;
            }
            return drt;
        }

        public void PostExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query)
        {
            // Nothing to do
        }

        public bool TestConnection()
        {
            // These wrappers block on the proxy's tasks through Result, so a failure surfaces as
            // an AggregateException.
            return this.galvelioProxy.TestConnection().Result;
        }

        public List<GalvelioProjectDto> GetProjects()
        {
            return this.galvelioProxy.GetProjects().Result;
        }

        public List<AttributeDto> GetAttributes(GalvelioProjectDto projectDto)
        {
            return this.galvelioProxy.GetAttributes(projectDto).Result;
        }

        public List<JalvoNixAttributeGroupDto> GetAttributeGroups(GalvelioProjectDto projectDto)
        {
            return this.galvelioProxy.GetAttributeGroups(projectDto).Result;
        }

        public int GetNumberOfRecords(string projectId)
        {
            return this.galvelioProxy.GetNumberOfRecords(projectId).Result;
        }

        public JalvoNixContentDto GetContent(GalvelioProjectDto projectDto, List<AttributeDto> attributeDtos, int numberOfRecords)
        {
            JalvoNixContentDto content = new JalvoNixContentDto();
            int attributeIndex = 0;

            // The cell budget is split across records. Example: 10,000 records gives 4,000,000 /
            // 10,000 = 400 attributes per request, so 1,000 attributes take requests of 400, 400
            // and 200. Zero records clamps the divisor to 1. More than 4,000,000 records clamps
            // the step to 1 attribute.
            int stepSize = Math.Max(1, MAX_CELLS_PER_DOWNLOAD_ITERATION / Math.Max(1, numberOfRecords));
            List<string[]> recordValues = new List<string[]>();
            // Rows are preallocated at full width so each chunk can fill its own column range.
            for (int i = 0; i < numberOfRecords; i++)
            {
                recordValues.Add(new string[attributeDtos.Count]);
            }

            while (attributeIndex < attributeDtos.Count)
            {
                // Shrinks the last chunk to the attributes that remain, so GetRange stays in
                // bounds.
                if (attributeIndex + stepSize > attributeDtos.Count)
                {
                    stepSize = attributeDtos.Count - attributeIndex;
                }


                ContentRequestDto galvelioDto = new ContentRequestDto
                {
                    Project = projectDto,
                    Attributes = attributeDtos.GetRange(attributeIndex, stepSize),
                };

                // GetAwaiter().GetResult() blocks and rethrows the proxy's original exception, not
                // an AggregateException.
                JalvoNixContentDto chunkContent = this.galvelioProxy.GetContents(galvelioDto).GetAwaiter().GetResult();


                // Attributes are appended in chunk order, so content.Attributes lines up with the
                // column positions written into the rows.
                content.Attributes.AddRange(chunkContent.Attributes);
                for (int x = 0; x < chunkContent.Values.Count; x++)
                {
                    if (x >= recordValues.Count)
                    {
                        recordValues.Add(new string[attributeDtos.Count]);
                    }
                    // Every chunk row must hold at least stepSize values, or the indexer throws.
                    for (int z = 0; z < stepSize; z++)
                    {
                        // The chunk's column z is written into the overall column attributeIndex +
                        // z, so column order depends on the order of the requested range. A chunk
                        // with more rows than numberOfRecords gets extra rows added above.
                        recordValues[x][attributeIndex + z] = chunkContent.Values[x][z];
                    }
                }

                // The next request starts right after the columns just filled.
                attributeIndex += stepSize;
            }

            content.Values = recordValues;

            return content;
        }

        /// <summary>
        /// Catalog, table and schema names are ignored; the caller's list is replaced. Every
        /// attribute is reported as a String column. A null Attributes is caught and yields false.
        /// </summary>
        public bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, string _strCatalog, string _strTableName, string _strSchemaName)
        {
            _lstColumnInfo = new List<ColumnInfo>();
            try
            {
                foreach (var dto in this.Attributes)
                {
                    ColumnInfo item = new ColumnInfo
                    {
                        ColumnName = dto.Name,
                        DBTypeName = string.Empty,
                        DataType = ColumnDataType.String,
                        Remarks = string.Empty
                    };

                    _lstColumnInfo.Add(item);
                }
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
                this.lastError = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null until the first caught exception.
        /// </summary>
        public string GetLastError()
        {
            return this.lastError;
        }

        // IPrinoNexProperties
        public bool CanUnderstandSql { get; }
        /// <summary>
        /// These get-only properties are never assigned, so they report false or the enum default.
        /// </summary>
        public bool HasMultipleCatalogs { get; }
        public bool CanPerformFilter { get; }
        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get; }
        public bool MustSpecifyDataTypes { get; }
        public bool MustSpecifyDataFormats { get; }
        public bool IsFileDatabase { get; }
        public bool NeedVisibleColumnInfo { get; }
        public bool DataDoesNotMatchSchema { get; }

        /// <summary>
        /// This is the only capability property that GetConnectInfo writes.
        /// </summary>
        public SqlCreationFlags SqlCreationFlags { get; set; }

        public SelectMaxRowsMode SelectMaxRowsMode { get; set; }

        public SupportedJoinOperators SupportedJoinOperators { get; set; }

        /// <summary>
        /// These setters do not change GetConnectInfo, which always writes empty quote strings.
        /// </summary>
        public string TableBeginQuoteChar { get; set; }
        public string TableEndQuoteChar { get; set; }
        public string ColumnBeginQuoteChar { get; set; }
        public string ColumnEndQuoteChar { get; set; }
        public string AliasQuoteChar { get; set; }

        public string Filename { get; set; }
        public string Token { get; set; }
        public string ApiUrl { get; set; }

        /// <summary>
        /// Cache filled by the first ExecuteSqlStatement and reused by later calls.
        /// </summary>
        public JalvoNixContentDto Contents { get; set; }

        public List<AttributeDto> Attributes { get; set; }

        public List<JalvoNixAttributeGroupDto> AttributeGroups { get; set; }

        /// <summary>
        /// Sizes the row buffers and the download step in GetContent.
        /// </summary>
        public int NumberOfRecords { get; set; }

        public GalvelioProjectDto ProjectDto { get; set; }

        #endregion

        #region IPrinoNex implementations (need planning/implementation/rework)

        /// <summary>
        /// The source has one table, so there are no relations.
        /// </summary>
        public IList<DataRelationInfo> GetRelations(string catalog)
        {
            return new List<DataRelationInfo>();
        }

        /// <summary>
        /// Has no effect; the host comes from ApiUrl, passed to the constructor.
        /// </summary>
        public void SetHost(string strDatabaseSource)
        {
        }

        /// <summary>
        /// Has no effect; no timeout is passed to the proxy.
        /// </summary>
        public void SetTimeout(int timeout)
        {
        }

        /// <summary>
        /// The project is the one table of this source, named after the project as the project
        /// wizard page names it.
        /// </summary>
        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {
            if (ProjectDto == null)
            {
                return false;
            }
            // Appends to the caller's list without clearing it.
            _lstTables.Add(new TableInfo() { DataTableName = ProjectDto.ProjectName, DisplayName = ProjectDto.ProjectName, IsSelected = true });
            return true;
        }

        /// <summary>
        /// Reports success without adding any views.
        /// </summary>
        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            return true;
        }

        public bool ReadCatalogs(ref System.Collections.Specialized.StringCollection _collstrCatalogs)
        {
            throw new NotSupportedException();
        }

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

        /// <summary>
        /// Raw SQL is not supported; only the handle-based ExecuteSqlStatement returns data.
        /// </summary>
        public DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            throw new NotSupportedException();
        }

        public string GetSelectStatement(string _strTableName, System.Collections.Specialized.StringCollection _collstrColumnNames)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The formatting helpers throw, as does the SQL-string overload above, in line with
        /// CanUnderstandSql staying false.
        /// </summary>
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
