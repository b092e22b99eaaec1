using System.Drawing;
using System.Windows.Forms;
using IZLocalization;
using IZWinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PellaRa.GUI
{
    partial class SelectTableColumnsWizardPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectTableColumnsWizardPage));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.chkCheckAll = new System.Windows.Forms.CheckBox();
            this.chkUncheckAll = new System.Windows.Forms.CheckBox();
            this.grdColumns = new System.Windows.Forms.DataGridView();
            this.mnsContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniCheckAllColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.mniUncheckAllColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mniCheckSelectedColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.mniUncheckSelectedColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniCheckColumnsSameTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mniUncheckColumnsSameTable = new System.Windows.Forms.ToolStripMenuItem();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.btnMoveEnd = new System.Windows.Forms.Button();
            this.chkCheckSelected = new System.Windows.Forms.CheckBox();
            this.chkUncheckSelected = new System.Windows.Forms.CheckBox();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveHome = new System.Windows.Forms.Button();
            this.wzhSelectTableColumns = new IZWizardHeader();
            this.btnCheckSelected = new System.Windows.Forms.Button();
            this.chkAddTableAndSourcePrefix = new System.Windows.Forms.CheckBox();
            this.btnUncheckSelected = new System.Windows.Forms.Button();
            this.grdclmCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grdclmColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdclmTableName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Alias = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdclmIZDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdclmSelectDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.UniqueID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SortOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdclmRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            (( System.ComponentModel.ISupportInitialize)(this.grdColumns)).BeginInit();
            this.mnsContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.hlpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // chkCheckAll
            // 
            resources.ApplyResources(this.chkCheckAll, "chkCheckAll");
            this.hlpProvider.SetHelpKeyword(this.chkCheckAll, resources.GetString("chkCheckAll.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkCheckAll, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkCheckAll.HelpNavigator"))));
            this.chkCheckAll.Name = "chkCheckAll";
            this.hlpProvider.SetShowHelp(this.chkCheckAll, ((bool)(resources.GetObject("chkCheckAll.ShowHelp"))));
            this.chkCheckAll.UseVisualStyleBackColor = true;
            this.chkCheckAll.CheckedChanged += new System.EventHandler(this.chkCheckAll_CheckedChanged);
            // 
            // chkUncheckAll
            // 
            resources.ApplyResources(this.chkUncheckAll, "chkUncheckAll");
            this.hlpProvider.SetHelpKeyword(this.chkUncheckAll, resources.GetString("chkUncheckAll.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkUncheckAll, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkUncheckAll.HelpNavigator"))));
            this.chkUncheckAll.Name = "chkUncheckAll";
            this.hlpProvider.SetShowHelp(this.chkUncheckAll, ((bool)(resources.GetObject("chkUncheckAll.ShowHelp"))));
            this.chkUncheckAll.UseVisualStyleBackColor = true;
            this.chkUncheckAll.CheckedChanged += new System.EventHandler(this.chkUncheckAll_CheckedChanged);
            // 
            // grdColumns
            // 
            this.grdColumns.AllowUserToAddRows = false;
            this.grdColumns.AllowUserToDeleteRows = false;
            this.grdColumns.AllowUserToResizeRows = false;
            this.grdColumns.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.grdclmCheck,
            this.grdclmColumnName,
            this.grdclmTableName,
            this.Alias,
            this.grdclmIZDataType,
            this.grdclmSelectDataType,
            this.UniqueID,
            this.SortOrder,
            this.grdclmRemark});
            this.grdColumns.ContextMenuStrip = this.mnsContext;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdColumns.DefaultCellStyle = dataGridViewCellStyle2;
            this.hlpProvider.SetHelpKeyword(this.grdColumns, resources.GetString("grdColumns.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.grdColumns, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grdColumns.HelpNavigator"))));
            resources.ApplyResources(this.grdColumns, "grdColumns");
            this.grdColumns.Name = "grdColumns";
            this.grdColumns.RowHeadersVisible = false;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdColumns.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grdColumns.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdColumns.RowTemplate.Height = 24;
            this.grdColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.hlpProvider.SetShowHelp(this.grdColumns, ((bool)(resources.GetObject("grdColumns.ShowHelp"))));
            this.grdColumns.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdColumns_CellMouseClick);
            this.grdColumns.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdColumns_CellMouseDown);
            this.grdColumns.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdColumns_CellMouseUp);
            this.grdColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdColumns_CellValueChanged);
            this.grdColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.grdColumns_CurrentCellDirtyStateChanged);
            this.grdColumns.SelectionChanged += new System.EventHandler(this.grdColumns_SelectionChanged);
            // 
            // mnsContext
            // 
            this.mnsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniCheckAllColumns,
            this.mniUncheckAllColumns,
            this.toolStripSeparator2,
            this.mniCheckSelectedColumns,
            this.mniUncheckSelectedColumns,
            this.toolStripSeparator1,
            this.mniCheckColumnsSameTable,
            this.mniUncheckColumnsSameTable});
            this.mnsContext.Name = "mnsContext";
            resources.ApplyResources(this.mnsContext, "mnsContext");
            this.mnsContext.Opening += new System.ComponentModel.CancelEventHandler(this.mnsContext_Opening);
            // 
            // mniCheckAllColumns
            // 
            this.mniCheckAllColumns.Name = "mniCheckAllColumns";
            resources.ApplyResources(this.mniCheckAllColumns, "mniCheckAllColumns");
            this.mniCheckAllColumns.Click += new System.EventHandler(this.mniCheckAllColumns_Click);
            // 
            // mniUncheckAllColumns
            // 
            this.mniUncheckAllColumns.Name = "mniUncheckAllColumns";
            resources.ApplyResources(this.mniUncheckAllColumns, "mniUncheckAllColumns");
            this.mniUncheckAllColumns.Click += new System.EventHandler(this.mniUncheckAllColumns_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mniCheckSelectedColumns
            // 
            this.mniCheckSelectedColumns.Name = "mniCheckSelectedColumns";
            resources.ApplyResources(this.mniCheckSelectedColumns, "mniCheckSelectedColumns");
            this.mniCheckSelectedColumns.Click += new System.EventHandler(this.mniCheckSelectedColumns_Click);
            // 
            // mniUncheckSelectedColumns
            // 
            this.mniUncheckSelectedColumns.Name = "mniUncheckSelectedColumns";
            resources.ApplyResources(this.mniUncheckSelectedColumns, "mniUncheckSelectedColumns");
            this.mniUncheckSelectedColumns.Click += new System.EventHandler(this.mniUncheckSelectedColumns_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mniCheckColumnsSameTable
            // 
            this.mniCheckColumnsSameTable.Name = "mniCheckColumnsSameTable";
            resources.ApplyResources(this.mniCheckColumnsSameTable, "mniCheckColumnsSameTable");
            this.mniCheckColumnsSameTable.Click += new System.EventHandler(this.mniCheckColumnsSameTable_Click);
            // 
            // mniUncheckColumnsSameTable
            // 
            this.mniUncheckColumnsSameTable.Name = "mniUncheckColumnsSameTable";
            resources.ApplyResources(this.mniUncheckColumnsSameTable, "mniUncheckColumnsSameTable");
            this.mniUncheckColumnsSameTable.Click += new System.EventHandler(this.mniUncheckColumnsSameTable_Click);
            // 
            // btnMoveEnd
            // 
            this.hlpProvider.SetHelpKeyword(this.btnMoveEnd, resources.GetString("btnMoveEnd.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnMoveEnd, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnMoveEnd.HelpNavigator"))));
            this.btnMoveEnd.Image = global::PellaRa.Properties.Resources.BtnMoveEnd;
            resources.ApplyResources(this.btnMoveEnd, "btnMoveEnd");
            this.btnMoveEnd.Name = "btnMoveEnd";
            this.hlpProvider.SetShowHelp(this.btnMoveEnd, ((bool)(resources.GetObject("btnMoveEnd.ShowHelp"))));
            this.btnMoveEnd.UseVisualStyleBackColor = true;
            this.btnMoveEnd.Click += new System.EventHandler(this.btnMoveEnd_Click);
            // 
            // chkCheckSelected
            // 
            resources.ApplyResources(this.chkCheckSelected, "chkCheckSelected");
            this.hlpProvider.SetHelpKeyword(this.chkCheckSelected, resources.GetString("chkCheckSelected.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkCheckSelected, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkCheckSelected.HelpNavigator"))));
            this.chkCheckSelected.Name = "chkCheckSelected";
            this.hlpProvider.SetShowHelp(this.chkCheckSelected, ((bool)(resources.GetObject("chkCheckSelected.ShowHelp"))));
            this.chkCheckSelected.UseVisualStyleBackColor = true;
            this.chkCheckSelected.CheckedChanged += new System.EventHandler(this.chkCheckSelected_CheckedChanged);
            // 
            // chkUncheckSelected
            // 
            resources.ApplyResources(this.chkUncheckSelected, "chkUncheckSelected");
            this.hlpProvider.SetHelpKeyword(this.chkUncheckSelected, resources.GetString("chkUncheckSelected.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkUncheckSelected, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkUncheckSelected.HelpNavigator"))));
            this.chkUncheckSelected.Name = "chkUncheckSelected";
            this.hlpProvider.SetShowHelp(this.chkUncheckSelected, ((bool)(resources.GetObject("chkUncheckSelected.ShowHelp"))));
            this.chkUncheckSelected.UseVisualStyleBackColor = true;
            this.chkUncheckSelected.CheckedChanged += new System.EventHandler(this.chkUncheckSelected_CheckedChanged);
            // 
            // btnMoveDown
            // 
            this.hlpProvider.SetHelpKeyword(this.btnMoveDown, resources.GetString("btnMoveDown.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnMoveDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnMoveDown.HelpNavigator"))));
            this.btnMoveDown.Image = global::PellaRa.Properties.Resources.BtnMoveDown;
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.Name = "btnMoveDown";
            this.hlpProvider.SetShowHelp(this.btnMoveDown, ((bool)(resources.GetObject("btnMoveDown.ShowHelp"))));
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.hlpProvider.SetHelpKeyword(this.btnMoveUp, resources.GetString("btnMoveUp.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnMoveUp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnMoveUp.HelpNavigator"))));
            this.btnMoveUp.Image = global::PellaRa.Properties.Resources.BtnMoveUp;
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.Name = "btnMoveUp";
            this.hlpProvider.SetShowHelp(this.btnMoveUp, ((bool)(resources.GetObject("btnMoveUp.ShowHelp"))));
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveHome
            // 
            this.hlpProvider.SetHelpKeyword(this.btnMoveHome, resources.GetString("btnMoveHome.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnMoveHome, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnMoveHome.HelpNavigator"))));
            this.btnMoveHome.Image = global::PellaRa.Properties.Resources.BtnMoveHome;
            resources.ApplyResources(this.btnMoveHome, "btnMoveHome");
            this.btnMoveHome.Name = "btnMoveHome";
            this.hlpProvider.SetShowHelp(this.btnMoveHome, ((bool)(resources.GetObject("btnMoveHome.ShowHelp"))));
            this.btnMoveHome.UseVisualStyleBackColor = true;
            this.btnMoveHome.Click += new System.EventHandler(this.btnMoveHome_Click);
            // 
            // wzhSelectTableColumns
            // 
            this.wzhSelectTableColumns.BackColor = System.Drawing.SystemColors.Control;
            this.wzhSelectTableColumns.CausesValidation = false;
            this.wzhSelectTableColumns.Description = "{ Wählen Sie die Datenspalten aus, die in JalvoNix angezeigt werden sollen }";
            this.wzhSelectTableColumns.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhSelectTableColumns, "wzhSelectTableColumns");
            this.wzhSelectTableColumns.Name = "wzhSelectTableColumns";
            this.hlpProvider.SetShowHelp(this.wzhSelectTableColumns, ((bool)(resources.GetObject("wzhSelectTableColumns.ShowHelp"))));
            this.wzhSelectTableColumns.TabStop = false;
            this.wzhSelectTableColumns.Title = "{ Auswahl der Felder (Datenspalten) der Datenquelle }";
            // 
            // btnCheckSelected
            // 
            resources.ApplyResources(this.btnCheckSelected, "btnCheckSelected");
            this.btnCheckSelected.Name = "btnCheckSelected";
            this.hlpProvider.SetShowHelp(this.btnCheckSelected, ((bool)(resources.GetObject("btnCheckSelected.ShowHelp"))));
            this.btnCheckSelected.UseVisualStyleBackColor = true;
            this.btnCheckSelected.Click += new System.EventHandler(this.btnCheckSelected_Click);
            // 
            // chkAddTableAndSourcePrefix
            // 
            resources.ApplyResources(this.chkAddTableAndSourcePrefix, "chkAddTableAndSourcePrefix");
            this.hlpProvider.SetHelpKeyword(this.chkAddTableAndSourcePrefix, resources.GetString("chkAddTableAndSourcePrefix.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkAddTableAndSourcePrefix, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkAddTableAndSourcePrefix.HelpNavigator"))));
            this.chkAddTableAndSourcePrefix.Name = "chkAddTableAndSourcePrefix";
            this.hlpProvider.SetShowHelp(this.chkAddTableAndSourcePrefix, ((bool)(resources.GetObject("chkAddTableAndSourcePrefix.ShowHelp"))));
            this.chkAddTableAndSourcePrefix.UseVisualStyleBackColor = true;
            // 
            // btnUncheckSelected
            // 
            resources.ApplyResources(this.btnUncheckSelected, "btnUncheckSelected");
            this.btnUncheckSelected.Name = "btnUncheckSelected";
            this.btnUncheckSelected.UseVisualStyleBackColor = true;
            this.btnUncheckSelected.Click += new System.EventHandler(this.btnUncheckSelected_Click);
            // 
            // grdclmCheck
            // 
            resources.ApplyResources(this.grdclmCheck, "grdclmCheck");
            this.grdclmCheck.Name = "grdclmCheck";
            // 
            // grdclmColumnName
            // 
            resources.ApplyResources(this.grdclmColumnName, "grdclmColumnName");
            this.grdclmColumnName.Name = "grdclmColumnName";
            this.grdclmColumnName.ReadOnly = true;
            // 
            // grdclmTableName
            // 
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdclmTableName.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.grdclmTableName, "grdclmTableName");
            this.grdclmTableName.Name = "grdclmTableName";
            this.grdclmTableName.ReadOnly = true;
            // 
            // Alias
            // 
            resources.ApplyResources(this.Alias, "Alias");
            this.Alias.Name = "Alias";
            // 
            // grdclmIZDataType
            // 
            resources.ApplyResources(this.grdclmIZDataType, "grdclmIZDataType");
            this.grdclmIZDataType.Name = "grdclmIZDataType";
            this.grdclmIZDataType.ReadOnly = true;
            // 
            // grdclmSelectDataType
            // 
            this.grdclmSelectDataType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.grdclmSelectDataType, "grdclmSelectDataType");
            this.grdclmSelectDataType.Name = "grdclmSelectDataType";
            // 
            // UniqueID
            // 
            resources.ApplyResources(this.UniqueID, "UniqueID");
            this.UniqueID.Name = "UniqueID";
            this.UniqueID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SortOrder
            // 
            resources.ApplyResources(this.SortOrder, "SortOrder");
            this.SortOrder.Name = "SortOrder";
            this.SortOrder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // grdclmRemark
            // 
            resources.ApplyResources(this.grdclmRemark, "grdclmRemark");
            this.grdclmRemark.Name = "grdclmRemark";
            this.grdclmRemark.ReadOnly = true;
            // 
            // SelectTableColumnsWizardPage
            // 
            this.Controls.Add(this.chkAddTableAndSourcePrefix);
            this.Controls.Add(this.btnCheckSelected);
            this.Controls.Add(this.btnUncheckSelected);
            this.Controls.Add(this.chkUncheckSelected);
            this.Controls.Add(this.chkCheckSelected);
            this.Controls.Add(this.btnMoveEnd);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnMoveHome);
            this.Controls.Add(this.grdColumns);
            this.Controls.Add(this.chkUncheckAll);
            this.Controls.Add(this.chkCheckAll);
            this.Controls.Add(this.wzhSelectTableColumns);
            this.Controls.Add(this.label1);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectTableColumnsWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SelectTableColumnsWizardPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdColumns)).EndInit();
            this.mnsContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private IZWizardHeader wzhSelectTableColumns;
        private CheckBox chkCheckAll;
        private CheckBox chkUncheckAll;
        private DataGridView grdColumns;
        private HelpProvider hlpProvider;
        private Button btnMoveHome;
        private Button btnMoveUp;
        private Button btnMoveDown;
        private Button btnMoveEnd;
        private CheckBox chkCheckSelected;
        private CheckBox chkUncheckSelected;
        private Button btnUncheckSelected;
        private Button btnCheckSelected;
        private ContextMenuStrip mnsContext;
        private ToolStripMenuItem mniCheckAllColumns;
        private ToolStripMenuItem mniUncheckAllColumns;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mniCheckSelectedColumns;
        private ToolStripMenuItem mniUncheckSelectedColumns;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mniCheckColumnsSameTable;
        private ToolStripMenuItem mniUncheckColumnsSameTable;
        private CheckBox chkAddTableAndSourcePrefix;
        private DataGridViewCheckBoxColumn grdclmCheck;
        private DataGridViewTextBoxColumn grdclmColumnName;
        private DataGridViewTextBoxColumn grdclmTableName;
        private DataGridViewTextBoxColumn Alias;
        private DataGridViewTextBoxColumn grdclmIZDataType;
        private DataGridViewComboBoxColumn grdclmSelectDataType;
        private DataGridViewTextBoxColumn UniqueID;
        private DataGridViewTextBoxColumn SortOrder;
        private DataGridViewTextBoxColumn grdclmRemark;
    }
}
