/*
 * Describes one query over a data source (its tables, joins, table visiting route and SQL) and
 * runs it against that source's database in three calls that must come in order. PreExecuteQuery
 * builds or keeps the SQL and gets an execute handle plus the result schema. ExecuteQuery uses
 * that handle to read a block of rows into DataRecordTable, and PostExecuteQuery releases the
 * handle and drops the rows. Column positions are counted only over columns that are both
 * VisibleInJalvoNix and ValidJalvoNixDataType, in the data source's DataColumnInfoOrderList order
 * when there is one and otherwise table by table. Each composite key gets a string-typed schema
 * row at its position, which ExecuteQuery fills with tab-joined base column values. The typed
 * array getters copy a row range of one column into caller arrays, and Serialize and Deserialize
 * write and read the description in one fixed binary order gated by a version string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using PrinoNex;

using IZLocalization;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Holds the rows of at most one execution at a time, since each ExecuteQuery replaces
    /// DataRecordTable.
    /// </summary>
    [DebuggerDisplay("{DisplayName}")]
    class DataQueryInfo : IDataQueryInfo
    {
        /// <summary>
        /// Set to a new Guid on construction and replaced by the stored value in Deserialize.
        /// </summary>
        public Guid UniqueID { get; set; }

        private string m_strDisplayName;
        /// <summary>
        /// On first read with no name set, takes the first table's name and caches it; with an
        /// empty table list and no name this read fails on the index.
        /// </summary>
        public string DisplayName { get { if (m_strDisplayName == null) m_strDisplayName = this.DataTableInfoList[0].DataTableName; return m_strDisplayName; } set { m_strDisplayName = value; } }

        /// <summary>
        /// Rebuilt by PreExecuteQuery on every call unless the join designer marks the statement as
        /// user defined; Deserialize may also restore it.
        /// </summary>
        public string SqlStatement { get; set; } = string.Empty;

        /// <summary>
        /// Only persisted here: written as a count followed by each int when the version string
        /// allows it.
        /// </summary>
        public List<int>    TableVisitingRoute { get; set; } = new List<int>();
        public IDataTableInfoList DataTableInfoList { get; set; } = PellaRaFactory.CreateDataTableInfoList();
        public IDataJoinInfoList DataJoinInfoList { get; set; } = PellaRaFactory.CreateDataJoinInfoList();
        /// <summary>
        /// Rows of the last ExecuteQuery; null before the first execution and after
        /// PostExecuteQuery, in which case GetNumDataRows gives 0 and the array getters write
        /// nothing.
        /// </summary>
        public DataRecordTable DataRecordTable { get; set; }

        /// <summary>
        /// A backing field is needed because PreExecuteQuery passes the schema as an out argument,
        /// which a property cannot be.
        /// </summary>
        private DataTable m_dtSchema;
        public DataTable DataTableSchema { get { return m_dtSchema; } set { m_dtSchema = value; } }

        /// <summary>
        /// Copied from the database after each successful ExecuteQuery.
        /// </summary>
        public bool DataDoesNotMatchSchema { get; set; }

        /// <summary>
        /// Supplies the database, the catalog name and the optional saved column order on which all
        /// position counting in this class depends.
        /// </summary>
        public IDataSourceInfo DataSourceInfo { get; set; }
        /// <summary>
        /// Receives LastError on each failure and decides, through UserDefinedSqlStatement, whether
        /// the SQL is regenerated.
        /// </summary>
        public IJoinDesignerManager JoinDesignerManager { get; set; }

        internal DataQueryInfo(IJoinDesignerManager _mngrJoinDesigner, IDataSourceInfo _infoDataSource)
        {
            UniqueID = Guid.NewGuid();

            JoinDesignerManager = _mngrJoinDesigner;
            DataSourceInfo      = _infoDataSource;
        }

        /// <summary>
        /// Returns the execute handle, which is positive on success and 0 when the call failed or
        /// threw. On failure it has already shown an error form, set JoinDesignerManager.LastError
        /// and dumped it, so callers only need to test the handle before calling ExecuteQuery.
        /// </summary>
        public int PreExecuteQuery()
        {
            int nExecuteHandle=0;
            bool fSuccess=true;
            try
            {
                IPrinoNex iDatabase = DataSourceInfo.Database;
                
                if (!JoinDesignerManager.UserDefinedSqlStatement)
                    SqlStatement = SqlGenerator.GenerateSQLStatementForQuery(this, SqlCreationFlags.CreateForDataAccessLayer);

                // Dump failures are swallowed so that diagnostic output cannot stop execution.
                if (IZDumpManager.DumpMode != DumpMode.None)
                    try { IZDumpManager.DumpInfoText("PreExecuteQuery " + DataSourceInfo.Database.GetDisplayInfo(DataSourceInfo.CatalogName, false) + Environment.NewLine + SqlStatement + Environment.NewLine); }
                    catch { }

                // Left null when the database does not ask for visible column info, so the list is
                // only built and passed when the database needs it.
                List<int> vinVisibleColumns = null;
                
                if (iDatabase.NeedVisibleColumnInfo)
                    vinVisibleColumns = new List<int>();

                List<int> vinCompositeKeyColumns = new List<int>();

                // j counts every column and is the raw index stored in vinVisibleColumns. l counts
                // only visible columns of a valid type, so each composite key is recorded at its
                // position in the visible result. Example: visible A, composite key K, visible B
                // gives K the value 1, since only A was counted before it.
                int j = 0;
                int l = 0;

                if (DataSourceInfo.DataColumnInfoOrderList == null)
                {
                    foreach (IDataTableInfo tablei in DataTableInfoList)
                    {
                        foreach (IDataColumnInfo ti in tablei.DataColumnInfoList)
                        {
                            if (iDatabase.NeedVisibleColumnInfo && ti.VisibleInJalvoNix)
                                vinVisibleColumns.Add(j);

                            if (ti.IsCompositeKey)
                                vinCompositeKeyColumns.Add(l);

                            if (ti.VisibleInJalvoNix && ti.ValidJalvoNixDataType)
                                l++;

                            j++;
                        }
                    }
                }
                else
                {
                    // Same counting as above but in the saved column order; IDs that no table
                    // knows are skipped and advance neither counter.
                    foreach (Guid guidCIOrder in DataSourceInfo.DataColumnInfoOrderList)
                    {
                        IDataColumnInfo iColumn = FindDataColumnByUniqueID(guidCIOrder);
                        if (iColumn != null)
                        {
                            if (iDatabase.NeedVisibleColumnInfo && iColumn.VisibleInJalvoNix)
                                vinVisibleColumns.Add(j);

                            if (iColumn.IsCompositeKey)
                                vinCompositeKeyColumns.Add(l);

                            if (iColumn.VisibleInJalvoNix && iColumn.ValidJalvoNixDataType)
                                l++;

                            j++;
                        }
                    }
                }

                // The database fills m_dtSchema through the out argument; a handle of 0 or less
                // counts as failure.
                nExecuteHandle = iDatabase.PreExecuteSqlStatement(this, SqlStatement, DataSourceInfo.CatalogName, vinVisibleColumns, out m_dtSchema);
                fSuccess = nExecuteHandle > 0;

                if (fSuccess)
                {
                    // Composite keys are walked table by table and matched to
                    // vinCompositeKeyColumns by their running number icomp. Each gets a
                    // string-typed schema row inserted at its recorded position, or appended when
                    // none was recorded. Recorded positions never decrease because l only grows,
                    // so an insert does not move rows inserted before it.
                    int icomp = -1;
                    foreach (IDataTableInfo tableInfo in DataTableInfoList)
                    {
                        foreach (IDataCompositeKeyColumnInfo columnInfo in tableInfo.GetCompositeKeyColumns())
                        {
                            icomp++;
                            DataRow row = DataTableSchema.NewRow();
                            row["ColumnName"] = ((IDataColumnInfo)columnInfo).ColumnName;
                            row["DataType"] = typeof(string);
                            if (icomp < vinCompositeKeyColumns.Count && vinCompositeKeyColumns[icomp] >= 0)
                                DataTableSchema.Rows.InsertAt(row, vinCompositeKeyColumns[icomp]);
                            else
                                DataTableSchema.Rows.Add(row);
                        }
                    }
                }

                if (!fSuccess)
                {
                    // Failure without an exception: the message uses the database's own last error
                    // text together with the catalog display info and the SQL.
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ExecuteSqlError"),
                                                            iDatabase.GetLastError(),
                                                            iDatabase.GetDisplayInfo(DataSourceInfo.CatalogName, false),
                                                            this.SqlStatement);

                    JoinDesignerManager.LastError = string.Format(IZResourceManager.GetString("Database.ExecuteSqlError") + ":\r\n\r\n{0}\r\n\r\nSQL-Statement:\r\n{1}\r\n", iDatabase.GetLastError(), this.SqlStatement);
                    IZDumpManager.DumpInfoText(JoinDesignerManager.LastError);
                }
            }
            catch (Exception e)
            {
                string message = e.Message;

                string catalogName = DataSourceInfo == null ? string.Empty : DataSourceInfo.CatalogName;

                JoinDesignerManager.LastError = string.Format(IZResourceManager.GetString("Database.ExecuteSqlError") + "\r\n\r\n{0}\r\n\r\nSQL-Statement:\r\n{1}\r\n", e.Message, this.SqlStatement);
                IZDumpManager.DumpException(e, JoinDesignerManager.LastError);

                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ExecuteSqlError"),
                                                        e.Message,
                                                        DataSourceInfo.Database != null ? DataSourceInfo.Database.GetDisplayInfo(catalogName, false) : string.Empty,
                                                        this.SqlStatement);

                // Forces the result to 0 whatever handle had been obtained before the exception.
                fSuccess = false;
                nExecuteHandle = 0;
            }
            return nExecuteHandle;
        }

        /// <summary>
        /// Reads up to _nMaxRecords rows from _nStartRecord using a handle from PreExecuteQuery,
        /// stores them in DataRecordTable and then fills each composite key column. Returns false
        /// and reports the error when no table came back or an exception was thrown. _nRecordsRead
        /// stays 0 unless rows were read.
        /// </summary>
        public bool ExecuteQuery(int _nExecuteHandle, int _nStartRecord, int _nMaxRecords, out int _nRecordsRead)
        {
            _nRecordsRead = 0;
            bool fSuccess = true;
            string strSqlStatement = string.Empty;
            try
            {
                // Keys are the visible-column positions of the composite keys. Keys that resolve
                // to -1 are only counted, since they get no slot to fill below.
                Dictionary<int, IDataCompositeKeyColumnInfo> infoCompositeKeyDictionary = new Dictionary<int, IDataCompositeKeyColumnInfo>();
                int cnUnplacedCompositeKeys = 0;
                foreach (IDataTableInfo tableList in DataTableInfoList)
                {
                    foreach (IDataCompositeKeyColumnInfo infoCompositeKey in tableList.GetCompositeKeyColumns())
                    {
                        // Gives the key's position among visible columns of a valid type, or -1
                        // when it is hidden or missing; two keys with the same position would make
                        // Add throw into the outer catch.
                        int nClmCompositeKeyIndex = this.GetClmCompositeKeyIndex(infoCompositeKey);
                        if (nClmCompositeKeyIndex < 0)
                            cnUnplacedCompositeKeys++;
                        else
                            infoCompositeKeyDictionary.Add(nClmCompositeKeyIndex, infoCompositeKey);
                    }
                }
                // The database is told the total number of composite keys, whether they have a
                // position or not.
                int cnCompositeKeys = infoCompositeKeyDictionary.Count + cnUnplacedCompositeKeys;
                IPrinoNex iDatabase = DataSourceInfo.Database;
                // A null result from the database means the read failed.
                this.DataRecordTable = iDatabase.ExecuteSqlStatement(_nExecuteHandle, this, _nStartRecord, _nMaxRecords, cnCompositeKeys);
                fSuccess = this.DataRecordTable != null;

                if (fSuccess)
                {
                    _nRecordsRead = this.DataRecordTable.RowCount;

                    DataDoesNotMatchSchema = iDatabase.DataDoesNotMatchSchema;
                }

                if (fSuccess)
                {
                    try
                    {
                        // Keys are handled in ascending position so that each opened slot lands at
                        // its final index. Opening a slot shifts only later values, and the later
                        // keys' positions already count the earlier keys.
                        foreach (KeyValuePair<int, IDataCompositeKeyColumnInfo> kvp in infoCompositeKeyDictionary.OrderBy(t => t.Key))
                        {
                            IDataCompositeKeyColumnInfo infoCompositeKey = kvp.Value;

                            if (infoCompositeKey != null)
                            {
                                int nClmCompositeKeyIndex = GetClmCompositeKeyIndex(infoCompositeKey);

                                if (nClmCompositeKeyIndex >= 0)
                                {
                                    foreach (object[] values in this.DataRecordTable)
                                    {
                                        int cnRecordValues = this.DataRecordTable.ColumnCount;
                                        int cnColumns = values.Length;

                                        // Opens the slot by moving every value after
                                        // nClmCompositeKeyIndex one place right, walking from the
                                        // end backwards, which drops the last value. Example: [a,
                                        // b, c, d] with index 1 becomes [a, b, b, c], and index 1
                                        // is then overwritten with the key string.
                                        for (int icol = Math.Min(cnRecordValues, cnColumns) - 1; icol > nClmCompositeKeyIndex; icol--)
                                            values[icol] = values[icol - 1];

                                        // Base column values are joined with a tab between them;
                                        // base columns that cannot be located are left out.
                                        // Example: base values 7 and X give 7, a tab, then X.
                                        string strCompositeKey = string.Empty;
                                        bool checkFirstKeyValue = true;

                                        for (int i = 0; i < infoCompositeKey.BaseColumnList.Count; i++)
                                        {
                                            string strColumnName = infoCompositeKey.BaseColumnNameList[i];
                                            Guid baseColumnUniqueId = infoCompositeKey.BaseColumnList[i];
                                            // The ordinal comes from the unique ID first and falls
                                            // back to a case-insensitive name match in the schema.
                                            // A value that cannot be read is skipped silently, but
                                            // the tab before it is still added.
                                            int nColumnOrdinal = GetColumnOrdinalByUniqueID(baseColumnUniqueId);

                                            if (nColumnOrdinal < 0)
                                                nColumnOrdinal = GetColumnOrdinalByColumnName(strColumnName, infoCompositeKey);

                                            if (nColumnOrdinal >= 0)
                                            {
                                                if (!checkFirstKeyValue)
                                                    strCompositeKey += "\t";

                                                try { strCompositeKey += values[nColumnOrdinal].ToString(); }
                                                catch { }
                                                checkFirstKeyValue = false;
                                            }
                                        }
                                        values[nClmCompositeKeyIndex] = strCompositeKey;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception excpt)
                    {
                        // Failures while building composite keys are only dumped; the rows stay in
                        // DataRecordTable and the method still reports success.
                        IZDumpManager.DumpException(excpt, this.JoinDesignerManager.LastError);
                    }

                }
                if (!fSuccess)
                {
                    PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ExecuteSqlError"),
                                                            iDatabase.GetLastError(),
                                                            iDatabase.GetDisplayInfo(DataSourceInfo.CatalogName, false),
                                                            this.SqlStatement);

                    JoinDesignerManager.LastError = string.Format(IZResourceManager.GetString("Database.ExecuteSqlError") + ":\r\n\r\n{0}\r\n\r\nSQL-Statement:\r\n{1}\r\n", iDatabase.GetLastError(), this.SqlStatement);
                    IZDumpManager.DumpInfoText(JoinDesignerManager.LastError);
                }
            }
            catch (Exception e)
            {
                string message = e.Message;
                string catalogName = DataSourceInfo == null ? string.Empty : DataSourceInfo.CatalogName;

                JoinDesignerManager.LastError = string.Format(IZResourceManager.GetString("Database.ExecuteSqlError") + "\r\n\r\n{0}\r\n\r\nSQL-Statement:\r\n{1}\r\n", e.Message, strSqlStatement);
                IZDumpManager.DumpException(e, JoinDesignerManager.LastError);

                PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.ExecuteSqlError"),
                                                        e.Message,
                                                        DataSourceInfo.Database != null ? DataSourceInfo.Database.GetDisplayInfo(catalogName, false) : string.Empty,
                                                        strSqlStatement);

                fSuccess = false;
            }
            return fSuccess;
        }
        /// <summary>
        /// With a saved order, returns the ID's position among the ordered IDs that resolve to
        /// visible columns. With no saved order, or when the ID is not found there, it returns the
        /// position among all columns of all tables in table order, hidden ones included, or -1 if
        /// the ID is nowhere.
        /// </summary>
        public int GetColumnOrdinalByUniqueID(Guid _guidColumnID)
        {
            int nOrdinal = -1;

            if (DataSourceInfo !=null && DataSourceInfo.DataColumnInfoOrderList != null)
            {
                foreach (Guid guidCIOrder in DataSourceInfo.DataColumnInfoOrderList)
                {
                    if (DataTableInfoList.FindVisibleDataColumnInfoByUniqueID(guidCIOrder) != null)
                    {
                        nOrdinal++;
                        if (guidCIOrder == _guidColumnID)
                        {
                            return nOrdinal;
                        }
                    }
                }
            }

            // Unsortiert
            nOrdinal = -1;
            foreach (IDataTableInfo tableInfo in DataTableInfoList)
            {
                foreach (IDataColumnInfo columnInfo in tableInfo.DataColumnInfoList)
                {
                    nOrdinal++;
                    if (columnInfo.UniqueID == _guidColumnID)
                    {
                        return nOrdinal;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the index of the first schema row whose first field matches the name, either
        /// alone or prefixed by the composite key's table name and a dot, ignoring case through
        /// ToUpper; returns -1 when none matches. Example: table Orders and name Id match a row
        /// named ORDERS.ID.
        /// </summary>
        private int GetColumnOrdinalByColumnName(string strColumnName, IDataCompositeKeyColumnInfo infoCompositeKey)
        {
            int nOrdinal = -1;

            for (int i = 0; i < DataTableSchema.Rows.Count; i++)
            {
                if (DataTableSchema.Rows[i][0].ToString().ToUpper() == strColumnName.ToUpper())
                {
                    nOrdinal = i;
                    break;
                }
                else if (((IDataColumnInfo)infoCompositeKey).DataTableInfo != null)
                    if (DataTableSchema.Rows[i][0].ToString().ToUpper() == (((IDataColumnInfo)infoCompositeKey).DataTableInfo.DataTableName + "." + strColumnName).ToUpper())
                    {
                        nOrdinal = i;
                        break;
                    }
            }
            return nOrdinal;
        }
        /// <summary>
        /// Counts visible columns of a valid type, in saved order if present and otherwise table by
        /// table, and returns the count reached at the column with the key's UniqueID. Returns -1
        /// when that column is hidden, of an invalid type or missing. This indexing matches
        /// GetVisibleDataColumnInfo, so that method returns the key at the same position.
        /// </summary>
        private int GetClmCompositeKeyIndex(IDataCompositeKeyColumnInfo infoCompositeKey)
        {
            int cnClmCompositeKeyIndex = -1;
            int nClmCounter = 0;
            if (DataSourceInfo.DataColumnInfoOrderList == null)
            {
                foreach (IDataTableInfo tableList in DataTableInfoList)
                {
                    foreach (IDataColumnInfo column in tableList.DataColumnInfoList)
                    {
                        if (column.VisibleInJalvoNix && column.ValidJalvoNixDataType)
                        {
                            if (column.IsCompositeKey && column.UniqueID == ((IDataColumnInfo)infoCompositeKey).UniqueID)
                            {
                                cnClmCompositeKeyIndex = nClmCounter;
                            }
                            nClmCounter++;
                        }
                    }
                }
            }
            else
            {
                foreach (Guid guidCIOrder in DataSourceInfo.DataColumnInfoOrderList)
                {
                    IDataColumnInfo columnInfo = FindDataColumnByUniqueID(guidCIOrder);
                    if (columnInfo != null)
                    {
                        if (columnInfo.VisibleInJalvoNix && columnInfo.ValidJalvoNixDataType)
                        {
                            if (columnInfo.IsCompositeKey && columnInfo.UniqueID == ((IDataColumnInfo)infoCompositeKey).UniqueID)
                            {
                                cnClmCompositeKeyIndex = nClmCounter;
                            }
                            nClmCounter++;
                        }

                    }
                }
            }

            return cnClmCompositeKeyIndex;
        }
        /// <summary>
        /// Releases the handle at the database, drops the row buffer and then forces a garbage
        /// collection. Exceptions are only dumped, and if the release throws, DataRecordTable is
        /// kept.
        /// </summary>
        public void PostExecuteQuery(int _nExecuteHandle)
        {
            try
            {
                DataSourceInfo.Database.PostExecuteSqlStatement(_nExecuteHandle, this);
                DataRecordTable = null;
                GC.Collect();
            }
            catch (Exception e)
            {
                IZDumpManager.DumpException(e, "PostExecuteQuery");
            }
        }

        /// <summary>
        /// Writes, in the order Deserialize reads: ID, display name, data source, count-prefixed
        /// tables and count-prefixed joins. The visiting route and the optional SQL follow only
        /// when the version string compares at or above each threshold. Always returns true, and
        /// exceptions reach the caller.
        /// </summary>
        public bool Serialize(SerializationWriter _sw, bool _fIncludePasswords, string _strSerializeInfoVersion, bool _fSerializeSqlStatement)
        {
            _sw.Write(this.UniqueID);
            ((BinaryWriter)_sw).Write(this.DisplayName);

            DataSourceInfo.Serialize(_sw, _fIncludePasswords, _strSerializeInfoVersion);

            ((BinaryWriter)_sw).Write(this.DataTableInfoList.Count);
            foreach (IDataTableInfo tableInfo in DataTableInfoList)
            {
                tableInfo.Serialize(_sw, _strSerializeInfoVersion);
            }

            ((BinaryWriter)_sw).Write(this.DataJoinInfoList.Count);
            foreach (IDataJoinInfo joinInfo in DataJoinInfoList)
            {
                joinInfo.Serialize(_sw, _strSerializeInfoVersion);
            }

            // Versions are compared as strings with CompareTo, so callers must use version strings
            // in the same format as these thresholds.
            if (_strSerializeInfoVersion.CompareTo("2008-10-28") >= 0)
            {
                ((BinaryWriter)_sw).Write(this.TableVisitingRoute.Count);
                foreach (int nTableVisiting in this.TableVisitingRoute)
                    ((BinaryWriter)_sw).Write(nTableVisiting);
            }

            if (_strSerializeInfoVersion.CompareTo("2011-04-19") >= 0)
            {
                ((BinaryWriter)_sw).Write(_fSerializeSqlStatement);
                if (_fSerializeSqlStatement)
                    ((BinaryWriter)_sw).Write(this.SqlStatement);
            }

            return true;
        }
        /// <summary>
        /// Reads the layout written by Serialize with the same version string. A new DataSourceInfo
        /// is created, while tables, joins and route entries are appended to the lists already in
        /// this instance.
        /// </summary>
        public bool Deserialize(SerializationReader _sr, string _strSerializeInfoVersion)
        {
            // A failure of any child deserializer, or an exception, makes the result false.
            bool fSuccess = true;
            try
            {
                this.UniqueID = _sr.ReadGuid();
                this.DisplayName = ((BinaryReader)_sr).ReadString();

                DataSourceInfo = PellaRaFactory.CreateDataSourceInfo(this.JoinDesignerManager);
                fSuccess &= DataSourceInfo.Deserialize(_sr, _strSerializeInfoVersion);

                int cnTableInfos = ((BinaryReader)_sr).ReadInt32();
                for (int iTable = 0; iTable < cnTableInfos; iTable++)
                {
                    // Each table is created against the new data source and set to it again after
                    // reading.
                    IDataTableInfo tableInfo = PellaRaFactory.CreateDataTableInfo(this.JoinDesignerManager, DataSourceInfo);
                    fSuccess &= tableInfo.Deserialize(_sr, _strSerializeInfoVersion);

                    tableInfo.DataSourceInfo = this.DataSourceInfo;
                    this.DataTableInfoList.Add(tableInfo);
                }

                int cnDataJoinInfos = ((BinaryReader)_sr).ReadInt32();
                for (int iJoin = 0; iJoin < cnDataJoinInfos; iJoin++)
                {
                    // Joins are read only after all tables and receive this query when they
                    // deserialize.
                    IDataJoinInfo joinInfo = PellaRaFactory.CreateDataJoinInfo(this.JoinDesignerManager);

                    fSuccess &= joinInfo.Deserialize(_sr, _strSerializeInfoVersion, this);

                    this.DataJoinInfoList.Add(joinInfo);
                }

                if (_strSerializeInfoVersion.CompareTo("2008-10-28") >= 0)
                {
                    int cnTableInfos2 = ((BinaryReader)_sr).ReadInt32();
                    for (int iTableVisiting = 0; iTableVisiting < cnTableInfos2; iTableVisiting++)
                    {
                        int nTableVisiting = ((BinaryReader)_sr).ReadInt32();
                        this.TableVisitingRoute.Add(nTableVisiting);
                    }
                }

                if (_strSerializeInfoVersion.CompareTo("2011-04-19") >= 0)
                {
                    bool fWaehrend = ((BinaryReader)_sr).ReadBoolean();
                    if (fWaehrend)
                        this.SqlStatement = ((BinaryReader)_sr).ReadString();
                }
            }
            catch (Exception e)
            {
                string message = e.Message;
                IZDumpManager.DumpException(e);
                // Anything read before the exception stays in the lists.
                fSuccess = false;
            }

            return fSuccess;
        }
        /// <summary>
        /// Returns 0 while no rows are held.
        /// </summary>
        public int GetNumDataRows()
        {
            int cnNumDataRows = 0;
            if (this.DataRecordTable != null)
            {
                cnNumDataRows = this.DataRecordTable.RowCount;
            }
            return cnNumDataRows;
        }
        /// <summary>
        /// Copies _cnRows values of column _iColumn from row _iRowStart into _astrData, starting at
        /// index 0, as text. Null becomes empty text, byte arrays become Base64, and text over 9999
        /// characters is cut to 9999 plus three dots. Returns false for a null array or an
        /// exception, which stops the copy part way; when the range check fails nothing is copied
        /// and the result stays true.
        /// </summary>
        public bool GetDataTextArrayValue(int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref string[] _astrData)
        {
            bool fSuccess = true;

            if (_astrData == null)
                return false;

            if (this.DataRecordTable != null &&
                _iRowStart >= 0 && _cnRows > 0 &&
                _iRowStart + _cnRows <= this.DataRecordTable.RowCount &&
                _iColumn < this.DataRecordTable.ColumnCount)
            {
                try
                {
                    for (int irow = _iRowStart; irow < _iRowStart + _cnRows; irow++)
                    {
                        object dataValue = this.DataRecordTable.GetValue(irow, _iColumn);
                        string strValue = string.Empty;
                        if (dataValue != null)
                        {
                            if (dataValue.GetType() == typeof(Byte[]))
                            {
                                strValue = Convert.ToBase64String((Byte[])dataValue);
                            }
                            else
                            {
                                strValue = dataValue.ToString();
                            }
                            if (strValue.Length > 9999)
                            {
                                strValue = strValue.Substring(0, 9999) + "...";
                            }
                        }
                        _astrData[irow - _iRowStart] = strValue;
                    }
                }
                catch (Exception e)
                {
                    string message = e.Message;
                    IZDumpManager.DumpException(e, string.Format("GetDataTextArrayValue {0}, {1},{2}'", _iRowStart, _cnRows, _strColumnName));
                    fSuccess = false;
                }
            }

            return fSuccess;
        }

        /// <summary>
        /// Same range rules as the text getter; null, DBNull or blank values are written as
        /// double.MinValue.
        /// </summary>
        public bool GetDataDoubleArrayValue(int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref double[] _arData)
        {
            bool fSuccess = true;

            if (_arData == null)
                return false;

            if (this.DataRecordTable != null &&
                _iRowStart >= 0 && _cnRows > 0 &&
                _iRowStart + _cnRows <= this.DataRecordTable.RowCount &&
                _iColumn < this.DataRecordTable.ColumnCount)
            {
                try
                {
                    for (int irow = _iRowStart; irow < _iRowStart + _cnRows; irow++)
                    {
                        object dataValue = this.DataRecordTable.GetValue(irow, _iColumn);
                        
                        if (dataValue == null || dataValue is DBNull || string.IsNullOrEmpty(dataValue.ToString().Trim()))
                            _arData[irow - _iRowStart] = double.MinValue;
                        else
                        {
                            // The first conversion uses the current culture.
                            double dblValue = Convert.ToDouble(dataValue);
                            
                            // For the CSV database, values with a dot after the first character
                            // are parsed again with en-US rules, so the dot is read as the decimal
                            // separator.
                            if (this.DataSourceInfo.Database is IZCsvFileDatabase && dataValue.ToString().IndexOf('.') > 0)
                                dblValue = Convert.ToDouble(dataValue, new System.Globalization.CultureInfo("en-US"));

                            _arData[irow - _iRowStart] = dblValue;
                        }
                    }
                }
                catch (Exception e)
                {
                    string message = e.Message;
                    IZDumpManager.DumpException(e, string.Format("GetDataDoubleArrayValue {0}, {1},{2}'", _iRowStart, _cnRows, _strColumnName));
                    fSuccess = false;
                }
            }

            return fSuccess;
        }

        /// <summary>
        /// Writes 1 for true, 0 for false and 2 for null, DBNull or blank values. The listed words
        /// are compared in upper case; any other value goes to Convert.ToBoolean, and a value it
        /// rejects throws, which leaves earlier rows written and returns false.
        /// </summary>
        public bool GetDataBooleanArrayValue(int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref int[] _afData)
        {
            bool fSuccess = true;

            if (_afData == null)
                return false;

            if (this.DataRecordTable != null &&
                _iRowStart >= 0 && _cnRows > 0 &&
                _iRowStart + _cnRows <= this.DataRecordTable.RowCount &&
                _iColumn < this.DataRecordTable.ColumnCount)
            {
                try
                {
                    for (int irow = _iRowStart; irow < _iRowStart + _cnRows; irow++)
                    {
                        object dataValue = this.DataRecordTable.GetValue(irow, _iColumn);
                        if (dataValue == null || dataValue is DBNull || string.IsNullOrEmpty(dataValue.ToString().Trim()))
                            _afData[irow - _iRowStart] = 2;
                        else
                        {
                            bool fBoolValue;
                            string strBoolValue = dataValue.ToString().ToUpper();
                            if (strBoolValue == "NO" || strBoolValue == "0" || strBoolValue == "NEIN" || strBoolValue == "FALSE")
                                fBoolValue = false;
                            else if (strBoolValue == "YES" || strBoolValue == "1" || strBoolValue == "JA" || strBoolValue == "TRUE")
                                fBoolValue = true;
                            else
                                fBoolValue = Convert.ToBoolean(dataValue);

                            _afData[irow - _iRowStart] = fBoolValue ? 1 : 0;
                        }
                    }
                }
                catch (Exception e)
                {
                    string message = e.Message;
                    IZDumpManager.DumpException(e, string.Format("GetDataBooleanArrayValue {0}, {1},{2}'", _iRowStart, _cnRows, _strColumnName));
                    fSuccess = false;
                }
            }

            return fSuccess;
        }
        /// <summary>
        /// Writes OLE Automation dates. Both empty values and values that fail to convert become
        /// double.MinValue; a failed conversion only marks that row and does not stop the loop.
        /// </summary>
        public bool GetDataDateTimeArrayValue(int _iRowStart, int _cnRows, int _iColumn, string _strColumnName, ref double[] _adtmData)
        {
            bool fSuccess = true;

            if (_adtmData == null)
                return false;

            if (this.DataRecordTable != null &&
                _iRowStart >= 0 && _cnRows > 0 &&
                _iRowStart + _cnRows <= this.DataRecordTable.RowCount &&
                _iColumn < this.DataRecordTable.ColumnCount)
            {
                try
                {
                    for (int irow = _iRowStart; irow < _iRowStart + _cnRows; irow++)
                    {
                        object dataValue = this.DataRecordTable.GetValue(irow, _iColumn);
                        if (dataValue == null || dataValue is DBNull || string.IsNullOrEmpty(dataValue.ToString().Trim()))
                            _adtmData[irow - _iRowStart] = double.MinValue;
                        else
                        {
                            try
                            {
                                DateTime dtmDateTime = Convert.ToDateTime(dataValue);
                                if (dtmDateTime.Year < 1)
                                    _adtmData[irow - _iRowStart] = double.MinValue;
                                else if (dtmDateTime.Year < 100) // dotnet Bug
                                {
                                    // ToOADate cannot represent dates before year 100, so the date
                                    // is moved 100 years later, converted, and the day difference
                                    // is subtracted again. Example: a date in year 50 is converted
                                    // as year 150, and its OA value is then reduced by the days
                                    // between the two dates.
                                    DateTime dtmAddYears = dtmDateTime.AddYears(100);
                                    double ndtmDiffDays = (dtmAddYears - dtmDateTime).Days;
                                    double nOADate = dtmAddYears.ToOADate();
                                    nOADate -= ndtmDiffDays;
                                    _adtmData[irow - _iRowStart] = nOADate;
                                }
                                else
                                    _adtmData[irow - _iRowStart] = dtmDateTime.ToOADate();
                            }
                            catch (Exception)
                            {
                                _adtmData[irow - _iRowStart] = double.MinValue;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    string message = e.Message;
                    IZDumpManager.DumpException(e, string.Format("GetDataDateTimeArrayValue {0}, {1},{2}'", _iRowStart, _cnRows, _strColumnName));
                    fSuccess = false;
                }
            }

            return fSuccess;
        }

        /// <summary>
        /// Returns the column at visible position _iColumn, counting only visible columns of a
        /// valid type, in saved order or table by table. Returns null for an index past the end or
        /// for an empty table list.
        /// </summary>
        public IDataColumnInfo GetVisibleDataColumnInfo(int _iColumn)
        {
            if (this.DataTableInfoList == null || this.DataTableInfoList.Count <= 0)
                return null;

            int nCounterVisibleColumns = 0;

            if (this.DataSourceInfo.DataColumnInfoOrderList == null)
            {
                foreach (IDataTableInfo infoTable in DataTableInfoList)
                {
                    foreach (IDataColumnInfo infoColumn in infoTable.DataColumnInfoList)
                    {
                        if (infoColumn.VisibleInJalvoNix && infoColumn.ValidJalvoNixDataType)
                        {
                            if (nCounterVisibleColumns == _iColumn)
                                return infoColumn;
                            nCounterVisibleColumns++;
                        }
                    }
                }
            }
            else
            {
                foreach (Guid guidCIOrder in DataSourceInfo.DataColumnInfoOrderList)
                {
                    IDataColumnInfo infoColumn = FindDataColumnByUniqueID(guidCIOrder);
                    if (infoColumn != null)
                    {
                        if (infoColumn.VisibleInJalvoNix && infoColumn.ValidJalvoNixDataType)
                        {
                            if (nCounterVisibleColumns == _iColumn)
                                return infoColumn;
                            nCounterVisibleColumns++;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each table does its own count. Unlike GetVisibleDataColumnInfo, this does not apply the
        /// ValidJalvoNixDataType filter here.
        /// </summary>
        public int GetNumVisibleColumns(bool _fDontIncludeCompositeKeys)
        {
            int cnNumVisibleColumns=0;
            if (this.DataTableInfoList == null || this.DataTableInfoList.Count <= 0)
                return 0;

            foreach (IDataTableInfo datatableInfo in this.DataTableInfoList)
                cnNumVisibleColumns += datatableInfo.GetNumVisibleColumns(_fDontIncludeCompositeKeys);
            
            return cnNumVisibleColumns;
        }

        /// <summary>
        /// Returns the first match in table order, or null.
        /// </summary>
        public IDataColumnInfo FindDataColumnByUniqueID(Guid _guidColumnID)
        {
            foreach (IDataTableInfo iTable in this.DataTableInfoList)
            {
                IDataColumnInfo iColumn = iTable.FindDataColumnByUniqueID(_guidColumnID);
                if (iColumn != null)
                    return iColumn;
            }
            return null;
        }
    }
}
