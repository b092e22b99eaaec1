namespace PellaRa.GUI
{
    partial class DatabasePasswordForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblDataSourceCaption = new System.Windows.Forms.Label();
            this.lblDataSource = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.etfUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.etfPassword = new System.Windows.Forms.TextBox();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // lblDataSourceCaption
            // 
            this.lblDataSourceCaption.AutoSize = true;
            this.lblDataSourceCaption.Location = new System.Drawing.Point(12, 12);
            this.lblDataSourceCaption.Name = "lblDataSourceCaption";
            this.lblDataSourceCaption.TabIndex = 0;
            this.lblDataSourceCaption.Text = "Data source:";
            // 
            // lblDataSource
            // 
            this.lblDataSource.Location = new System.Drawing.Point(12, 30);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new System.Drawing.Size(380, 44);
            this.lblDataSource.TabIndex = 1;
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(12, 87);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.TabIndex = 2;
            this.lblUserID.Text = "&User ID:";
            // 
            // etfUserID
            // 
            this.etfUserID.Location = new System.Drawing.Point(120, 84);
            this.etfUserID.Name = "etfUserID";
            this.etfUserID.Size = new System.Drawing.Size(272, 20);
            this.etfUserID.TabIndex = 3;
            this.hlpProvider.SetShowHelp(this.etfUserID, true);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 117);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "&Password:";
            // 
            // etfPassword
            // 
            this.etfPassword.Location = new System.Drawing.Point(120, 114);
            this.etfPassword.Name = "etfPassword";
            this.etfPassword.Size = new System.Drawing.Size(272, 20);
            this.etfPassword.TabIndex = 5;
            this.etfPassword.UseSystemPasswordChar = true;
            this.hlpProvider.SetShowHelp(this.etfPassword, true);
            // 
            // chkSavePassword
            // 
            this.chkSavePassword.AutoSize = true;
            this.chkSavePassword.Location = new System.Drawing.Point(120, 144);
            this.chkSavePassword.Name = "chkSavePassword";
            this.chkSavePassword.TabIndex = 6;
            this.chkSavePassword.Text = "&Save password for this session";
            this.chkSavePassword.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(236, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(317, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DatabasePasswordForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 215);
            this.Controls.Add(this.lblDataSourceCaption);
            this.Controls.Add(this.lblDataSource);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.etfUserID);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.etfPassword);
            this.Controls.Add(this.chkSavePassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabasePasswordForm";
            this.hlpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Login";
            this.Load += new System.EventHandler(this.DatabasePasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDataSourceCaption;
        private System.Windows.Forms.Label lblDataSource;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox etfUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox etfPassword;
        private System.Windows.Forms.CheckBox chkSavePassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
