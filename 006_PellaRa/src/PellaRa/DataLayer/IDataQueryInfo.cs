using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using PrinoNex;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface of a data query info object.
    /// </summary>
    public interface IDataQueryInfo
    {
        /// <summary>
        /// Preexecute the query.
        /// </summary>
        int PreExecuteQuery();

        /// <summary>
        /// Executes an already opened query.
        /// </summary>
        /// <param name="_nExecuteHandle">The execute handle.</param>
        /// <param name="_nStartRecord">Start record number.</param>
        /// <param name="_nMaxRecords">Maximum records to read.</param>
        /// <param name="_nRecordsRead">Returns the number of records actually read.</param>
        /// <returns>True if successful</returns>
        bool ExecuteQuery(int _nExecuteHandle,
                                 int _nStartRecord,
                                 int _nMaxRecords,
                                 out int _nRecordsRead);

        /// <summary>
        /// Finishes an opended query.
        /// </summary>
        /// <param name="_nExecuteHandle">The execute handle.</param>
        void PostExecuteQuery(int _nExecuteHandle);

        /// <summary>
        /// Serializes the object to the supplied SerializationWriter.
        /// </summary>
        /// <param name="_sw">The SerializationWriter to use.</param>
        /// <param name="_fIncludePasswords">True if the password should be serialized, false if not</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <param name="_fSerializeSqlStatement">True if the SQL statement should be serialized, false if not.</param>
        /// <returns>True if successful</returns>
        bool Serialize(SerializationWriter _sw,
                              bool _fIncludePasswords,
                              string _strSerializeInfoVersion,
                              bool _fSerializeSqlStatement);

        /// <summary>
        /// Deserializes an object from the serialization reader.
        /// </summary>
        /// <param name="_sr">Serialization reader</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <returns>True if successful</returns>
        bool Deserialize(SerializationReader _sr,
                                string _strSerializeInfoVersion);


        /// <summary>
        /// Gets/sets the data join info.
        /// </summary>
        IDataJoinInfoList DataJoinInfoList { get; set; }

        /// <summary>
        /// Gets/sets the data source info object.
        /// </summary>
        IDataSourceInfo DataSourceInfo { get; set; }

        /// <summary>
        /// Gets/sets the data.
        /// </summary>
        DataRecordTable DataRecordTable { get; set; }

        /// <summary>
        /// Gets/sets the schema.
        /// </summary>
        DataTable DataTableSchema { get; set; }

        /// <summary>
        /// Gets/sets the data tables is this query uses.
        /// </summary>
        IDataTableInfoList DataTableInfoList { get; set; }

        /// <summary>
        /// Gets/sets a string representing the name of the query.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets a 'text' array containing the specified column data items (conversion done during the call if necessary)
        /// </summary>
        /// <param name="_iRowStart">The array bottom index</param>
        /// <param name="_cnRows">The number of rows</param>
        /// <param name="_iColumn">The column index (by position from user)</param>
        /// <param name="_strColumnName">The column name (used only if _iColumnActual equals -1)</param>
        /// <param name="_astrData">Out area to receive requested data</param>
        bool GetDataTextArrayValue(int _iRowStart,
                                           int _cnRows,
                                           int _iColumn,
                                           string _strColumnName,
                                           ref string[] _astrData);

        /// <summary>
        /// Gets a 'double' array containing the specified column data items (conversion done during the call if necessary)
        /// </summary>
        /// <param name="_iRowStart">The array bottom index</param>
        /// <param name="_cnRows">The number of rows</param>
        /// <param name="_iColumn">The column index (by position from user)</param>
        /// <param name="_strColumnName">The column name (used only if _iColumnActual equals -1)</param>
        /// <param name="_arData">Out area to receive requested data</param>
        bool GetDataDoubleArrayValue(int _iRowStart,
                                  int _cnRows,
                                   int _iColumn,
                                string _strColumnName,
                                ref double[] _arData);

        /// <summary>
        /// Gets a 'flags' array containing the specified column data items (conversion done during the call if necessary)
        /// </summary>
        /// <param name="_iRowStart">The array bottom index</param>
        /// <param name="_cnRows">The number of rows</param>
        /// <param name="_iColumn">The column index (by position from user)</param>
        /// <param name="_strColumnName">The column name (used only if _iColumnActual equals -1)</param>
        /// <param name="_afData">Out area to receive requested data</param>
        bool GetDataBooleanArrayValue(int _iRowStart,
                                     int _cnRows,
                                     int _iColumn,
                                     string _strColumnName,
                                     ref int[] _afData);

        /// <summary>
        /// Gets a 'DateTime' array as double values containing the specified column data items (conversion done during the call if necessary)
        /// </summary>
        /// <param name="_iRowStart">The array bottom index</param>
        /// <param name="_cnRows">The number of rows</param>
        /// <param name="_iColumn">The column index (by position from user)</param>
        /// <param name="_strColumnName">The column name (used only if _iColumnActual equals -1)</param>
        /// <param name="_adtmData">Out area to receive requested data</param>
        bool GetDataDateTimeArrayValue(int _iRowStart,
                                         int _cnRows,
                                         int _iColumn,
                                         string _strColumnName,
                                         ref double[] _adtmData);

        /// <summary>
        /// Gets the number of rows in a query.
        /// </summary>
        int GetNumDataRows();

        /// <summary>
        /// Gets the data column of a visible column.
        /// </summary>
        /// <param name="_iColumn">Index of the column</param>
        IDataColumnInfo GetVisibleDataColumnInfo(int _iColumn);

        /// <summary>
        /// Gets the number of visible columns.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        int GetNumVisibleColumns(bool _fDontIncludeCompositeKeys);


        /// <summary>
        /// Gets/sets the table visiting route.
        /// </summary>
        List<int> TableVisitingRoute { get; set; }


        /// <summary>
        /// Gets/sets the reference to the join designer manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }


        /// <summary>
        /// Gets/sets the query's SQL statement.
        /// </summary>
        string SqlStatement { get; set; }


        /// <summary>
        /// Gets the query's unique ID.
        /// </summary>
        Guid UniqueID { get; }


        /// <summary>
        /// Finds a column info object by its unique ID.
        /// </summary>
        /// <param name="guidColumnId">The unique ID of the column.</param>
        IDataColumnInfo FindDataColumnByUniqueID(Guid guidColumnId);

    }
}
