/*
 * Wizard page where the user types the SQL query for a database connection. The page reads the
 * text from a shared connect manager and writes it back. InitData hands in the manager.
 * DataToPresentation fills the text box from its SqlStatement. IsDataValid checks the text,
 * stopping at the first failed check with a message box. PresentationToData stores the text back
 * on the manager. The designer marks this as a finish page, and on load the placeholder header
 * texts are replaced by localized resource strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IZWinForms;
using IZLocalization;
using PellaRa.DataLayer;
using PellaRa.Properties;

namespace PellaRa.GUI
{
	/// <summary>
	/// Wizard page for entering the SQL statement for opening a database connection
	/// </summary>
	public class EditSqlStatementWizardPage : IZWizardPage
	{
        /// <summary>
        /// Shared with the wizard; set by InitData or the ConnectManager property and used by both
        /// data transfer methods.
        /// </summary>
        IConnectManager m_mngrConnect;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public EditSqlStatementWizardPage ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Set the current help keyword
		/// </summary>
		/// <param name="strHelpKeyword">Help keyword</param>
		public new void SetHelpKeyword (string strHelpKeyword)
		{
			// Declared with new, so it hides the base member: a call made through an IZWizardPage
			// reference does not reach this method.
			this.hlpProvider.SetHelpKeyword (this, strHelpKeyword);
		}

		#region Form event handlers

		private void EditSqlStatementWizardPage_Load(object sender, EventArgs e)
		{
            // Runs on load, after InitializeComponent, so these resource strings replace the
            // designer's placeholder title and description.
            this.hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(EditSqlStatementWizardPage));
			this.wzhEditSqlStatement.Title = IZResourceManager.GetString("Database.WzpEditSqlStatementTitle");
			this.wzhEditSqlStatement.Description = IZResourceManager.GetString("Database.WzpEditSqlStatementDescription");
            this.lblWarningEditSql1.Text = IZResourceManager.GetString("Database.WarningEditSqlDialog1");
            this.lblWarningEditSql2.Text = IZResourceManager.GetString("Database.WarningEditSqlDialog2");
        }

		#endregion

		#region Wizard page methods

        public override void InitData(object _objBusiness)
		{
            // The as cast leaves the field null when the object is not an IConnectManager. The
            // data transfer methods would then throw a NullReferenceException, so a valid manager
            // must arrive before they run.
            this.m_mngrConnect = _objBusiness as IConnectManager;
		}

		/// <summary>
		/// Test if data inserted in this page is valid
		/// </summary>
		/// <returns>
		/// TRUE = No missing parameters on the wizard page
        /// FALSE = Missing parameters on the wizard page
        /// </returns>
		public override bool IsDataValid ()
		{
            // Whitespace-only input counts as empty because the text is trimmed first.
            if (string.IsNullOrEmpty(this.etfSqlStatement.Text.Trim()))
            {
                string strMessage = IZResourceManager.GetString("Database.EmptySqlStatement");
                MessageBox.Show(this, strMessage,
                    IZErrorManager.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // These checks run on the untrimmed text. A statement is rejected as soon as
            // IsNonQuerySqlStatement reports true, before the select check is reached.
            if (SqlInjectionDetector.IsNonQuerySqlStatement(this.etfSqlStatement.Text))
            {
                string strMessage = IZResourceManager.GetString("Database.SqlStatementContainsNonQueryWords");
                MessageBox.Show(this, strMessage,
                    IZErrorManager.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (!SqlInjectionDetector.SqlStatementContainsSelect(this.etfSqlStatement.Text))
            {
                string strMessage = IZResourceManager.GetString("Database.SqlStatementDoesNotContainsSelect");
                MessageBox.Show(this, strMessage,
                    IZErrorManager.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // The trimmed text was already non-empty, so this is true whenever it is reached.
            return (this.etfSqlStatement.Text.Length > 0);
		}

		/// <summary>
		/// Transfer entered data to data structure
		/// </summary>
		/// <returns>TRUE = Success</returns>
		public override bool DataToPresentation ()
		{
            // Get connect parameters.
            this.etfSqlStatement.Text = this.ConnectManager.SqlStatement;
            return true;
		}

		/// <summary>
		/// Transfer presented data to data structure
		/// </summary>
		/// <returns>TRUE = Success</returns>
		public override bool PresentationToData ()
		{
            // Stored exactly as typed, without trimming, so surrounding whitespace is kept.
            this.ConnectManager.SqlStatement = this.etfSqlStatement.Text;
            return true;
		}

        public IConnectManager ConnectManager
        {
            get { return m_mngrConnect; }
            set { m_mngrConnect = value; }
        }
		#endregion
		#region Overrides of UserControl

		/// <summary>
		/// Dispose of all used resources
		/// </summary>
		/// <param name="disposing">TRUE = Manual, FALSE = Garbage collector</param>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSqlStatementWizardPage));
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.etfSqlStatement = new System.Windows.Forms.TextBox();
            this.lblWarningEditSql1 = new System.Windows.Forms.Label();
            this.wzhEditSqlStatement = new IZWinForms.IZWizardHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.lblWarningEditSql2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // etfSqlStatement
            // 
            resources.ApplyResources(this.etfSqlStatement, "etfSqlStatement");
            this.etfSqlStatement.Name = "etfSqlStatement";
            this.hlpProvider.SetShowHelp(this.etfSqlStatement, ((bool)(resources.GetObject("etfSqlStatement.ShowHelp"))));
            // 
            // lblWarningEditSql1
            // 
            resources.ApplyResources(this.lblWarningEditSql1, "lblWarningEditSql1");
            this.lblWarningEditSql1.Name = "lblWarningEditSql1";
            this.hlpProvider.SetShowHelp(this.lblWarningEditSql1, ((bool)(resources.GetObject("lblWarningEditSql1.ShowHelp"))));
            // 
            // wzhEditSqlStatement
            // 
            this.wzhEditSqlStatement.BackColor = System.Drawing.SystemColors.Control;
            this.wzhEditSqlStatement.CausesValidation = false;
            this.wzhEditSqlStatement.Description = "{ Geben Sie hier den SQL-Befehl für die Datenbankabfrage ein. }";
            this.wzhEditSqlStatement.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhEditSqlStatement, "wzhEditSqlStatement");
            this.wzhEditSqlStatement.Name = "wzhEditSqlStatement";
            this.wzhEditSqlStatement.TabStop = false;
            this.wzhEditSqlStatement.Title = "{ SQL-Befehl }";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblWarningEditSql2
            // 
            resources.ApplyResources(this.lblWarningEditSql2, "lblWarningEditSql2");
            this.lblWarningEditSql2.Name = "lblWarningEditSql2";
            // 
            // EditSqlStatementWizardPage
            // 
            this.Controls.Add(this.lblWarningEditSql1);
            this.Controls.Add(this.lblWarningEditSql2);
            this.Controls.Add(this.etfSqlStatement);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.wzhEditSqlStatement);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.IsFinishPage = true;
            this.Name = "EditSqlStatementWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.EditSqlStatementWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private IZWizardHeader wzhEditSqlStatement;
        private HelpProvider hlpProvider;
        private Label label1;
        private TextBox etfSqlStatement;
        private Label lblWarningEditSql2;
        private Label lblWarningEditSql1;
    }
}
