using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using PrinoNex.Implementation;
using PrinoNex.Implementation.Xml;
using IZLocalization;

namespace PrinoNex
{
    /// <summary>
    /// Database factory.
    /// </summary>
    public class PrinoNexFactory
    {
        #region PrinoNex initialization
        /// <summary>
        /// Create an IZ database object.
        /// </summary>
        /// <param name="_typeProvider">provider type</param>
        /// <param name="_htConnectInfo">connect information stored in hashtable</param>
        public static IPrinoNex CreateDatabase(ProviderType _typeProvider, Hashtable _htConnectInfo)
        {
            // Stays null when the provider type has no case below or when any required setting is
            // missing or bad; callers must check for null.
            IPrinoNex database = null;

            try
            {
                // load common, default objects
                string strSqlCreationFlags = _htConnectInfo["SqlCreationFlags"].ToString();
                SqlCreationFlags flagsSqlCreation = (SqlCreationFlags)Enum.Parse(typeof(SqlCreationFlags), strSqlCreationFlags);

                // SelectMaxRowsMode is optional: a missing or unparsable value keeps the SelectTop
                // default instead of failing the whole creation.
                SelectMaxRowsMode selectMaxRowsMode = SelectMaxRowsMode.SelectTop;

                try
                {
                    if (_htConnectInfo.ContainsKey("SelectMaxRowsMode"))
                    {
                        string strSelectMaxRowsMode = _htConnectInfo["SelectMaxRowsMode"].ToString();
                        selectMaxRowsMode = (SelectMaxRowsMode)Enum.Parse(typeof(SelectMaxRowsMode), strSelectMaxRowsMode);
                    }
                }
                catch (Exception) { /* nothing to do, ignore. */ }

                // The four quote-character settings are required for every provider, including
                // those that never pass them on.
                string strTableBeginQuoteChar  = _htConnectInfo["TableBeginQuoteChar" ].ToString();
                string strTableEndQuoteChar    = _htConnectInfo["TableEndQuoteChar"   ].ToString();
                string strColumnBeginQuoteChar = _htConnectInfo["ColumnBeginQuoteChar"].ToString();
                string strColumnEndQuoteChar   = _htConnectInfo["ColumnEndQuoteChar"  ].ToString();

                // load (other) objects from connectinfo
                switch (_typeProvider)
                {
                    #region SqlServer
                    case ProviderType.MSSqlServer:
                        {
                            string strAuthenticationMode = _htConnectInfo["AuthenticationMode"].ToString();
                            string strHost    = _htConnectInfo["Host"    ].ToString();
                            string strUserId  = _htConnectInfo["UserId"  ].ToString();
                            // A missing password is passed on as null rather than as an empty
                            // string.
                            string strPassword = _htConnectInfo["Password"] == null ? null : _htConnectInfo["Password"].ToString();
                            // Default connection timeout is 15 for SQL Server, but 0 for Oracle
                            // below.
                            int nTimeout      = _htConnectInfo["Timeout" ] == null ? 15   : Convert.ToInt32(_htConnectInfo["Timeout"]);

                            database = CreateSqlServerDatabase(strAuthenticationMode, strHost, strUserId, strPassword, nTimeout, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            break;
                        }
                    #endregion // SqlServer

                    #region Oracle
                    case ProviderType.Oracle:
                        {
                            string strServiceName = _htConnectInfo["ServiceName"].ToString();
                            string strUserId      = _htConnectInfo["UserId"     ].ToString();
                            string strPassword    = _htConnectInfo["Password"   ] == null ? null : _htConnectInfo["Password"].ToString();
                            int nTimeout          = _htConnectInfo["Timeout"    ] == null ?    0 : Convert.ToInt32(_htConnectInfo["Timeout"]);

                            database = CreateOracleDatabase(strServiceName, strUserId, strPassword, nTimeout, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            break;
                        }
                    #endregion // Oracle

                    #region MSAccess
                    case ProviderType.MSAccess:
                        {
                            string strFilename = _htConnectInfo["Filename"].ToString();
                            bool   fPasswordSecurityUsed = Convert.ToBoolean(_htConnectInfo["PasswordSecurityUsed"]);
                            string strPassword = _htConnectInfo["Password"] == null ? null : _htConnectInfo["Password"].ToString();

                            // The password is passed on only when password security is flagged;
                            // otherwise a stored password is ignored.
                            if( fPasswordSecurityUsed )
                            {
                                database = CreateMSAccessDatabase(strFilename, strPassword, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            }
                            else
                            {
                                database = CreateMSAccessDatabase(strFilename, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            }

                            break;
                        }
                    #endregion // MSAccess

                    #region CsvFile
                    case ProviderType.CsvFile:
                        {
                            string strFilename = _htConnectInfo["Filename"].ToString();

                            bool fDetectEncodingFromByteOrderMarks = Convert.ToBoolean(_htConnectInfo["DetectEncodingFromByteOrderMarks"]);

                            Encoding encoding = null;

                            // An unknown or missing encoding name falls back to no explicit
                            // encoding and forces byte order mark detection, so the file can still
                            // be read.
                            try
                            {
                                string strEncoding = _htConnectInfo["Encoding"].ToString();
                                // An empty encoding name means no fixed encoding and does not turn
                                // on byte order mark detection.
                                encoding = String.IsNullOrEmpty(strEncoding) ? null : Encoding.GetEncoding(strEncoding);
                            }
                            catch
                            {
                                encoding = null;
                                fDetectEncodingFromByteOrderMarks = true;
                            }

                            char chCsvDelimiterChar = Convert.ToChar(_htConnectInfo["CsvDelimiterChar"]);
                            char chCsvQuoteChar     = Convert.ToChar(_htConnectInfo["CsvQuoteChar"]);

                            bool fFirstRowHasHeader = Convert.ToBoolean(_htConnectInfo["FirstRowHasHeader"]);

                            int nSkipDataRows = Convert.ToInt32(_htConnectInfo["SkipDataRows"]);
                            // -1 is kept when MaxRows is missing or not a number.
                            int nMaxRows      = -1;
                            try
                            {
                                // A null MaxRows converts to 0, not -1, because
                                // Convert.ToInt32(null) returns 0.
                                nMaxRows      = Convert.ToInt32(_htConnectInfo["MaxRows"]);
                            }
                            catch{}

                            bool fFixedWidthColumns = Convert.ToBoolean(_htConnectInfo["FixedWidthColumns"]);
                            List<int> lstnFixedColumnWidths = null;
                            if( fFixedWidthColumns )
                            {
                                lstnFixedColumnWidths = new List<int>();

                                int nNumFixedColumnWidths = Convert.ToInt32(_htConnectInfo["NumFixedColumnWidths"]);
                                // Widths are read from keys "FixedColumnWidths0",
                                // "FixedColumnWidths1", and so on; with NumFixedColumnWidths = 3
                                // the keys 0 to 2 are read.
                                for( int nFixedColumnWidthsIndex = 0; nFixedColumnWidthsIndex < nNumFixedColumnWidths; nFixedColumnWidthsIndex++ )
                                {
                                    lstnFixedColumnWidths.Add(Convert.ToInt32(_htConnectInfo["FixedColumnWidths"  + nFixedColumnWidthsIndex.ToString()]));
                                }
                            }

                            // Older settings without this key read as false and use the overload
                            // that has no header-row count.
                            bool fUseSpecificSkipHeaderRows = _htConnectInfo["UseSpecificSkipHeaderRows"] == null ? false : Convert.ToBoolean(_htConnectInfo["UseSpecificSkipHeaderRows"]);
                            if (fUseSpecificSkipHeaderRows)
                            {
                                int nSkipHeaderRows = Convert.ToInt32(_htConnectInfo["SkipHeaderRows"]);
                                // The CSV overloads take no SelectMaxRowsMode, so that setting has
                                // no effect on CSV sources.
                                database = CreateCsvFileDatabase(strFilename, flagsSqlCreation, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar, encoding, fDetectEncodingFromByteOrderMarks, chCsvDelimiterChar, chCsvQuoteChar, fFirstRowHasHeader, nSkipHeaderRows, nSkipDataRows, nMaxRows, fFixedWidthColumns, lstnFixedColumnWidths);
                            }
                            else
                            {
                                database = CreateCsvFileDatabase(strFilename, flagsSqlCreation, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar, encoding, fDetectEncodingFromByteOrderMarks, chCsvDelimiterChar, chCsvQuoteChar, fFirstRowHasHeader, nSkipDataRows, nMaxRows, fFixedWidthColumns, lstnFixedColumnWidths);
                            }

                            break;
                        }
                    #endregion // CsvFile

                    #region Progress4GL
                    case ProviderType.Progress:
                        {
                            string strHost     = _htConnectInfo["Host"].ToString();
                            string strPort     = _htConnectInfo["Port"].ToString();
                            string strCatalog  = _htConnectInfo["Catalog"].ToString();
                            string strUserId   = _htConnectInfo["UserId"  ].ToString();
                            string strPassword = _htConnectInfo["Password"] == null ? null : _htConnectInfo["Password"].ToString();

                            database = CreateProgressDatabase(strHost, strPort, strCatalog, strUserId, strPassword, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            break;
                        }
                    #endregion // Progress4GL

                    #region MySQL
                    case ProviderType.MySQL:
                        {
                            string strServer   = _htConnectInfo["Server"].ToString();
                            string strPort     = _htConnectInfo["Port"].ToString();
                            string strUserId   = _htConnectInfo["UserId"].ToString();
                            string strPassword = _htConnectInfo["Password"] == null ? null : _htConnectInfo["Password"].ToString();

                            database = CreateMySQLDatabase(strServer, strPort, strUserId, strPassword, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            break;
                        }
                    #endregion // MySQL

                    #region ODBC
                    case ProviderType.ODBC:
                        {
                            string strDSN = _htConnectInfo["DSN"].ToString();
                            string strConnection = _htConnectInfo["Connection"].ToString();
                            string strDriverName = _htConnectInfo["DriverName"].ToString();
                            string strServerVersion = _htConnectInfo["ServerVersion"].ToString();

                            database = CreateOdbcDatabase(strDSN, strConnection,strDriverName, strServerVersion, flagsSqlCreation, selectMaxRowsMode, strTableBeginQuoteChar, strTableEndQuoteChar, strColumnBeginQuoteChar, strColumnEndQuoteChar);
                            break;
                        }
                    #endregion // ODBC
                    
                    #region FoxPro
                    case ProviderType.JalvoNixFox:
                        // FoxPro, XML, JSON and Excel sources use only the filename and their own
                        // options; the parsed quote characters and max-rows mode are not passed
                        // on.
                        database = CreateFoxFileDatabase(_htConnectInfo["Filename"].ToString(), flagsSqlCreation);
                        break;
                    #endregion // FoxPro

                    #region XML
                    case ProviderType.XmlFile:
                        {   
                            string strXmlFilename = _htConnectInfo["Filename"].ToString();
                            bool createRecordsForEachEntity = Convert.ToBoolean(_htConnectInfo["CreateRecordsForEachEntity"]);

                            database = CreateXmlFileDatabase(strXmlFilename, createRecordsForEachEntity, flagsSqlCreation);
                            break;
                        }
                    #endregion // XML

                    #region Json
                    case ProviderType.JsonFile:
                        {
                            string strJsonFilename = _htConnectInfo["Filename"].ToString();                            
                            database = CreateJsonFileDatabase(strJsonFilename);
                            break;
                        }
                    #endregion // Json

                    #region Excel
                    case ProviderType.MSExcel:
                        {
                            string strXmlFilename = _htConnectInfo["Filename"].ToString();
                            database = CreateExcelFileDatabase(strXmlFilename);
                            break;
                        }
                    #endregion // Excel

                    #region GalvelioApi
                    case ProviderType.GalvelioApi:
                        {
                            var apiUrl = _htConnectInfo["ApiUrl"].ToString();
                            var token = (_htConnectInfo["Password"] ?? _htConnectInfo["Token"]).ToString();

                            database = CreateGalvelioApiDatabase(apiUrl, token);

                            // After construction, the API database reads any further settings it
                            // needs straight from the hashtable.
                            if (database is IZGalvelioApiDatabase izGalvelioDatabase)
                            {
                                izGalvelioDatabase.ReadConnectInfo(_htConnectInfo);
                            }

                            break;
                        }
                        #endregion // GalvelioApi
                }
            }
            catch (Exception exp)
            {
                // Every failure is logged and swallowed; the caller sees only a null return, not
                // the exception.
                IZDumpManager.DumpException(exp, string.Format("CreateDatabase _typeProvider={0}", _typeProvider.ToString()));
                string strErrMsg = exp.Message;
            }

            return database;
        }
        #endregion
        #region "SqlServer" Database creation

        /// <summary>
        /// Create an SqlServer database.
        /// </summary>
        /// <param name="_strAuthenticationMode">authentication mode ('Domain' or 'SqlServer')</param>
        /// <param name="_strHost">host name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_nTimeout">connection timeout</param>
        public static IPrinoNex CreateSqlServerDatabase(string _strAuthenticationMode, string _strHost, string _strUserId, string _strPassword, int _nTimeout)
        {
            return new IZSqlServerDatabase(_strAuthenticationMode, _strHost, _strUserId, _strPassword, _nTimeout);
        }

        /// <summary>
        /// Create an SqlServer database.
        /// </summary>
        /// <param name="_modeAuthentication">authentication mode</param>
        /// <param name="_strHost">host name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_nTimeout">connection timeout</param>
        public static IPrinoNex CreateSqlServerDatabase(SqlServerAuthenticationMode _modeAuthentication, string _strHost, string _strUserId, string _strPassword, int _nTimeout)
        {
            return new IZSqlServerDatabase(_modeAuthentication, _strHost, _strUserId, _strPassword, _nTimeout);
        }

        /// <summary>
        /// Create an SqlServer database.
        /// </summary>
        /// <param name="_strAuthenticationMode">authentication mode ('Domain' or 'SqlServer')</param>
        /// <param name="_strHost">host name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_nTimeout">connection timeout</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateSqlServerDatabase(string _strAuthenticationMode, string _strHost, string _strUserId, string _strPassword, int _nTimeout, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZSqlServerDatabase(_strAuthenticationMode, _strHost, _strUserId, _strPassword, _nTimeout, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        /// <summary>
        /// Create an SqlServer database.
        /// </summary>
        /// <param name="_modeAuthentication">authentication mode</param>
        /// <param name="_strHost">host name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_nTimeout">connection timeout</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateSqlServerDatabase(SqlServerAuthenticationMode _modeAuthentication, string _strHost, string _strUserId, string _strPassword, int _nTimeout, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZSqlServerDatabase(_modeAuthentication, _strHost, _strUserId, _strPassword, _nTimeout, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }
        #endregion

        #region "Oracle" Database creation

        /// <summary>
        /// Create an Oracle database.
        /// </summary>
        /// <param name="_strServiceName">service name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        public static IPrinoNex CreateOracleDatabase(string _strServiceName, string _strUserId, string _strPassword)
        {
            return new IZOracleDatabase(_strServiceName, _strUserId, _strPassword);
        }

        /// <summary>
        /// Create an Oracle database.
        /// </summary>
        /// <param name="_strServiceName">service name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_nTimeout">connection timeout</param>
        public static IPrinoNex CreateOracleDatabase(string _strServiceName, string _strUserId, string _strPassword, int _nTimeout)
        {
            return new IZOracleDatabase(_strServiceName, _strUserId, _strPassword, _nTimeout);
        }

        /// <summary>
        /// Create an Oracle database.
        /// </summary>
        /// <param name="_strServiceName">service name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_nTimeout">connection timeout</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateOracleDatabase(string _strServiceName, string _strUserId, string _strPassword, int _nTimeout, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZOracleDatabase(_strServiceName, _strUserId, _strPassword, _nTimeout, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        #endregion

        #region "MySQL" Database creation

        /// <summary>
        /// Create a MySQL database.
        /// </summary>
        /// <param name="_strServer">server name</param>
        /// <param name="_strPort">port number</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateMySQLDatabase(string _strServer, string _strPort, string _strUserId, string _strPassword, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZMySQLDatabase(_strServer, _strPort, _strUserId, _strPassword, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        /// <summary>
        /// Create a MySQL database.
        /// </summary>
        /// <param name="_strServer">server name</param>
        /// <param name="_strPort">port number</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        public static IPrinoNex CreateMySQLDatabase(string _strServer, string _strPort, string _strUserId, string _strPassword)
        {
            return new IZMySQLDatabase(_strServer, _strPort, _strUserId, _strPassword);
        }

        #endregion

        #region "MSAccess" Database creation

        /// <summary>
        /// Create an MSAccess database.
        /// </summary>
        /// <param name="_strFilename">access filename</param>
        public static IPrinoNex CreateMSAccessDatabase(string _strFilename)
        {
            return new IZMSAccessDatabase(_strFilename);
        }

        /// <summary>
        /// Create an MSAccess database.
        /// </summary>
        /// <param name="_strFilename">access filename</param>
        /// <param name="_strPassword">password</param>
        public static IPrinoNex CreateMSAccessDatabase(string _strFilename, string _strPassword)
        {
            return new IZMSAccessDatabase(_strFilename, _strPassword);
        }

        /// <summary>
        /// Create an MSAccess database.
        /// </summary>
        /// <param name="_strFilename">access filename</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateMSAccessDatabase(string _strFilename, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZMSAccessDatabase(_strFilename, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        /// <summary>
        /// Create an MSAccess database.
        /// </summary>
        /// <param name="_strFilename">access filename</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateMSAccessDatabase(string _strFilename, string _strPassword, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZMSAccessDatabase(_strFilename, _strPassword, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        #endregion

        #region "Progress4GL" Database creation

        /// <summary>
        /// Create an Progress4GL database.
        /// </summary>
        /// <param name="_strHost">host name</param>
        /// <param name="_strPort">port number</param>
        /// <param name="_strCatalog">catalog name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        public static IPrinoNex CreateProgressDatabase(string _strHost, string _strPort, string _strCatalog, string _strUserId, string _strPassword)
        {
            return new IZProgressDatabase(_strHost, _strPort, _strCatalog, _strUserId, _strPassword);
        }

        /// <summary>
        /// Create an Progress4GL database.
        /// </summary>
        /// <param name="_strHost">host name</param>
        /// <param name="_strPort">port number</param>
        /// <param name="_strCatalog">catalog name</param>
        /// <param name="_strUserId">user id</param>
        /// <param name="_strPassword">password</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateProgressDatabase(string _strHost, string _strPort, string _strCatalog, string _strUserId, string _strPassword, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZProgressDatabase(_strHost, _strPort, _strCatalog, _strUserId, _strPassword, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        #endregion

        #region "CsvFile" Database creation

        /// <summary>
        /// Create a CsvFile database.
        /// </summary>
        /// <param name="_strFilename">csv filename</param>
        public static IPrinoNex CreateCsvFileDatabase(string _strFilename)
        {
            return new IZCsvFileDatabase(_strFilename);
        }
        #endregion

        #region "Fox" Database creation

        /// <summary>
        /// Create a Fox Database
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="flagsSqlCreation"></param>
        /// <returns></returns>
        public static IPrinoNex CreateFoxFileDatabase(string filename, SqlCreationFlags flagsSqlCreation)
        {
            var database = new IZFoxFileDatabase(filename, flagsSqlCreation);
            return database;
        }

        #endregion

        #region "Xml" Database creation

        /// <summary>
        /// Create a Xml Database
        /// </summary>
        /// <param name="xmlFilename"></param>
        /// <param name="createRecordsForEachEntity"></param>
        /// <param name="sqlCreationFlags"></param>
        /// <returns></returns>
        public static IPrinoNex CreateXmlFileDatabase(string xmlFilename, bool createRecordsForEachEntity, SqlCreationFlags sqlCreationFlags)
        {
            var database = new IZXmlFileDatabase(xmlFilename, createRecordsForEachEntity, sqlCreationFlags);
            return database;
        }

        #endregion

        #region "Json" Database creation
        /// <summary>
        /// Create a Json Database
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static IPrinoNex CreateJsonFileDatabase(string filename)
        {
            var database = new IZJsonFileDatabase(filename);
            return database;
        }
        #endregion

        #region "Excel" Database creation
        /// <summary>
        /// Create a Excel Database
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static IPrinoNex CreateExcelFileDatabase(string filename)
        {
            var database = new IZExcelFileDatabase(filename);
            return database;
        }
        #endregion

        #region "CsvFile" Database creation

        /// <summary>
        /// Create a CsvFile database.
        /// </summary>
        /// <param name="_strFilename">csv filename</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        /// <param name="_encoding"></param>
        /// <param name="_fDetectEncodingFromByteOrderMarks"></param>
        /// <param name="_chCsvDelimiter"></param>
        /// <param name="_chCsvQuote"></param>
        /// <param name="_fFirstRowHasHeader"></param>
        /// <param name="_nSkipDataRows"></param>
        /// <param name="_nMaxRows"></param>
        /// <param name="_fFixedWidthColumns"></param>
        /// <param name="_lstnFixedColumnWidths"></param>
        public static IPrinoNex CreateCsvFileDatabase(string _strFilename, SqlCreationFlags _flagsSqlCreation, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar, Encoding _encoding, bool _fDetectEncodingFromByteOrderMarks, char _chCsvDelimiter, char _chCsvQuote, bool _fFirstRowHasHeader, int _nSkipDataRows, int _nMaxRows, bool _fFixedWidthColumns, List<int> _lstnFixedColumnWidths)
        {
            return new IZCsvFileDatabase(_strFilename, _flagsSqlCreation, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar, _encoding, _fDetectEncodingFromByteOrderMarks, _chCsvDelimiter, _chCsvQuote, _fFirstRowHasHeader, _nSkipDataRows, _nMaxRows, _fFixedWidthColumns, _lstnFixedColumnWidths);
        }
        /// <summary>
        /// Create a CsvFile database.
        /// </summary>
        /// <param name="_strFilename">csv filename</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        /// <param name="_encoding"></param>
        /// <param name="_fDetectEncodingFromByteOrderMarks"></param>
        /// <param name="_chCsvDelimiter"></param>
        /// <param name="_chCsvQuote"></param>
        /// <param name="_fSpecificRowHasHeader"></param>
        /// <param name="_nSkipHeaderRows"></param>
        /// <param name="_nSkipDataRows"></param>
        /// <param name="_nMaxRows"></param>
        /// <param name="_fFixedWidthColumns"></param>
        /// <param name="_lstnFixedColumnWidths"></param>
        public static IPrinoNex CreateCsvFileDatabase(string _strFilename, SqlCreationFlags _flagsSqlCreation, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar, Encoding _encoding, bool _fDetectEncodingFromByteOrderMarks, char _chCsvDelimiter, char _chCsvQuote, bool _fSpecificRowHasHeader, int _nSkipHeaderRows, int _nSkipDataRows, int _nMaxRows, bool _fFixedWidthColumns, List<int> _lstnFixedColumnWidths)
        {
            return new IZCsvFileDatabase(_strFilename, _flagsSqlCreation, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar, _encoding, _fDetectEncodingFromByteOrderMarks, _chCsvDelimiter, _chCsvQuote, _fSpecificRowHasHeader, _nSkipHeaderRows, _nSkipDataRows, _nMaxRows, _fFixedWidthColumns, _lstnFixedColumnWidths);
        }

        #endregion

        #region "ODBC" Database creation

        /// <summary>
        /// Create an ODBC database.
        /// </summary>
        /// <param name="_strDSN">dsn</param>
        public static IPrinoNex CreateOdbcDatabase(string _strDSN)
        {
            return new IZOdbcDatabase(_strDSN);
        }

        /// <summary>
        /// Create an ODBC database.
        /// </summary>
        /// <param name="_strDSN">data source name</param>
        /// <param name="_strConnection">connection</param>
        /// <param name="_strDriverName">driver name</param>
        /// <param name="_strServerVersion">server version</param>
        /// <param name="_flagsSqlCreation">sql creation flags</param>
        /// <param name="_selectMaxRowsMode">how to perform max rows</param>
        /// <param name="_strTableBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strTableEndQuoteChar">object name end quote char</param>
        /// <param name="_strColumnBeginQuoteChar">object name begin quote char</param>
        /// <param name="_strColumnEndQuoteChar">object name end quote char</param>
        public static IPrinoNex CreateOdbcDatabase(string _strDSN, string _strConnection, string _strDriverName, string _strServerVersion, SqlCreationFlags _flagsSqlCreation, SelectMaxRowsMode _selectMaxRowsMode, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            return new IZOdbcDatabase(_strDSN, _strConnection, _strDriverName, _strServerVersion, _flagsSqlCreation, _selectMaxRowsMode, _strTableBeginQuoteChar, _strTableEndQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar);
        }

        #endregion

        #region GalvelioApi
        public static IPrinoNex CreateGalvelioApiDatabase(string apiUrl, string token)
        {
            return new IZGalvelioApiDatabase(apiUrl, token);
        }
        #endregion
    }
}
