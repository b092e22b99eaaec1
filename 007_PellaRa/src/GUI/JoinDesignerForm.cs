using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// The host's join dialog. It shows every table of the definition in its own panel, draws the
    /// joins between them and lets the user add data sources. OK checks the design and builds the
    /// query list, Ignore switches the definition to a user-edited SQL statement, Cancel leaves.
    /// </summary>
    public partial class JoinDesignerForm : Form
    {
        public JoinDesignerForm(PellaRaController _ctrllr, IJoinDesignerManager _mngr, bool _fChangeMode)
        {
            InitializeComponent();
            JoinDesignerManager = _mngr;
            ChangeMode = _fChangeMode;

            pnlJoinDesigner.JoinDesignerManager = _mngr;

            // Switching to SQL is offered only where the host allows SQL editing.
            btnEditSql.Visible = _mngr.EditSqlAllowed;

            chkManageAllJoinsByJalvoNix.Checked = _mngr.ManageAllJoinsByJalvoNix;
            chkOwnGroupForEachTable.Checked = _mngr.HasOwnGroupForEachTable;
        }

        public IJoinDesignerManager JoinDesignerManager { get; }

        /// <summary>
        /// False when the dialog opens for a new definition; an empty definition then starts with
        /// adding a data source.
        /// </summary>
        public bool ChangeMode { get; }

        private void JoinDesignerForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(JoinDesignerForm));
            pnlJoinDesigner.InitData();
        }

        private void JoinDesignerForm_Shown(object _sender, EventArgs _e)
        {
            if (!ChangeMode && JoinDesignerManager.DataTableInfoList.Count == 0)
            {
                AddDataSource();
            }
        }

        /// <summary>
        /// Runs the connect wizard and shows the tables chosen there.
        /// </summary>
        private void AddDataSource()
        {
            try
            {
                IConnectManager mngrConnect = PellaRaFactory.CreateConnectManager(JoinDesignerManager, false, true);
                var connectForm = new ConnectDataSourceForm(mngrConnect, false, false);
                if (connectForm.ShowDialog(this) != DialogResult.OK || mngrConnect.SelectedDataTables == null)
                    return;

                foreach (IDataTableInfo infoDataTable in mngrConnect.SelectedDataTables)
                {
                    // Sources whose wizard chain has no column page bring tables without columns.
                    if (infoDataTable.DataColumnInfoList == null || infoDataTable.DataColumnInfoList.Count == 0)
                    {
                        infoDataTable.ReadDataColumnInfos();
                    }
                    // The column page sets the column order; without it the order starts empty
                    // and the table's columns are appended by AddDataTableInfo.
                    if (infoDataTable.DataSourceInfo.DataColumnInfoOrderList == null)
                    {
                        infoDataTable.DataSourceInfo.DataColumnInfoOrderList = new List<Guid>();
                    }
                    JoinDesignerManager.AddDataTableInfo(infoDataTable);
                    pnlJoinDesigner.AddPanel(infoDataTable);
                }

                JoinDesignerManager.SignalJoinChanged();
            }
            catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.InternalError") + "\r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// The checks a design must pass before queries are built from it. The first failure is
        /// shown and false returned. On success the columns that a schema refresh found removed
        /// are deleted and the query list is built.
        /// </summary>
        private bool CheckJoinDesign()
        {
            string strKeyError = null;
            if (JoinDesignerManager.CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInJoins())
                strKeyError = "Database.RemovedColumnsUsedInJoins";
            else if (JoinDesignerManager.CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInFilter())
                strKeyError = "Database.RemovedColumnsUsedInFilter";
            else if (JoinDesignerManager.CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInCompositeKeys())
                strKeyError = "Database.RemovedColumnsUsedInCompositeKeys";
            else if (JoinDesignerManager.CheckIfChangedColumnsAfterRefreshSchemaAreUsedInJoinsWithIncompatibleDataType())
                strKeyError = "Database.ChangedColumnsUsedInJoinsWithIncompatibleDataType";
            else if (JoinDesignerManager.CheckIfChangedColumnsAfterRefreshSchemaAreUsedInFilterWithIncompatibleDataType())
                strKeyError = "Database.ChangedColumnsUsedInFilterWithIncompatibleDataType";
            else if (JoinDesignerManager.CheckIfJoinOverMultipleColumnsIsNotAllowed())
                strKeyError = "Database.JalvoNixJoinOverMultipleColumnsNotAllowed";
            else if (GraphTheoryHelper.CheckForJoinCycle(JoinDesignerManager.DataTableInfoList, JoinDesignerManager.DataJoinInfoList))
                strKeyError = "Database.CyclicJoinsError";

            if (strKeyError != null)
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString(strKeyError));
                return false;
            }

            // Removed columns are used nowhere any more, so they can go.
            JoinDesignerManager.DeleteRemovedColumns();
            JoinDesignerManager.ClearRefreshSchemaInfos();
            pnlJoinDesigner.Invalidate(true);

            if (!JoinDesignerManager.CreateQueryInfoList())
            {
                IZErrorManager.ShowErrorMessageBox(JoinDesignerManager.LastError);
                return false;
            }

            return true;
        }

        private void btnAddDataSource_Click(object _sender, EventArgs _e)
        {
            AddDataSource();
        }

        private void chkManageAllJoinsByJalvoNix_CheckedChanged(object _sender, EventArgs _e)
        {
            if (chkManageAllJoinsByJalvoNix.Checked == JoinDesignerManager.ManageAllJoinsByJalvoNix)
                return;

            // Joins over several key columns cannot be done by JalvoNix.
            if (chkManageAllJoinsByJalvoNix.Checked && !JoinDesignerManager.CanManageAllJoinsByJalvoNix())
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.JalvoNixJoinOverMultipleColumnsNotAllowed"));
                chkManageAllJoinsByJalvoNix.Checked = false;
                return;
            }

            JoinDesignerManager.ManageAllJoinsByJalvoNix = chkManageAllJoinsByJalvoNix.Checked;
            JoinDesignerManager.SignalJoinChanged();
        }

        private void chkOwnGroupForEachTable_CheckedChanged(object _sender, EventArgs _e)
        {
            JoinDesignerManager.HasOwnGroupForEachTable = chkOwnGroupForEachTable.Checked;
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            if (CheckJoinDesign())
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Ignore tells the caller to continue with the SQL statement of the current design in the
        /// SQL editor, after the user confirmed to leave the designer for SQL.
        /// </summary>
        private void btnEditSql_Click(object _sender, EventArgs _e)
        {
            string strMessage = IZResourceManager.GetString("Database.ExclamationUserWantsToEditSql");
            if (MessageBox.Show(this, strMessage, IZErrorManager.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;

            if (CheckJoinDesign())
            {
                DialogResult = DialogResult.Ignore;
            }
        }
    }
}
