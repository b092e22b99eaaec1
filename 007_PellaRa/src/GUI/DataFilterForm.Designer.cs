namespace PellaRa.GUI
{
    partial class DataFilterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataFilterForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtpTimeValue1 = new System.Windows.Forms.DateTimePicker();
            this.dtpValue1 = new System.Windows.Forms.DateTimePicker();
            this.etfValue1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxOperation1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxColumn1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDateFormat = new System.Windows.Forms.Label();
            this.cbxDateFormat1 = new System.Windows.Forms.ComboBox();
            this.grpFilter2 = new System.Windows.Forms.GroupBox();
            this.dtpTimeValue2 = new System.Windows.Forms.DateTimePicker();
            this.dtpValue2 = new System.Windows.Forms.DateTimePicker();
            this.etfColumn2 = new System.Windows.Forms.TextBox();
            this.etfValue2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxOperation2 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbxMode = new System.Windows.Forms.ComboBox();
            this.btnRemoveFilter = new System.Windows.Forms.Button();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.chkUseTimeFormat = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbxTimeFormat = new System.Windows.Forms.ComboBox();
            this.lblAskAdmin = new System.Windows.Forms.Label();
            this.grpDateComparison = new System.Windows.Forms.GroupBox();
            this.cbDynamicFilter = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.grpFilter2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpDateComparison.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtpTimeValue1);
            this.groupBox1.Controls.Add(this.dtpValue1);
            this.groupBox1.Controls.Add(this.etfValue1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbxOperation1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbxColumn1);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // dtpTimeValue1
            // 
            resources.ApplyResources(this.dtpTimeValue1, "dtpTimeValue1");
            this.dtpTimeValue1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.hlpProvider.SetHelpKeyword(this.dtpTimeValue1, resources.GetString("dtpTimeValue1.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.dtpTimeValue1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("dtpTimeValue1.HelpNavigator"))));
            this.dtpTimeValue1.Name = "dtpTimeValue1";
            this.hlpProvider.SetShowHelp(this.dtpTimeValue1, ((bool)(resources.GetObject("dtpTimeValue1.ShowHelp"))));
            this.dtpTimeValue1.ShowUpDown = true;
            // 
            // dtpValue1
            // 
            resources.ApplyResources(this.dtpValue1, "dtpValue1");
            this.dtpValue1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue1.Name = "dtpValue1";
            // 
            // etfValue1
            // 
            resources.ApplyResources(this.etfValue1, "etfValue1");
            this.etfValue1.Name = "etfValue1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbxOperation1
            // 
            this.cbxOperation1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOperation1.FormattingEnabled = true;
            resources.ApplyResources(this.cbxOperation1, "cbxOperation1");
            this.cbxOperation1.Name = "cbxOperation1";
            this.cbxOperation1.SelectedIndexChanged += new System.EventHandler(this.cbxOperation1_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbxColumn1
            // 
            this.cbxColumn1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxColumn1.FormattingEnabled = true;
            resources.ApplyResources(this.cbxColumn1, "cbxColumn1");
            this.cbxColumn1.Name = "cbxColumn1";
            this.cbxColumn1.SelectedIndexChanged += new System.EventHandler(this.cbxColumn1_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblDateFormat
            // 
            resources.ApplyResources(this.lblDateFormat, "lblDateFormat");
            this.lblDateFormat.Name = "lblDateFormat";
            this.hlpProvider.SetShowHelp(this.lblDateFormat, ((bool)(resources.GetObject("lblDateFormat.ShowHelp"))));
            // 
            // cbxDateFormat1
            // 
            this.cbxDateFormat1.DropDownHeight = 250;
            this.cbxDateFormat1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDateFormat1.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxDateFormat1, resources.GetString("cbxDateFormat1.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxDateFormat1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxDateFormat1.HelpNavigator"))));
            resources.ApplyResources(this.cbxDateFormat1, "cbxDateFormat1");
            this.cbxDateFormat1.Name = "cbxDateFormat1";
            this.hlpProvider.SetShowHelp(this.cbxDateFormat1, ((bool)(resources.GetObject("cbxDateFormat1.ShowHelp"))));
            this.cbxDateFormat1.SelectedIndexChanged += new System.EventHandler(this.cbxColumn1_SelectedIndexChanged);
            // 
            // grpFilter2
            // 
            this.grpFilter2.Controls.Add(this.dtpTimeValue2);
            this.grpFilter2.Controls.Add(this.dtpValue2);
            this.grpFilter2.Controls.Add(this.etfColumn2);
            this.grpFilter2.Controls.Add(this.etfValue2);
            this.grpFilter2.Controls.Add(this.label4);
            this.grpFilter2.Controls.Add(this.cbxOperation2);
            this.grpFilter2.Controls.Add(this.label5);
            this.grpFilter2.Controls.Add(this.label6);
            resources.ApplyResources(this.grpFilter2, "grpFilter2");
            this.grpFilter2.Name = "grpFilter2";
            this.grpFilter2.TabStop = false;
            // 
            // dtpTimeValue2
            // 
            resources.ApplyResources(this.dtpTimeValue2, "dtpTimeValue2");
            this.dtpTimeValue2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.hlpProvider.SetHelpKeyword(this.dtpTimeValue2, resources.GetString("dtpTimeValue2.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.dtpTimeValue2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("dtpTimeValue2.HelpNavigator"))));
            this.dtpTimeValue2.Name = "dtpTimeValue2";
            this.hlpProvider.SetShowHelp(this.dtpTimeValue2, ((bool)(resources.GetObject("dtpTimeValue2.ShowHelp"))));
            this.dtpTimeValue2.ShowUpDown = true;
            // 
            // dtpValue2
            // 
            resources.ApplyResources(this.dtpValue2, "dtpValue2");
            this.dtpValue2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue2.Name = "dtpValue2";
            this.hlpProvider.SetShowHelp(this.dtpValue2, ((bool)(resources.GetObject("dtpValue2.ShowHelp"))));
            // 
            // etfColumn2
            // 
            resources.ApplyResources(this.etfColumn2, "etfColumn2");
            this.etfColumn2.Name = "etfColumn2";
            this.etfColumn2.ReadOnly = true;
            this.etfColumn2.TabStop = false;
            // 
            // etfValue2
            // 
            resources.ApplyResources(this.etfValue2, "etfValue2");
            this.etfValue2.Name = "etfValue2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbxOperation2
            // 
            this.cbxOperation2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOperation2.FormattingEnabled = true;
            resources.ApplyResources(this.cbxOperation2, "cbxOperation2");
            this.cbxOperation2.Name = "cbxOperation2";
            this.cbxOperation2.SelectedIndexChanged += new System.EventHandler(this.cbxOperation2_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbxMode);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cbxMode
            // 
            this.cbxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMode.FormattingEnabled = true;
            resources.ApplyResources(this.cbxMode, "cbxMode");
            this.cbxMode.Name = "cbxMode";
            this.cbxMode.SelectedIndexChanged += new System.EventHandler(this.cbxMode_SelectedIndexChanged);
            // 
            // btnRemoveFilter
            // 
            resources.ApplyResources(this.btnRemoveFilter, "btnRemoveFilter");
            this.btnRemoveFilter.Name = "btnRemoveFilter";
            this.btnRemoveFilter.UseVisualStyleBackColor = true;
            this.btnRemoveFilter.Click += new System.EventHandler(this.btnRemoveFilter_Click);
            // 
            // chkUseTimeFormat
            // 
            resources.ApplyResources(this.chkUseTimeFormat, "chkUseTimeFormat");
            this.hlpProvider.SetHelpKeyword(this.chkUseTimeFormat, resources.GetString("chkUseTimeFormat.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.chkUseTimeFormat, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkUseTimeFormat.HelpNavigator"))));
            this.chkUseTimeFormat.Name = "chkUseTimeFormat";
            this.hlpProvider.SetShowHelp(this.chkUseTimeFormat, ((bool)(resources.GetObject("chkUseTimeFormat.ShowHelp"))));
            this.chkUseTimeFormat.UseVisualStyleBackColor = true;
            this.chkUseTimeFormat.CheckedChanged += new System.EventHandler(this.chkUseTimeFormat_CheckedChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.hlpProvider.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // cbxTimeFormat
            // 
            this.cbxTimeFormat.DropDownHeight = 250;
            this.cbxTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTimeFormat.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.cbxTimeFormat, resources.GetString("cbxTimeFormat.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this.cbxTimeFormat, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbxTimeFormat.HelpNavigator"))));
            resources.ApplyResources(this.cbxTimeFormat, "cbxTimeFormat");
            this.cbxTimeFormat.Name = "cbxTimeFormat";
            this.hlpProvider.SetShowHelp(this.cbxTimeFormat, ((bool)(resources.GetObject("cbxTimeFormat.ShowHelp"))));
            // 
            // lblAskAdmin
            // 
            resources.ApplyResources(this.lblAskAdmin, "lblAskAdmin");
            this.lblAskAdmin.Name = "lblAskAdmin";
            // 
            // grpDateComparison
            // 
            this.grpDateComparison.Controls.Add(this.chkUseTimeFormat);
            this.grpDateComparison.Controls.Add(this.label7);
            this.grpDateComparison.Controls.Add(this.cbxTimeFormat);
            this.grpDateComparison.Controls.Add(this.lblAskAdmin);
            this.grpDateComparison.Controls.Add(this.lblDateFormat);
            this.grpDateComparison.Controls.Add(this.cbxDateFormat1);
            resources.ApplyResources(this.grpDateComparison, "grpDateComparison");
            this.grpDateComparison.Name = "grpDateComparison";
            this.grpDateComparison.TabStop = false;
            // 
            // cbDynamicFilter
            // 
            resources.ApplyResources(this.cbDynamicFilter, "cbDynamicFilter");
            this.cbDynamicFilter.Name = "cbDynamicFilter";
            this.cbDynamicFilter.UseVisualStyleBackColor = true;
            // 
            // DataFilterForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbDynamicFilter);
            this.Controls.Add(this.grpDateComparison);
            this.Controls.Add(this.btnRemoveFilter);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.grpFilter2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataFilterForm";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DataFilterForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpFilter2.ResumeLayout(false);
            this.grpFilter2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.grpDateComparison.ResumeLayout(false);
            this.grpDateComparison.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxOperation1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbxColumn1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox etfValue1;
        private System.Windows.Forms.GroupBox grpFilter2;
        private System.Windows.Forms.TextBox etfValue2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbxOperation2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cbxMode;
        private System.Windows.Forms.TextBox etfColumn2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnRemoveFilter;
		private System.Windows.Forms.HelpProvider hlpProvider;
		private System.Windows.Forms.DateTimePicker dtpValue1;
        private System.Windows.Forms.ComboBox cbxDateFormat1;
        private System.Windows.Forms.Label lblDateFormat;
        private System.Windows.Forms.DateTimePicker dtpValue2;
        private System.Windows.Forms.Label lblAskAdmin;
        private System.Windows.Forms.GroupBox grpDateComparison;
        private System.Windows.Forms.CheckBox chkUseTimeFormat;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbxTimeFormat;
        private System.Windows.Forms.DateTimePicker dtpTimeValue1;
        private System.Windows.Forms.DateTimePicker dtpTimeValue2;
        private System.Windows.Forms.CheckBox cbDynamicFilter;

		
    }
}
