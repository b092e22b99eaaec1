namespace PellaRa.GUI
{
    partial class ConnectOdbcWizardPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.wzhOdbcInfo = new IZWinForms.IZWizardHeader();
            this.lblDsn = new System.Windows.Forms.Label();
            this.cbxDsn = new System.Windows.Forms.ComboBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.etfUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.etfPassword = new System.Windows.Forms.TextBox();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhOdbcInfo
            // 
            this.wzhOdbcInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhOdbcInfo.CausesValidation = false;
            this.wzhOdbcInfo.Description = "Select or enter the ODBC data source name and, if required, the login data.";
            this.wzhOdbcInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.wzhOdbcInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            this.wzhOdbcInfo.Location = new System.Drawing.Point(0, 0);
            this.wzhOdbcInfo.Name = "wzhOdbcInfo";
            this.wzhOdbcInfo.Size = new System.Drawing.Size(500, 70);
            this.wzhOdbcInfo.TabStop = false;
            this.wzhOdbcInfo.Title = "ODBC Data Source Connection";
            // 
            // lblDsn
            // 
            this.lblDsn.AutoSize = true;
            this.lblDsn.Location = new System.Drawing.Point(20, 93);
            this.lblDsn.Name = "lblDsn";
            this.lblDsn.TabIndex = 0;
            this.lblDsn.Text = "&Data source name:";
            // 
            // cbxDsn
            // 
            this.cbxDsn.Location = new System.Drawing.Point(160, 90);
            this.cbxDsn.Name = "cbxDsn";
            this.cbxDsn.Size = new System.Drawing.Size(300, 21);
            this.cbxDsn.TabIndex = 1;
            this.hlpProvider.SetShowHelp(this.cbxDsn, true);
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(20, 123);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.TabIndex = 2;
            this.lblUserID.Text = "&User ID:";
            // 
            // etfUserID
            // 
            this.etfUserID.Location = new System.Drawing.Point(160, 120);
            this.etfUserID.Name = "etfUserID";
            this.etfUserID.Size = new System.Drawing.Size(300, 21);
            this.etfUserID.TabIndex = 3;
            this.hlpProvider.SetShowHelp(this.etfUserID, true);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(20, 153);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "&Password:";
            // 
            // etfPassword
            // 
            this.etfPassword.Location = new System.Drawing.Point(160, 150);
            this.etfPassword.Name = "etfPassword";
            this.etfPassword.Size = new System.Drawing.Size(300, 21);
            this.etfPassword.TabIndex = 5;
            this.etfPassword.UseSystemPasswordChar = true;
            this.hlpProvider.SetShowHelp(this.etfPassword, true);
            // 
            // chkSavePassword
            // 
            this.chkSavePassword.AutoSize = true;
            this.chkSavePassword.Location = new System.Drawing.Point(160, 184);
            this.chkSavePassword.Name = "chkSavePassword";
            this.chkSavePassword.TabIndex = 6;
            this.chkSavePassword.Text = "&Save password for this session";
            this.chkSavePassword.UseVisualStyleBackColor = true;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(160, 216);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(140, 23);
            this.btnTestConnection.TabIndex = 7;
            this.btnTestConnection.Text = "&Test connection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // ConnectOdbcWizardPage
            // 
            this.Controls.Add(this.lblDsn);
            this.Controls.Add(this.cbxDsn);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.etfUserID);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.etfPassword);
            this.Controls.Add(this.chkSavePassword);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.wzhOdbcInfo);
            this.Name = "ConnectOdbcWizardPage";
            this.hlpProvider.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(500, 360);
            this.Load += new System.EventHandler(this.ConnectOdbcWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IZWinForms.IZWizardHeader wzhOdbcInfo;
        private System.Windows.Forms.Label lblDsn;
        private System.Windows.Forms.ComboBox cbxDsn;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox etfUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox etfPassword;
        private System.Windows.Forms.CheckBox chkSavePassword;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
