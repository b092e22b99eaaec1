using System;

namespace PrinoNex
{
    /// <summary>
    /// Specifies the data type of a column.
    /// </summary>
    public enum ColumnDataType
    {
        /// <summary>
        /// The members have implicit sequential values after Int32 = 0. Adding or reordering
        /// members shifts the numbers of every later member, which changes any value stored or sent
        /// as an integer.
        /// </summary>
        Int32 = 0,
        Int64,
        Int16,
        Int8,
        String,
        Guid,
        DateTime,
        Date,
        Time,
        Double,
        Float,
        Decimal,
        Boolean,
        DBNull,
        ByteArray,
        Object,
        Unknown
    }

    /// <summary>
    /// Specifies the modes of how to select only a certain number fo rows.
    /// </summary>
    public enum SelectMaxRowsMode
    {
        /// <summary>
        /// Use the "SELECT TOP x" syntax.
        /// </summary>
        SelectTop = 0,

        /// <summary>
        /// Use the "LIMIT x" syntax.
        /// </summary>
        Limit,

        /// <summary>
        /// Use the "FETCH FIRST x" syntax.
        /// </summary>
        FetchFirst,

        /// <summary>
        /// Use the "WHERE ROWNUM &lt; x" syntax.
        /// </summary>
        RowNum
    }

    /// <summary>
    /// Specifies the authentication modes for SQL Server.
    /// </summary>
    public enum SqlServerAuthenticationMode
    {
        /// <summary>
        /// Use Windows authentication.
        /// </summary>
        WindowsAuthentication,

        /// <summary>
        /// Use SQL Server authentication.
        /// </summary>
        SqlServerAuthentication
    }

    /// <summary>
    /// Specifies the database type.
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Microsoft SQL Server
        /// </summary>
        MSSqlServer,

        /// <summary>
        /// Oracle
        /// </summary>
        Oracle,

        /// <summary>
        /// IBM DB2
        /// </summary>
        DB2,

        /// <summary>
        /// Progress
        /// </summary>
        Progress,

        /// <summary>
        /// MySQL
        /// </summary>
        MySQL,

        /// <summary>
        /// Sybase
        /// </summary>
        Sybase,

        /// <summary>
        /// Microsoft Access
        /// </summary>
        MSAccess,

        /// <summary>
        /// Microsoft Excel
        /// </summary>
        MSExcel,

        /// <summary>
        /// JalvoNix FOX
        /// </summary>
        JalvoNixFox,

        /// <summary>
        /// SP2 XML file
        /// </summary>
        XmlFile,

        /// <summary>
        /// SP3 JSON file
        /// </summary>
        JsonFile,

        /// <summary>
        /// SP2 CSV file
        /// </summary>
        CsvFile,

        /// <summary>
        /// OdbcConnection
        /// </summary>
        ODBC,

        /// <summary>
        /// Galvelio API HTTP Request
        /// </summary>
        GalvelioApi
    }

    /// <summary>
    /// How to read and parse Json or Xml
    /// </summary>
    public enum JsonXmlFileDatabaseFormat
    {
        /// <summary>
        /// file is XML file
        /// </summary>
        Xml,

        /// <summary>
        /// file is JSON file
        /// </summary>
        Json
    }

    /// <summary>
    /// Specifies the database filter syntax
    /// </summary>
    public enum DateTimeFilterSyntaxMode
    {
        /// <summary>
        /// The members have implicit values starting at 0, so reordering them changes what a stored
        /// integer means.
        /// </summary>
        SqlServerLike,
        OracleLike,
        MSAccessLike,
        AllOfThem,
        NotSupported
    }

    /// <summary>
    /// Specifies the creation flags for creating SQL Statements.
    /// </summary>
    [Flags]
    public enum SqlCreationFlags
    {
        /// <summary>
        /// No flag set.
        /// </summary>
        None = 0x00,        //0000 0000 0000

        /// <summary>
        /// True if the table schema name should be used while creating the statements.
        /// </summary>
        SpecifyTableSchemaName = 0x01,    //0000 0000 0001

        /// <summary>
        /// True if the table catalog name should be used while creating the statements.
        /// </summary>
        SpecifyTableCatalogName = 0x02,   //0000 0000 0010

        /// <summary>
        /// True if a column prefix should be used while creating the column names.
        /// </summary>
        /// <remarks>
        /// Actual column prefix is built by the short table prefix char and a number representing the table number.
        /// </remarks>
        SpecifyColumnTablePrefix = 0x04,  //0000 0000 0100

        /// <summary>
        /// True if a table name should be used while creating the column names rather than just the column name.
        /// </summary>
        SpecifyColumnTableName = 0x08,    //0000 0000 1000

        /// <summary>
        /// True if the settings for the table begin and end quote character should be used while creating the table statements.
        /// </summary>
        SpecifyTableQuoteChar = 0x10,     //0000 0001 0000

        /// <summary>
        /// True if the settings for the column begin and end quote character should be used while creating the column statements.
        /// </summary>
        SpecifyColumnQuoteChar = 0x20,     //0000 0010 0000

        /// <summary>
        /// True if the settings for the aliasquote character should be used while creating the table and column alias statements.
        /// </summary>
        SpecifyAliasQuoteChar = 0x40,     //0000 0100 0000

        /// <summary>
        /// True if the data source prefix char should also be used as the column prefix char.
        /// </summary>
        UseSourcePrefixCharAsColumnPrefix = 0x80,    //0000 1000 0000

        /// <summary>
        /// Use the settings for the table prefix as column prefix.
        /// </summary>
        UseTablePrefixCharAsColumnPrefix = 0x100,  //0001 0000 0000

        /// <summary>
        /// Use the database settings for column creation.
        /// </summary>
        UseDBSettingsForColumnPrefix = 0x200,  //0010 0000 0000

        /// <summary>
        /// Use the database settings for table creation.
        /// </summary>
        UseDBSettingsForTablePrefix = 0x400,  //0100 0000 0000

        /// <summary>
        /// Use the aliased column names while creating the select list.
        /// </summary>
        UseSpecifiedColumnNames = 0x800,  //1000 0000 0000

        /// <summary>
        /// Use indention while creating the statements, e.g. data reading.
        /// </summary>
        UseIndention = 0x1000,  //0001 0000 0000 0000

        /// <summary>
        /// This statement is only used in GUI contexts.
        /// </summary>
        GUIMode = 0x2000,  //0010 0000 0000 0000

        /// <summary>
        /// Creates join statements using WHERE.
        /// </summary>
        CreateJoinsAsWhereStatement = 0x10000,  //0001 0000 0000 0000 0000

        /// <summary>
        /// Creates join statements using SQL Server Syntax.
        /// </summary>
        CreateSqlServerLikeJoinStatement = 0x20000,  //0010 0000 0000 0000 0000
    }
}
