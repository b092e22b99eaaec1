/*
 * Lets the user tick which columns of the selected data tables are shown, edit their aliases and
 * reorder them in a grid, then writes those choices back to the column infos. DataToPresentation
 * builds m_lstguidSortedRows, the column unique IDs in display order, and adds one grid row per
 * ID. PresentationToData walks that same list by position to copy each row's tick and alias back
 * and stores the order on the active data source. All check handlers share the m_fDuringItemCheck
 * guard so that cell and check box writes made by code do not re-run the handlers. The connect
 * manager must be supplied through InitData or ConnectManager before any method that looks up
 * columns runs.
 */
using PrinoNex;
using PrinoNex.Implementation;
using PellaRa.DataLayer;
using IZLocalization;
using IZWinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PellaRa.GUI
{
    public partial class SelectTableColumnsWizardPage : IZWizardPage
    {
        /// <summary>
        /// Re-entrancy guard. It is true while code writes check cells or the all/none check boxes,
        /// so the CheckedChanged and CellValueChanged events raised by those writes return at once.
        /// </summary>
        private bool m_fDuringItemCheck;
        /// <summary>
        /// Source of the active data source, the selected tables and the join designer manager. It
        /// is set by InitData or the ConnectManager setter.
        /// </summary>
        private IConnectManager m_mngrConnect;
        /// <summary>
        /// Column unique IDs in display order. Grid rows are added in this order, skipping IDs
        /// whose column is not found, and the move buttons reorder this list before the grid is
        /// re-sorted to match it.
        /// </summary>
        private List<Guid> m_lstguidSortedRows = new List<Guid>();

        public SelectTableColumnsWizardPage()
        {
            // Kept true during InitializeComponent so that CheckedChanged events fired while the
            // designer applies resources to the check boxes do nothing.
            m_fDuringItemCheck = true;
            InitializeComponent();
            m_fDuringItemCheck = false;
        }

        /// <summary>
        /// Replaces the designer placeholder title and description with localized text, then moves
        /// focus from the grid to the next control in tab order, without wrapping.
        /// </summary>
        private void SelectTableColumnsWizardPage_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SelectTableColumnsWizardPage));
            wzhSelectTableColumns.Title = IZResourceManager.GetString("Database.WzpSelectTableColumnsTitle");
            wzhSelectTableColumns.Description = IZResourceManager.GetString("Database.WzpSelectTableColumnsDescription");

            grdColumns.Focus();
            SelectNextControl(grdColumns, true, false, true, false);
        }

        /// <summary>
        /// Sets each row's tick to its column's valid-data-type flag, so "check all" ticks valid
        /// columns and unticks invalid ones. Rows whose ID matches no column keep their value. The
        /// summary boxes are then forced to all-checked, whatever the rows hold. The context menu
        /// reaches this through mniCheckAllColumns_Click.
        /// </summary>
        private void chkCheckAll_CheckedChanged(object _sender, EventArgs _e) {
            if (m_fDuringItemCheck == false) {
                m_fDuringItemCheck = true;
                for (int i = 0; i < grdColumns.Rows.Count; i++) {
                    IDataColumnInfo column = GetDataColumnFromRowIndex(i);
                    if (column != null) {
                        (grdColumns.Rows[i].Cells[0] as DataGridViewCheckBoxCell).Value = column.ValidJalvoNixDataType;
                    }
                }
                chkCheckAll.Checked = true;
                chkUncheckAll.Checked = false;
                m_fDuringItemCheck = false;
            }
        }

        /// <summary>
        /// Unticks every row except those whose column the join designer manager reports as
        /// necessary; those keep their current value. Rows with no matching column are skipped as
        /// well.
        /// </summary>
        private void chkUncheckAll_CheckedChanged(object _sender, EventArgs _e) {
            if (m_fDuringItemCheck == false) {
                m_fDuringItemCheck = true;
                for (int i = 0; i < grdColumns.Rows.Count; i++) {
                    DataGridViewCheckBoxCell row0 = grdColumns.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                    IDataColumnInfo column = GetDataColumnFromRowIndex(i);
                    if (column != null && ConnectManager.JoinDesignerManager.CheckIfColumnIsNecessary(column) == false) {
                        row0.Value = false;
                    }
                }
                chkCheckAll.Checked = false;
                chkUncheckAll.Checked = true;
                m_fDuringItemCheck = false;
            }
        }

        /// <summary>
        /// Ticks every selected row without looking up its column. An invalid-type column ticked
        /// here still ends up hidden, because PresentationToData ANDs the tick with the
        /// valid-data-type flag.
        /// </summary>
        private void chkCheckSelected_CheckedChanged(object sender, EventArgs e) {
            if (m_fDuringItemCheck == false) {
                m_fDuringItemCheck = true;
                for (int i = 0; i < grdColumns.SelectedRows.Count; i++) {
                    DataGridViewRow row = grdColumns.SelectedRows[i];
                    int iRow = row.Index;
                    (grdColumns.Rows[iRow].Cells[0] as DataGridViewCheckBoxCell).Value = true;
                }
                TestCheckUncheckAll();
                m_fDuringItemCheck = false;
            }
        }

        /// <summary>
        /// Unticks the selected rows, except rows whose column is necessary. A row whose ID matches
        /// no column is unticked too.
        /// </summary>
        private void chkUncheckSelected_CheckedChanged(object sender, EventArgs e) {
            if (m_fDuringItemCheck == false) {
                m_fDuringItemCheck = true;
                for (int i = 0; i < grdColumns.SelectedRows.Count; i++) {
                    DataGridViewRow row = grdColumns.SelectedRows[i];
                    int iRow = row.Index;
                    IDataColumnInfo column = GetDataColumnFromRowIndex(iRow);
                    if (column == null || ConnectManager.JoinDesignerManager.CheckIfColumnIsNecessary(column) == false) {
                        (grdColumns.Rows[iRow].Cells[0] as DataGridViewCheckBoxCell).Value = false;
                    }
                }
                TestCheckUncheckAll();
                m_fDuringItemCheck = false;
            }
        }

        /// <summary>
        /// The button and the context menu items below reuse the check box handlers, so they share
        /// the same guard and rules.
        /// </summary>
        private void btnCheckSelected_Click(object sender, EventArgs e) {
            chkCheckSelected_CheckedChanged(sender, e);
        }

        private void btnUncheckSelected_Click(object sender, EventArgs e) {
            chkUncheckSelected_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Items that act on the selection are enabled only when at least one row is selected. The
        /// two all-rows items stay enabled.
        /// </summary>
        private void mnsContext_Opening(object sender, CancelEventArgs e) {
            bool fEnabled = grdColumns.SelectedRows.Count > 0;
            mniCheckSelectedColumns.Enabled = fEnabled;
            mniUncheckSelectedColumns.Enabled = fEnabled;
            mniCheckColumnsSameTable.Enabled = fEnabled;
            mniUncheckColumnsSameTable.Enabled = fEnabled;
        }

        private void mniCheckAllColumns_Click(object sender, EventArgs e) {
            chkCheckAll_CheckedChanged(sender, e);
        }

        private void mniUncheckAllColumns_Click(object sender, EventArgs e) {
            chkUncheckAll_CheckedChanged(sender, e);
        }

        private void mniCheckSelectedColumns_Click(object sender, EventArgs e) {
            chkCheckSelected_CheckedChanged(sender, e);
        }

        private void mniUncheckSelectedColumns_Click(object sender, EventArgs e) {
            chkUncheckSelected_CheckedChanged(sender, e);
        }

        /// <summary>
        /// The guard is set here because CheckColumnsOfSameTable writes cells without setting it
        /// itself.
        /// </summary>
        private void mniCheckColumnsSameTable_Click(object sender, EventArgs e) {
            if (m_fDuringItemCheck == false) {
                m_fDuringItemCheck = true;
                CheckColumnsOfSameTable(true);
                m_fDuringItemCheck = false;
            }
        }

        private void mniUncheckColumnsSameTable_Click(object sender, EventArgs e) {
            if (m_fDuringItemCheck == false) {
                m_fDuringItemCheck = true;
                CheckColumnsOfSameTable(false);
                m_fDuringItemCheck = false;
            }
        }

        /// <summary>
        /// Recomputes the two summary boxes from the actual cell values. For example, ticks true
        /// and false give false for both boxes, and an empty grid gives true for both. Every cell
        /// in column 0 must hold a bool for the cast, which DataToPresentation guarantees. Each
        /// caller holds the guard, so the CheckedChanged events raised here do not run the
        /// check-all logic.
        /// </summary>
        private void TestCheckUncheckAll() {
            bool fAllChecked = true;
            bool fAllUnchecked = true;
            for (int i = 0; i < grdColumns.Rows.Count; i++) {
                DataGridViewCheckBoxCell chkbxJalvoNixVisible = grdColumns.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                bool fChecked = (bool)chkbxJalvoNixVisible.Value;
                fAllChecked &= fChecked;
                fAllUnchecked &= !fChecked;
            }

            chkCheckAll.Checked = fAllChecked;
            chkUncheckAll.Checked = fAllUnchecked;
        }

        private void grdColumns_SelectionChanged(object _sender, EventArgs _e) {
            EnableDisableMoveButtons();
        }

        private void EnableDisableMoveButtons() {
        }

        /// <summary>
        /// Commits a check box click at once, so CellValueChanged fires on the click rather than
        /// when the cell loses focus.
        /// </summary>
        private void grdColumns_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            if (grdColumns.IsCurrentCellDirty) {
                grdColumns.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Corrects the toggled row, then rescans all rows to refresh the summary boxes. An
        /// invalid-type column is forced back to unticked and a necessary column back to ticked.
        /// These forced writes run under the guard, so they do not recurse into this handler.
        /// </summary>
        private void grdColumns_CellValueChanged(object _sender, DataGridViewCellEventArgs _e) {
            if ((m_fDuringItemCheck == false) && (_e.ColumnIndex == 0)) { // value of check box in first column has been changed in this row
                m_fDuringItemCheck = true;
                bool fAllChecked = true;
                bool fAllUnchecked = true;
                for (int i = 0; i < grdColumns.Rows.Count; i++) {
                    DataGridViewCheckBoxCell row0 = grdColumns.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                    if (i == _e.RowIndex) {
                        IDataColumnInfo column = GetDataColumnFromRowIndex(i);
                        if (column != null) {
                            if (column.ValidJalvoNixDataType == false) { // column with nonvalid data type
                                row0.Value = false;
                                grdColumns.CommitEdit(DataGridViewDataErrorContexts.Commit);
                            }
                            else {
                                if (ConnectManager.JoinDesignerManager.CheckIfColumnIsNecessary(column)) {
                                    row0.Value = true; // necessary columns stay checked
                                    grdColumns.CommitEdit(DataGridViewDataErrorContexts.Commit);
                                    row0.Value = true;
                                    grdColumns.CommitEdit(DataGridViewDataErrorContexts.Commit);
                                }
                            }
                        }
                    }
                    // Read after any forced write, so the summary reflects the corrected tick
                    // rather than the user's click.
                    bool fChecked = (bool)row0.Value;
                    fAllChecked &= fChecked;
                    fAllUnchecked &= !fChecked;
                }

                chkCheckAll.Checked = fAllChecked;
                chkUncheckAll.Checked = fAllUnchecked;
                m_fDuringItemCheck = false;
            }
        }

        /// <summary>
        /// Returns the unique IDs of the selected rows in ascending grid order, whatever order
        /// SelectedRows lists them in. For example, rows 5 and 2 selected give the IDs of row 2 and
        /// then row 5. An empty selection gives an empty list, which makes every move handler leave
        /// the order unchanged.
        /// </summary>
        private List<Guid> GetSelectedRows() {
            List<Guid> lstSelectedRows = new List<Guid>();
            List<int> columnIndex= new List<int>();
            for (int i = 0; i < grdColumns.SelectedRows.Count; i++) {
                columnIndex.Add(grdColumns.SelectedRows[i].Index);
            }
            columnIndex.Sort();
            foreach (var ind in columnIndex)
            {
                var row = grdColumns.Rows[ind];
                DataGridViewCell unique0 = row.Cells["UniqueID"];
                lstSelectedRows.Add((Guid)unique0.Value);
                
            }

            return lstSelectedRows;
        }

        /// <summary>
        /// Writes each ID's position in m_lstguidSortedRows into the SortOrder cell of the row
        /// holding that ID. IDs with no row are skipped. For example, the list [B, A] gives row B
        /// the value 0 and row A the value 1, so the following sort by SortOrder puts B first.
        /// </summary>
        private void InitSortOrderColumn() {
            for (int iSortedRow = 0; iSortedRow < m_lstguidSortedRows.Count; iSortedRow++) {
                for (int iCurrentRow = 0; iCurrentRow < grdColumns.Rows.Count; iCurrentRow++) { // find current row index
                    if (iCurrentRow >= grdColumns.Rows.Count) {
                        break;
                    }
                    if ((Guid)grdColumns.Rows[iCurrentRow].Cells["UniqueID"].Value == m_lstguidSortedRows[iSortedRow]) {
                        grdColumns.Rows[iCurrentRow].Cells["SortOrder"].Value = iSortedRow; // update sort order column
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected IDs to the front while keeping their relative order. They are removed
        /// first, then inserted at 0 from last to first. For example, [A,B,C,D] with B and D
        /// selected becomes [A,C], then [D,A,C], then [B,D,A,C]. Exceptions are dumped rather than
        /// raised.
        /// </summary>
        private void btnMoveHome_Click(object _sender, EventArgs _e) {
            try {
                List<Guid> lstSelectedRows = GetSelectedRows();

                for (int i = 0; i < lstSelectedRows.Count; i++)
                {
                    m_lstguidSortedRows.Remove(lstSelectedRows[i]);
                }
                for (int i = lstSelectedRows.Count-1; i >= 0; i--)
                {
                    m_lstguidSortedRows.Insert(0, lstSelectedRows[i]);
                }
                InitSortOrderColumn();
                grdColumns.Sort(grdColumns.Columns["SortOrder"], ListSortDirection.Ascending);
                EnableDisableMoveButtons();
            }
            catch (Exception exc) {
                IZDumpManager.DumpException(exc);
            }
        }

        /// <summary>
        /// Shifts each run of selected IDs up by one place. It looks for an unselected ID just
        /// above a selected one, lets ii walk to the end of that run, and reinserts the unselected
        /// ID after the run. Setting i to ii continues the scan past the run. For example,
        /// [A,B,C,D] with C and D selected finds B at i = 1 and ii = 3, and becomes [A,C,D,B]. A
        /// run already at the top has no unselected ID above it and stays put.
        /// </summary>
        private void btnMoveUp_Click(object _sender, EventArgs _e) {
            try {
                List<Guid> lstSelectedRows = GetSelectedRows();
                for (int i = 0; i < m_lstguidSortedRows.Count - 1; i++) {
                    if ((lstSelectedRows.Contains(m_lstguidSortedRows[i]) == false) && (lstSelectedRows.Contains(m_lstguidSortedRows[i + 1]))) { // row has to be moved; neighbour row doesn't have to move
                        int ii = i;
                        while ((ii < m_lstguidSortedRows.Count - 1) && (lstSelectedRows.Contains(m_lstguidSortedRows[ii + 1]))) {
                            ii++;
                        }
                        Guid guidMove = m_lstguidSortedRows[i];
                        m_lstguidSortedRows.RemoveAt(i);
                        m_lstguidSortedRows.Insert(ii, guidMove);
                        i = ii;
                    }
                }
                InitSortOrderColumn();
                grdColumns.Sort(grdColumns.Columns["SortOrder"], ListSortDirection.Ascending);
                EnableDisableMoveButtons();
            }
            catch (Exception exc) {
                IZDumpManager.DumpException(exc);
            }
        }

        /// <summary>
        /// Mirrors the move-up handler, scanning from the bottom. An unselected ID just below a
        /// selected run is reinserted at ii, the start of that run, which shifts the run down by
        /// one. For example, [A,B,C,D] with A and B selected finds C at i = 2 and ii = 0, and
        /// becomes [C,A,B,D].
        /// </summary>
        private void btnMoveDown_Click(object _sender, EventArgs _e) {
            try {
                List<Guid> lstSelectedRows = GetSelectedRows();
                for (int i = m_lstguidSortedRows.Count - 1; i > 0; i--) {
                    if ((lstSelectedRows.Contains(m_lstguidSortedRows[i]) == false) && (lstSelectedRows.Contains(m_lstguidSortedRows[i - 1]))) { // row has to be moved; neighbour row doesn't have to move
                        int ii = i;
                        while ((ii > 0) && (lstSelectedRows.Contains(m_lstguidSortedRows[ii - 1]))) {
                            ii--;
                        }
                        Guid guidMove = m_lstguidSortedRows[i];
                        m_lstguidSortedRows.RemoveAt(i);
                        m_lstguidSortedRows.Insert(ii, guidMove);
                        i = ii;
                    }
                }
                InitSortOrderColumn();
                grdColumns.Sort(grdColumns.Columns["SortOrder"], ListSortDirection.Ascending);
                EnableDisableMoveButtons();
            }
            catch (Exception exc) {
                IZDumpManager.DumpException(exc);
            }
        }

        /// <summary>
        /// Moves the selected IDs to the end in grid order. For example, [A,B,C,D] with A and C
        /// selected becomes [B,D,A,C].
        /// </summary>
        private void btnMoveEnd_Click(object _sender, EventArgs _e)
        {
            try
            {
                List<Guid> lstSelectedRows = GetSelectedRows();
                for (int i = 0; i < lstSelectedRows.Count; i++)
                {
                    m_lstguidSortedRows.Remove(lstSelectedRows[i]);
                }
                for (int i = 0; i < lstSelectedRows.Count; i++)
                {
                    m_lstguidSortedRows.Add(lstSelectedRows[i]);
                }
                InitSortOrderColumn();
                grdColumns.Sort(grdColumns.Columns["SortOrder"], ListSortDirection.Ascending);
                EnableDisableMoveButtons();
            }
            catch (Exception exc)
            {
                IZDumpManager.DumpException(exc);
            }
        }

        /// <summary>
        /// A business object that is not an IConnectManager leaves the manager null.
        /// </summary>
        public override void InitData(object _objBusiness) {
            m_mngrConnect = _objBusiness as IConnectManager;
        }

        /// <summary>
        /// Trims the alias cell (column 3) of one row per entry in m_lstguidSortedRows, stopping at
        /// the last grid row. Any non-blank alias is checked with
        /// SqlInjectionDetector.IsValidAliasName. The first rejected alias shows an error naming it
        /// and returns false. Whitespace-only aliases count as blank.
        /// </summary>
        public override bool IsDataValid() {
            int iIndex = -1;
            foreach (Guid guidColumnID in m_lstguidSortedRows) {
                iIndex++;
                if (iIndex >= grdColumns.Rows.Count) {
                    break;
                }

                DataGridViewTextBoxCell txtAlias = grdColumns.Rows[iIndex].Cells[3] as DataGridViewTextBoxCell;
                if (txtAlias != null && txtAlias.Value != null) {
                    string strAlias = txtAlias.Value.ToString().Trim();
                    if (string.IsNullOrEmpty(strAlias) == false) {
                        if (SqlInjectionDetector.IsValidAliasName(strAlias) == false) {
                            IZErrorManager.ShowErrorMessageBox(string.Format(IZResourceManager.GetString("Database.ColumnAliasContainsInvalidChars"), strAlias));
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false, leaving the grid as it was, if there is no active data source or
        /// database. Any selected table with no column infos has its columns read from the database
        /// first, and a failed read shows the schema error and returns false.
        /// </summary>
        public override bool DataToPresentation() {
            try{
                IDataSourceInfo dsi = ConnectManager.ActiveDataSource;
                if (dsi == null) {
                    return false;
                }
                IPrinoNex db = dsi.Database;
                if (db == null) {
                    return false;
                }

                // The guard stays on while rows are added, so their initial check values trigger
                // no handler logic. The grid shows the fixed type abbreviation column and hides
                // the selectable type column.
                m_fDuringItemCheck = true;
                grdColumns.SuspendLayout();
                grdColumns.Rows.Clear();
                grdclmIZDataType.Visible = true;
                grdclmSelectDataType.Visible = false;
                foreach (IDataTableInfo dti in ConnectManager.SelectedDataTables) {
                    if (dti.DataColumnInfoList == null || dti.DataColumnInfoList.Count == 0) {
                        List<ColumnInfo> lstColumns = null;
                        if (db.ReadDataColumns(ref lstColumns, dsi.CatalogName, dti.DataTableName, dti.SchemaName) == false) {
                            string strCatalogName = ConnectManager.ActiveDataSource == null ? string.Empty : ConnectManager.ActiveDataSource.CatalogName;
                            PellaRaErrorManager.ShowErrorMessageForm(IZResourceManager.GetString("Database.SchemaReadError"), db.GetLastError(), db.GetDisplayInfo(strCatalogName, false));
                            return false;
                        }
                        dti.DataColumnInfoList = PellaRaFactory.CreateDataColumnInfoList(ConnectManager.JoinDesignerManager, dti, lstColumns);
                    }
                }

                // A stored order is reused only outside wizard mode; wizard mode starts from an
                // empty order. The assignment shares the data source's list object, so later moves
                // change that list directly. Columns missing from the order are then appended in
                // table order.
                if ((dsi.DataColumnInfoOrderList != null) && (ConnectManager.WizardMode == false)) {
                    m_lstguidSortedRows = dsi.DataColumnInfoOrderList;
                }
                else {
                    m_lstguidSortedRows = new List<Guid>();
                }
                foreach (IDataTableInfo dti in ConnectManager.SelectedDataTables) {
                    foreach (IDataColumnInfo dci in dti.DataColumnInfoList) {
                        if (m_lstguidSortedRows.Contains(dci.UniqueID) == false) {
                            m_lstguidSortedRows.Add(dci.UniqueID);
                        }
                    }
                }

                int iIndex = -1;
                // Adds one row per ID whose column is found. Unknown IDs neither add a row nor
                // advance iIndex, so SortOrder starts as consecutive values. For example, the
                // order [X, A, B] with X unknown gives A SortOrder 0 and B SortOrder 1.
                foreach (Guid guidColumnID in m_lstguidSortedRows) {
                    IDataColumnInfo dci = FindDataColumnByUniqueID(ConnectManager.SelectedDataTables, guidColumnID);
                    if (dci != null) {
                        iIndex++;

                        // Columns of unknown type always start unchecked, and so does any column with an
                        // invalid data type.
                        bool blnJalvoNixVisible = dci.ValidJalvoNixDataType && dci.VisibleInJalvoNix && (dci.DataType != ColumnDataType.Unknown);
                        string strColumnName = dci.ColumnName;
                        string strTableName = dci.DataTableInfo.DataTableNameWithAlias;
                        string strAlias = string.IsNullOrEmpty(dci.ColumnAlias) ? string.Empty : dci.ColumnAlias;
                        string strIZDataType = ColumnDataTypeInfo.GetJoinDataTypeAbbr(dci.DataType);
                        string strNo = "";
                        // The values must follow the grid's column order, because other methods
                        // read Cells[0] as the tick, Cells[3] as the alias and the cells named
                        // UniqueID and SortOrder by name.
                        grdColumns.Rows.Add(
                            new object[] {
                        blnJalvoNixVisible,
                        strColumnName, 
                        strTableName, 
                        strAlias, 
                        strIZDataType,
                        dci.DataType,
                        dci.UniqueID,
                        iIndex,
                        strNo
                        }
                        );
                        // Invalid-type rows, which already start unticked, are made read-only so
                        // the user cannot tick them.
                        if (dci.ValidJalvoNixDataType == false) {
                            grdColumns.Rows[grdColumns.Rows.Count - 1].Cells[0].ReadOnly = true;
                        }
                    }
                }

                // The alias column is hidden for the two file database types.
                if ((db is IZCsvFileDatabase) || (db is IZFoxFileDatabase)) {
                    grdColumns.Columns[3].Visible = false;
                }
                grdColumns.ResumeLayout();
                TestCheckUncheckAll();

                // Databases that need visible column info get no move buttons and a different help
                // keyword and description. The others only get their own help keyword.
                if(db.NeedVisibleColumnInfo)
                {
                    btnMoveHome.Visible = false;
                    btnMoveUp.Visible = false;
                    btnMoveDown.Visible = false;
                    btnMoveEnd.Visible = false;
                    hlpProvider.SetHelpKeyword(this, "/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Textdateien");
                    wzhSelectTableColumns.Description = IZResourceManager.GetString("Database.WzpSelectTableColumnsForCsvFiesDescription");
                }
                else
                {
                    hlpProvider.SetHelpKeyword(this, "/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Felder");
                }

                // The prefix check box mirrors the database's prefix flag.
                chkAddTableAndSourcePrefix.Checked = db.SqlCreationFlags.HasFlag(SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix);
                m_fDuringItemCheck = false;
            }
            catch (Exception _ex){
                IZDumpManager.DumpException(_ex);
                return false;
            }
            new ExcelReader("").ClearRanges();
            return true;
        }

        /// <summary>
        /// Reads the grid back by position, not by the UniqueID cells. It advances iIndex only for
        /// IDs whose column is found, exactly as DataToPresentation did, so it relies on the grid
        /// being in list order. Exceptions are dumped and the method still returns true.
        /// </summary>
        public override bool PresentationToData() {
            try{
                IDataSourceInfo dsi = ConnectManager.ActiveDataSource;
                IPrinoNex db = dsi.Database;

                int iIndex = -1;
                foreach (Guid guidColumnID in m_lstguidSortedRows) {
                    IDataColumnInfo dci = FindDataColumnByUniqueID(ConnectManager.SelectedDataTables, guidColumnID);
                    if (dci != null) {
                        iIndex++;
                        if (iIndex >= grdColumns.Rows.Count) {
                            break;
                        }

                        bool blnJalvoNixVisible = (bool)(grdColumns.Rows[iIndex].Cells[0] as DataGridViewCheckBoxCell).Value;
                        DataGridViewTextBoxCell txtAlias = grdColumns.Rows[iIndex].Cells[3] as DataGridViewTextBoxCell;
                        string strAlias = string.Empty;
                        if (txtAlias != null && txtAlias.Value != null) {
                            strAlias = txtAlias.Value.ToString().Trim();
                        }

                        // A column is stored as visible only if it is both ticked and of a valid
                        // data type. A blank alias is stored as null.
                        dci.VisibleInJalvoNix = dci.ValidJalvoNixDataType && blnJalvoNixVisible;
                        if (string.IsNullOrEmpty(strAlias)) {
                            dci.ColumnAlias = null;
                        }
                        else {
                            dci.ColumnAlias = strAlias;
                        }
                    }
                }

                // Saves the display order on the data source, where DataToPresentation reads it
                // back outside wizard mode.
                dsi.DataColumnInfoOrderList = m_lstguidSortedRows;

                // Unticking clears only the prefix flag and leaves the join style flag set.
                if (chkAddTableAndSourcePrefix.Checked == true) {
                    db.SqlCreationFlags |= SqlCreationFlags.CreateSqlServerLikeJoinStatement; // need new join style
                    db.SqlCreationFlags |= SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix;
                }
                else {
                    db.SqlCreationFlags &= ~SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix;
                }
            }
            catch (Exception _ex){
                IZDumpManager.DumpException(_ex);
            }
            return true;
        }

        /// <summary>
        /// Collects the tables of the selected rows, skipping selected rows whose column is
        /// necessary, then sets the tick of every non-necessary column of those tables to fCheck.
        /// For example, selecting one non-necessary column of table T ticks or unticks all
        /// non-necessary columns of T. A table collected more than once is harmless, because it is
        /// only used with Contains.
        /// </summary>
        private void CheckColumnsOfSameTable(bool fCheck) {
            IList<Guid> lstSelectedTableID = new List<Guid>();

            for (int i = 0; i < grdColumns.SelectedRows.Count; i++) {
                DataGridViewRow row = grdColumns.SelectedRows[i];
                int iRow = row.Index;

                IDataColumnInfo column = GetDataColumnFromRowIndex(iRow);
                if (column != null) {
                    if (ConnectManager.JoinDesignerManager.CheckIfColumnIsNecessary(column) == false) {
                        lstSelectedTableID.Add(column.DataTableInfo.UniqueID);
                    }
                }
            }

            for (int i = 0; i < grdColumns.Rows.Count; i++) {
                DataGridViewCheckBoxCell row0 = grdColumns.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                IDataColumnInfo column = GetDataColumnFromRowIndex(i);
                if (column != null) {
                    if ((ConnectManager.JoinDesignerManager.CheckIfColumnIsNecessary(column) == false) && lstSelectedTableID.Contains(column.DataTableInfo.UniqueID)) {
                        row0.Value = fCheck;
                    }
                }
            }

            TestCheckUncheckAll();
        }

        #region search helper functions
        /// <summary>
        /// Searches the tables in list order and returns the first column with the ID, or null if
        /// no table has it.
        /// </summary>
        public IDataColumnInfo FindDataColumnByUniqueID(IDataTableInfoList _lstDataTableInfo, Guid _guidColumnID) {
            foreach (IDataTableInfo dti in _lstDataTableInfo) {
                IDataColumnInfo dci = dti.FindDataColumnByUniqueID(_guidColumnID);
                if (dci != null) {
                    return dci;
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Der Daten-Layer Objekt-Master.
        /// </summary>
        public IConnectManager ConnectManager
        {
            get { return m_mngrConnect; }
            set { m_mngrConnect = value; }
        }

        /// <summary>
        /// Casts the UniqueID cell to Guid, so every row must hold one, as DataToPresentation
        /// guarantees. Returns null when no selected table contains that column.
        /// </summary>
        private IDataColumnInfo GetDataColumnFromRowIndex(int iRow) {
            DataGridViewCell guid0 = grdColumns.Rows[iRow].Cells["UniqueID"];
            Guid guid = (Guid)guid0.Value;

            IDataColumnInfo column = FindDataColumnByUniqueID(ConnectManager.SelectedDataTables, guid);
            return column;
        }

        private void grdColumns_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
           
        }

        private void grdColumns_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
           
        }

        private void grdColumns_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
    }
}
