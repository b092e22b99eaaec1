namespace PellaRa.GUI
{
    partial class EditSqlForm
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
            this.lblDataSource = new System.Windows.Forms.Label();
            this.lblSqlStatement = new System.Windows.Forms.Label();
            this.etfSqlStatement = new System.Windows.Forms.TextBox();
            this.lblWarningEditSql1 = new System.Windows.Forms.Label();
            this.lblWarningEditSql2 = new System.Windows.Forms.Label();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // lblDataSource
            // 
            this.lblDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDataSource.AutoEllipsis = true;
            this.lblDataSource.Location = new System.Drawing.Point(12, 9);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new System.Drawing.Size(600, 18);
            this.lblDataSource.TabIndex = 0;
            // 
            // lblSqlStatement
            // 
            this.lblSqlStatement.AutoSize = true;
            this.lblSqlStatement.Location = new System.Drawing.Point(12, 32);
            this.lblSqlStatement.Name = "lblSqlStatement";
            this.lblSqlStatement.Size = new System.Drawing.Size(80, 13);
            this.lblSqlStatement.TabIndex = 1;
            this.lblSqlStatement.Text = "&SQL statement:";
            // 
            // etfSqlStatement
            // 
            this.etfSqlStatement.AcceptsReturn = true;
            this.etfSqlStatement.AcceptsTab = true;
            this.etfSqlStatement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.etfSqlStatement.Font = new System.Drawing.Font("Courier New", 9F);
            this.etfSqlStatement.HideSelection = false;
            this.etfSqlStatement.Location = new System.Drawing.Point(12, 50);
            this.etfSqlStatement.MaxLength = 0;
            this.etfSqlStatement.Multiline = true;
            this.etfSqlStatement.Name = "etfSqlStatement";
            this.etfSqlStatement.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.etfSqlStatement.Size = new System.Drawing.Size(600, 290);
            this.etfSqlStatement.TabIndex = 2;
            this.etfSqlStatement.WordWrap = false;
            this.hlpProvider.SetShowHelp(this.etfSqlStatement, true);
            // 
            // lblWarningEditSql1
            // 
            this.lblWarningEditSql1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWarningEditSql1.ForeColor = System.Drawing.Color.DarkRed;
            this.lblWarningEditSql1.Location = new System.Drawing.Point(12, 348);
            this.lblWarningEditSql1.Name = "lblWarningEditSql1";
            this.lblWarningEditSql1.Size = new System.Drawing.Size(600, 30);
            this.lblWarningEditSql1.TabIndex = 3;
            // 
            // lblWarningEditSql2
            // 
            this.lblWarningEditSql2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWarningEditSql2.Location = new System.Drawing.Point(12, 380);
            this.lblWarningEditSql2.Name = "lblWarningEditSql2";
            this.lblWarningEditSql2.Size = new System.Drawing.Size(600, 30);
            this.lblWarningEditSql2.TabIndex = 4;
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCopy.Location = new System.Drawing.Point(12, 418);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 5;
            this.btnCopy.Text = "&Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(456, 418);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(537, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EditSqlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 453);
            this.Controls.Add(this.lblDataSource);
            this.Controls.Add(this.lblSqlStatement);
            this.Controls.Add(this.etfSqlStatement);
            this.Controls.Add(this.lblWarningEditSql1);
            this.Controls.Add(this.lblWarningEditSql2);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "EditSqlForm";
            this.hlpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SQL Statement";
            this.Load += new System.EventHandler(this.EditSqlForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDataSource;
        private System.Windows.Forms.Label lblSqlStatement;
        private System.Windows.Forms.TextBox etfSqlStatement;
        private System.Windows.Forms.Label lblWarningEditSql1;
        private System.Windows.Forms.Label lblWarningEditSql2;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
