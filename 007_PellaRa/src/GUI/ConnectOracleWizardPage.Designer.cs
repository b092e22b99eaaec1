namespace PellaRa.GUI
{
    partial class ConnectOracleWizardPage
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
            this.wzhOracleInfo = new IZWinForms.IZWizardHeader();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.etfServiceName = new System.Windows.Forms.TextBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.etfUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.etfPassword = new System.Windows.Forms.TextBox();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.etfTimeout = new System.Windows.Forms.TextBox();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhOracleInfo
            // 
            this.wzhOracleInfo.BackColor = System.Drawing.SystemColors.Control;
            this.wzhOracleInfo.CausesValidation = false;
            this.wzhOracleInfo.Description = "Enter the data for connecting to the Oracle database.";
            this.wzhOracleInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.wzhOracleInfo.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            this.wzhOracleInfo.Location = new System.Drawing.Point(0, 0);
            this.wzhOracleInfo.Name = "wzhOracleInfo";
            this.wzhOracleInfo.Size = new System.Drawing.Size(500, 70);
            this.wzhOracleInfo.TabStop = false;
            this.wzhOracleInfo.Title = "Oracle Database Connection";
            // 
            // lblServiceName
            // 
            this.lblServiceName.AutoSize = true;
            this.lblServiceName.Location = new System.Drawing.Point(20, 93);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.TabIndex = 0;
            this.lblServiceName.Text = "Ser&vice name:";
            // 
            // etfServiceName
            // 
            this.etfServiceName.Location = new System.Drawing.Point(160, 90);
            this.etfServiceName.Name = "etfServiceName";
            this.etfServiceName.Size = new System.Drawing.Size(300, 21);
            this.etfServiceName.TabIndex = 1;
            this.hlpProvider.SetShowHelp(this.etfServiceName, true);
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
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point(20, 183);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.TabIndex = 6;
            this.lblTimeout.Text = "T&imeout (seconds):";
            // 
            // etfTimeout
            // 
            this.etfTimeout.Location = new System.Drawing.Point(160, 180);
            this.etfTimeout.Name = "etfTimeout";
            this.etfTimeout.Size = new System.Drawing.Size(80, 21);
            this.etfTimeout.TabIndex = 7;
            this.hlpProvider.SetShowHelp(this.etfTimeout, true);
            // 
            // chkSavePassword
            // 
            this.chkSavePassword.AutoSize = true;
            this.chkSavePassword.Location = new System.Drawing.Point(160, 214);
            this.chkSavePassword.Name = "chkSavePassword";
            this.chkSavePassword.TabIndex = 8;
            this.chkSavePassword.Text = "&Save password for this session";
            this.chkSavePassword.UseVisualStyleBackColor = true;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(160, 246);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(140, 23);
            this.btnTestConnection.TabIndex = 9;
            this.btnTestConnection.Text = "&Test connection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // ConnectOracleWizardPage
            // 
            this.Controls.Add(this.lblServiceName);
            this.Controls.Add(this.etfServiceName);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.etfUserID);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.etfPassword);
            this.Controls.Add(this.lblTimeout);
            this.Controls.Add(this.etfTimeout);
            this.Controls.Add(this.chkSavePassword);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.wzhOracleInfo);
            this.Name = "ConnectOracleWizardPage";
            this.hlpProvider.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(500, 360);
            this.Load += new System.EventHandler(this.ConnectOracleWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IZWinForms.IZWizardHeader wzhOracleInfo;
        private System.Windows.Forms.Label lblServiceName;
        private System.Windows.Forms.TextBox etfServiceName;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox etfUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox etfPassword;
        private System.Windows.Forms.Label lblTimeout;
        private System.Windows.Forms.TextBox etfTimeout;
        private System.Windows.Forms.CheckBox chkSavePassword;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
