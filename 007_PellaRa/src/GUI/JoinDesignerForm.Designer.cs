namespace PellaRa.GUI
{
    partial class JoinDesignerForm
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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnAddDataSource = new System.Windows.Forms.Button();
            this.chkManageAllJoinsByJalvoNix = new System.Windows.Forms.CheckBox();
            this.chkOwnGroupForEachTable = new System.Windows.Forms.CheckBox();
            this.pnlJoinDesigner = new PellaRa.GUI.JoinDesignerPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnEditSql = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.pnlTop.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnAddDataSource);
            this.pnlTop.Controls.Add(this.chkManageAllJoinsByJalvoNix);
            this.pnlTop.Controls.Add(this.chkOwnGroupForEachTable);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(884, 40);
            this.pnlTop.TabIndex = 0;
            // 
            // btnAddDataSource
            // 
            this.btnAddDataSource.Location = new System.Drawing.Point(12, 8);
            this.btnAddDataSource.Name = "btnAddDataSource";
            this.btnAddDataSource.Size = new System.Drawing.Size(150, 23);
            this.btnAddDataSource.TabIndex = 0;
            this.btnAddDataSource.Text = "&Add data source...";
            this.btnAddDataSource.UseVisualStyleBackColor = true;
            this.btnAddDataSource.Click += new System.EventHandler(this.btnAddDataSource_Click);
            this.hlpProvider.SetShowHelp(this.btnAddDataSource, true);
            // 
            // chkManageAllJoinsByJalvoNix
            // 
            this.chkManageAllJoinsByJalvoNix.AutoSize = true;
            this.chkManageAllJoinsByJalvoNix.Location = new System.Drawing.Point(190, 12);
            this.chkManageAllJoinsByJalvoNix.Name = "chkManageAllJoinsByJalvoNix";
            this.chkManageAllJoinsByJalvoNix.TabIndex = 1;
            this.chkManageAllJoinsByJalvoNix.Text = "All joins by &JalvoNix";
            this.chkManageAllJoinsByJalvoNix.UseVisualStyleBackColor = true;
            this.chkManageAllJoinsByJalvoNix.CheckedChanged += new System.EventHandler(this.chkManageAllJoinsByJalvoNix_CheckedChanged);
            this.hlpProvider.SetShowHelp(this.chkManageAllJoinsByJalvoNix, true);
            // 
            // chkOwnGroupForEachTable
            // 
            this.chkOwnGroupForEachTable.AutoSize = true;
            this.chkOwnGroupForEachTable.Location = new System.Drawing.Point(390, 12);
            this.chkOwnGroupForEachTable.Name = "chkOwnGroupForEachTable";
            this.chkOwnGroupForEachTable.TabIndex = 2;
            this.chkOwnGroupForEachTable.Text = "Own &group for each table";
            this.chkOwnGroupForEachTable.UseVisualStyleBackColor = true;
            this.chkOwnGroupForEachTable.CheckedChanged += new System.EventHandler(this.chkOwnGroupForEachTable_CheckedChanged);
            this.hlpProvider.SetShowHelp(this.chkOwnGroupForEachTable, true);
            // 
            // pnlJoinDesigner
            // 
            this.pnlJoinDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlJoinDesigner.Location = new System.Drawing.Point(0, 40);
            this.pnlJoinDesigner.Name = "pnlJoinDesigner";
            this.pnlJoinDesigner.Size = new System.Drawing.Size(884, 481);
            this.pnlJoinDesigner.TabIndex = 1;
            this.hlpProvider.SetShowHelp(this.pnlJoinDesigner, true);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnEditSql);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 521);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(884, 40);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnEditSql
            // 
            this.btnEditSql.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEditSql.Location = new System.Drawing.Point(12, 8);
            this.btnEditSql.Name = "btnEditSql";
            this.btnEditSql.Size = new System.Drawing.Size(150, 23);
            this.btnEditSql.TabIndex = 0;
            this.btnEditSql.Text = "Edit as &SQL...";
            this.btnEditSql.UseVisualStyleBackColor = true;
            this.btnEditSql.Click += new System.EventHandler(this.btnEditSql_Click);
            this.hlpProvider.SetShowHelp(this.btnEditSql, true);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(716, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(797, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // JoinDesignerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.pnlJoinDesigner);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "JoinDesignerForm";
            this.hlpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Join Designer";
            this.Load += new System.EventHandler(this.JoinDesignerForm_Load);
            this.Shown += new System.EventHandler(this.JoinDesignerForm_Shown);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnAddDataSource;
        private System.Windows.Forms.CheckBox chkManageAllJoinsByJalvoNix;
        private System.Windows.Forms.CheckBox chkOwnGroupForEachTable;
        private JoinDesignerPanel pnlJoinDesigner;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnEditSql;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
