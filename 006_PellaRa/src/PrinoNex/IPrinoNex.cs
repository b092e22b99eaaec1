using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using PrinoNex.Model;

namespace PrinoNex
{
    /// <summary>
    /// Interface for database access
    /// </summary>
    public interface IPrinoNex
    {
        /// <summary>
        /// Get a Hashtable with all the database specific connection info fields.
        /// </summary>
        /// <param name="_fIncludePassword">True if the passwords should also be included, false if not</param>
        /// <returns>Hashtable with connection info</returns>
        Hashtable GetConnectInfo(bool _fIncludePassword);

        /// <summary>
        /// Returns a string that can be shown to the user to identify the current connection.
        /// </summary>
        /// <param name="_strCatalog">Actual catalog</param>
        /// <param name="_fShortInfoOnly">True if only a short version should be returned (server name only).</param>
        /// <returns>the string for dispaly</returns>
        string GetDisplayInfo(string _strCatalog,
                              bool _fShortInfoOnly);

        /// <summary>
        /// Returns a value indicating wether a password is needed to connect to the database.
        /// </summary>
        /// <returns>True if the a password is needed, false if not</returns>
        bool NeedPassword();

        /// <summary>
        /// Removes the passwords from the connection info.
        /// </summary>
        void RemovePasswords();

        /// <summary>
        /// Set the credentials (user name and password)
        /// </summary>
        /// <param name="_strUserId">The user name</param>
        /// <param name="_strPassword">The password</param>
        void SetCredentials(string _strUserId,
                            string _strPassword);

        /// <summary>
        /// Executes a SQL statement and returns the schema and the data in a DataTable.
        /// </summary>
        /// <param name="_strSql">The SQL statement</param>
        /// <param name="_strCatalog">Actual catalog</param>
        System.Data.DataTable ExecuteSqlStatement(string _strSql,
                                                  string _strCatalog);

        /// <summary>
        /// Executex a SQL statement and returns the schema ans stores it in a data table.
        /// </summary>
        /// <param name="_strSql">The SQL statement</param>
        /// <param name="_strCatalog">Actual catalog</param>
        /// <param name="_anVisibleColumns">List of visible columns or null</param>
        /// <param name="_dtSchema">Returnes the schema data table.</param>
        /// <returns>Execute handle</returns>
        int PreExecuteSqlStatement(PellaRa.DataLayer.IDataQueryInfo query, string _strSql,
                               string _strCatalog,
                               List<int> _anVisibleColumns,
                               out DataTable _dtSchema);

        /// <summary>
        /// Executes an already opened Query.
        /// </summary>
        /// <param name="_nExecuteHandle">The Execute handle</param>
        /// <param name="query">The data query info</param>
        /// <param name="_nStartRecord">First record to retrieve</param>
        /// <param name="_nMaxRecords">Maximum records to retrieve</param>
        /// <param name="numCompositeKeys">The number of composite keys</param>
        /// <returns>Retrieved data, null if an error occured</returns>
        DataRecordTable ExecuteSqlStatement(int _nExecuteHandle,
                                            PellaRa.DataLayer.IDataQueryInfo query,
                                            int _nStartRecord,
                                            int _nMaxRecords,
                                            int numCompositeKeys = 0);

        /// <summary>
        /// Closes the open Query.
        /// </summary>
        /// <param name="_nExecuteHandle">The Execute handle</param>
        void PostExecuteSqlStatement(int _nExecuteHandle, PellaRa.DataLayer.IDataQueryInfo query);

        /// <summary>
        /// Tests the connection to the database server.
        /// </summary>
        /// <returns>True if connection is OK, flase if not</returns>
        bool TestConnection();

        /// <summary>
        /// Reads all catalog names into the supplied collection.
        /// </summary>
        /// <param name="_collstrCatalogs">Collection where the catalogs will be stored.</param>
        /// <returns>True if successful</returns>
        bool ReadCatalogs(ref StringCollection _collstrCatalogs);

        /// <summary>
        /// Reads available table names.
        /// </summary>
        /// <returns>Available table names</returns>
        bool ReadDataTables(string _strCatalog,
                            ref List<TableInfo> _lstTables,
                            bool _fIncludeSystemTables);

        /// <summary>
        /// Reads available view names.
        /// </summary>
        /// <returns>Available view names</returns>
        bool ReadDataViews(string _strCatalog,
                           ref List<TableInfo> _lstViews,
                           bool _fIncludeSystemViews);

        /// <summary>
        /// Reads the contents of a table in a Datatable.
        /// </summary>
        /// <param name="_strCatalog">Actual catalog</param>
        /// <param name="_strTableName">Name of the table to be read.</param>
        /// <returns>The contents of the table</returns>
        DataTable ReadTableContents(string _strCatalog,
                                    string _strTableName);

        /// <summary>
        /// Reads the column information of the current table.
        /// </summary>
        /// <param name="_lstColumnInfo">Reference to array where the data will be stored.</param>
        /// <param name="_strCatalog">Actual catalog</param>
        /// <param name="_strTableName">Name of the table to be read</param>
        /// <param name="_strSchemaName">Schema name or empty string if not applicable</param>
        /// <returns>True if successful</returns>
        bool ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo,
                             string _strCatalog,
                             string _strTableName,
                             string _strSchemaName);

