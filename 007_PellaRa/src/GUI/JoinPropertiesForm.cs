/*
 * Shows a dialog that edits one key-column pair of a join between two tables, and the join's type
 * and flags. The constructor stores the manager, the join and the pair being edited, fills both
 * table lists, then sets the check box and radio buttons from the join. Tables appear swapped on
 * screen when the join is reversed. Each selection handler refills its column list and recomputes
 * whether OK is enabled. OK maps the screen sides back to primary and secondary, validates, writes
 * the join and pair, copies them into the matching join in the manager's lists, and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrinoNex.Implementation;
using PellaRa.DataLayer;
using IZLocalization;

namespace PellaRa.GUI
{
    public partial class JoinPropertiesForm : Form
    {
        public JoinPropertiesForm(IJoinDesignerManager _mngr, IDataJoinInfo _infoDataJoin, DataJoinInfoItem joinInfoItem,
          bool _fCreateNewMode)
        {
            InitializeComponent();

            // These are assigned before InitTables because setting SelectedItem there raises the
            // combo SelectedIndexChanged handlers wired in InitializeComponent, and those handlers
            // read DataJoinInfo and JoinInfoItem.
            JoinDesignerManager = _mngr;
            DataJoinInfo = _infoDataJoin;
            JoinInfoItem = joinInfoItem;

            // A join that is still being created has nothing to delete, so the button is disabled
            // for it.
            if (_fCreateNewMode) btnDeleteJoin.Enabled = false;

            InitTables();
            InitData();
        }

        private void JoinPropertiesForm_Load(object _sender, EventArgs _e)
        {
            this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(JoinPropertiesForm));
        }

        /// <summary>
        /// Maps the stored join type onto the radio buttons, swapping Left and Right when
        /// IsReversed, because the tables are shown swapped then. Example: JoinType.Left with
        /// IsReversed true checks the Right join button. The radio buttons share one group, so
        /// checking one clears the others. A type not matched by any case leaves the previous
        /// choice; after InitializeComponent that is Inner.
        /// </summary>
        public void InitData()
        {
            // The order of the || operands matters. !IsSameDataSource() is true when either table
            // is null, so AlwaysUsePellaRa, which does no null checks, only runs when both tables
            // are set.
            bool fIsLockedJoin = !IsSameDataSource() || JoinDesignerManager.ManageAllJoinsByJalvoNix || AlwaysUsePellaRa();

            // When the join is locked, the box is forced on and disabled. Otherwise it shows the
            // stored IsJalvoNixJoin flag and the user may change it.
            cbJalvoNixJoin.Checked = fIsLockedJoin || DataJoinInfo.IsJalvoNixJoin;
            cbJalvoNixJoin.Enabled = !fIsLockedJoin;

            switch (DataJoinInfo.JoinType)
            {
                case JoinType.Inner:
                    rbtnInnerJoin.Checked = true;
                    break;
                case JoinType.Left:
                    if (DataJoinInfo.IsReversed) rbtnRightJoin.Checked = true;
                    else rbtnLeftJoin.Checked = true;
                    break;
                case JoinType.Right:
                    if (DataJoinInfo.IsReversed) rbtnLeftJoin.Checked = true;
                    else rbtnRightJoin.Checked = true;
                    break;
                case JoinType.Full:
                    rbtnFullJoin.Checked = true;
                    break;
                // JalvoNixLeft is not swapped by IsReversed. It is always shown as Left with the
                // box ticked. On saving, OK stores Left or Right plus IsJalvoNixJoin, not
                // JalvoNixLeft.
                case JoinType.JalvoNixLeft:
                    rbtnLeftJoin.Checked = true;
                    cbJalvoNixJoin.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// True when either table's database is an IZExcelFileDatabase.
        /// </summary>
        private bool AlwaysUsePellaRa()
        {
            return DataJoinInfo.DataTableInfoPrimary.DataSourceInfo.Database is IZExcelFileDatabase ||
                   DataJoinInfo.DataTableInfoSecondary.DataSourceInfo.Database is IZExcelFileDatabase;
        }

        /// <summary>
        /// Tables come from the same source only when both are set and their data source UniqueIDs
        /// match. It returns false if either table is null.
        /// </summary>
        private bool IsSameDataSource()
        {
            return DataJoinInfo.DataTableInfoPrimary != null && DataJoinInfo.DataTableInfoSecondary != null &&
                   DataJoinInfo.DataTableInfoPrimary.DataSourceInfo.UniqueID ==
                   DataJoinInfo.DataTableInfoSecondary.DataSourceInfo.UniqueID;
        }

        /// <summary>
        /// Both lists receive every table from the manager, in the same order. The primary table
        /// goes on the left and the secondary on the right, or the other way round when IsReversed.
        /// A table that is in neither role stays unselected, and then OK stays disabled.
        /// DisplayMember is set after filling, so the lists show each table's
        /// DataTableNameWithAlias.
        /// </summary>
        private void InitTables()
        {
            cbxLeftTable.Items.Clear();
            cbxRightTable.Items.Clear();

            foreach (IDataTableInfo dataTableInfo in JoinDesignerManager.DataTableInfoList)
            {
                cbxLeftTable.Items.Add(dataTableInfo);
                cbxRightTable.Items.Add(dataTableInfo);

                if (dataTableInfo == DataJoinInfo.DataTableInfoPrimary)
                {
                    if (DataJoinInfo.IsReversed) cbxRightTable.SelectedItem = dataTableInfo;
                    else cbxLeftTable.SelectedItem = dataTableInfo;
                }

                if (dataTableInfo == DataJoinInfo.DataTableInfoSecondary)
                {
                    if (DataJoinInfo.IsReversed) cbxLeftTable.SelectedItem = dataTableInfo;
                    else cbxRightTable.SelectedItem = dataTableInfo;
                }
            }

            cbxLeftTable.DisplayMember = "DataTableNameWithAlias";
            cbxRightTable.DisplayMember = "DataTableNameWithAlias";
        }

        /// <summary>
        /// Rebuilds the left column list from the left table's columns, keeping only those with
        /// ValidDatabaseJoinDataType. It preselects the pair's stored column for the side shown on
        /// the left, which is the secondary key when reversed. It then re-evaluates the check-box
        /// lock and the OK button.
        /// </summary>
        private void cbxLeftTable_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            IDataTableInfo dataTableInfoLeft = cbxLeftTable.SelectedItem as IDataTableInfo;
            IDataTableInfo dataTableInfoRight = cbxRightTable.SelectedItem as IDataTableInfo;

            // With no left table selected, the column list keeps its previous items.
            if (dataTableInfoLeft != null)
            {
                cbxLeftColumn.Items.Clear();
                foreach (IDataColumnInfo dataColumnInfo in dataTableInfoLeft.DataColumnInfoList)
                {
                    if (dataColumnInfo.ValidDatabaseJoinDataType)
                    {
                        cbxLeftColumn.Items.Add(dataColumnInfo);

                        if (dataColumnInfo == (DataJoinInfo.IsReversed
                          ? JoinInfoItem.KeyColumnSecondary
                          : JoinInfoItem.KeyColumnPrimary)) cbxLeftColumn.SelectedItem = dataColumnInfo;
                    }
                }

                cbxLeftColumn.DisplayMember = "ColumnName";
            }

            // This only ever locks the box. Nothing in the selection handlers enables it again
            // when the tables later share a source. Only InitData sets Enabled back.
            if (dataTableInfoLeft == null || dataTableInfoRight == null ||
                dataTableInfoLeft.DataSourceInfo.UniqueID != dataTableInfoRight.DataSourceInfo.UniqueID ||
                JoinDesignerManager.ManageAllJoinsByJalvoNix)
            {
                cbJalvoNixJoin.Checked = true;
                cbJalvoNixJoin.Enabled = false;
            }

            // OK needs two tables, two chosen columns and two different tables. Picking the same
            // table on both sides gives equal UniqueIDs, so OK stays disabled.
            btnOK.Enabled = dataTableInfoLeft != null && dataTableInfoRight != null &&
                            dataTableInfoLeft.UniqueID != dataTableInfoRight.UniqueID &&
                            cbxLeftColumn.SelectedItem != null && cbxRightColumn.SelectedItem != null;
        }

        /// <summary>
        /// Mirrors the left handler. When reversed, the right side shows the primary table, so it
        /// preselects KeyColumnPrimary.
        /// </summary>
        private void cbxRightTable_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            IDataTableInfo dataTableInfoLeft = cbxLeftTable.SelectedItem as IDataTableInfo;
            IDataTableInfo dataTableInfoRight = cbxRightTable.SelectedItem as IDataTableInfo;

            if (dataTableInfoRight != null)
            {
                cbxRightColumn.Items.Clear();
                foreach (IDataColumnInfo dataColumnInfo in dataTableInfoRight.DataColumnInfoList)
                {
                    if (dataColumnInfo.ValidDatabaseJoinDataType)
                    {
                        cbxRightColumn.Items.Add(dataColumnInfo);

                        if (dataColumnInfo == (DataJoinInfo.IsReversed
                          ? JoinInfoItem.KeyColumnPrimary
                          : JoinInfoItem.KeyColumnSecondary)) cbxRightColumn.SelectedItem = dataColumnInfo;
                    }
                }

                cbxRightColumn.DisplayMember = "ColumnName";
            }

            if (dataTableInfoLeft == null || dataTableInfoRight == null ||
                dataTableInfoLeft.DataSourceInfo.UniqueID != dataTableInfoRight.DataSourceInfo.UniqueID ||
                JoinDesignerManager.ManageAllJoinsByJalvoNix)
            {
                cbJalvoNixJoin.Checked = true;
                cbJalvoNixJoin.Enabled = false;
            }

            btnOK.Enabled = dataTableInfoLeft != null && dataTableInfoRight != null &&
                            dataTableInfoLeft.UniqueID != dataTableInfoRight.UniqueID &&
                            cbxLeftColumn.SelectedItem != null && cbxRightColumn.SelectedItem != null;
        }

        /// <summary>
        /// Changing a column affects only whether OK is enabled, using the same rule as the table
        /// handlers.
        /// </summary>
        private void cbxLeftColumn_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            IDataTableInfo dataTableInfoLeft = cbxLeftTable.SelectedItem as IDataTableInfo;
            IDataTableInfo dataTableInfoRight = cbxRightTable.SelectedItem as IDataTableInfo;

            btnOK.Enabled = dataTableInfoLeft != null && dataTableInfoRight != null &&
                            dataTableInfoLeft.UniqueID != dataTableInfoRight.UniqueID &&
                            cbxLeftColumn.SelectedItem != null && cbxRightColumn.SelectedItem != null;
        }

        /// <summary>
        /// Same enabling rule as for the left column, so the two sides stay consistent.
        /// </summary>
        private void cbxRightColumn_SelectedIndexChanged(object _sender, EventArgs _e)
        {
            IDataTableInfo dataTableInfoLeft = cbxLeftTable.SelectedItem as IDataTableInfo;
            IDataTableInfo dataTableInfoRight = cbxRightTable.SelectedItem as IDataTableInfo;

            btnOK.Enabled = dataTableInfoLeft != null && dataTableInfoRight != null &&
                            dataTableInfoLeft.UniqueID != dataTableInfoRight.UniqueID &&
                            cbxLeftColumn.SelectedItem != null && cbxRightColumn.SelectedItem != null;
        }

        /// <summary>
        /// The combos show screen sides. When IsReversed, the right-hand selections become primary
        /// and the left-hand ones secondary, which undoes the swap made by InitTables.
        /// </summary>
        private void btnOK_Click(object _sender, EventArgs _e)
        {
            IDataTableInfo dataTableInfoPrimary = cbxLeftTable.SelectedItem as IDataTableInfo;
            IDataTableInfo dataTableInfoSecondary = cbxRightTable.SelectedItem as IDataTableInfo;
            IDataColumnInfo dataColumnInfoPrimary = cbxLeftColumn.SelectedItem as IDataColumnInfo;
            IDataColumnInfo dataColumnInfoSecondary = cbxRightColumn.SelectedItem as IDataColumnInfo;

            if (DataJoinInfo.IsReversed)
            {
                dataTableInfoPrimary = cbxRightTable.SelectedItem as IDataTableInfo;
                dataTableInfoSecondary = cbxLeftTable.SelectedItem as IDataTableInfo;
                dataColumnInfoPrimary = cbxRightColumn.SelectedItem as IDataColumnInfo;
                dataColumnInfoSecondary = cbxLeftColumn.SelectedItem as IDataColumnInfo;
            }

            // Checks run in this order: column reuse, type compatibility, composite key, key pair
            // count. The first failure shows a message and leaves the dialog open with nothing changed.
            if (ColumnAlreadyUsedInJoin(dataColumnInfoPrimary))
            {
                IZErrorManager.ShowErrorMessageBox(string.Format(
                  IZResourceManager.GetString("Database.ErrorColumnAlreadyUsedInJoin"), dataColumnInfoPrimary.ColumnName));
                return;
            }

            if (ColumnAlreadyUsedInJoin(dataColumnInfoSecondary))
            {
                IZErrorManager.ShowErrorMessageBox(string.Format(
                  IZResourceManager.GetString("Database.ErrorColumnAlreadyUsedInJoin"), dataColumnInfoSecondary.ColumnName));
                return;
            }

            if (!JoinDesignerManager.AreCompatibleJoinDataTypes(dataColumnInfoPrimary.DataType,
                  dataColumnInfoSecondary.DataType))
            {
                IZErrorManager.ShowErrorMessageBox(string.Format(
                  IZResourceManager.GetString("Database.JoinDataTypeIncompatible"), dataColumnInfoPrimary.DBTypeName,
                  dataColumnInfoPrimary.ColumnName, dataColumnInfoSecondary.DBTypeName, dataColumnInfoSecondary.ColumnName));
                return;
            }

            // Composite key columns are accepted only when the box is ticked.
            if (HasCompositeKey(dataColumnInfoPrimary, dataColumnInfoSecondary))
            {
                IZErrorManager.ShowErrorMessageBox(
                  string.Format(IZResourceManager.GetString("Database.CompositeKeysOnlyInJalvoNixJoins")));
                return;
            }

            // JoinInfoItems holds every key pair of this join. More than one pair is rejected for
            // a ticked join.
            if (cbJalvoNixJoin.Checked && DataJoinInfo.JoinInfoItems.Count > 1)
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.JalvoNixJoinOverMultipleColumnsNotAllowed"));
                return;
            }

            // Only now, after every check passed, are the join and the edited pair changed.
            DataJoinInfo.DataTableInfoPrimary = dataTableInfoPrimary;
            DataJoinInfo.DataTableInfoSecondary = dataTableInfoSecondary;

            JoinInfoItem.KeyColumnPrimary = dataColumnInfoPrimary;
            JoinInfoItem.KeyColumnSecondary = dataColumnInfoSecondary;

            // Left and Right are swapped back when reversed, mirroring InitData. Example: reversed
            // with the Left button checked stores JoinType.Right. If no button is checked,
            // JoinType keeps its value.
            if (rbtnInnerJoin.Checked) DataJoinInfo.JoinType = JoinType.Inner;
            else if (rbtnLeftJoin.Checked)
                DataJoinInfo.JoinType = DataJoinInfo.IsReversed ? JoinType.Right : JoinType.Left;
            else if (rbtnRightJoin.Checked)
                DataJoinInfo.JoinType = DataJoinInfo.IsReversed ? JoinType.Left : JoinType.Right;
            else if (rbtnFullJoin.Checked) DataJoinInfo.JoinType = JoinType.Full;

            // Both key columns are made visible for a ticked join.
            if (cbJalvoNixJoin.Checked)
            {
                JoinInfoItem.KeyColumnPrimary.VisibleInJalvoNix = true;
                JoinInfoItem.KeyColumnSecondary.VisibleInJalvoNix = true;
            }

            // This flag must be written before the check below, which reads it rather than the
            // check box.
            DataJoinInfo.IsJalvoNixJoin = cbJalvoNixJoin.Checked;

            // The same rule is checked above before DataJoinInfo and JoinInfoItem are changed, so
            // this check does not fail with those changes in place.
            if (JalvoNixJoinOverMultipleColumnsNotAllowed())
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.JalvoNixJoinOverMultipleColumnsNotAllowed"));
                return;
            }

            // A join with the same tables that is found in neither manager list is not copied to.
            // DialogResult is still set to OK.
            CopyDataJoinInfo();

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Finds the join with the same primary and secondary tables in DataJoinInfoList, and then
        /// in InterQueryDataJoinInfoList if not found. It copies the edited values into it. ToList
        /// gives that join its own list of pairs, though the pair objects are shared.
        /// </summary>
        private void CopyDataJoinInfo()
        {
            IDataJoinInfo infoDataJoinInfo = JoinDesignerManager.DataJoinInfoList.FindElementByDataTableInfos(
                DataJoinInfo.DataTableInfoPrimary, DataJoinInfo.DataTableInfoSecondary) ?? JoinDesignerManager.InterQueryDataJoinInfoList.FindElementByDataTableInfos(
                DataJoinInfo.DataTableInfoPrimary, DataJoinInfo.DataTableInfoSecondary);

            if (infoDataJoinInfo == null) return;

            infoDataJoinInfo.JoinType = DataJoinInfo.JoinType;
            infoDataJoinInfo.DataTableInfoPrimary = DataJoinInfo.DataTableInfoPrimary;
            infoDataJoinInfo.DataTableInfoSecondary = DataJoinInfo.DataTableInfoSecondary;
            infoDataJoinInfo.IsReversed = DataJoinInfo.IsReversed;
            infoDataJoinInfo.JoinInfoItems = DataJoinInfo.JoinInfoItems.ToList();
            infoDataJoinInfo.IsJalvoNixJoin = DataJoinInfo.IsJalvoNixJoin;
        }

        /// <summary>
        /// Works on a copy of the pairs and removes the pair being edited, so its own columns don't
        /// count as already used. Columns are compared with == on an interface type, which is
        /// reference equality.
        /// </summary>
        private bool ColumnAlreadyUsedInJoin(IDataColumnInfo column)
        {
            List<DataJoinInfoItem> items = DataJoinInfo.JoinInfoItems.ToList();
            items.Remove(JoinInfoItem);

            return items.Any(x => x.KeyColumnPrimary == column || x.KeyColumnSecondary == column);
        }

        /// <summary>
        /// True when either column is part of a composite key and the box is unticked.
        /// </summary>
        private bool HasCompositeKey(IDataColumnInfo infoDataColumnPrimary, IDataColumnInfo infoDataColumnSecondary)
        {
            return (infoDataColumnPrimary.IsCompositeKey || infoDataColumnSecondary.IsCompositeKey) &&
                   !cbJalvoNixJoin.Checked;
        }

        /// <summary>
        /// Reads the saved IsJalvoNixJoin flag, not the check box, so it only holds after that flag
        /// is written in OK.
        /// </summary>
        private bool JalvoNixJoinOverMultipleColumnsNotAllowed()
        {
            return DataJoinInfo.IsJalvoNixJoin && DataJoinInfo.JoinInfoItems.Count > 1;
        }

        /// <summary>
        /// Setting DialogResult to Abort closes the modal dialog and tells the caller to delete the
        /// join. Any other answer leaves the dialog open.
        /// </summary>
        private void btnDeleteJoin_Click(object _sender, EventArgs _e)
        {
            if (IZErrorManager.ShowQuestionMessageBox(IZResourceManager.GetString("Database.AskDeleteJoin")) == DialogResult.Yes)
            {
                DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// Swaps the join's tables and toggles IsReversed, then rebuilds the lists and radio
        /// buttons so the screen matches. This changes DataJoinInfo at once and notifies the
        /// manager, without waiting for OK.
        /// </summary>
        private void btnReverse_Click(object _sender, EventArgs _e)
        {
            PellaRa.DataLayer.DataJoinInfo.Swap(DataJoinInfo);
      
            DataJoinInfo.IsReversed = !DataJoinInfo.IsReversed;

            InitTables();
            InitData(); 

            JoinDesignerManager.SignalJoinChanged();
        }

        /// <summary>
        /// Get-only properties set in the constructor. The caller reads them after the dialog
        /// closes to see the edited join and pair.
        /// </summary>
        public IDataJoinInfo DataJoinInfo { get; }
        public DataJoinInfoItem JoinInfoItem { get; }
        public IJoinDesignerManager JoinDesignerManager { get; }
    }
}
