/*
 * Runs one job of PellaRaController from the command line in the way the native host drives it.
 * Main splits the arguments into source words and named options, creates the controller, then
 * either checks the controller's create and remove cycle (life) or loads a definition and runs the
 * named job. The definition is either deserialized or built by AddDataSource, AddJoin and
 * AddDynamicFilter before the manager creates its queries. s_options and s_sourceLast are shared
 * by all steps, and every dialog gets the window handle 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PellaRa;
using PellaRa.DataLayer;
using PrinoNex;

namespace PellaRaHost
{
    /// <summary>
    /// Does the part of the native host window that calls PellaRaController: it creates the
    /// controller, loads a saved join definition or builds one on the data source of its command
    /// line, calls one job with the window handle 0 and prints what comes back.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Printed when the arguments are too few, the source kind is unknown (exit code 1 through
        /// LoadDefinition) or the job is unknown (exit code 2).
        /// </summary>
        private const string c_strUsage =
            "PellaRaHost <job> <source> [options]\n" +
            "  job:    life | join | sql | change | filter | persist | password | info | fetch | dump\n" +
            "  source: csv <file> [<file>…] | xml <file> | mysql <server> <port> <user> <password> <catalog> [<table>…]\n" +
            "          | odbc DSN=<name> <user> <password> <catalog> [<table>…] | saved <file with a serialized definition>   (life needs no source)\n" +
            "  options: --join <table>.<column>=<table>.<column>   --filter <table>.<column>=<v1>[|<v2>] (a dynamic filter)\n" +
            "           --sql <statement> (user SQL)   --dynamic <table>:<v1>[|<v2>]   --login <user> <password>\n" +
            "           --save <file>   --dump <file>   --lcid <lcid>   --workpath <dir>\n" +
            "           --answer <answer>… (the user's answers to the dialogs, which are then visible)";

        /// <summary>
        /// Maps each option name to the words after it up to the next option; a repeated option
        /// replaces the earlier list, so with "--join a.x=b.y --join b.y=c.z" only the second join
        /// is made.
        /// </summary>
        private static readonly Dictionary<string, List<string>> s_options = new Dictionary<string, List<string>>();
        /// <summary>
        /// Set by each AddDataSource call before its connection test, so after several CSV files it
        /// holds the last file's source; the --sql step passes it to CreateQueryFromSqlStatement.
        /// </summary>
        private static IDataSourceInfo s_sourceLast;

        [STAThread]
        private static int Main(string[] _args)
        {
            // life needs only the job word; every other job needs a source kind and at least one
            // argument, e.g. "fetch csv a.csv" has three words.
            if (_args.Length < 1 || (_args[0] != "life" && _args.Length < 3))
            {
                Console.WriteLine(c_strUsage);
                return 2;
            }
            List<string> lstSource = ParseOptions(_args.Skip(1));
            // Made even without --answer: with an empty queue its timer is never started.
            var user = new DialogUser(Option("--answer"));
            // int.Parse throws on a value that is not a number; without --lcid the id is 1033.
            int nLcid = Option("--lcid").Count > 0 ? int.Parse(Option("--lcid")[0]) : 1033;
            // Tests only that --answer was given, so "--answer" with no words makes the dialogs
            // visible while the DialogUser has nothing to answer.
            bool fGui = s_options.ContainsKey("--answer");

            PellaRaController ctrl = PellaRaController.GetPellaRaController();
            // The third argument is false exactly when --answer is given; the cultures are printed
            // after the call, as the thread has them then.
            bool fCreated = ctrl.CreatePellaRaController(nLcid, "PellaRaHost", !fGui, true, true);
            Console.WriteLine("CreatePellaRaController({0}): {1}, culture {2}, UI culture {3}", nLcid, fCreated,
                Thread.CurrentThread.CurrentCulture.Name, Thread.CurrentThread.CurrentUICulture.Name);
            if (Option("--workpath").Count > 0)
            {
                ctrl.SetWorkPath(Option("--workpath")[0]);
                Console.WriteLine("SetWorkPath: WorkPath {0}", ctrl.JoinDesignerManager.WorkPath);
            }

            // Checks that GetPellaRaController hands out one instance until
            // RemovePellaRaController, and prints whether the new instance has a manager; it
            // returns before LoadDefinition, so no source is read.
            if (_args[0] == "life")
            {
                Console.WriteLine("GetPellaRaController again: same controller {0}", ReferenceEquals(ctrl, PellaRaController.GetPellaRaController()));
                PellaRaController.RemovePellaRaController();
                Console.WriteLine("RemovePellaRaController; GetPellaRaController: new controller {0}, manager {1}",
                    !ReferenceEquals(ctrl, PellaRaController.GetPellaRaController()), PellaRaController.GetPellaRaController().JoinDesignerManager == null ? "none" : "set");
                return 0;
            }

            // A failed load ends with exit code 1 before any job runs and without
            // RemovePellaRaController.
            if (!LoadDefinition(ctrl, lstSource))
                return 1;
            // Only exactly two words count as a login; with one or three words no passwords are
            // handed over here, and the password job also skips its own call, since that call
            // needs an empty --login.
            if (Option("--login").Count == 2)
            {
                // The host keeps passwords scrambled and hands them over so.
                string strScrambled = new string(Option("--login")[1].Select(c => (char)(c ^ 0xCBCB)).ToArray());
                Console.WriteLine("SetDatabasePasswordsOrAskForIt(login): {0}",
                    ctrl.SetDatabasePasswordsOrAskForIt(0, 0, Option("--login")[0], strScrambled, null, null, null));
            }

            switch (_args[0])
            {
                case "join":
                    // PrintQueries then shows the queries as the dialog left them.
                    Console.WriteLine("OpenJoinDialog: {0}", ctrl.OpenJoinDialog(0, true));
                    PrintQueries(ctrl);
                    break;
                case "sql":
                    Console.WriteLine("OpenSqlEditDialog: {0}", ctrl.OpenSqlEditDialog(0));
                    PrintQueries(ctrl);
                    break;
                case "change":
                    // The long display info (false) is printed before and after the dialog, so a
                    // change of data source shows as a difference between the two lines.
                    Console.WriteLine("before: {0}", ctrl.GetDisplayInfo(false));
                    Console.WriteLine("OpenChangeDatasourceDialog: {0}", ctrl.OpenChangeDatasourceDialog(0));
                    Console.WriteLine("after: {0}", ctrl.GetDisplayInfo(false));
                    break;
                case "filter":
                    // Without visible dialogs the host only sets the filter values.
                    if (fGui)
                        Console.WriteLine("OpenDynamicFilterDialog: {0}", ctrl.OpenDynamicFilterDialog(0));
                    PrintFilters(ctrl);
                    if (Option("--dynamic").Count > 0)
                    {
                        // Takes the first word of --dynamic, in the form <table>:<v1>[|<v2>];
                        // Fetch runs between SetDynamicFilter and ResetDynamicFilter, so its rows
                        // are read while these values are set.
                        ctrl.SetDynamicFilter(Option("--dynamic")[0]);
                        Console.WriteLine("SetDynamicFilter(\"{0}\")", Option("--dynamic")[0]);
                        PrintFilters(ctrl);
                        Fetch(ctrl);
                    }
                    ctrl.ResetDynamicFilter();
                    Console.WriteLine("ResetDynamicFilter");
                    PrintFilters(ctrl);
                    break;
                case "persist":
                    Persist(ctrl);
                    break;
                case "password":
                    if (Option("--login").Count == 0)
                        Console.WriteLine("SetDatabasePasswordsOrAskForIt(no login): {0}", ctrl.SetDatabasePasswordsOrAskForIt(0, 0, null, null, null, null, null));
                    // Each query's data source then tests its connection, which shows whether the
                    // passwords set above are in effect.
                    foreach (IDataQueryInfo query in ctrl.JoinDesignerManager.DataQueryInfoList)
                        Console.WriteLine("  {0}: connects {1}", query.DisplayName, query.DataSourceInfo.Database.TestConnection());
                    break;
                case "info":
                    Info(ctrl);
                    break;
                case "fetch":
                    Fetch(ctrl);
                    break;
                case "dump":
                    Dump(ctrl, Option("--dump").Count > 0 ? Option("--dump")[0] : Path.GetTempFileName());
                    break;
                default:
                    Console.WriteLine(c_strUsage);
                    return 2;
            }

            // Reached only by jobs that ran through the switch; life, a failed load and an unknown
            // job return earlier.
            PellaRaController.RemovePellaRaController();
            return 0;
        }

        /// <summary>
        /// Fills s_options and returns the source words: each "--name" starts a new list that takes
        /// the following words, e.g. "csv a.csv --join a.id=b.id --save out.txt" gives source [csv,
        /// a.csv], --join [a.id=b.id] and --save [out.txt].
        /// </summary>
        private static List<string> ParseOptions(IEnumerable<string> _args)
        {
            var lstSource = new List<string>();
            List<string> lstCurrent = lstSource;
            foreach (string strArg in _args)
            {
                if (strArg.StartsWith("--"))
                    s_options[strArg] = lstCurrent = new List<string>();
                else
                    lstCurrent.Add(strArg);
            }
            return lstSource;
        }

        /// <summary>
        /// An absent option yields a new empty list, never null, so callers test Count; that empty
        /// list is not stored in s_options.
        /// </summary>
        private static List<string> Option(string _strName)
        {
            List<string> lst;
            return s_options.TryGetValue(_strName, out lst) ? lst : new List<string>();
        }

        /// <summary>
        /// A saved definition goes to Deserialize. Otherwise the definition is built as the connect
        /// wizard and the join designer build it: a data source per file or server, its tables with
        /// the columns the database reports, the join and filter of the options, then the queries.
        /// </summary>
        private static bool LoadDefinition(PellaRaController _ctrl, List<string> _lstSource)
        {
            IJoinDesignerManager mngr = _ctrl.JoinDesignerManager;
            string strKind = _lstSource[0];
            List<string> lstArgs = _lstSource.Skip(1).ToList();
            bool fOk = true;

            // A saved definition returns at once, so --join, --filter and --sql are not applied to
            // it.
            if (strKind == "saved")
            {
                bool fDeserialized = _ctrl.Deserialize(File.ReadAllText(lstArgs[0]));
                Console.WriteLine("Deserialize: {0}, {1}", fDeserialized, _ctrl.GetDisplayInfo(true));
                return fDeserialized;
            }
            if (strKind == "csv")
            {
                foreach (string strFile in lstArgs)
                {
                    var database = (IZCsvFileDatabase)PrinoNexFactory.CreateCsvFileDatabase(strFile);
                    // The settings of the CSV properties page: comma, double quote, header in row 1.
                    database.CsvDelimiterChar = ',';
                    database.CsvQuoteChar = '"';
                    database.SpecificRowHasHeader = true;
                    database.UseSpecificSkipHeaderRows = true;
                    database.SkipHeaderRows = 1;
                    database.SkipDataRows = 2;
                    // Each file is its own data source: the catalog is the full path while display
                    // name and table are the bare file name, e.g. "in/sales.csv" gives sales.
                    string strName = Path.GetFileNameWithoutExtension(strFile);
                    // &= does not short-circuit, so later files are still added after one fails,
                    // but the whole load then fails.
                    fOk &= AddDataSource(mngr, ProviderType.CsvFile, database, strFile, strName, true, strName);
                }
            }
            else if (strKind == "xml")
            {
                string strName = Path.GetFileNameWithoutExtension(lstArgs[0]);
                // Only the first file word is used; the path is the catalog, and its base name is
                // display name and table.
                fOk = AddDataSource(mngr, ProviderType.XmlFile, PrinoNexFactory.CreateXmlFileDatabase(lstArgs[0], false, SqlCreationFlags.None),
                                    lstArgs[0], strName, true, strName);
            }
            else if (strKind == "mysql")
            {
                // The words are server, port, user, password and catalog; the catalog is also the
                // display name, every further word is a table, and false is passed for saving the
                // password.
                fOk = AddDataSource(mngr, ProviderType.MySQL, PrinoNexFactory.CreateMySQLDatabase(lstArgs[0], lstArgs[1], lstArgs[2], lstArgs[3]),
                                    lstArgs[4], lstArgs[4], false, lstArgs.Skip(5).ToArray());
            }
            else if (strKind == "odbc")
            {
                // The first word is the DSN string; user and password go through SetCredentials,
                // the catalog is the fourth word and further words are tables.
                IPrinoNex database = PrinoNexFactory.CreateOdbcDatabase(lstArgs[0]);
                database.SetCredentials(lstArgs[1], lstArgs[2]);
                fOk = AddDataSource(mngr, ProviderType.ODBC, database, lstArgs[3], lstArgs[3], false, lstArgs.Skip(4).ToArray());
            }
            else
            {
                Console.WriteLine(c_strUsage);
                return false;
            }
            // A failed data source stops here, before joins and filters look up its tables.
            if (!fOk)
                return false;

            foreach (string strJoin in Option("--join"))
                AddJoin(mngr, strJoin);
            foreach (string strFilter in Option("--filter"))
                AddDynamicFilter(mngr, strFilter);

            fOk = mngr.CreateQueryInfoList();
            if (fOk && Option("--sql").Count > 0)
            {
                // A statement on the tables of the definition, or, without tables, the statement
                // the connect wizard takes in SQL mode for its data source.
                mngr.UserDefinedSqlStatement = true;
                fOk = mngr.CreateQueryFromSqlStatement(Option("--sql")[0], mngr.DataTableInfoList.Count > 0, s_sourceLast);
            }
            Console.WriteLine("definition: {0}{1}", _ctrl.GetDisplayInfo(true), fOk ? string.Empty : ", " + mngr.LastError);
            return fOk;
        }

        /// <summary>
        /// Returns false at the first failed connection test or column read; tables added to the
        /// manager before that failure stay added.
        /// </summary>
        private static bool AddDataSource(IJoinDesignerManager _mngr, ProviderType _typeProvider, IPrinoNex _database, string _strCatalog,
                                          string _strDisplayName, bool _fSavePassword, params string[] _astrTables)
        {
            IConnectManager mngrConnect = PellaRaFactory.CreateConnectManager(_mngr, false, true);
            mngrConnect.ProviderType = _typeProvider;
            mngrConnect.ActiveDataSource = PellaRaFactory.CreateDataSourceInfo(mngrConnect);
            IDataSourceInfo source = s_sourceLast = mngrConnect.ActiveDataSource;
            source.Database = _database;
            source.CatalogName = _strCatalog;
            source.DisplayName = _strDisplayName;
            // Both the permission and the saved flag take the same value: true for file sources,
            // false for server sources.
            source.SavePasswordForSessionAllowed = _fSavePassword;
            source.PasswordForSessionSaved = _fSavePassword;
            source.DataColumnInfoOrderList = new List<Guid>();
            // The connection is tested before any table is read, and a failure prints the
            // database's own error.
            if (!_database.TestConnection())
            {
                Console.WriteLine("TestConnection: {0}", _database.GetLastError());
                return false;
            }

            foreach (string strTable in _astrTables)
            {
                IDataTableInfo table = mngrConnect.CreateDataTableInfo();
                table.DataTableName = strTable;
                table.DisplayName = strTable;
                table.SchemaName = string.Empty;
                // The columns come from the database; a table is added to the manager only after
                // they are read.
                if (!table.ReadDataColumnInfos())
                {
                    Console.WriteLine("ReadDataColumnInfos {0}: {1}", strTable, _mngr.LastError);
                    return false;
                }
                _mngr.AddDataTableInfo(table);
            }
            return true;
        }

        private static IDataColumnInfo FindColumn(IJoinDesignerManager _mngr, string _strTableDotColumn)
        {
            // The split stops at the first dot: "orders.customer.id" gives table orders and column
            // customer.id.
            string[] astr = _strTableDotColumn.Split(new[] { '.' }, 2);
            return _mngr.DataTableInfoList.FindElementByName(astr[0]).FindDataColumnByName(astr[1]);
        }

        private static void AddJoin(IJoinDesignerManager _mngr, string _strJoin)
        {
            // The left side becomes the primary key column and the right side the secondary, e.g.
            // "a.id=b.aid" joins a.id to b.aid.
            string[] astr = _strJoin.Split('=');
            IDataColumnInfo columnPrimary = FindColumn(_mngr, astr[0]);
            IDataColumnInfo columnSecondary = FindColumn(_mngr, astr[1]);
            IDataJoinInfo join;
            // When GetOrCreateJoin returns false, the join it gave out is added to the list; in
            // either case the column pair is appended to that join's items.
            if (!_mngr.GetOrCreateJoin(columnPrimary.DataTableInfo, columnSecondary.DataTableInfo, out join))
                _mngr.DataJoinInfoList.Add(join);
            join.JoinInfoItems.Add(new DataJoinInfoItem { KeyColumnPrimary = columnPrimary, KeyColumnSecondary = columnSecondary });
            // Across data sources the join is made by JalvoNix, between the queries.
            join.IsJalvoNixJoin = _mngr.IsJoinIsJalvoNix(join);
        }

        private static void AddDynamicFilter(IJoinDesignerManager _mngr, string _strFilter)
        {
            // Values are split at the first '=' only and then at '|': "t.state=open|paid" gives
            // Equal open Or Equal paid, and a third value is dropped.
            string[] astr = _strFilter.Split(new[] { '=' }, 2);
            IDataColumnInfo column = FindColumn(_mngr, astr[0]);
            string[] astrValues = astr[1].Split('|');
            IDataFilterInfo filter = PellaRaFactory.CreateDataFilterInfo(_mngr, column.DataTableInfo);
            filter.ColumnFilter = column;
            filter.IsDynamicFilter = true;
            filter.FilterOperation1 = FilterOperation.Equal;
            filter.FilterValue1 = astrValues[0];
            if (astrValues.Length > 1)
            {
                filter.FilterMode = FilterMode.Or;
                filter.FilterOperation2 = FilterOperation.Equal;
                filter.FilterValue2 = astrValues[1];
            }
            // A table holds one filter, so a second --filter on the same table replaces the first.
            column.DataTableInfo.DataFilterInfo = filter;
        }

        private static void PrintQueries(PellaRaController _ctrl)
        {
            Console.WriteLine("queries: {0}, user SQL {1}", _ctrl.GetNumQueries(), _ctrl.IsUserDefinedSqlStatement());
            for (int iQuery = 0; iQuery < _ctrl.GetNumQueries(); iQuery++)
                Console.WriteLine("  query {0}: {1}", iQuery, _ctrl.GetQueryName(iQuery));
            if (_ctrl.IsUserDefinedSqlStatement())
                Console.WriteLine("  SQL: {0}", _ctrl.JoinDesignerManager.GetUserDefinedSqlStatement().Replace("\r", "").Replace("\n", " "));
        }

        private static void PrintFilters(PellaRaController _ctrl)
        {
            foreach (IDataTableInfo table in _ctrl.JoinDesignerManager.DataTableInfoList)
            {
                IDataFilterInfo filter = table.DataFilterInfo;
                if (filter == null)
                    continue;
                Console.WriteLine("  filter {0}.{1}: {2} {3}{4}", table.DataTableName, filter.ColumnFilter.ColumnName, filter.FilterOperation1, filter.FilterValue1,
                    filter.FilterMode == FilterMode.None ? string.Empty : string.Format(" {0} {1} {2}", filter.FilterMode, filter.FilterOperation2, filter.FilterValue2));
            }
        }

        private static void Persist(PellaRaController _ctrl)
        {
            string[] astrData = null;
            // GetSerializeInfo fills astrData with the chunks and returns their count; a null
            // chunk prints as length 0 and adds nothing to the joined text.
            int cnChunks = _ctrl.GetSerializeInfo(false, null, ref astrData);
            Console.WriteLine("GetSerializeInfo: {0} chunks of {1} characters", cnChunks, string.Join(", ", astrData.Select(s => s == null ? 0 : s.Length)));
            string strSerialized = string.Concat(astrData);
            if (Option("--save").Count > 0)
                File.WriteAllText(Option("--save")[0], strSerialized);

            // As the host does when it opens the document again: a new controller reads the text.
            PellaRaController.RemovePellaRaController();
            // The new controller gets language id 1033 and true as its third argument, as Main
            // passes without --answer, whatever options this run had.
            PellaRaController ctrl = PellaRaController.GetPellaRaController();
            ctrl.CreatePellaRaController(1033, "PellaRaHost", true, true, true);
            Console.WriteLine("Deserialize: {0}", ctrl.Deserialize(strSerialized));
            Console.WriteLine("GetDisplayInfo(short): {0}", ctrl.GetDisplayInfo(true));
            Console.WriteLine("GetDisplayInfo(long): {0}", ctrl.GetDisplayInfo(false).Replace(Environment.NewLine, " / "));
        }

        private static void Info(PellaRaController _ctrl)
        {
            Console.WriteLine("queries: {0}, joins between queries: {1}, own group for each table: {2}", _ctrl.GetNumQueries(), _ctrl.GetNumJoins(), _ctrl.HasOwnGroupForEachTable());
            for (int iQuery = 0; iQuery < _ctrl.GetNumQueries(); iQuery++)
            {
                // The columns are known once the query is prepared.
                int nHandle = _ctrl.PreExecuteQuery(iQuery);
                Console.WriteLine("query {0} {1}: {2} columns, must specify formats {3}", iQuery, _ctrl.GetQueryName(iQuery),
                    _ctrl.GetNumColumns(iQuery), _ctrl.MustSpecifyDataFormats(iQuery));
                for (int iColumn = 0; iColumn < _ctrl.GetNumColumns(iQuery); iColumn++)
                    Console.WriteLine("  {0} ({1}) of table {2}", _ctrl.GetColumnName(iQuery, iColumn), _ctrl.GetColumnDataTypeName(iQuery, iColumn),
                        _ctrl.GetColumnTableName(iQuery, iColumn));
                _ctrl.PostExecuteQuery(iQuery, nHandle);
            }
            for (int iJoin = 0; iJoin < _ctrl.GetNumJoins(); iJoin++)
            {
                int iQueryLeft, iQueryRight;
                string strColumnLeft, strColumnRight, strJoinType;
                _ctrl.GetJoinInfo(iJoin, out iQueryLeft, out iQueryRight, out strColumnLeft, out strColumnRight, out strJoinType);
                Console.WriteLine("join {0}: query {1}.{2} {3} query {4}.{5}", iJoin, iQueryLeft, strColumnLeft, strJoinType, iQueryRight, strColumnRight);
            }
        }

        private static void Fetch(PellaRaController _ctrl)
        {
            // Rows are read two at a time: with five rows the reads start at 0, 2, 4 and 5, and
            // the read at 5 returns 0 rows and ends the loop.
            const int c_cnPage = 2;
            for (int iQuery = 0; iQuery < _ctrl.GetNumQueries(); iQuery++)
            {
                int nHandle = _ctrl.PreExecuteQuery(iQuery);
                Console.WriteLine("PreExecuteQuery({0}): handle {1}", iQuery, nHandle);
                // A handle of zero or less counts as failure: the error is printed and
                // PostExecuteQuery is not called for that query.
                if (nHandle <= 0)
                {
                    Console.WriteLine("GetLastError: {0}", _ctrl.GetLastError(iQuery));
                    continue;
                }

                int cnColumns = _ctrl.GetNumColumns(iQuery);
                Console.WriteLine("  {0}", string.Join(" | ", Enumerable.Range(0, cnColumns).Select(i => _ctrl.GetColumnName(iQuery, i))));
                int cnRead;
                // iStart grows by the rows actually read, not by the page size.
                for (int iStart = 0; ; iStart += cnRead)
                {
                    if (!_ctrl.ExecuteQuery(iQuery, nHandle, iStart, c_cnPage, out cnRead))
                    {
                        Console.WriteLine("GetLastError: {0}", _ctrl.GetLastError(iQuery));
                        break;
                    }
                    Console.WriteLine("  ExecuteQuery from {0}: {1} rows", iStart, cnRead);
                    if (cnRead == 0)
                        break;
                    // Values come a column at a time, so each row's text is built across the
                    // column loop, with indentation before the first cell and " | " before the
                    // rest.
                    var astrRows = new string[cnRead];
                    for (int iColumn = 0; iColumn < cnColumns; iColumn++)
                    {
                        string[] astrValues = GetValues(_ctrl, iQuery, iColumn, cnRead);
                        for (int iRow = 0; iRow < cnRead; iRow++)
                            astrRows[iRow] += (iColumn == 0 ? "    " : " | ") + astrValues[iRow];
                    }
                    foreach (string strRow in astrRows)
                        Console.WriteLine(strRow);
                }
                _ctrl.PostExecuteQuery(iQuery, nHandle);
            }
        }

        /// <summary>
        /// The values of one column of the page read, through the array getter of its type.
        /// </summary>
        private static string[] GetValues(PellaRaController _ctrl, int _iQuery, int _iColumn, int _cnRows)
        {
            string strName = _ctrl.GetColumnName(_iQuery, _iColumn);
            switch (_ctrl.GetColumnDataTypeName(_iQuery, _iColumn))
            {
                // Integer, floating and decimal columns are all read as double; double.MinValue in
                // a cell prints as (none).
                case "Int8": case "Int16": case "Int32": case "Int64": case "Double": case "Float": case "Decimal":
                    var arValues = new double[_cnRows];
                    _ctrl.GetDataDoubleArrayValue(_iQuery, 0, _cnRows, _iColumn, strName, ref arValues);
                    return arValues.Select(r => r == double.MinValue ? "(none)" : r.ToString()).ToArray();
                case "Boolean":
                    var afValues = new int[_cnRows];
                    _ctrl.GetDataBooleanArrayValue(_iQuery, 0, _cnRows, _iColumn, strName, ref afValues);
                    // Booleans come as int: 1 prints True, 2 prints (none), any other value False.
                    return afValues.Select(f => f == 2 ? "(none)" : (f == 1).ToString()).ToArray();
                case "Date": case "DateTime":
                    var adtmValues = new double[_cnRows];
                    _ctrl.GetDataDateTimeArrayValue(_iQuery, 0, _cnRows, _iColumn, strName, ref adtmValues);
                    // Dates come as OLE Automation doubles that DateTime.FromOADate turns back
                    // into dates, printed as year-month-day.
                    return adtmValues.Select(d => d == double.MinValue ? "(none)" : DateTime.FromOADate(d).ToString("yyyy-MM-dd")).ToArray();
                default:
                    var astrValues = new string[_cnRows];
                    _ctrl.GetDataTextArrayValue(_iQuery, 0, _cnRows, _iColumn, strName, ref astrValues);
                    return astrValues;
            }
        }

        /// <summary>
        /// The host opens the dump file itself and hands its native handle over; a zero handle ends
        /// the dump, and the host closes its file.
        /// </summary>
        private static void Dump(PellaRaController _ctrl, string _strFile)
        {
            // FileShare.ReadWrite lets the file be opened for reading and writing elsewhere while
            // this stream holds it.
            using (var file = new FileStream(_strFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                // The raw handle stays valid only while the stream is open, so the dump is ended
                // with a zero handle inside the using block.
                IntPtr hFile = file.SafeFileHandle.DangerousGetHandle();
                Console.WriteLine("CreateDumpFile(handle {0}): {1}", hFile, _ctrl.CreateDumpFile(hFile));
                _ctrl.DumpInfoText("host: dump started");
                // The stamp is created before query 0 is prepared and released, and passed to
                // DumpTimeStamp after, so that entry spans the preparation.
                int nTimeStamp = _ctrl.CreateTimeStamp();
                int nHandle = _ctrl.PreExecuteQuery(0);
                _ctrl.PostExecuteQuery(0, nHandle);
                _ctrl.DumpTimeStamp(nTimeStamp, "host: query 0 prepared");
                Console.WriteLine("CreateDumpFile(0): {0}", _ctrl.CreateDumpFile(IntPtr.Zero));
            }
            foreach (string strLine in File.ReadAllLines(_strFile))
                Console.WriteLine("  " + strLine);
        }
    }
}
