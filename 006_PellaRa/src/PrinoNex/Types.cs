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
        GalvelioApi,

        /// <summary>
        /// File data entered by hand
        /// </summary>
        ManualFileData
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
    public enum SqlCreationFlags : long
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

        /// <summary>
        /// Always writes ASC or DESC in the ORDER BY clause.
        /// </summary>
        All_SQL92_AlwaysUseAscDesc = 0x40000,

        /// <summary>
        /// Uses the real names of tables and columns as the database gives them.
        /// </summary>
        RealName = 0x80000,

        /// <summary>
        /// Resolves foreign keys.
        /// </summary>
        ResolveFk = 0x100000,

        /// <summary>
        /// Removes the qualifiers from the column names in join conditions.
        /// </summary>
        RemoveJoinQuals = 0x200000,

        /// <summary>
        /// The select list must name the columns instead of using "*".
        /// </summary>
        MustHaveOtherThanStarSelect = 0x400000,

        /// <summary>
        /// Creates a TOP n statement for previews.
        /// </summary>
        CreateTopNForPreview = 0x800000,

        /// <summary>
        /// Writes a column alias only after the keyword AS.
        /// </summary>
        UseAsForAlias = 0x1000000,

        /// <summary>
        /// Writes column aliases in upper case.
        /// </summary>
        ColumnsAliasUpperCase = 0x2000000,

        /// <summary>
        /// Replaces blanks in column aliases with underscores.
        /// </summary>
        ColumnsAliasWithUnderscore = 0x4000000,

        /// <summary>
        /// Writes table and column names in upper case.
        /// </summary>
        UpperCaseIdentifiers = 0x8000000,

        /// <summary>
        /// Encloses date values in pound signs (#).
        /// </summary>
        PoundForDateQuotes = 0x10000000,

        /// <summary>
        /// Writes the data source prefix of a table alias as "n&lt;source&gt;_" instead of "[#&lt;source&gt;]".
        /// </summary>
        DataSourcePrefixWithoutBrackets = 0x20000000L,

        /// <summary>
        /// Qualifies columns by their table name instead of the internal data source prefix.
        /// </summary>
        DontUseInfoColumnInternalDataSourcePrefix = 0x40000000L,

        /// <summary>
        /// Selects composite key columns, written in JalvoNix field notation.
        /// </summary>
        JalvoNixFieldNotation = 0x80000000L,

        /// <summary>
        /// The statement is created for reading data through the data access layer.
        /// </summary>
        CreateForDataAccessLayer = 0x100000000L,

        /// <summary>
        /// The ORDER BY clause carries a COLLATE clause.
        /// </summary>
        HasCollateInOrderBy = 0x200000000L,

        /// <summary>
        /// Leaves composite key columns out of the statement.
        /// </summary>
        DontCreateComposedKeyColumns = 0x400000000L,

        /// <summary>
        /// Leaves calculated columns out of the statement.
        /// </summary>
        DontCreateCalculatedColumns = 0x800000000L,

        /// <summary>
        /// Includes the creation date in the statement text.
        /// </summary>
        IncludeDate = 0x1000000000L,

        /// <summary>
        /// Translates the statement text for display.
        /// </summary>
        Translate = 0x2000000000L,

        /// <summary>
        /// Writes values without JalvoNix value formatting.
        /// </summary>
        NoJalvoNixValueFormatting = 0x4000000000L,

        /// <summary>
        /// Writes the sort order of combined queries.
        /// </summary>
        UseSortOrder = 0x8000000000L,

        /// <summary>
        /// Every flag set.
        /// </summary>
        All = ~0,
    }
}
