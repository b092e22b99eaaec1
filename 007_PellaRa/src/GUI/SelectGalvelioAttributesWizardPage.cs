/*
 * Lists the attributes of the active Galvelio project in a check box grid and lets the user choose
 * which ones to pass on, together with the project's record count. DataToPresentation fills the
 * grid and the attributes list in the same order, so a row index is also a list index.
 * CellValueChanged copies each row's check box into its attribute's Checked flag, and
 * PresentationToData hands the checked attributes to the database object. The m_fDuringItemCheck
 * flag is shared by the constructor, the fill and the bulk handlers, so check box events caused by
 * their own writes are ignored. InitData must run first, because both transfer methods read
 * ConnectManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PrinoNex;
using PellaRa.DataLayer;
using PellaRa.Properties;
using IZLocalization;
using IZWinForms;
using TreeView = System.Windows.Forms.TreeView;

namespace PellaRa.GUI
{
    public class SelectGalvelioAttributesWizardPage : IZWizardPage
    {
        /// <summary>
        /// Sets or gets the connectionmanager instance
        /// </summary>
        public IConnectManager ConnectManager { get; set; }

        /// <summary>
        /// Parallel to the grid rows: attributes[i] belongs to row i. Users cannot add or delete
        /// rows, so the two stay aligned.
        /// </summary>
        private readonly List<AttributeDto> attributes = new List<AttributeDto>();
        /// <summary>
        /// While true, CheckAll, UncheckAll, CheckSelected and UncheckSelected return at once.
        /// </summary>
        private bool m_fDuringItemCheck;
        /// <summary>
        /// Read in DataToPresentation and written back unchanged in PresentationToData.
        /// </summary>
        private int numberOfRecords;

        private IContainer components;
        private Label label1;
        private IZWizardHeader wzhSelectTableColumns;
        private CheckBox chkCheckAll;
        private CheckBox chkUncheckAll;
        private DataGridView grdColumns;
        private HelpProvider hlpProvider;
        private Button btnUncheckSelected;
        private Button btnCheckSelected;
        private ContextMenuStrip mnsContext;
        private ToolStripMenuItem mniCheckAllColumns;
        private ToolStripMenuItem mniUncheckAllColumns;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mniCheckSelectedColumns;
        private ToolStripMenuItem mniUncheckSelectedColumns;
        private ToolStripSeparator toolStripSeparator1;
        private DataGridViewCheckBoxColumn grdclmCheck;
        private DataGridViewTextBoxColumn grdclmColumnName;
        private DataGridViewTextBoxColumn grdclmTableName;

        public SelectGalvelioAttributesWizardPage()
        {
            // Any CheckedChanged raised while the designer code applies resources is ignored by
            // CheckAll and UncheckAll.
            m_fDuringItemCheck = true;
            InitializeComponent();
            m_fDuringItemCheck = false;
        }

        /// <summary>
        /// Occurs when the user load this control.
        /// </summary>
        private void SelectGalvelioAttributesWizardPage_Load(object _sender, EventArgs _e)
        {
            hlpProvider.HelpNamespace = IZHelpManager.GetJalvoNixHelpUrl(typeof(SelectTableColumnsWizardPage));
            // These resource strings replace the placeholder title and description set in
            // InitializeComponent.
            wzhSelectTableColumns.Title = IZResourceManager.GetString("Database.WzpSelectTableColumnsTitle");
            wzhSelectTableColumns.Description = IZResourceManager.GetString("Database.WzpSelectTableColumnsDescriptionNoOrder");

            grdColumns.Focus();
            // The grid gets focus first, then focus moves on to the next control after it, without
            // wrapping.
            SelectNextControl(grdColumns, true, false, true, false);
        }

        /// <summary>
        /// Initialize this wizard page
        /// </summary>
        /// <param name="_objBusiness">A reference to the Join business layer</param>
        public override void InitData(object _objBusiness)
        {
            // The as-cast leaves ConnectManager null when the business object is not an
            // IConnectManager.
            ConnectManager = _objBusiness as IConnectManager;
        }

        public override bool IsDataValid()
        {
            // An empty list gives false, so at least one attribute must be checked.
            return attributes.Any(x=>x.Checked);
        }

        /// <summary>
        /// Returns true if the database connection and its database properties are valid
        /// </summary>
        public override bool DataToPresentation()
        {
            try
            {
                // A missing data source or a database of another type both end in false.
                var db = ConnectManager.ActiveDataSource?.Database as IZGalvelioApiDatabase;
                if (db == null)
                {
                    return false;
                }

                var project = db.ProjectDto;
                if (project == null)
                {
                    return false;
                }
                var attributeDtos = db.GetAttributes(project);
                numberOfRecords = db.GetNumberOfRecords(project.ProjectId);

                // During the fill, TestCheckUncheckAll sets the summary check boxes. The flag
                // makes the resulting CheckAll/UncheckAll calls return early, so rows are not
                // rewritten.
                m_fDuringItemCheck = true;

                grdColumns.SuspendLayout();
                grdColumns.Rows.Clear();
                this.attributes.Clear();
                for (int index = 0; index < attributeDtos.Count; index++)
                {
                    var attributeDto = attributeDtos[index];
                    var name = attributeDto.Name;
                    var tableName = project.ProjectName;

                    // Formula or aggregated attributes start unchecked and all others checked.
                    // Rows were just cleared and are added in loop order, so row index equals list
                    // index.
                    grdColumns.Rows.Add(!attributeDto.IsFormulaOrAggregated, name, tableName, index);

                    if (attributeDto.IsFormulaOrAggregated)
                    {
                        // Read-only rows are skipped by every bulk handler and so stay unchecked.
                        // Example: with three attributes where the second is a formula, the rows
                        // show checked, unchecked (locked), checked.
                        grdColumns.Rows[index].ReadOnly = true;
                        attributeDto.Checked = false;
                    }

                    this.attributes.Add(attributeDto);
                }
                grdColumns.ResumeLayout();

                TestCheckUncheckAll();

                hlpProvider.SetHelpKeyword(this, "/hlp/iz/all/Datenquellen_hinzufuegen_.htm#Felder");

                m_fDuringItemCheck = false;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false instead of being thrown.
                IZDumpManager.DumpException(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the checked attributes and the number of records to the database
        /// </summary>
        public override bool PresentationToData()
        {
            try
            {
                // The local copy holds only the checked attributes, taken from their Checked flags
                // and not from the grid cells.
                var attributes = this.attributes.Where(x=>x.Checked).ToList();

                var db = ConnectManager.ActiveDataSource?.Database as IZGalvelioApiDatabase;
                // When the database is not a Galvelio one, nothing is written. The method returns
                // true anyway, even after a logged exception.
                if (db != null)
                {
                    db.Attributes = attributes;
                    db.NumberOfRecords = numberOfRecords;
                }
            }
            catch (Exception e)
            {
                IZDumpManager.DumpException(e);
            }
            return true;
        }

        private void mnsContext_Opening(object sender, CancelEventArgs e)
        {
            // Only the selection entries depend on a selection; the all-rows entries stay enabled.
            var hasSelected = grdColumns.SelectedRows.Count > 0;
            mniCheckSelectedColumns.Enabled = hasSelected;
            mniUncheckSelectedColumns.Enabled = hasSelected;
        }

        /// <summary>
        /// Recomputes both summary boxes by AND-ing every row's check value. For values true,false
        /// both end false. An empty grid leaves both true. Read-only rows count too, so any formula
        /// row keeps check-all from being set here.
        /// </summary>
        private void TestCheckUncheckAll()
        {
            // set state of check/uncheck all based on column selection
            bool fAllChecked = true;
            bool fAllUnChecked = true;
            for (int i = 0; i < grdColumns.Rows.Count; i++)
            {
                if (grdColumns.Rows[i].Cells[0] is DataGridViewCheckBoxCell chk)
                {
                    var isSelected = (bool)chk.Value;
                    fAllChecked &= isSelected;
                    fAllUnChecked &= !isSelected;
                }
            }
            this.chkCheckAll.Checked = fAllChecked;
            this.chkUncheckAll.Checked = fAllUnChecked;
        }

        private void grdColumns_CellValueChanged(object _sender, DataGridViewCellEventArgs e)
        {
            // Only the check box column of data rows is synced; header events have a row index of
            // -1.
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                attributes[e.RowIndex].Checked = (bool)grdColumns.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            }
        }

        private void CheckAll(object _sender, EventArgs _e)
        {
            // Re-entry guard: writing chkCheckAll and chkUncheckAll below raises CheckedChanged,
            // which calls this method and UncheckAll again.
            if (m_fDuringItemCheck)
                return;

            m_fDuringItemCheck = true;
            for (int i = 0; i < grdColumns.Rows.Count; i++)
            {
                if (!grdColumns.Rows[i].ReadOnly &&
                    grdColumns.Rows[i].Cells[0] is DataGridViewCheckBoxCell chk)
                {
                    // Writing the cell raises CellValueChanged, which is how bulk changes reach
                    // the attributes list.
                    chk.Value = true;
                }
            }
            // The summary boxes are set directly here. TestCheckUncheckAll would leave check-all
            // off whenever a locked unchecked row exists.
            chkCheckAll.Checked = true;
            chkUncheckAll.Checked = false;
            m_fDuringItemCheck = false;
        }

        private void UncheckAll(object _sender, EventArgs _e)
        {
            if (m_fDuringItemCheck)
                return;

            m_fDuringItemCheck = true;
            for (int i = 0; i < grdColumns.Rows.Count; i++)
            {
                if (!grdColumns.Rows[i].ReadOnly &&
                    grdColumns.Rows[i].Cells[0] is DataGridViewCheckBoxCell chk)
                {
                    chk.Value = false;
                }
            }
            // Mirrors CheckAll. The flag stops the two CheckedChanged events from starting another
            // pass.
            chkCheckAll.Checked = false;
            chkUncheckAll.Checked = true;
            m_fDuringItemCheck = false;
        }

        private void CheckSelected(object sender, EventArgs e)
        {
            if (!m_fDuringItemCheck)
            {
                m_fDuringItemCheck = true;
                // Walks only the selected rows, by their grid index. Read-only rows are skipped as
                // in CheckAll.
                for (int i = 0; i < grdColumns.SelectedRows.Count; i++)
                {
                    var index = grdColumns.SelectedRows[i].Index;
                    if (!grdColumns.Rows[index].ReadOnly &&
                        grdColumns.Rows[index].Cells[0] is DataGridViewCheckBoxCell chk)
                    {
                        chk.Value = true;
                    }
                }
                // Recomputed while the flag is still set, so the summary-box events do not trigger
                // a bulk pass.
                TestCheckUncheckAll();
                m_fDuringItemCheck = false;
            }
        }

        private void UncheckSelected(object sender, EventArgs e)
        {
            if (!m_fDuringItemCheck)
            {
                m_fDuringItemCheck = true;
                for (int i = 0; i < grdColumns.SelectedRows.Count; i++)
                {
                    var index = grdColumns.SelectedRows[i].Index;
                    if (!grdColumns.Rows[index].ReadOnly &&
                        grdColumns.Rows[index].Cells[0] is DataGridViewCheckBoxCell chk)
                    {
                        chk.Value = false;
                    }
                }
                // Same order as in CheckSelected: rows are changed first, then the summary boxes
                // are recomputed while the flag is still set.
                TestCheckUncheckAll();
                m_fDuringItemCheck = false;
            }
        }

        private void grdColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container owns the context menu created with it in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires events. The all-rows check boxes and menu entries share
        /// CheckAll and UncheckAll, and the buttons and menu entries share CheckSelected and
        /// UncheckSelected. The header title and description set here are replaced in the Load
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectGalvelioAttributesWizardPage));
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle tableNameCellStyle = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.chkCheckAll = new CheckBox();
            this.chkUncheckAll = new CheckBox();
            this.grdColumns = new DataGridView();
            this.grdclmCheck = new DataGridViewCheckBoxColumn();
            this.grdclmColumnName = new DataGridViewTextBoxColumn();
            this.grdclmTableName = new DataGridViewTextBoxColumn();
            this.mnsContext = new ContextMenuStrip(this.components);
            this.mniCheckAllColumns = new ToolStripMenuItem();
            this.mniUncheckAllColumns = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.mniCheckSelectedColumns = new ToolStripMenuItem();
            this.mniUncheckSelectedColumns = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.hlpProvider = new HelpProvider();
            this.wzhSelectTableColumns = new IZWizardHeader();
            this.btnCheckSelected = new Button();
            this.btnUncheckSelected = new Button();
            ((ISupportInitialize)this.grdColumns).BeginInit();
            this.mnsContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.hlpProvider.SetShowHelp(this.label1, (bool)resources.GetObject("label1.ShowHelp"));
            // 
            // chkCheckAll
            // 
            resources.ApplyResources(this.chkCheckAll, "chkCheckAll");
            this.hlpProvider.SetHelpNavigator(this.chkCheckAll, (HelpNavigator)resources.GetObject("chkCheckAll.HelpNavigator"));
            this.chkCheckAll.Name = "chkCheckAll";
            this.hlpProvider.SetShowHelp(this.chkCheckAll, (bool)resources.GetObject("chkCheckAll.ShowHelp"));
            this.chkCheckAll.UseVisualStyleBackColor = true;
            this.chkCheckAll.CheckedChanged += new EventHandler(this.CheckAll);
            // 
            // chkUncheckAll
            // 
            resources.ApplyResources(this.chkUncheckAll, "chkUncheckAll");
            this.hlpProvider.SetHelpNavigator(this.chkUncheckAll, (HelpNavigator)resources.GetObject("chkUncheckAll.HelpNavigator"));
            this.chkUncheckAll.Name = "chkUncheckAll";
            this.hlpProvider.SetShowHelp(this.chkUncheckAll, (bool)resources.GetObject("chkUncheckAll.ShowHelp"));
            this.chkUncheckAll.UseVisualStyleBackColor = true;
            this.chkUncheckAll.CheckedChanged += new EventHandler(this.UncheckAll);
            // 
            // grdColumns
            // 
            this.grdColumns.AllowUserToAddRows = false;
            this.grdColumns.AllowUserToDeleteRows = false;
            this.grdColumns.AllowUserToResizeRows = false;
            this.grdColumns.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.grdColumns.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.grdColumns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdColumns.Columns.AddRange(new DataGridViewColumn[] {
            this.grdclmCheck,
            this.grdclmColumnName,
            this.grdclmTableName});
            this.grdColumns.ContextMenuStrip = this.mnsContext;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.grdColumns.DefaultCellStyle = defaultCellStyle;
            this.hlpProvider.SetHelpNavigator(this.grdColumns, (HelpNavigator)resources.GetObject("grdColumns.HelpNavigator"));
            resources.ApplyResources(this.grdColumns, "grdColumns");
            this.grdColumns.Name = "grdColumns";
            this.grdColumns.RowHeadersVisible = false;
            rowsCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdColumns.RowsDefaultCellStyle = rowsCellStyle;
            this.grdColumns.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdColumns.RowTemplate.Height = 24;
            this.grdColumns.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.hlpProvider.SetShowHelp(this.grdColumns, (bool)resources.GetObject("grdColumns.ShowHelp"));
            this.grdColumns.CellContentClick += new DataGridViewCellEventHandler(this.grdColumns_CellContentClick);
            this.grdColumns.CellValueChanged += new DataGridViewCellEventHandler(this.grdColumns_CellValueChanged);
            // 
            // grdclmCheck
            // 
            resources.ApplyResources(this.grdclmCheck, "grdclmCheck");
            this.grdclmCheck.Name = "grdclmCheck";
            // 
            // grdclmColumnName
            // 
            this.grdclmColumnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.grdclmColumnName, "grdclmColumnName");
            this.grdclmColumnName.Name = "grdclmColumnName";
            this.grdclmColumnName.ReadOnly = true;
            // 
            // grdclmTableName
            // 
            tableNameCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdclmTableName.DefaultCellStyle = tableNameCellStyle;
            resources.ApplyResources(this.grdclmTableName, "grdclmTableName");
            this.grdclmTableName.Name = "grdclmTableName";
            this.grdclmTableName.ReadOnly = true;
            // 
            // mnsContext
            // 
            this.mnsContext.Items.AddRange(new ToolStripItem[] {
            this.mniCheckAllColumns,
            this.mniUncheckAllColumns,
            this.toolStripSeparator2,
            this.mniCheckSelectedColumns,
            this.mniUncheckSelectedColumns,
            this.toolStripSeparator1});
            this.mnsContext.Name = "mnsContext";
            resources.ApplyResources(this.mnsContext, "mnsContext");
            this.mnsContext.Opening += new CancelEventHandler(this.mnsContext_Opening);
            // 
            // mniCheckAllColumns
            // 
            this.mniCheckAllColumns.Name = "mniCheckAllColumns";
            resources.ApplyResources(this.mniCheckAllColumns, "mniCheckAllColumns");
            this.mniCheckAllColumns.Click += new EventHandler(this.CheckAll);
            // 
            // mniUncheckAllColumns
            // 
            this.mniUncheckAllColumns.Name = "mniUncheckAllColumns";
            resources.ApplyResources(this.mniUncheckAllColumns, "mniUncheckAllColumns");
            this.mniUncheckAllColumns.Click += new EventHandler(this.UncheckAll);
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
            this.mniCheckSelectedColumns.Click += new EventHandler(this.CheckSelected);
            // 
            // mniUncheckSelectedColumns
            // 
            this.mniUncheckSelectedColumns.Name = "mniUncheckSelectedColumns";
            resources.ApplyResources(this.mniUncheckSelectedColumns, "mniUncheckSelectedColumns");
            this.mniUncheckSelectedColumns.Click += new EventHandler(this.UncheckSelected);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // wzhSelectTableColumns
            // 
            this.wzhSelectTableColumns.BackColor = System.Drawing.SystemColors.Control;
            this.wzhSelectTableColumns.CausesValidation = false;
            this.wzhSelectTableColumns.Description = "{ Wählen Sie die GALVELIO-Attribute/-Spalten aus, die in JalvoNix angezeigt werden sollen }";
            this.wzhSelectTableColumns.Image = Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhSelectTableColumns, "wzhSelectTableColumns");
            this.wzhSelectTableColumns.Name = "wzhSelectTableColumns";
            this.hlpProvider.SetShowHelp(this.wzhSelectTableColumns, (bool)resources.GetObject("wzhSelectTableColumns.ShowHelp"));
            this.wzhSelectTableColumns.TabStop = false;
            this.wzhSelectTableColumns.Title = "{ Auswahl der GALVELIO-Attribute/-Spalten der Datenquelle }";
            // 
            // btnCheckSelected
            // 
            resources.ApplyResources(this.btnCheckSelected, "btnCheckSelected");
            this.btnCheckSelected.Name = "btnCheckSelected";
            this.hlpProvider.SetShowHelp(this.btnCheckSelected, (bool)resources.GetObject("btnCheckSelected.ShowHelp"));
            this.btnCheckSelected.UseVisualStyleBackColor = true;
            this.btnCheckSelected.Click += new EventHandler(this.CheckSelected);
            // 
            // btnUncheckSelected
            // 
            resources.ApplyResources(this.btnUncheckSelected, "btnUncheckSelected");
            this.btnUncheckSelected.Name = "btnUncheckSelected";
            this.btnUncheckSelected.UseVisualStyleBackColor = true;
            this.btnUncheckSelected.Click += new EventHandler(this.UncheckSelected);
            // 
            // SelectGalvelioAttributesWizardPage
            // 
            this.Controls.Add(this.btnCheckSelected);
            this.Controls.Add(this.btnUncheckSelected);
            this.Controls.Add(this.grdColumns);
            this.Controls.Add(this.chkUncheckAll);
            this.Controls.Add(this.chkCheckAll);
            this.Controls.Add(this.wzhSelectTableColumns);
            this.Controls.Add(this.label1);
            this.hlpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "SelectGalvelioAttributesWizardPage";
            this.hlpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            resources.ApplyResources(this, "$this");
            this.Load += new EventHandler(this.SelectGalvelioAttributesWizardPage_Load);
            ((ISupportInitialize)this.grdColumns).EndInit();
            this.mnsContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
