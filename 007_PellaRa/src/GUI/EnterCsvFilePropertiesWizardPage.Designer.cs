using System.Windows.Forms;
using System;

namespace PellaRa.GUI
{
    partial class EnterCsvFilePropertiesWizardPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private IZWinForms.IZWizardHeader wzhEnterCsvFileProperties;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Label lblRowData;
        private TextBox etfRowData;
        private CheckBox chkFieldNames;
        private ComboBox cbxTextIdentifier;
        private ComboBox cbxDelimiter;
        private Label lblTextIdentifier;
        private RadioButton rbtnFixedWidth;
        private Label lblDelimiter;
        private RadioButton rbtnByDelimiter;
        private Button btnFindColumns;
        private ComboBox cbxDataAlignment;
        private Label lblDataAlignment;
        private GroupBox groupBox1;
        private Label label2;
        private ComboBox cbxCharSet;
        private ComboBox cbxCode;
        private Label label3;
        private CsvPreviewControl ctrlPreview;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private CheckBox chkMaxRows;
        private TextBox etfMaxRows;
        private TextBox etfRowHeader;

        #region Dispose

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

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterCsvFilePropertiesWizardPage));
            this.wzhEnterCsvFileProperties = new IZWinForms.IZWizardHeader();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.etfRowHeader = new System.Windows.Forms.TextBox();
            this.chkMaxRows = new System.Windows.Forms.CheckBox();
            this.lblRowData = new System.Windows.Forms.Label();
            this.etfRowData = new System.Windows.Forms.TextBox();
            this.chkFieldNames = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnFindColumns = new System.Windows.Forms.Button();
            this.cbxDataAlignment = new System.Windows.Forms.ComboBox();
            this.lblDataAlignment = new System.Windows.Forms.Label();
            this.cbxTextIdentifier = new System.Windows.Forms.ComboBox();
            this.cbxDelimiter = new System.Windows.Forms.ComboBox();
            this.lblTextIdentifier = new System.Windows.Forms.Label();
            this.rbtnFixedWidth = new System.Windows.Forms.RadioButton();
            this.lblDelimiter = new System.Windows.Forms.Label();
            this.rbtnByDelimiter = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxCharSet = new System.Windows.Forms.ComboBox();
            this.cbxCode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.etfMaxRows = new System.Windows.Forms.TextBox();
            this.ctrlPreview = new CsvPreviewControl();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wzhEnterCsvFileProperties
            // 
            this.wzhEnterCsvFileProperties.BackColor = System.Drawing.SystemColors.Control;
            this.wzhEnterCsvFileProperties.CausesValidation = false;
            this.wzhEnterCsvFileProperties.Description = "{ Geben Sie die Eigenschaften der Textdatei wie Codierung und Trennzeichen an. }";
            this.wzhEnterCsvFileProperties.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhEnterCsvFileProperties, "wzhEnterCsvFileProperties");
            this.wzhEnterCsvFileProperties.Name = "wzhEnterCsvFileProperties";
            this.hlpProvider.SetShowHelp(this.wzhEnterCsvFileProperties, ((bool)(resources.GetObject("wzhEnterCsvFileProperties.ShowHelp"))));
            this.wzhEnterCsvFileProperties.TabStop = false;
            this.wzhEnterCsvFileProperties.Title = "{ CSV-Datei Textimport }";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.etfRowHeader);
            this.groupBox3.Controls.Add(this.chkMaxRows);
            this.groupBox3.Controls.Add(this.lblRowData);
            this.groupBox3.Controls.Add(this.etfRowData);
            this.groupBox3.Controls.Add(this.chkFieldNames);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.hlpProvider.SetShowHelp(this.groupBox3, ((bool)(resources.GetObject("groupBox3.ShowHelp"))));
            this.groupBox3.TabStop = false;
            // 
            // etfRowHeader
            // 
            this.hlpProvider.SetHelpKeyword(this.etfRowHeader, resources.GetString("etfRowHeader.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.etfRowHeader, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfRowHeader.HelpNavigator"))));
            resources.ApplyResources(this.etfRowHeader, "etfRowHeader");
            this.etfRowHeader.Name = "etfRowHeader";
            this.hlpProvider.SetShowHelp(this.etfRowHeader, ((bool)(resources.GetObject("etfRowHeader.ShowHelp"))));
            this.etfRowHeader.Leave += new System.EventHandler(this.etfRowHeader_Leave);
            // 
            // chkMaxRows
            // 
            resources.ApplyResources(this.chkMaxRows, "chkMaxRows");
            this.hlpProvider.SetHelpKeyword(this.chkMaxRows, resources.GetString("chkMaxRows.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkMaxRows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkMaxRows.HelpNavigator"))));
            this.chkMaxRows.Name = "chkMaxRows";
            this.hlpProvider.SetShowHelp(this.chkMaxRows, ((bool)(resources.GetObject("chkMaxRows.ShowHelp"))));
            this.chkMaxRows.UseVisualStyleBackColor = true;
            this.chkMaxRows.CheckedChanged += new System.EventHandler(this.chkMaxRows_CheckedChanged);
            // 
            // lblRowData
            // 
            resources.ApplyResources(this.lblRowData, "lblRowData");
            this.lblRowData.Name = "lblRowData";
            this.hlpProvider.SetShowHelp(this.lblRowData, ((bool)(resources.GetObject("lblRowData.ShowHelp"))));
            // 
            // etfRowData
            // 
            this.hlpProvider.SetHelpKeyword(this.etfRowData, resources.GetString("etfRowData.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.etfRowData, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfRowData.HelpNavigator"))));
            resources.ApplyResources(this.etfRowData, "etfRowData");
            this.etfRowData.Name = "etfRowData";
            this.hlpProvider.SetShowHelp(this.etfRowData, ((bool)(resources.GetObject("etfRowData.ShowHelp"))));
            this.etfRowData.TextChanged += new System.EventHandler(this.etfRowData_TextChanged);
            this.etfRowData.Leave += new System.EventHandler(this.etfRowData_Leave);
            // 
            // chkFieldNames
            // 
            resources.ApplyResources(this.chkFieldNames, "chkFieldNames");
            this.chkFieldNames.Checked = true;
            this.chkFieldNames.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hlpProvider.SetHelpKeyword(this.chkFieldNames, resources.GetString("chkFieldNames.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkFieldNames, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkFieldNames.HelpNavigator"))));
            this.chkFieldNames.Name = "chkFieldNames";
            this.hlpProvider.SetShowHelp(this.chkFieldNames, ((bool)(resources.GetObject("chkFieldNames.ShowHelp"))));
            this.chkFieldNames.UseVisualStyleBackColor = true;
            this.chkFieldNames.CheckedChanged += new System.EventHandler(this.chkFieldNames_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnFindColumns);
            this.groupBox4.Controls.Add(this.cbxDataAlignment);
            this.groupBox4.Controls.Add(this.lblDataAlignment);
            this.groupBox4.Controls.Add(this.cbxTextIdentifier);
            this.groupBox4.Controls.Add(this.cbxDelimiter);
            this.groupBox4.Controls.Add(this.lblTextIdentifier);
            this.groupBox4.Controls.Add(this.rbtnFixedWidth);
            this.groupBox4.Controls.Add(this.lblDelimiter);
            this.groupBox4.Controls.Add(this.rbtnByDelimiter);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.hlpProvider.SetShowHelp(this.groupBox4, ((bool)(resources.GetObject("groupBox4.ShowHelp"))));
            this.groupBox4.TabStop = false;
            // 
            // btnFindColumns
            // 
            resources.ApplyResources(this.btnFindColumns, "btnFindColumns");
            this.hlpProvider.SetHelpKeyword(this.btnFindColumns, resources.GetString("btnFindColumns.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.btnFindColumns, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnFindColumns.HelpNavigator"))));
            this.btnFindColumns.Name = "btnFindColumns";
            this.hlpProvider.SetShowHelp(this.btnFindColumns, ((bool)(resources.GetObject("btnFindColumns.ShowHelp"))));
            this.btnFindColumns.UseVisualStyleBackColor = true;
            this.btnFindColumns.Click += new System.EventHandler(this.btnFindColumns_Click);
            // 
            // cbxDataAlignment
            // 
            this.cbxDataAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxDataAlignment, "cbxDataAlignment");
            this.cbxDataAlignment.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxDataAlignment, resources.GetString("cbxDataAlignment.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxDataAlignment, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxDataAlignment.HelpNavigator"))));
            this.cbxDataAlignment.Name = "cbxDataAlignment";
            this.hlpProvider.SetShowHelp(this.cbxDataAlignment, ((bool)(resources.GetObject("cbxDataAlignment.ShowHelp"))));
            // 
            // lblDataAlignment
            // 
            resources.ApplyResources(this.lblDataAlignment, "lblDataAlignment");
            this.lblDataAlignment.Name = "lblDataAlignment";
            this.hlpProvider.SetShowHelp(this.lblDataAlignment, ((bool)(resources.GetObject("lblDataAlignment.ShowHelp"))));
            // 
            // cbxTextIdentifier
            // 
            this.cbxTextIdentifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTextIdentifier.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxTextIdentifier, resources.GetString("cbxTextIdentifier.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxTextIdentifier, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxTextIdentifier.HelpNavigator"))));
            resources.ApplyResources(this.cbxTextIdentifier, "cbxTextIdentifier");
            this.cbxTextIdentifier.Name = "cbxTextIdentifier";
            this.hlpProvider.SetShowHelp(this.cbxTextIdentifier, ((bool)(resources.GetObject("cbxTextIdentifier.ShowHelp"))));
            this.cbxTextIdentifier.SelectedValueChanged += new System.EventHandler(this.cbxTextIdentifier_SelectedValueChanged);
            // 
            // cbxDelimiter
            // 
            this.cbxDelimiter.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxDelimiter, resources.GetString("cbxDelimiter.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxDelimiter, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxDelimiter.HelpNavigator"))));
            resources.ApplyResources(this.cbxDelimiter, "cbxDelimiter");
            this.cbxDelimiter.Name = "cbxDelimiter";
            this.hlpProvider.SetShowHelp(this.cbxDelimiter, ((bool)(resources.GetObject("cbxDelimiter.ShowHelp"))));
            this.cbxDelimiter.SelectedValueChanged += new System.EventHandler(this.cbxDelimiter_SelectedValueChanged);
            this.cbxDelimiter.TextChanged += new System.EventHandler(this.cbxDelimiter_TextChanged);
            // 
            // lblTextIdentifier
            // 
            resources.ApplyResources(this.lblTextIdentifier, "lblTextIdentifier");
            this.lblTextIdentifier.Name = "lblTextIdentifier";
            this.hlpProvider.SetShowHelp(this.lblTextIdentifier, ((bool)(resources.GetObject("lblTextIdentifier.ShowHelp"))));
            // 
            // rbtnFixedWidth
            // 
            resources.ApplyResources(this.rbtnFixedWidth, "rbtnFixedWidth");
            this.hlpProvider.SetHelpKeyword(this.rbtnFixedWidth, resources.GetString("rbtnFixedWidth.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.rbtnFixedWidth, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnFixedWidth.HelpNavigator"))));
            this.rbtnFixedWidth.Name = "rbtnFixedWidth";
            this.hlpProvider.SetShowHelp(this.rbtnFixedWidth, ((bool)(resources.GetObject("rbtnFixedWidth.ShowHelp"))));
            this.rbtnFixedWidth.UseVisualStyleBackColor = true;
            this.rbtnFixedWidth.CheckedChanged += new System.EventHandler(this.rbtnFixedWidth_CheckedChanged);
            // 
            // lblDelimiter
            // 
            resources.ApplyResources(this.lblDelimiter, "lblDelimiter");
            this.lblDelimiter.Name = "lblDelimiter";
            this.hlpProvider.SetShowHelp(this.lblDelimiter, ((bool)(resources.GetObject("lblDelimiter.ShowHelp"))));
            // 
            // rbtnByDelimiter
            // 
            resources.ApplyResources(this.rbtnByDelimiter, "rbtnByDelimiter");
            this.rbtnByDelimiter.Checked = true;
            this.hlpProvider.SetHelpKeyword(this.rbtnByDelimiter, resources.GetString("rbtnByDelimiter.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.rbtnByDelimiter, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("rbtnByDelimiter.HelpNavigator"))));
            this.rbtnByDelimiter.Name = "rbtnByDelimiter";
            this.hlpProvider.SetShowHelp(this.rbtnByDelimiter, ((bool)(resources.GetObject("rbtnByDelimiter.ShowHelp"))));
            this.rbtnByDelimiter.TabStop = true;
            this.rbtnByDelimiter.UseVisualStyleBackColor = true;
            this.rbtnByDelimiter.CheckedChanged += new System.EventHandler(this.rbtnByDelimiter_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxCharSet);
            this.groupBox1.Controls.Add(this.cbxCode);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.hlpProvider.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // cbxCharSet
            // 
            this.cbxCharSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCharSet.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxCharSet, resources.GetString("cbxCharSet.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxCharSet, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxCharSet.HelpNavigator"))));
            resources.ApplyResources(this.cbxCharSet, "cbxCharSet");
            this.cbxCharSet.Name = "cbxCharSet";
            this.hlpProvider.SetShowHelp(this.cbxCharSet, ((bool)(resources.GetObject("cbxCharSet.ShowHelp"))));
            this.cbxCharSet.SelectedIndexChanged += new System.EventHandler(this.cbxCharSet_SelectedIndexChanged);
            // 
            // cbxCode
            // 
            this.cbxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCode.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxCode, resources.GetString("cbxCode.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxCode.HelpNavigator"))));
            resources.ApplyResources(this.cbxCode, "cbxCode");
            this.cbxCode.Name = "cbxCode";
            this.hlpProvider.SetShowHelp(this.cbxCode, ((bool)(resources.GetObject("cbxCode.ShowHelp"))));
            this.cbxCode.SelectedIndexChanged += new System.EventHandler(this.cbxCode_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.hlpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.hlpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // etfMaxRows
            // 
            this.hlpProvider.SetHelpKeyword(this.etfMaxRows, resources.GetString("etfMaxRows.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.etfMaxRows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("etfMaxRows.HelpNavigator"))));
            resources.ApplyResources(this.etfMaxRows, "etfMaxRows");
            this.etfMaxRows.Name = "etfMaxRows";
            this.hlpProvider.SetShowHelp(this.etfMaxRows, ((bool)(resources.GetObject("etfMaxRows.ShowHelp"))));
            this.etfMaxRows.TextChanged += new System.EventHandler(this.etfMaxRows_TextChanged);
            this.etfMaxRows.Validating += new System.ComponentModel.CancelEventHandler(this.etfMaxRows_Validating);
            // 
            // ctrlPreview
            // 
            this.ctrlPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ctrlPreview.DataTable = null;
            this.ctrlPreview.FixedColumnWidths = ((System.Collections.Generic.List<int>)(resources.GetObject("ctrlPreview.FixedColumnWidths")));
            resources.ApplyResources(this.ctrlPreview, "ctrlPreview");
            this.hlpProvider.SetHelpKeyword(this.ctrlPreview, resources.GetString("ctrlPreview.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.ctrlPreview, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ctrlPreview.HelpNavigator"))));
            this.ctrlPreview.Name = "ctrlPreview";
            this.ctrlPreview.Parser = null;
            this.hlpProvider.SetShowHelp(this.ctrlPreview, ((bool)(resources.GetObject("ctrlPreview.ShowHelp"))));
            this.ctrlPreview.SkipDataRows = 0;
            this.ctrlPreview.SkipHeaderRows = 0;
            this.ctrlPreview.SpecificRowHasHeader = false;
            // 
            // EnterCsvFilePropertiesWizardPage
            // 
            this.Controls.Add(this.etfMaxRows);
            this.Controls.Add(this.ctrlPreview);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.wzhEnterCsvFileProperties);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "EnterCsvFilePropertiesWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.EnterCsvFilePropertiesWizardPage_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion
    }
}
