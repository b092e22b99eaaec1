using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using PellaRa.DataLayer;
using PrinoNex.Model;

namespace PrinoNex
{
    /// <summary>
    /// This is the common contract for data sources. Capabilities are reported through properties
    /// so that callers can build SQL, quoting and formatting suited to each source.
    /// </summary>
    public interface IPrinoNex
    {
        void SetHost(string strDatabaseSource);
        /// <summary>
        /// This returns a handle for reading results in pages. In the MySQL implementation 0
        /// signals failure, and the error text is then available from GetLastError.
        /// </summary>
        int PreExecuteSqlStatement(IDataQueryInfo query, string _strSql, string _strCatalog, List<int> _anVisibleColumns, out DataTable _dtSchema);
        int ReadTableNumberOfRows(string _strCatalog, string _strTable);
        IDataReader       ExecuteSqlStatement(string _strSql);
        DataTable ExecuteSqlStatement(string _strSql, string _strCatalog);
        /// <summary>
        /// Pages are read one after another from the result set of the handle. numCompositeKeys
        /// adds extra trailing slots to each record for the caller to fill.
        /// </summary>
        DataRecordTable ExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query, int _nStartRecord, int _nMaxRecords, int numCompositeKeys);
        /// <summary>
        /// This must be called once for each handle to close its reader and release the connection.
        /// </summary>
        void PostExecuteSqlStatement(int _nExecuteHandle, IDataQueryInfo query);
        
        void SetTimeout(int timeout);

        /// <summary>
        /// This returns the message of the most recent failure recorded by the methods that return
        /// false, null or 0 instead of throwing.
        /// </summary>
        string GetLastError();

        /// <summary>
        /// Returns true if the source database can write sql statement. For example,
        /// Excel and CSV type databases return false for this property.
        /// </summary>
        bool CanUnderstandSql {
            get;
        }
        bool HasMultipleCatalogs {
            get;
        }

        /// <summary>
        /// Returns true if the Datasource is able to perform a 'where filter language' string
        /// </summary>
        bool CanPerformFilter {
            get;
        }

        /// <summary>
        /// For most database this always returns false. E.g. For Excel database format this can return true.
        /// Strings that represent numbers are correctly converted to number. Also all the date formats that
        /// are recognized by .NET framework can be converted during the reading process
        /// </summary>
        bool DataDoesNotMatchSchema
        {
            get;
        }

        DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
        {
            get;
        }

        /// <summary>
        /// Microsoft.Jet.OLEDB.4.0 does not provide data for Alpha columns (like BO). Instead, 
        /// reading data type from Schema Table and statically creating the right DB type and 
        /// reading the value with proper Get... gives the right result.
        /// </summary>
        bool MustSpecifyDataTypes
        {
            get;
        }
        bool MustSpecifyDataFormats
        {
            get;
        }
        bool IsFileDatabase
        {
            get;
        }
        bool NeedVisibleColumnInfo
        {
            get;
        }
        string Filename
        {
            get; set;
        }
        /// <summary>
        /// QuoteChar and QuoteReplaceChar are used together: every QuoteChar inside a string
        /// literal is replaced by QuoteReplaceChar before the literal is wrapped in QuoteChar.
        /// </summary>
        string QuoteChar
        {
            get;
        }
        string QuoteReplaceChar
        {
            get;
        }

        SqlCreationFlags SqlCreationFlags
        {
            get;
            set;
        }
        SelectMaxRowsMode SelectMaxRowsMode
        {
            get;
            set;
        }
        SupportedJoinOperators SupportedJoinOperators
        {
            get;
            set;
        }

       /// <summary>
        /// The quotechar used at the beginning of a table in this database
        /// </summary>
        string TableBeginQuoteChar
        {
            get;
            set;
        }

        /// <summary>
        /// The quotechar used at the end of a table in this database
        /// </summary>
        string TableEndQuoteChar
        {
            get;
            set;
        }

        /// <summary>
        /// The quotechar used at the beginning of a column in this database
        /// </summary>
        string ColumnBeginQuoteChar
        {
            get;
            set;
        }

        /// <summary>
        /// The quotechar used at the end of a column in this database
        /// </summary>
        string ColumnEndQuoteChar
        {
            get;
            set;
        }

        /// <summary>
        /// The quotechar used at the end of a Subquery Alias in this database
        /// </summary>
        string AliasQuoteChar
        {
            get;
            set;
        }

        /// <summary>
        /// Formats a string and is called when the Sql statement is assembled.
        /// </summary>
        string FormatString(string _str);

        /// <summary>
        /// Formats a DateTime type and is called when the Sql statement is assembled.
        /// </summary>
        string FormatDateTime(DateTime _dtm);

        /// <summary>
        /// Formats a double type and is called when the Sql statement is assembled.
        /// </summary>
        string FormatDouble(double _r);

        /// <summary>
        /// Formats a decimal type and is called when the Sql statement is assembled.
        /// </summary>
        string FormatDecimal(decimal _dec);

        /// <summary>
        /// Formats a bool type and is called when the Sql statement is assembled.
        /// </summary>
        string FormatBool(bool _f);

        /// <summary>
        /// Begins a transaction
        /// </summary>
        IDbTransaction BeginTransaction();

        /// <summary>
        /// Attempts to commit the database changes to the data source.
        /// </summary>
        void Commit();

        /// <summary>
        /// rolls back a transaction from a pending state. 
        /// </summary>
        void Rollback();

        /// <summary>
        /// attempts to open a connection to the database
        /// </summary>
        void OpenConnection(string _strCatalog);

        /// <summary>
        /// closes a model connection
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Get a DbCommand object for the connection (prepared sql command).
        /// </summary>
        IDbCommand GetDbCommand(string _strSql);

        /// <summary>
        /// Get a data adapter appropriate for this database connection and a specific sql statement.
        /// </summary>
        DbDataAdapter GetDataAdapter(string _strSql);

		/// <summary>
		/// Generate the parts of an SQL SELECT statement that is used to create tables.
		/// Leave off the WHERE and ORDER BY clauses!!!
		/// </summary>
		string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames);

        /// <summary>
        /// returns the currrent transaction or null if none exist
        /// </summary>
        IDbTransaction Transaction {
            get;
            set;
        }

        /// <summary>
        /// The password passed here is treated as scrambled by the MySQL implementation and is
        /// unscrambled when the connection string is built.
        /// </summary>
        void SetCredentials(string userName, string password);
        void RemovePasswords();
        bool NeedPassword();
        string GetDisplayInfo(string strCatalogName, bool fShortInfoOnly);
        bool TestConnection();
        /// <summary>
        /// In the MySQL implementation the ref list is created when it is null and cleared
        /// otherwise, and false is returned on failure with the message kept for GetLastError.
        /// </summary>
        bool ReadCatalogs(ref StringCollection aCatalogList);
        bool ReadDataTables(string strSelectedCatalog, ref List<TableInfo> tableList, bool _fIncludeSystemTables);
        bool ReadDataViews(string strSelectedCatalog, ref List<TableInfo> tableList, bool _fIncludeSystemViews);
        /// <summary>
        /// In the MySQL implementation the list is always replaced by a new one, and a column whose
        /// type cannot be read is still listed by name.
        /// </summary>
        bool ReadDataColumns(ref List<ColumnInfo> m_colColumnInfo, string _strCatalog, string _strTableName, string _strSchemaName);
        DataTable ReadTableContents(string strCatalog, string strTable);
        DataTable ReadTableSchema(string _strCatalog, string _str);
        IList<DataRelationInfo> GetRelations(string catalog);
    }
}