        /// <summary>
        /// Reads the schema of the supplied table.
        /// </summary>
        /// <param name="_strCatalog">Actual catalog</param>
        /// <param name="_strTableName">Name of the table for which the schema should be read.</param>
        /// <returns>The schema of the table</returns>
        DataTable ReadTableSchema(string _strCatalog,
                                  string _strTableName);

        /// <summary>
        /// Returns the number of records in a table.
        /// </summary>
        /// <param name="_strCatalog">Actual catalog.</param>
        /// <param name="_strTable">Table for which the number of records will be determinded.</param>
        /// <returns>Number of records in the supplied table</returns>
        int ReadTableNumberOfRows(string _strCatalog,
                                  string _strTable);

        /// <summary>
        /// Returns the select statement for a table.
        /// </summary>
        /// <param name="_strTableName">Table name for which the statement will be created.</param>
        /// <param name="_collstrColumnNames">Collection of column names to be included.</param>
        /// <returns>The SQL SELECT statement</returns>
        string GetSelectStatement(string _strTableName,
                                  StringCollection _collstrColumnNames);

        /// <summary>
        /// Returns a value indicating whether the database provider understands SQL commands.
        /// </summary>
        bool CanUnderstandSql { get; }

        /// <summary>
        /// Returns a value indicating whether the database supports multiple catalogs.
        /// </summary>
        bool HasMultipleCatalogs { get; }

        /// <summary>
        /// Returns a value indicating whether the database supports filters.
        /// </summary>
        bool CanPerformFilter { get; }

        /// <summary>
        /// Tells callers which date and time filter syntax to generate for this provider.
        /// NotSupported is one of the values, and AllOfThem means more than one syntax is accepted.
        /// </summary>
        DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode { get; }

        /// <summary>
        /// Returns a value indicating whether the database needs a data type for every parameter to be sent.
        /// </summary>
        bool MustSpecifyDataTypes { get; }

        /// <summary>
        /// Returns a value indicating whether the database needs a data format for every parameter to be sent.
        /// </summary>
        bool MustSpecifyDataFormats { get; }

        /// <summary>
        /// Returns a value indicating whether the databasee uses a file instead of a server.
        /// </summary>
        bool IsFileDatabase { get; }

        /// <summary>
        /// Returns a value indicating whether the datbase should call GetVisibleColumnINfo for every column.
        /// </summary>
        bool NeedVisibleColumnInfo { get; }

        /// <summary>
        /// Gets/sets the SQL Creation Flags.
        /// </summary>
        SqlCreationFlags SqlCreationFlags { get; set; }

        /// <summary>
        /// Gets/sets the SelectMaxRows mode.
        /// </summary>
        SelectMaxRowsMode SelectMaxRowsMode { get; set; }

        /// <summary>
        /// Gets/sets the supported join operators.
        /// </summary>
        System.Data.Common.SupportedJoinOperators SupportedJoinOperators { get; set; }

        /// <summary>
        /// Returns a value indicating whether the data does not match the schema info. If so, the schma info will be used.
        /// </summary>
        bool DataDoesNotMatchSchema { get; }

        /// <summary>
        /// Gets/sets the begin character of a table.
        /// </summary>
        string TableBeginQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the end character of a table.
        /// </summary>
        string TableEndQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the begin character of a column.
        /// </summary>
        string ColumnBeginQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the end character of a column.
        /// </summary>
        string ColumnEndQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the quote character for aliases.
        /// </summary>
        string AliasQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the name of the file (If the data source driver needs one)
        /// filename with optional path. This sets or returns default if not set specifically
        /// </summary>
        string Filename { get; set; }

        /// <summary>
        /// Returns a SQL compatible string value.
        /// </summary>
        /// <param name="_str">Value to be formatted.</param>
        /// <returns>SQL compatible value</returns>
        string FormatString(string _str);

        /// <summary>
        /// Returns a SQL compatible DateTime value.
        /// </summary>
        /// <param name="_dtm">Value to be formatted.</param>
        /// <returns>SQL compatible value</returns>
        string FormatDateTime(DateTime _dtm);

        /// <summary>
        /// Returns a SQL compatible double value.
        /// </summary>
        /// <param name="_r">Value to be formatted.</param>
        /// <returns>SQL compatible value</returns>
        string FormatDouble(double _r);

        /// <summary>
        /// Returns a SQL compatible decimal value.
        /// </summary>
        /// <param name="_dec">Value to be formatted.</param>
        /// <returns>SQL compatible value</returns>
        string FormatDecimal(decimal _dec);

        /// <summary>
        /// Returns a SQL compatible boolean value.
        /// </summary>
        /// <param name="_f">Value to be formatted.</param>
        /// <returns>SQL compatible value</returns>
        string FormatBool(bool _f);

        /// <summary>
        /// Returns the foreign key relations for the catalog. Each relation lists its key columns
        /// as parallel lists, so the primary and secondary name at the same index form one pair.
        /// </summary>
        IList<DataRelationInfo> GetRelations(string catalog);

        /// <summary>
        /// Returns the last error string.
        /// </summary>
        /// <returns>Last error message</returns>
        string GetLastError();

        /// <summary>
        /// Sets a new host for this server with the file name given.
        /// </summary>
        /// <param name="strDatabaseSource">Filename of database with complete path</param>
        void SetHost(string strDatabaseSource);

        /// <summary>
        /// Sets a timeout for the database engine.
        /// </summary>
        /// <param name="timeout">Timeout in seconds</param>
        void SetTimeout(int timeout);
    }
}
