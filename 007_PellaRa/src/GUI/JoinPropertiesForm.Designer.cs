namespace PellaRa.GUI
{
    partial class JoinPropertiesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JoinPropertiesForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxLeftTable = new System.Windows.Forms.ComboBox();
            this.cbxLeftColumn = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxRightColumn = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxRightTable = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rbtnInnerJoin = new System.Windows.Forms.RadioButton();
            this.rbtnLeftJoin = new System.Windows.Forms.RadioButton();
            this.rbtnRightJoin = new System.Windows.Forms.RadioButton();
            this.rbtnFullJoin = new System.Windows.Forms.RadioButton();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.grpJoinType = new System.Windows.Forms.GroupBox();
            this.btnDeleteJoin = new System.Windows.Forms.Button();
            this.btnReverse = new System.Windows.Forms.Button();
            this.cbJalvoNixJoin = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.grpJoinType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbxLeftTable
            // 
            this.cbxLeftTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLeftTable.FormattingEnabled = true;
            resources.ApplyResources(this.cbxLeftTable, "cbxLeftTable");
            this.cbxLeftTable.Name = "cbxLeftTable";
            this.cbxLeftTable.SelectedIndexChanged += new System.EventHandler(this.cbxLeftTable_SelectedIndexChanged);
            // 
            // cbxLeftColumn
            // 
            this.cbxLeftColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLeftColumn.FormattingEnabled = true;
            resources.ApplyResources(this.cbxLeftColumn, "cbxLeftColumn");
            this.cbxLeftColumn.Name = "cbxLeftColumn";
            this.cbxLeftColumn.SelectedIndexChanged += new System.EventHandler(this.cbxLeftColumn_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbxRightColumn
            // 
            this.cbxRightColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRightColumn.FormattingEnabled = true;
            resources.ApplyResources(this.cbxRightColumn, "cbxRightColumn");
            this.cbxRightColumn.Name = "cbxRightColumn";
            this.cbxRightColumn.SelectedIndexChanged += new System.EventHandler(this.cbxRightColumn_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbxRightTable
            // 
            this.cbxRightTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRightTable.FormattingEnabled = true;
            resources.ApplyResources(this.cbxRightTable, "cbxRightTable");
            this.cbxRightTable.Name = "cbxRightTable";
            this.cbxRightTable.SelectedIndexChanged += new System.EventHandler(this.cbxRightTable_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // rbtnInnerJoin
            // 
            resources.ApplyResources(this.rbtnInnerJoin, "rbtnInnerJoin");
            this.rbtnInnerJoin.Checked = true;
            this.hlpProvider.SetHelpKeyword(this.rbtnInnerJoin, resources.GetString("rbtnInnerJoin.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.rbtnInnerJoin, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnInnerJoin.HelpNavigator"))));
            this.rbtnInnerJoin.Name = "rbtnInnerJoin";
            this.hlpProvider.SetShowHelp(this.rbtnInnerJoin, ((bool)(resources.GetObject("rbtnInnerJoin.ShowHelp"))));
            this.rbtnInnerJoin.TabStop = true;
            this.rbtnInnerJoin.UseVisualStyleBackColor = true;
            // 
            // rbtnLeftJoin
            // 
            resources.ApplyResources(this.rbtnLeftJoin, "rbtnLeftJoin");
            this.hlpProvider.SetHelpKeyword(this.rbtnLeftJoin, resources.GetString("rbtnLeftJoin.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.rbtnLeftJoin, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnLeftJoin.HelpNavigator"))));
            this.rbtnLeftJoin.Name = "rbtnLeftJoin";
            this.hlpProvider.SetShowHelp(this.rbtnLeftJoin, ((bool)(resources.GetObject("rbtnLeftJoin.ShowHelp"))));
            this.rbtnLeftJoin.UseVisualStyleBackColor = true;
            // 
            // rbtnRightJoin
            // 
            resources.ApplyResources(this.rbtnRightJoin, "rbtnRightJoin");
            this.hlpProvider.SetHelpKeyword(this.rbtnRightJoin, resources.GetString("rbtnRightJoin.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.rbtnRightJoin, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnRightJoin.HelpNavigator"))));
            this.rbtnRightJoin.Name = "rbtnRightJoin";
            this.hlpProvider.SetShowHelp(this.rbtnRightJoin, ((bool)(resources.GetObject("rbtnRightJoin.ShowHelp"))));
            this.rbtnRightJoin.UseVisualStyleBackColor = true;
            // 
            // rbtnFullJoin
            // 
            resources.ApplyResources(this.rbtnFullJoin, "rbtnFullJoin");
            this.hlpProvider.SetHelpKeyword(this.rbtnFullJoin, resources.GetString("rbtnFullJoin.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.rbtnFullJoin, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnFullJoin.HelpNavigator"))));
            this.rbtnFullJoin.Name = "rbtnFullJoin";
            this.hlpProvider.SetShowHelp(this.rbtnFullJoin, ((bool)(resources.GetObject("rbtnFullJoin.ShowHelp"))));
            this.rbtnFullJoin.UseVisualStyleBackColor = true;
            // 
            // grpJoinType
            // 
            this.grpJoinType.Controls.Add(this.rbtnInnerJoin);
            this.grpJoinType.Controls.Add(this.rbtnFullJoin);
            this.grpJoinType.Controls.Add(this.rbtnLeftJoin);
            this.grpJoinType.Controls.Add(this.rbtnRightJoin);
            this.hlpProvider.SetHelpKeyword(this.grpJoinType, resources.GetString("grpJoinType.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.grpJoinType, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grpJoinType.HelpNavigator"))));
            resources.ApplyResources(this.grpJoinType, "grpJoinType");
            this.grpJoinType.Name = "grpJoinType";
            this.hlpProvider.SetShowHelp(this.grpJoinType, ((bool)(resources.GetObject("grpJoinType.ShowHelp"))));
            this.grpJoinType.TabStop = false;
            // 
            // btnDeleteJoin
            // 
            resources.ApplyResources(this.btnDeleteJoin, "btnDeleteJoin");
            this.btnDeleteJoin.Name = "btnDeleteJoin";
            this.btnDeleteJoin.UseVisualStyleBackColor = true;
            this.btnDeleteJoin.Click += new System.EventHandler(this.btnDeleteJoin_Click);
            // 
            // btnReverse
            // 
            resources.ApplyResources(this.btnReverse, "btnReverse");
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.UseVisualStyleBackColor = true;
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // cbJalvoNixJoin
            // 
            resources.ApplyResources(this.cbJalvoNixJoin, "cbJalvoNixJoin");
            this.cbJalvoNixJoin.Name = "cbJalvoNixJoin";
            this.cbJalvoNixJoin.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.hlpProvider.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // JoinPropertiesForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbJalvoNixJoin);
            this.Controls.Add(this.btnReverse);
            this.Controls.Add(this.btnDeleteJoin);
            this.Controls.Add(this.grpJoinType);
            this.Controls.Add(this.cbxRightColumn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbxRightTable);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbxLeftColumn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxLeftTable);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JoinPropertiesForm";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.JoinPropertiesForm_Load);
            this.grpJoinType.ResumeLayout(false);
            this.grpJoinType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxLeftTable;
        private System.Windows.Forms.ComboBox cbxLeftColumn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbxRightColumn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxRightTable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbtnInnerJoin;
        private System.Windows.Forms.RadioButton rbtnLeftJoin;
        private System.Windows.Forms.RadioButton rbtnRightJoin;
        private System.Windows.Forms.RadioButton rbtnFullJoin;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.GroupBox grpJoinType;
        private System.Windows.Forms.Button btnDeleteJoin;
        private System.Windows.Forms.Button btnReverse;
        private System.Windows.Forms.CheckBox cbJalvoNixJoin;
        private System.Windows.Forms.Label label5;
    }
}
