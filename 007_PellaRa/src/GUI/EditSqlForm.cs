using System;
using System.Windows.Forms;
using IZLocalization;
using PellaRa.DataLayer;

namespace PellaRa.GUI
{
    /// <summary>
    /// Dialog for viewing or editing the user-defined SQL statement of a join definition.
    /// </summary>
    public partial class EditSqlForm : Form
    {
        private bool m_fReadonlyModus;

        public EditSqlForm(IJoinDesignerManager _mngr)
        {
            InitializeComponent();
            JoinDesignerManager = _mngr;
        }

        public IJoinDesignerManager JoinDesignerManager { get; }

        /// <summary>
        /// The statement shown in the editor; after OK it holds the text as entered.
        /// </summary>
        public string SqlStatement
        {
            get { return etfSqlStatement.Text; }
            set { etfSqlStatement.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// In read-only mode the statement can be viewed and copied but not changed.
        /// </summary>
        public bool ReadonlyModus
        {
            get { return m_fReadonlyModus; }
            set
            {
                m_fReadonlyModus = value;
                etfSqlStatement.ReadOnly = value;
            }
        }

        private void EditSqlForm_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(EditSqlForm));
            lblWarningEditSql1.Text = IZResourceManager.GetString("Database.WarningEditSqlDialog1");
            lblWarningEditSql2.Text = IZResourceManager.GetString("Database.WarningEditSqlDialog2");

            // The data source the statement is run against, in its short form.
            if (JoinDesignerManager != null && JoinDesignerManager.DataQueryInfoList != null &&
                JoinDesignerManager.DataQueryInfoList.Count > 0)
            {
                lblDataSource.Text = JoinDesignerManager.GetDisplayInfo(true);
            }

            etfSqlStatement.Select(0, 0);
        }

        /// <summary>
        /// Same checks as the SQL statement wizard page: not empty, no data-changing words, and a
        /// SELECT must be present. The first failure is shown and the dialog stays open.
        /// </summary>
        private bool IsDataValid()
        {
            if (string.IsNullOrEmpty(etfSqlStatement.Text.Trim()))
            {
                MessageBox.Show(this, IZResourceManager.GetString("Database.EmptySqlStatement"),
                    IZErrorManager.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (SqlInjectionDetector.IsNonQuerySqlStatement(etfSqlStatement.Text))
            {
                MessageBox.Show(this, IZResourceManager.GetString("Database.SqlStatementContainsNonQueryWords"),
                    IZErrorManager.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (!SqlInjectionDetector.SqlStatementContainsSelect(etfSqlStatement.Text))
            {
                MessageBox.Show(this, IZResourceManager.GetString("Database.SqlStatementDoesNotContainsSelect"),
                    IZErrorManager.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            return true;
        }

        private void btnOK_Click(object _sender, EventArgs _e)
        {
            if (!IsDataValid())
            {
                etfSqlStatement.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void btnCopy_Click(object _sender, EventArgs _e)
        {
            // Clipboard.SetText throws on empty text.
            if (!string.IsNullOrEmpty(etfSqlStatement.Text))
                Clipboard.SetText(etfSqlStatement.Text);
        }
    }
}
