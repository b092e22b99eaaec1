/*
 * Drives the join designer the way its host does: each test gets a fresh controller through
 * CreateController, builds CSV, XML, MySQL or ODBC sources in code with AddSource and Join, and
 * then calls controller methods inside HostUser.Run. Run also takes delegates that answer each
 * dialog the call opens, and HostUser.Dialogs lists those dialogs so the test can check them.
 * Query rows are read back as text through FetchText. Every test works in its own temporary
 * folder, which the constructor fills with sample files and Dispose deletes after removing the
 * controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PellaRa.DataLayer;
using PellaRa.GUI;
using PrinoNex;
using Xunit;

namespace PellaRa.Tests
{
    /// <summary>
    /// The jobs of the join designer as its host calls them: through PellaRaController, with the
    /// window handle 0, on the host's one UI thread; the dialogs are answered as a user would.
    /// Definitions are built as the connect wizard and the designer build them. The MySQL source is
    /// the MariaDB that .ci/services starts.
    /// </summary>
    public class ControllerJobTests : IDisposable
    {
        /// <summary>
        /// A new Guid for each test instance keeps parallel or repeated runs from sharing files.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private IDataSourceInfo m_sourceLast;

        public ControllerJobTests()
        {
            // The folder must exist before the sample files are written into it.
            Directory.CreateDirectory(m_strFolder);
            // The orders file has four columns, and its amounts and flags later come back as
            // Int32, String, Double and Boolean.
            File.WriteAllText(FilePath("orders.csv"), "id,customer,amount,paid\n1,Smith,12.5,true\n2,Miller,7,false\n3,O'Neil,30,true\n");
            File.WriteAllText(FilePath("customers.csv"), "name,city\nSmith,Boston\nMiller,Paris\nO'Neil,Paris\n");
            File.WriteAllText(FilePath("orders.xml"),
                "<orders><order><id>1</id><customer>Smith</customer><amount>12.5</amount></order>" +
                "<order><id>2</id><customer>Miller</customer><amount>7</amount></order>" +
                "<order><id>3</id><customer>O'Neil</customer><amount>30</amount></order></orders>");
        }

        public void Dispose()
        {
            // The controller is removed on the host thread first, so its forms are gone before the
            // folder they read from is deleted.
            HostUser.Run(() => PellaRaController.RemovePellaRaController());
            Directory.Delete(m_strFolder, true);
        }

        private string FilePath(string _strName)
        {
            return Path.Combine(m_strFolder, _strName);
        }

        private static PellaRaController CreateController(bool _fVisibleGui)
        {
            // Any controller left from earlier is removed first, so each call gets a new, empty
            // one.
            return HostUser.Run(() =>
            {
                PellaRaController.RemovePellaRaController();
                PellaRaController ctrl = PellaRaController.GetPellaRaController();
                // 1033 sets the culture, as the life-cycle test checks: it gives en-US and 1031
                // gives de-DE. The third argument hides the GUI, and the last two set
                // EditSqlAllowed and SqlInErrorsAllowed.
                Assert.True(ctrl.CreatePellaRaController(1033, "PellaRa.Tests", !_fVisibleGui, true, true));
                return ctrl;
            });
        }

        /// <summary>
        /// A data source as the connect wizard adds it: the database, then its tables with the
        /// columns the database reports.
        /// </summary>
        private IDataSourceInfo AddSource(IJoinDesignerManager _mngr, ProviderType _typeProvider, IPrinoNex _database, string _strCatalog,
                                          bool _fSavePassword, params string[] _astrTables)
        {
            IConnectManager mngrConnect = PellaRaFactory.CreateConnectManager(_mngr, false, true);
            mngrConnect.ProviderType = _typeProvider;
            mngrConnect.ActiveDataSource = PellaRaFactory.CreateDataSourceInfo(mngrConnect);
            // The source is the one the connect manager just made active; it is also remembered in
            // m_sourceLast.
            IDataSourceInfo source = m_sourceLast = mngrConnect.ActiveDataSource;
            source.Database = _database;
            source.CatalogName = _strCatalog;
            source.DisplayName = Path.GetFileNameWithoutExtension(_strCatalog);
            // Both flags are set alike, so a source added with false is saved without its
            // password.
            source.SavePasswordForSessionAllowed = _fSavePassword;
            source.PasswordForSessionSaved = _fSavePassword;
            source.DataColumnInfoOrderList = new List<Guid>();
            source.DataTableNames = new List<TableInfo>();
            // The connection is tested before any table is read, and a failure shows the
            // database's last error.
            Assert.True(_database.TestConnection(), _database.GetLastError());
            foreach (string strTable in _astrTables)
            {
                IDataTableInfo table = mngrConnect.CreateDataTableInfo();
                table.DataTableName = strTable;
                table.DisplayName = strTable;
                table.SchemaName = string.Empty;
                // The table's columns are read from the database, so the names looked up later by
                // Column must exist in the file or database.
                Assert.True(table.ReadDataColumnInfos(), _mngr.LastError);
                _mngr.AddDataTableInfo(table);
                // The table is also listed on the source, in the order the names were passed.
                source.DataTableNames.Add(new TableInfo { DataTableName = strTable, DisplayName = strTable, SchemaName = string.Empty });
            }
            return source;
        }

        private IDataSourceInfo AddCsv(IJoinDesignerManager _mngr, string _strName)
        {
            var database = (IZCsvFileDatabase)PrinoNexFactory.CreateCsvFileDatabase(FilePath(_strName));
            // The settings of the CSV properties page.
            database.CsvDelimiterChar = ',';
            database.CsvQuoteChar = '"';
            database.SpecificRowHasHeader = true;
            database.UseSpecificSkipHeaderRows = true;
            database.SkipHeaderRows = 1;
            // The header is skipped as one row; the fetch tests still read every data row of
            // orders.csv.
            database.SkipDataRows = 2;
            // The table name is the file name without its extension, so orders.csv becomes the
            // table "orders".
            return AddSource(_mngr, ProviderType.CsvFile, database, FilePath(_strName), true, Path.GetFileNameWithoutExtension(_strName));
        }

        private static IPrinoNex MySql(string _strPassword)
        {
            return PrinoNexFactory.CreateMySQLDatabase("localhost", "3306", "prinonex", _strPassword);
        }

        /// <summary>
        /// A MySQL source in SQL mode: the statement the connect wizard takes for it.
        /// </summary>
        private void AddMySqlStatement(IJoinDesignerManager _mngr, string _strSql)
        {
            // The source gets no tables; its only query comes from the SQL statement.
            IDataSourceInfo source = AddSource(_mngr, ProviderType.MySQL, MySql("prinonex-pw"), "prinonex_test", false);
            // The flag is set before the query is built from the statement.
            _mngr.UserDefinedSqlStatement = true;
            Assert.True(_mngr.CreateQueryFromSqlStatement(_strSql, false, source));
        }

        private static IDataColumnInfo Column(IJoinDesignerManager _mngr, string _strTable, string _strColumn)
        {
            // Finds the table by its name, then the column within it.
            return _mngr.DataTableInfoList.FindElementByName(_strTable).FindDataColumnByName(_strColumn);
        }

        private static void Join(IJoinDesignerManager _mngr, IDataColumnInfo _columnPrimary, IDataColumnInfo _columnSecondary)
        {
            IDataJoinInfo join;
            // The test expects false here, for two tables that have no join yet.
            Assert.False(_mngr.GetOrCreateJoin(_columnPrimary.DataTableInfo, _columnSecondary.DataTableInfo, out join));
            join.JoinInfoItems.Add(new DataJoinInfoItem { KeyColumnPrimary = _columnPrimary, KeyColumnSecondary = _columnSecondary });
            // Whether the join is done by JalvoNix is asked of the manager for each join, not
            // fixed.
            join.IsJalvoNixJoin = _mngr.IsJoinIsJalvoNix(join);
            _mngr.DataJoinInfoList.Add(join);
        }

        /// <summary>
        /// The orders and customers CSV files joined on the customer's name: two sources, so two
        /// queries joined by JalvoNix.
        /// </summary>
        private void BuildOrdersAndCustomers(PellaRaController _ctrl)
        {
            HostUser.Run(() =>
            {
                IJoinDesignerManager mngr = _ctrl.JoinDesignerManager;
                AddCsv(mngr, "orders.csv");
                AddCsv(mngr, "customers.csv");
                Join(mngr, Column(mngr, "orders", "customer"), Column(mngr, "customers", "name"));
                // The join designer's queries are built only here; until then the controller
                // reports none.
                Assert.True(mngr.CreateQueryInfoList(), mngr.LastError);
            });
        }

        private static string Serialize(PellaRaController _ctrl)
        {
            string[] astrData = null;
            // GetSerializeInfo returns the number of chunks and fills the array; a return of 0
            // fails the test.
            Assert.NotEqual(0, _ctrl.GetSerializeInfo(false, null, ref astrData));
            return string.Concat(astrData);
        }

        /// <summary>
        /// Prepares the query, reads its rows in pages of two as text, and ends the query.
        /// </summary>
        private static List<string[]> FetchText(PellaRaController _ctrl, int _iQuery)
        {
            // A handle of 0 or less means the query could not be prepared, and the assertion then
            // shows the query's last error.
            int nHandle = _ctrl.PreExecuteQuery(_iQuery);
            Assert.True(nHandle > 0, _ctrl.GetLastError(_iQuery));
            int cnColumns = _ctrl.GetNumColumns(_iQuery);
            var lstRows = new List<string[]>();
            int cnRead;
            do
            {
                // Each call asks for two rows starting at the number already read. With three rows
                // the calls read 2, then 1, then 0, and the 0 ends the loop.
                Assert.True(_ctrl.ExecuteQuery(_iQuery, nHandle, lstRows.Count, 2, out cnRead), _ctrl.GetLastError(_iQuery));
                Assert.Equal(cnRead, _ctrl.GetNumDataRows(_iQuery));
                var aastrColumns = new string[cnColumns][];
                for (int iColumn = 0; iColumn < cnColumns; iColumn++)
                {
                    aastrColumns[iColumn] = new string[cnRead];
                    // Row positions here count from the start of the current page, so 0 is correct
                    // even on later pages.
                    Assert.True(_ctrl.GetDataTextArrayValue(_iQuery, 0, cnRead, iColumn, _ctrl.GetColumnName(_iQuery, iColumn), ref aastrColumns[iColumn]));
                }
                for (int iRow = 0; iRow < cnRead; iRow++)
                    lstRows.Add(aastrColumns.Select(astr => astr[iRow]).ToArray());
            }
            while (cnRead > 0);
            // Ends the query with the same handle that preparing it returned.
            _ctrl.PostExecuteQuery(_iQuery, nHandle);
            return lstRows;
        }

        [Fact]
        public void LifeCycle_CreateWithCultureSetWorkPathAndRemove()
        {
            HostUser.Run(() =>
            {
                PellaRaController.RemovePellaRaController();
                PellaRaController ctrl = PellaRaController.GetPellaRaController();
                // The controller is one shared instance: asking again returns the same object.
                Assert.Same(ctrl, PellaRaController.GetPellaRaController());

                Assert.True(ctrl.CreatePellaRaController(1031, "PellaRa.Tests", true, false, false));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.True(ctrl.JoinDesignerManager.NoVisibleGui);
                Assert.False(ctrl.JoinDesignerManager.EditSqlAllowed);
                Assert.False(ctrl.JoinDesignerManager.SqlInErrorsAllowed);

                ctrl.SetWorkPath(m_strFolder);
                Assert.Equal(m_strFolder, ctrl.JoinDesignerManager.WorkPath);

                IJoinDesignerManager mngr = ctrl.JoinDesignerManager;
                PellaRaController.RemovePellaRaController();
                // Removing the controller also clears the table list of its manager, which the
                // test still holds.
                Assert.Null(mngr.DataTableInfoList);
                PellaRaController ctrlNew = PellaRaController.GetPellaRaController();
                Assert.NotSame(ctrl, ctrlNew);
                // A controller obtained after a removal has no manager until
                // CreatePellaRaController is called.
                Assert.Null(ctrlNew.JoinDesignerManager);

                Assert.True(ctrlNew.CreatePellaRaController(1033, "PellaRa.Tests", true, true, true));
                // Creating the controller again with 1033 switches the UI culture back to en-US.
                Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
            });
        }

        [Fact]
        public void DesignJoins_OkGivesTheQueries_IgnoreSwitchesToSql()
        {
            PellaRaController ctrl = CreateController(true);
            BuildOrdersAndCustomers(ctrl);

            var lstPanels = new List<string>();
            // The panels are read while the dialog is open; later the forms are disposed, as the
            // next test shows.
            Assert.True(HostUser.Run(() => ctrl.OpenJoinDialog(0, true), frm =>
            {
                JoinDesignerPanel pnl = HostUser.Controls(frm).OfType<JoinDesignerPanel>().Single();
                lstPanels.AddRange(pnl.DataTableViewPanelForms.Where(p => p.Visible).Select(p => p.DataTableInfo.DataTableName));
                HostUser.Click("btnOK")(frm);
            }));
            Assert.Equal(new[] { "JoinDesignerForm" }, HostUser.Dialogs);
            // Each table has its own visible panel, in the order the sources were added.
            Assert.Equal(new[] { "orders", "customers" }, lstPanels);
            Assert.Equal(2, ctrl.GetNumQueries());
            Assert.Equal("orders", ctrl.GetQueryName(0));
            Assert.Equal("customers", ctrl.GetQueryName(1));
            Assert.Equal(1, ctrl.GetNumJoins());
            Assert.False(ctrl.IsUserDefinedSqlStatement());

            // Edit as SQL, confirmed, and the statement of the design taken over in the editor.
            Assert.True(HostUser.Run(() => ctrl.OpenJoinDialog(0, true),
                HostUser.Click("btnEditSql"), HostUser.Press(DialogResult.Yes), HostUser.Click("btnOK")));
            Assert.Equal(new[] { "JoinDesignerForm", "MessageBoxForm", "EditSqlForm" }, HostUser.Dialogs);
            Assert.True(ctrl.IsUserDefinedSqlStatement());
            // Once the design becomes a single SQL statement, the two queries merge into one.
            Assert.Equal(1, ctrl.GetNumQueries());
            string strSql = ctrl.JoinDesignerManager.GetUserDefinedSqlStatement();
            Assert.Contains("FROM orders", strSql);
            Assert.Contains("JALVONIX INNER JOIN", strSql);
        }

        /// <summary>
        /// The designer and its table windows are disposed when the next designer opens and when the
        /// host removes the controller; left to the finalizer, Mono lays them out with images and
        /// fonts already finalized, and the process dies.
        /// </summary>
        [Fact]
        public void DesignJoins_NextDesignerAndRemoveDisposeTheForms()
        {
            PellaRaController ctrl = CreateController(true);
            BuildOrdersAndCustomers(ctrl);
            var lstForms = new List<Form>();
            Action<Form> answer = frm =>
            {
                lstForms.Add(frm);
                lstForms.AddRange(HostUser.Controls(frm).OfType<DataTableViewPanelForm>());
                HostUser.Click("btnOK")(frm);
            };

            // Each opening adds the designer form and its two table forms, so 6 forms after two
            // openings.
            HostUser.Run(() => ctrl.OpenJoinDialog(0, true), answer);
            HostUser.Run(() => ctrl.OpenJoinDialog(0, true), answer);
            Assert.Equal(6, lstForms.Count);
            // Opening the second designer has disposed the three forms of the first.
            Assert.All(lstForms.Take(3), f => Assert.True(f.IsDisposed, f.Text));
            HostUser.Run(() => PellaRaController.RemovePellaRaController());
            // Removing the controller disposes the second set as well.
            Assert.All(lstForms, f => Assert.True(f.IsDisposed, f.Text));
        }

        [Fact]
        public void EditSql_StatementIsTakenOver_NonQueryIsRefused()
        {
            PellaRaController ctrl = CreateController(true);
            HostUser.Run(() => AddMySqlStatement(ctrl.JoinDesignerManager, "SELECT name FROM customers"));

            const string c_strSql = "SELECT name, city FROM customers WHERE city IS NOT NULL";
            // Types the statement into the editor's text field and confirms it with OK.
            Assert.True(HostUser.Run(() => ctrl.OpenSqlEditDialog(0), HostUser.Enter("etfSqlStatement", c_strSql, "btnOK")));
            Assert.Equal(new[] { "EditSqlForm" }, HostUser.Dialogs);
            Assert.Equal(c_strSql, ctrl.JoinDesignerManager.GetUserDefinedSqlStatement());
            // Only customers with a city are returned, which gives two names.
            Assert.Equal(new[] { "Smith", "O'Neil" }, FetchText(ctrl, 0).Select(r => r[0]));

            // The refusal keeps the dialog open; the user gives up.
            Assert.False(HostUser.Run(() => ctrl.OpenSqlEditDialog(0),
                HostUser.Enter("etfSqlStatement", "DELETE FROM customers", "btnOK"), HostUser.Press(DialogResult.OK), HostUser.Press(DialogResult.Cancel)));
            Assert.Equal(new[] { "EditSqlForm", "MessageBoxForm", "EditSqlForm" }, HostUser.Dialogs);
            // The refused statement leaves the earlier one in place.
            Assert.Equal(c_strSql, ctrl.JoinDesignerManager.GetUserDefinedSqlStatement());
        }

        [Fact]
        public void ChangeDatasource_OtherFileKeepsTheTable_RefusedWithTwoQueries()
        {
            PellaRaController ctrl = CreateController(true);
            HostUser.Run(() =>
            {
                AddCsv(ctrl.JoinDesignerManager, "orders.csv");
                Assert.True(ctrl.JoinDesignerManager.CreateQueryInfoList());
            });
            File.WriteAllText(FilePath("orders2.csv"), "id,customer,amount,paid\n7,Jones,1.5,false\n");

            // Only the file name is changed; the dialog returns true after OK.
            Assert.True(HostUser.Run(() => ctrl.OpenChangeDatasourceDialog(0), HostUser.Enter("etfCsvFilename", FilePath("orders2.csv"), "btnOK")));
            Assert.Equal(new[] { "ChangeDatasourceForm" }, HostUser.Dialogs);
            Assert.Equal("CSV ('" + FilePath("orders2.csv") + "')", ctrl.GetDisplayInfo(true));
            // The table takes the new file's name without its extension.
            Assert.Equal("orders2", ctrl.JoinDesignerManager.DataTableInfoList[0].DataTableName);
            // The fetch reads the single row of the new file, so the source really points to it
            // now.
            Assert.Equal(new[] { "7", "Jones", "1.5", "false" }, FetchText(ctrl, 0).Single());

            // A second source joined to the first makes a second query: only one source can be changed.
            HostUser.Run(() =>
            {
                IJoinDesignerManager mngr = ctrl.JoinDesignerManager;
                AddCsv(mngr, "customers.csv");
                Join(mngr, Column(mngr, "orders2", "customer"), Column(mngr, "customers", "name"));
                Assert.True(mngr.CreateQueryInfoList());
            });
            Assert.Equal(2, ctrl.GetNumQueries());
            // With two queries the dialog shows only a message box, and the call returns false.
            Assert.False(HostUser.Run(() => ctrl.OpenChangeDatasourceDialog(0), HostUser.Press(DialogResult.OK)));
            Assert.Equal(new[] { "MessageBoxForm" }, HostUser.Dialogs);
        }

        [Fact]
        public void DynamicFilter_DialogSetAndReset()
        {
            PellaRaController ctrl = CreateController(true);
            IDataFilterInfo filter = null;
            HostUser.Run(() =>
            {
                // A source that filters: the MariaDB through its ODBC DSN.
                IJoinDesignerManager mngr = ctrl.JoinDesignerManager;
                IPrinoNex database = PrinoNexFactory.CreateOdbcDatabase("DSN=PrinoNexTest");
                database.SetCredentials("prinonex", "prinonex-pw");
                AddSource(mngr, ProviderType.ODBC, database, "prinonex_test", false, "customers");
                IDataTableInfo customers = mngr.DataTableInfoList[0];
                filter = PellaRaFactory.CreateDataFilterInfo(mngr, customers);
                filter.ColumnFilter = customers.FindDataColumnByName("city");
                // The two values are joined with Or, so city Boston or city Rome passes;
                // ResetDynamicFilter later brings back exactly these values.
                filter.IsDynamicFilter = true;
                filter.FilterOperation1 = FilterOperation.Equal;
                filter.FilterValue1 = "Boston";
                filter.FilterMode = FilterMode.Or;
                filter.FilterOperation2 = FilterOperation.Equal;
                filter.FilterValue2 = "Rome";
                customers.DataFilterInfo = filter;
                Assert.True(mngr.CreateQueryInfoList());
            });
            IDataTableInfo table = ctrl.JoinDesignerManager.DataTableInfoList[0];

            // The user confirms the filter of the one filterable table as it stands.
            Assert.True(HostUser.Run(() => ctrl.OpenDynamicFilterDialog(0), HostUser.Click("btnOK")), string.Join(", ", HostUser.Dialogs));
            Assert.Equal(new[] { "DataFilterForm" }, HostUser.Dialogs);
            Assert.Equal("Boston", table.DataFilterInfo.FilterValue1.ToString());

            // A part without values is reported and the next part still applies.
            HostUser.Run(() => ctrl.SetDynamicFilter("cities;customers:Paris|Berlin"));
            Assert.Equal("Paris", table.DataFilterInfo.FilterValue1);
            Assert.Equal("Berlin", table.DataFilterInfo.FilterValue2);
            // The rows now follow the values set by SetDynamicFilter, not the Boston or Rome
            // filter.
            Assert.Equal(new[] { "O'Neil" }, FetchText(ctrl, 0).Select(r => r[1]));

            HostUser.Run(() => ctrl.ResetDynamicFilter());
            // The reset brings back the filter values of the saved definition.
            Assert.Equal("Boston", table.DataFilterInfo.FilterValue1.ToString());
            Assert.Equal("Rome", table.DataFilterInfo.FilterValue2.ToString());
            Assert.Equal(new[] { "Smith" }, FetchText(ctrl, 0).Select(r => r[1]));
        }

        [Fact]
        public void Persist_SerializeInChunksAndDeserialize()
        {
            // Enough columns for the definition to fill more than one chunk.
            string strHeader = "customer," + string.Join(",", Enumerable.Range(1, 60).Select(i => "measurement_with_a_long_name_" + i));
            File.WriteAllText(FilePath("wide.csv"), strHeader + "\nSmith," + string.Join(",", Enumerable.Range(1, 60)) + "\n");
            PellaRaController ctrl = CreateController(false);
            HostUser.Run(() =>
            {
                IJoinDesignerManager mngr = ctrl.JoinDesignerManager;
                AddCsv(mngr, "wide.csv");
                AddCsv(mngr, "orders.csv");
                Join(mngr, Column(mngr, "wide", "customer"), Column(mngr, "orders", "customer"));
                Assert.True(mngr.CreateQueryInfoList());
            });

            string[] astrData = null;
            int cnChunks = ctrl.GetSerializeInfo(false, null, ref astrData);
            Assert.True(cnChunks >= 2);
            Assert.Equal(cnChunks, astrData.Length);
            // Every chunk but the last is exactly 3980 characters long.
            Assert.All(astrData.Take(cnChunks - 1), s => Assert.Equal(3980, s.Length));
            // The last chunk holds what is left: at least one character and at most 3980.
            Assert.InRange(astrData[cnChunks - 1].Length, 1, 3980);
            string strDisplayInfo = ctrl.GetDisplayInfo(false);

            // The host opens its document again: a new controller reads the saved text.
            PellaRaController ctrlNew = CreateController(false);
            // The chunks are joined back into one string before they are read.
            Assert.True(ctrlNew.Deserialize(string.Concat(astrData)));
            Assert.Equal(strDisplayInfo, ctrlNew.GetDisplayInfo(false));
            // With true the display info lists each source, joined by " + ".
            Assert.Equal("CSV ('" + FilePath("wide.csv") + "') + CSV ('" + FilePath("orders.csv") + "')", ctrlNew.GetDisplayInfo(true));
            // Query 1 is the orders source, the second one added, and its first row is read again
            // from the file.
            Assert.Equal(new[] { "1", "Smith", "12.5", "true" }, FetchText(ctrlNew, 1)[0]);
        }

        [Fact]
        public void Passwords_GivenOrAskedFor()
        {
            PellaRaController ctrl = CreateController(true);
            HostUser.Run(() => AddMySqlStatement(ctrl.JoinDesignerManager, "SELECT name FROM customers ORDER BY id"));
            // Saved without the password, which the source does not keep for the session.
            string strSaved = Serialize(ctrl);

            ctrl = CreateController(true);
            Assert.True(ctrl.Deserialize(strSaved));
            // The host keeps and hands over passwords scrambled.
            string strScrambled = new string("prinonex-pw".Select(c => (char)(c ^ 0xCBCB)).ToArray());
            Assert.True(HostUser.Run(() => ctrl.SetDatabasePasswordsOrAskForIt(0, 0, "prinonex", strScrambled, null, null, null)));
            // With the user name and password given, no dialog appears.
            Assert.Empty(HostUser.Dialogs);
            Assert.Equal("Smith", FetchText(ctrl, 0)[0][0]);

            ctrl = CreateController(true);
            Assert.True(ctrl.Deserialize(strSaved));
            // The deserialized source has no password, so it cannot connect yet.
            Assert.False(ctrl.JoinDesignerManager.DataQueryInfoList[0].DataSourceInfo.Database.TestConnection());
            // With no password given, the controller asks for one, and the test types it into the
            // password dialog.
            Assert.True(HostUser.Run(() => ctrl.SetDatabasePasswordsOrAskForIt(0, 0, null, null, null, null, null),
                HostUser.Enter("etfPassword", "prinonex-pw", "btnOK")));
            Assert.Equal(new[] { "DatabasePasswordForm" }, HostUser.Dialogs);
            Assert.Equal("Smith", FetchText(ctrl, 0)[0][0]);
        }

        [Fact]
        public void Information_QueriesColumnsAndJoins()
        {
            PellaRaController ctrl = CreateController(false);
            BuildOrdersAndCustomers(ctrl);

            Assert.Equal(2, ctrl.GetNumQueries());
            int nHandle = ctrl.PreExecuteQuery(0);
            // The column details can be read once the query is prepared.
            Assert.Equal(4, ctrl.GetNumColumns(0));
            Assert.Equal(new[] { "id", "customer", "amount", "paid" }, Enumerable.Range(0, 4).Select(i => ctrl.GetColumnName(0, i)));
            Assert.Equal(new[] { "Int32", "String", "Double", "Boolean" }, Enumerable.Range(0, 4).Select(i => ctrl.GetColumnDataTypeName(0, i)));
            Assert.Equal("orders", ctrl.GetColumnTableName(0, 2));
            // A plain column has no JalvoNix format, so an empty string comes back.
            Assert.Equal(string.Empty, ctrl.GetColumnJalvoNixFormat(0, 0));

            // SQL Server like joins with the source prefix as column prefix: names carry source and table.
            IDataQueryInfo query = ctrl.JoinDesignerManager.DataQueryInfoList[0];
            // The flags are changed while the query is prepared, and the next column name already
            // reflects them.
            query.DataSourceInfo.Database.SqlCreationFlags |= SqlCreationFlags.CreateSqlServerLikeJoinStatement | SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix;
            // The expected prefix is "n", then the source prefix name without brackets or '#', an
            // underscore, the table prefix character and a dot.
            string strPrefix = "n" + query.DataSourceInfo.DataSourcePrefixName.Trim('[', ']', '#') + "_" + query.DataTableInfoList[0].TablePrefixChar + ".";
            Assert.Equal(strPrefix + "customer", ctrl.GetColumnName(0, 1));
            ctrl.PostExecuteQuery(0, nHandle);

            Assert.Equal(1, ctrl.GetNumJoins());
            int iQueryLeft, iQueryRight;
            string strColumnLeft, strColumnRight, strJoinType;
            Assert.True(ctrl.GetJoinInfo(0, out iQueryLeft, out iQueryRight, out strColumnLeft, out strColumnRight, out strJoinType));
            // The left side is query 0's customer column and the right side is query 1's name
            // column, with an inner join.
            Assert.Equal(new object[] { 0, 1, "customer", "name", "Inner" }, new object[] { iQueryLeft, iQueryRight, strColumnLeft, strColumnRight, strJoinType });
            Assert.Equal(1, ctrl.GetJoinInfoQueryRight(0));
            Assert.Equal("name", ctrl.GetJoinInfoColumnNameRight(0));
            // There is only one join, so asking for index 1 returns false.
            Assert.False(ctrl.GetJoinInfo(1, out iQueryLeft, out iQueryRight, out strColumnLeft, out strColumnRight, out strJoinType));
            Assert.Equal("LeftOuter", ctrl.GetJoinType(1));
        }

        [Fact]
        public void FetchData_CsvXmlAndMySql_ErrorReachesGetLastError()
        {
            PellaRaController ctrl = CreateController(false);
            HostUser.Run(() =>
            {
                AddCsv(ctrl.JoinDesignerManager, "orders.csv");
                Assert.True(ctrl.JoinDesignerManager.CreateQueryInfoList());
            });
            Assert.Equal(new[] { new[] { "1", "Smith", "12.5", "true" }, new[] { "2", "Miller", "7", "false" }, new[] { "3", "O'Neil", "30", "true" } },
                         FetchText(ctrl, 0));
            int nHandle = ctrl.PreExecuteQuery(0);
            int cnRead;
            // Reads a page of two rows so the typed getters can be checked on those two.
            Assert.True(ctrl.ExecuteQuery(0, nHandle, 0, 2, out cnRead));
            var arAmount = new double[cnRead];
            var afPaid = new int[cnRead];
            Assert.True(ctrl.GetDataDoubleArrayValue(0, 0, cnRead, 2, "amount", ref arAmount));
            Assert.True(ctrl.GetDataBooleanArrayValue(0, 0, cnRead, 3, "paid", ref afPaid));
            ctrl.PostExecuteQuery(0, nHandle);
            Assert.Equal(new[] { 12.5, 7.0 }, arAmount);
            // Booleans arrive as ints: 1 for true and 0 for false.
            Assert.Equal(new[] { 1, 0 }, afPaid);

            ctrl = CreateController(false);
            HostUser.Run(() =>
            {
                AddSource(ctrl.JoinDesignerManager, ProviderType.XmlFile, PrinoNexFactory.CreateXmlFileDatabase(FilePath("orders.xml"), false, SqlCreationFlags.None),
                          FilePath("orders.xml"), true, "orders");
                Assert.True(ctrl.JoinDesignerManager.CreateQueryInfoList());
            });
            // The XML rows have no paid field, so a row has three values.
            Assert.Equal(new[] { "3", "O'Neil", "30" }, FetchText(ctrl, 0)[2]);

            ctrl = CreateController(false);
            HostUser.Run(() => AddMySqlStatement(ctrl.JoinDesignerManager,
                "SELECT c.name, c.joined, o.amount FROM customers c JOIN orders o ON o.customer_id = c.id ORDER BY o.id"));
            Assert.Equal(new[] { "Smith", "Smith", "O'Neil" }, FetchText(ctrl, 0).Select(r => r[0]));
            nHandle = ctrl.PreExecuteQuery(0);
            Assert.True(ctrl.ExecuteQuery(0, nHandle, 0, 3, out cnRead));
            var adtmJoined = new double[1];
            // Takes one value at page position 2, the third row, from column 1. Dates arrive as
            // OLE Automation numbers, which the next lines turn back with FromOADate.
            Assert.True(ctrl.GetDataDateTimeArrayValue(0, 2, 1, 1, "joined", ref adtmJoined));
            ctrl.PostExecuteQuery(0, nHandle);
            Assert.Equal(new DateTime(2022, 11, 2), DateTime.FromOADate(adtmJoined[0]));

            // The file of a saved definition went missing: with the GUI visible the error is shown.
            ctrl = CreateController(true);
            // The definition is built from a copy, and the copy is deleted once the query exists.
            File.Copy(FilePath("orders.csv"), FilePath("gone.csv"));
            HostUser.Run(() =>
            {
                AddCsv(ctrl.JoinDesignerManager, "gone.csv");
                Assert.True(ctrl.JoinDesignerManager.CreateQueryInfoList());
            });
            File.Delete(FilePath("gone.csv"));
            // A prepare that fails returns 0; with the GUI visible, an error dialog is shown and
            // must be closed with OK.
            Assert.Equal(0, HostUser.Run(() => ctrl.PreExecuteQuery(0), HostUser.Press(DialogResult.OK)));
            Assert.Equal(new[] { "ErrorMessageForm" }, HostUser.Dialogs);
            // The error text names the missing file.
            Assert.Contains("gone.csv", ctrl.GetLastError(0));
        }

        [Fact]
        public void FetchData_OdbcTablesJoinedWithoutSourcePrefix()
        {
            PellaRaController ctrl = CreateController(false);
            HostUser.Run(() =>
            {
                IJoinDesignerManager mngr = ctrl.JoinDesignerManager;
                IPrinoNex database = PrinoNexFactory.CreateOdbcDatabase("DSN=PrinoNexTest");
                database.SetCredentials("prinonex", "prinonex-pw");
                AddSource(mngr, ProviderType.ODBC, database, "prinonex_test", false, "orders", "customers");
                // The user leaves out the ids, a name both tables have.
                Column(mngr, "orders", "id").VisibleInJalvoNix = false;
                Column(mngr, "customers", "id").VisibleInJalvoNix = false;
                Join(mngr, Column(mngr, "orders", "customer_id"), Column(mngr, "customers", "id"));
                Assert.True(mngr.CreateQueryInfoList(), mngr.LastError);
            });
            // Column 2 is the customer name and column 1 the amount, which comes formatted with
            // two decimals. The rows are sorted before comparing, so their order does not matter.
            Assert.Equal(new[] { "O'Neil 30.25", "Smith 12.50", "Smith 7.00" }, FetchText(ctrl, 0).Select(r => r[2] + " " + r[1]).OrderBy(s => s));
        }

        [Fact]
        public void Diagnostics_DumpFileOfTheHost()
        {
            PellaRaController ctrl = CreateController(false);
            HostUser.Run(() =>
            {
                AddCsv(ctrl.JoinDesignerManager, "orders.csv");
                Assert.True(ctrl.JoinDesignerManager.CreateQueryInfoList());
            });

            string strDumpFile = FilePath("dump.txt");
            // FileShare.ReadWrite lets the controller write through the handle while the test
            // still holds the file open.
            using (var file = new FileStream(strDumpFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                Assert.True(ctrl.CreateDumpFile(file.SafeFileHandle.DangerousGetHandle()));
                ctrl.DumpInfoText("host: dump started");
                int nTimeStamp = ctrl.CreateTimeStamp();
                // Preparing and ending a query writes its source and SQL into the dump.
                ctrl.PostExecuteQuery(0, ctrl.PreExecuteQuery(0));
                ctrl.DumpTimeStamp(nTimeStamp, "host: query prepared");
                // A zero handle stops the dump, so the text written after it must not appear.
                Assert.True(ctrl.CreateDumpFile(IntPtr.Zero));
                ctrl.DumpInfoText("host: after the dump");
            }

            // The dump is read back as UTF-8 once the stream is closed.
            string strDump = File.ReadAllText(strDumpFile, Encoding.UTF8);
            Assert.Contains("Assembly PellaRa,", strDump);
            Assert.Contains("host: dump started", strDump);
            Assert.Contains("PreExecuteQuery CSV ('" + FilePath("orders.csv") + "')", strDump);
            Assert.Contains("FROM orders", strDump);
            Assert.Contains("host: query prepared", strDump);
            Assert.DoesNotContain("after the dump", strDump);
        }
    }
}
