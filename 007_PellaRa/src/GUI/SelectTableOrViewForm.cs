using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IZLocalization;
using PrinoNex;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Lets the user pick one table or view of a data source, for example when a table of the
    /// designer no longer exists under its name or is to be exchanged for another one.
    /// </summary>
    public partial class SelectTableOrViewForm : Form
    {
        private List<TableInfo> m_lstTableInfo = new List<TableInfo>();

        public SelectTableOrViewForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list with the given tables and views. Only entries whose display name contains
        /// the filter text (case-insensitive) are listed; an empty filter lists all. With
        /// _fSortByName set, tables come before views and each group is sorted by display name.
        /// </summary>
        public void Init(List<TableInfo> _lstTableInfo, string _strFilter, bool _fSortByName)
        {
            m_lstTableInfo = new List<TableInfo>(_lstTableInfo);
            if (_fSortByName)
            {
                m_lstTableInfo.Sort(new TableInfoComparer());
            }

            etfFilter.Text = _strFilter ?? string.Empty;
            FillList();
        }

        /// <summary>
        /// The entry chosen by the user; null until the dialog was closed with OK.
        /// </summary>
        public TableInfo SelectedTableInfo { get; private set; }

        private void FillList()
        {
            string strFilter = etfFilter.Text.Trim();

            lbxTables.BeginUpdate();
            lbxTables.Items.Clear();
            foreach (TableInfo tableInfo in m_lstTableInfo)
            {
                if (strFilter.Length == 0 ||
                    (tableInfo.DisplayName ?? tableInfo.DataTableName ?? string.Empty).IndexOf(strFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    lbxTables.Items.Add(tableInfo);
                }
            }
            lbxTables.EndUpdate();

            // A single remaining entry is preselected, as on the wizard page.
            if (lbxTables.Items.Count == 1)
            {
                lbxTables.SelectedIndex = 0;
            }
        }

        private void SelectTableOrViewForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SelectTableOrViewForm));
            lbxTables.Focus();
        }

        private void etfFilter_TextChanged(object _sender, EventArgs _e)
        {
            FillList();
        }

        private void lbxTables_Format(object _sender, ListControlConvertEventArgs _e)
        {
            TableInfo tableInfo = _e.ListItem as TableInfo;
            if (tableInfo != null)
            {
                // Views are listed after the tables when the list is sorted.
                _e.Value = string.IsNullOrEmpty(tableInfo.DisplayName) ? tableInfo.DataTableName : tableInfo.DisplayName;
            }
        }

        private void lbxTables_MouseDoubleClick(object _sender, MouseEventArgs _e)
        {
            if (lbxTables.IndexFromPoint(_e.Location) != ListBox.NoMatches)
            {
                btnOK.PerformClick();
            }
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            TableInfo tableInfo = lbxTables.SelectedItem as TableInfo;
            if (tableInfo == null)
            {
                IZErrorManager.ShowErrorMessageBox(IZResourceManager.GetString("Database.PleaseSelectTableOrView"));
                lbxTables.Focus();
                return;
            }

            SelectedTableInfo = tableInfo;
            DialogResult = DialogResult.OK;
        }
    }
}
