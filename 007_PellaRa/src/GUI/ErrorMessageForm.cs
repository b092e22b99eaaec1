/*
 * Shows a database error dialog with a message label and read-only boxes for the error text,
 * connection string and SQL statement, each paired with a button that copies its text to the
 * clipboard. Callers fill it through one of the InitData overloads. Layout, sizes and help
 * settings come from the form's resources in InitializeComponent. Pressing OK or Enter closes the
 * form with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IZLocalization;

namespace PellaRa.GUI
{
    public class ErrorMessageForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.TextBox etfErrorMessage;
        private System.Windows.Forms.Button btnCopyError;
        private System.Windows.Forms.Button btnCopyConnection;
        private System.Windows.Forms.TextBox etfConnection;
        private System.Windows.Forms.Button btnCopySQL;
        private System.Windows.Forms.TextBox etfSQL;
        private System.Windows.Forms.Label lblSql;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pbxIcon;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.GroupBox groupBox1;
        private Button btnHelp;

        public ErrorMessageForm()
        {
            // Required because the system uses it
            this.InitializeComponent();
        }

        public void InitData(string _strMessage, string _strDBError, 
                             string _strConnection, string _strSQL) 
        {
            // Every overload appends the localized consult-admin text on its own line after the
            // caller's message.
            this.lblError.Text = _strMessage + "\r\n" + IZResourceManager.GetString("Database.ConsultAdmin");
            this.etfErrorMessage.Text = _strDBError;
            this.etfConnection.Text = _strConnection;
            this.etfSQL.Text = _strSQL;
        }


        /// <summary>
        /// Leaves the connection and SQL boxes as the designer left them, still visible.
        /// </summary>
        public void InitData(string _strMessage, string _strDBError)
        {
            this.lblError.Text = _strMessage + "\r\n" + IZResourceManager.GetString("Database.ConsultAdmin");

            this.etfErrorMessage.Text = _strDBError;
        }

        public void InitData(string _strMessage, string _strDBError,
                             string _strConnection)
        {
            this.lblError.Text = _strMessage + "\r\n" + IZResourceManager.GetString("Database.ConsultAdmin");
            this.etfErrorMessage.Text = _strDBError;
            this.etfConnection.Text = _strConnection;

            // The height to drop is the gap from the SQL label's top to the OK button's top. For
            // example, with lblSql at Y=180 and btnOK at Y=260 the gap is 80, so both buttons move
            // up 80 and the form loses 80 pixels, cutting off the SQL row.
            int iNewHeight = this.btnOK.Location.Y- this.lblSql.Location.Y;
            this.btnOK.Location = new Point(this.btnOK.Location.X,
                                            this.btnOK.Location.Y - iNewHeight);
            this.btnHelp.Location = new Point(this.btnHelp.Location.X,
                                              this.btnHelp.Location.Y - iNewHeight);
            this.Height -= iNewHeight;
            // Hides the SQL row because its space was removed above.
            this.etfSQL.Visible = false;
            this.btnCopySQL.Visible = false;
            this.lblSql.Visible = false;
        }


        private void ErrorMessageForm_Load(object _sender, EventArgs _e)
        {
            // The help namespace is set when the form loads rather than in the constructor.
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(ErrorMessageForm));
        }

        private void btnHelp_Click(object _sender, EventArgs _e)
        {
            Help.ShowHelp(this, IZHelpManager.GetJalvoNixHelpFileName(true),
                          IZHelpManager.GetJalvoNixHelpKeyword(typeof(ErrorMessageForm)));
        }

        private void btnCopySQL_Click(object _sender, EventArgs _e)
        {
            // Clipboard.SetText throws on an empty string, so an empty box copies nothing.
            if (!string.IsNullOrEmpty(this.etfSQL.Text))
                Clipboard.SetText(this.etfSQL.Text);
        }

        private void btnCopyConnection_Click(object _sender, EventArgs _e)
        {
            if (!string.IsNullOrEmpty(this.etfConnection.Text))
                Clipboard.SetText(this.etfConnection.Text);
        }

        private void btnCopyError_Click(object _sender, EventArgs _e)
        {
            if (!string.IsNullOrEmpty(this.etfErrorMessage.Text))
                Clipboard.SetText(this.etfErrorMessage.Text);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOK has DialogResult.OK and is the AcceptButton, so Enter or a click closes the dialog
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorMessageForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.etfErrorMessage = new System.Windows.Forms.TextBox();
            this.btnCopyError = new System.Windows.Forms.Button();
            this.btnCopyConnection = new System.Windows.Forms.Button();
            this.etfConnection = new System.Windows.Forms.TextBox();
            this.btnCopySQL = new System.Windows.Forms.Button();
            this.etfSQL = new System.Windows.Forms.TextBox();
            this.lblSql = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pbxIcon = new System.Windows.Forms.PictureBox();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, "lblError");
            this.lblError.Name = "lblError";
            // 
            // etfErrorMessage
            // 
            this.hlpProvider.SetHelpKeyword(this.etfErrorMessage, resources.GetString("etfErrorMessage.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.etfErrorMessage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfErrorMessage.HelpNavigator"))));
            resources.ApplyResources(this.etfErrorMessage, "etfErrorMessage");
            this.etfErrorMessage.Name = "etfErrorMessage";
            this.etfErrorMessage.ReadOnly = true;
            this.hlpProvider.SetShowHelp(this.etfErrorMessage, ((bool)(resources.GetObject("etfErrorMessage.ShowHelp"))));
            // 
            // btnCopyError
            // 
            resources.ApplyResources(this.btnCopyError, "btnCopyError");
            this.btnCopyError.Name = "btnCopyError";
            this.btnCopyError.UseVisualStyleBackColor = true;
            this.btnCopyError.Click += new System.EventHandler(this.btnCopyError_Click);
            // 
            // btnCopyConnection
            // 
            resources.ApplyResources(this.btnCopyConnection, "btnCopyConnection");
            this.btnCopyConnection.Name = "btnCopyConnection";
            this.btnCopyConnection.UseVisualStyleBackColor = true;
            this.btnCopyConnection.Click += new System.EventHandler(this.btnCopyConnection_Click);
            // 
            // etfConnection
            // 
            this.hlpProvider.SetHelpKeyword(this.etfConnection, resources.GetString("etfConnection.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.etfConnection, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfConnection.HelpNavigator"))));
            resources.ApplyResources(this.etfConnection, "etfConnection");
            this.etfConnection.Name = "etfConnection";
            this.etfConnection.ReadOnly = true;
            this.hlpProvider.SetShowHelp(this.etfConnection, ((bool)(resources.GetObject("etfConnection.ShowHelp"))));
            // 
            // btnCopySQL
            // 
            resources.ApplyResources(this.btnCopySQL, "btnCopySQL");
            this.btnCopySQL.Name = "btnCopySQL";
            this.btnCopySQL.UseVisualStyleBackColor = true;
            this.btnCopySQL.Click += new System.EventHandler(this.btnCopySQL_Click);
            // 
            // etfSQL
            // 
            this.hlpProvider.SetHelpKeyword(this.etfSQL, resources.GetString("etfSQL.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.etfSQL, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfSQL.HelpNavigator"))));
            resources.ApplyResources(this.etfSQL, "etfSQL");
            this.etfSQL.Name = "etfSQL";
            this.etfSQL.ReadOnly = true;
            this.hlpProvider.SetShowHelp(this.etfSQL, ((bool)(resources.GetObject("etfSQL.ShowHelp"))));
            // 
            // lblSql
            // 
            resources.ApplyResources(this.lblSql, "lblSql");
            this.lblSql.Name = "lblSql";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pbxIcon
            // 
            resources.ApplyResources(this.pbxIcon, "pbxIcon");
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.hlpProvider, "hlpProvider");
            this.hlpProvider.SetHelpNavigator(this.btnHelp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnHelp.HelpNavigator"))));
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.hlpProvider.SetShowHelp(this.btnHelp, ((bool)(resources.GetObject("btnHelp.ShowHelp"))));
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ErrorMessageForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pbxIcon);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSql);
            this.Controls.Add(this.btnCopySQL);
            this.Controls.Add(this.etfSQL);
            this.Controls.Add(this.btnCopyConnection);
            this.Controls.Add(this.etfConnection);
            this.Controls.Add(this.btnCopyError);
            this.Controls.Add(this.etfErrorMessage);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorMessageForm";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ErrorMessageForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
