/*
 * Presents an Excel file as an IPrinoNex data source through an ExcelReader: defined names and
 * sheets are listed as tables, and registered ranges as views. A query runs in three calls that
 * share a handle. PreExecuteSqlStatement resolves the first data table name as a defined name,
 * then a sheet, then a range, loads it into a DataTable, stores it in a static Hashtable under a
 * new handle and returns its schema. ExecuteSqlStatement pages rows out of that stored table, and
 * PostExecuteSqlStatement clears the entry. The SQL text is not used to pick the data, and the
 * catalog, formatting and table-reading members throw NotSupportedException.
 */
using PrinoNex.Model;
using PellaRa.DataLayer;
using IZLocalization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrinoNex.Implementation
{
    public class IZExcelFileDatabase : IPrinoNex
    {
        /// <summary>
        /// Shared by every instance and keyed by execute handle; PreExecuteSqlStatement adds an
        /// entry and PostExecuteSqlStatement sets its value to null.
        /// </summary>
        private static readonly Hashtable s_dataTable = new Hashtable();
        private string _lastError;
        /// <summary>
        /// Incremented before each use, so the first handle handed out is 1; being static, it keeps
        /// counting across instances.
        /// </summary>
        static int s_ExecuteHandle = 0;
        public ExcelReader ExcelReader { get; set; }

        /// <summary>
        /// These fixed flags state that date-time filters are unsupported and that callers must
        /// supply data types, data formats and visible-column lists.
        /// </summary>
        public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get; } = DateTimeFilterSyntaxMode.NotSupported;
        public bool MustSpecifyDataTypes { get; } = true;
        public bool MustSpecifyDataFormats { get; } = true;
        public bool IsFileDatabase { get; } = true;
        public bool NeedVisibleColumnInfo { get; } = true;

        public IZExcelFileDatabase(string filename)
        {
            Filename = filename;
            ExcelReader = new ExcelReader(filename);
        }

        /// <summary>
        /// Only checks that the file exists; the workbook itself is not opened again here.
        /// </summary>
        public bool TestConnection()
        {
            if (File.Exists(Filename))
            {
                return true;
            }
            _lastError = "Fehler: Datei existiert nicht";
            return false;
        }


        public string GetLastError()
        {
            return _lastError;
        }

        public string GetDisplayInfo(string _strCatalog, bool _fShortInfoOnly)
        {
            return "Excel ('" + Filename + "')";
        }

        /// <summary>
        /// Resolves the name in the same order as PreExecuteSqlStatement. If nothing matches, the
        /// list stays empty and true is returned; if a lookup returns null, ToList throws and the
        /// catch returns false.
        /// </summary>
        public bool ReadDataColumns(ref List<ColumnInfo> columnInfos, string catalogName, string tableName, string schemaName)
        {
            try
            {
                IList<DataColumn> columns = new List<DataColumn>();
                if (ExcelReader.IsDefinedName(tableName))
                {
                    columns = ExcelReader.GetColumnsFromDefinedName(tableName);
                }
                else if (ExcelReader.IsSheet(tableName))
                {
                    columns = ExcelReader.GetColumnsFromSheet(tableName);
                }
                else if (ExcelReader.IsRange(tableName))
                {
                    columns = ExcelReader.GetColumnsFromRange(tableName);
                }
                // The caller's list passed by ref is replaced by a new one, not appended to.
                columnInfos = new List<ColumnInfo>();
                Helper.CreateColumnInfos(columnInfos, columns.ToList());
            }
            catch (Exception ex)
            {
                IZDumpManager.WriteToDumpFile(ex.Message);
                return false;
            }
            return true;
        }

        public Hashtable GetConnectInfo(bool _fIncludePassword)
        {
            // Empty quote characters mean table and column names are used without quoting.
            var htProperties = new Hashtable
            {
                { "SqlCreationFlags", SqlCreationFlags },
                { "TableBeginQuoteChar", string.Empty },
                { "TableEndQuoteChar", string.Empty },
                { "ColumnBeginQuoteChar", string.Empty },
                { "ColumnEndQuoteChar", string.Empty },
                { "Filename", Filename }
            };

            return htProperties;
        }

        public bool NeedPassword()
        {
            return false;
        }

        public DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            throw new NotSupportedException();
        }

        public SqlCreationFlags SqlCreationFlags { get; set; } 

        public IList<DataRelationInfo> GetRelations(string catalog)
        {
            return new List<DataRelationInfo>();
        }

        public void SetHost(string strDatabaseSource)
        {
        }

        public void SetTimeout(int timeout)
        {
        }

        /// <summary>
        /// Only the first entry of DataTableInfoList is read, and _strSql is ignored. The handle is
        /// incremented even when no table is found, in which case nothing is stored and the schema
        /// has no rows.
        /// </summary>
        public int PreExecuteSqlStatement(PellaRa.DataLayer.IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumns, out DataTable schema)
        {
            s_ExecuteHandle++;
            // One schema row per column left after the visible-column filter, giving its name and
            // .NET type.
            schema = new DataTable();
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("DataType", typeof(Type));

            DataTable table = null;

            var dataTableName = query.DataTableInfoList[0].DataTableName;
            if (ExcelReader.IsDefinedName(dataTableName))
            {
                table = ExcelReader.GetDataTableFromDefinedName(dataTableName, _anVisibleColumns);
            }
            else if (ExcelReader.IsSheet(dataTableName))
            {
                table = ExcelReader.GetDataTableFromTable(dataTableName, _anVisibleColumns);
            }
            else if (ExcelReader.IsRange(dataTableName))
            {
                table = ExcelReader.GetDataTable(ExcelReader.GetRange(dataTableName), _anVisibleColumns);
            }

            if (table == null)
            {
                return s_ExecuteHandle;
            }
            foreach (DataColumn column in table.Columns)
            {
                schema.Rows.Add(column.ColumnName, column.DataType);
            }

            s_dataTable.Add(s_ExecuteHandle, table);
            return s_ExecuteHandle;
        }

        /// <summary>
        /// Captures the word after the first FROM, ignoring case: "SELECT a FROM Sheet1 WHERE b"
        /// gives "Sheet1", and text without FROM gives an empty string.
        /// </summary>
        public static string GetTableName(string strSql)
        {
            Regex reFrom = new Regex(@"FROM\s*(?<table>\b\w*\b)", RegexOptions.IgnoreCase);

            Match matFrom = reFrom.Match(strSql);

            if (!matFrom.Success)
                return string.Empty;

            return matFrom.Groups["table"].Value;
        }

        /// <summary>
        /// Copies rows from _nStartRecord up to, not including, the smaller of the row count and
        /// _nStartRecord + _nMaxRecords. With 25 rows, start 20 and max 10, rows 20 to 24 are
        /// copied. The record table is widened by numCompositeKeys, but each row supplies only the
        /// table's own values.
        /// </summary>
        public DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, PellaRa.DataLayer.IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys = 0)
        {
            DataRecordTable recordTable;
            try
            {
                // A handle that was never stored or was cleared yields null here, so reading
                // Columns throws and the method returns null with _lastError set.
                var table = (DataTable)s_dataTable[_nExecuteHandle];

                recordTable = new DataRecordTable(table.Columns.Count + numCompositeKeys);

                // Now add all the records

                int dataSize = Math.Min(table.Rows.Count, _nStartRecord + _nMaxRecords);
                for (int nRow = _nStartRecord; nRow < dataSize; nRow++)
                {
                    DataRow row = table.Rows[nRow];

                    recordTable.Add(row.ItemArray);
                }
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex, $"ExecuteSqlStatement _nExecuteHandle={_nExecuteHandle}, _nStartRecord={_nStartRecord}, _nMaxRecords='{_nMaxRecords}'");
                _lastError = ex.Message;

                recordTable = null;
            }
            return recordTable;
        }

        public void PostExecuteSqlStatement(int _nExecuteHandle, PellaRa.DataLayer.IDataQueryInfo query)
        {
            try
            {
                // The key stays in the Hashtable with a null value, so a later ExecuteSqlStatement
                // with this handle ends in its catch block.
                s_dataTable[_nExecuteHandle] = null;
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex, "PostExecuteSqlStatement");
                _lastError = ex.Message;
            }
        }

        /// <summary>
        /// Appends to the caller's list without clearing it; defined names come first, then sheet
        /// names, so a name that is both appears twice. GetSheetNames swallows its errors and
        /// returns an empty list.
        /// </summary>
        public bool ReadDataTables(string _strCatalog, ref List<TableInfo> _lstTables, bool _fIncludeSystemTables)
        {
            var names = ExcelReader.GetDefinedNames();
            _lstTables.AddRange(names.Select(definedName => new TableInfo { DataTableName = definedName, DisplayName = definedName }));

            var sheetNames = ExcelReader.GetSheetNames();
            _lstTables.AddRange(sheetNames.Select(table => new TableInfo { DataTableName = table, DisplayName = table }));
            return true;
        }

        public bool ReadDataViews(string _strCatalog, ref List<TableInfo> _lstViews, bool _fIncludeSystemViews)
        {
            var names = ExcelReader.GetRanges();
            if (names == null)
            {
                return true;
            }
            // Each registered RangeInformation becomes one view, marked as selected.
            foreach (var name in names)
            {
                // The range's display name is also its data table name, the name that IsRange and
                // GetRange resolve when the view is read.
                var tableInfo = new TableInfo
                {
                    DataTableName = name.DisplayName,
                    DisplayName = name.DisplayName,
                    IsSelected = true,
                };

                _lstViews.Add(tableInfo);
            }
            return true;
        }

        /// <summary>
        /// These get-only auto-properties have no initializer and are never assigned, so each reads
        /// false.
        /// </summary>
        public bool CanUnderstandSql
        {
            get;
        }

        public bool HasMultipleCatalogs
        {
            get;
        }

        public bool CanPerformFilter
        {
            get;
        }

        public bool DataDoesNotMatchSchema
        {
            get;
        }

        public SelectMaxRowsMode SelectMaxRowsMode
        {
            get;
            set;
        }

        public SupportedJoinOperators SupportedJoinOperators
        {
            get;
            set;
        }

        public string TableBeginQuoteChar
        {
            get;
            set;
        }

        public string TableEndQuoteChar
        {
            get;
            set;
        }

        public string ColumnBeginQuoteChar
        {
            get;
            set;
        }

        public string ColumnEndQuoteChar
        {
            get;
            set;
        }

        public string AliasQuoteChar
        {
            get;
            set;
        }

        public string Filename
        {
            get;
            set;
        }

        /// <summary>
        /// Value formatting is not supported, since no SQL text is ever built for this source.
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
    }
}
