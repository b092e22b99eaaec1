namespace PellaRa.GUI
{
    partial class SelectTableOrViewExcelWizardPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTableOrViewExcelWizardPage));
            this.wzhSelectTableOrView = new IZWinForms.IZWizardHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.elementHostViews = new System.Windows.Forms.Integration.ElementHost();
            this.elementHostTables = new System.Windows.Forms.Integration.ElementHost();
            this.rangeInput = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.cmbSelectTable = new System.Windows.Forms.ComboBox();
            this.selectTableLabel = new System.Windows.Forms.Label();
            this.rangeInputLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // wzhSelectTableOrView
            // 
            this.wzhSelectTableOrView.BackColor = System.Drawing.SystemColors.Control;
            this.wzhSelectTableOrView.CausesValidation = false;
            this.wzhSelectTableOrView.Description = "{ Wählen Sie die Tabellen bzw. Ansichten aus, die für die Datenbank-Abfrage relevant sind. Mehrfachauswahl ist möglich. }";
            this.wzhSelectTableOrView.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhSelectTableOrView, "wzhSelectTableOrView");
            this.wzhSelectTableOrView.Name = "wzhSelectTableOrView";
            this.wzhSelectTableOrView.TabStop = false;
            this.wzhSelectTableOrView.Title = "{ Auswahl der Datenbanktabellen oder der Datenbankansichten }";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // elementHostViews
            // 
            resources.ApplyResources(this.elementHostViews, "elementHostViews");
            this.elementHostViews.Name = "elementHostViews";
            this.hlpProvider.SetShowHelp(this.elementHostViews, ((bool)(resources.GetObject("elementHostViews.ShowHelp"))));
            this.elementHostViews.Child = null;
            // 
            // elementHostTables
            // 
            resources.ApplyResources(this.elementHostTables, "elementHostTables");
            this.elementHostTables.Name = "elementHostTables";
            this.hlpProvider.SetShowHelp(this.elementHostTables, ((bool)(resources.GetObject("elementHostTables.ShowHelp"))));
            this.elementHostTables.ChildChanged += new System.EventHandler<System.Windows.Forms.Integration.ChildChangedEventArgs>(this.elementHostTables_ChildChanged);
            this.elementHostTables.Child = null;
            // 
            // rangeInput
            // 
            resources.ApplyResources(this.rangeInput, "rangeInput");
            this.rangeInput.Name = "rangeInput";
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // cmbSelectTable
            // 
            resources.ApplyResources(this.cmbSelectTable, "cmbSelectTable");
            this.cmbSelectTable.Name = "cmbSelectTable";
            this.cmbSelectTable.SelectedIndexChanged += new System.EventHandler(this.selectTable_SelectedIndexChanged);
            // 
            // selectTableLabel
            // 
            resources.ApplyResources(this.selectTableLabel, "selectTableLabel");
            this.selectTableLabel.Name = "selectTableLabel";
            // 
            // rangeInputLabel
            // 
            resources.ApplyResources(this.rangeInputLabel, "rangeInputLabel");
            this.rangeInputLabel.Name = "rangeInputLabel";
            // 
            // SelectTableOrViewExcelWizardPage
            // 
            this.Controls.Add(this.elementHostViews);
            this.Controls.Add(this.elementHostTables);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.wzhSelectTableOrView);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rangeInput);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.cmbSelectTable);
            this.Controls.Add(this.selectTableLabel);
            this.Controls.Add(this.rangeInputLabel);
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectTableOrViewExcelWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SelectTableOrViewExcelWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IZWinForms.IZWizardHeader wzhSelectTableOrView;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.Integration.ElementHost elementHostTables;
        private System.Windows.Forms.Integration.ElementHost elementHostViews;
        private System.Windows.Forms.TextBox rangeInput;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.ComboBox cmbSelectTable;
        private System.Windows.Forms.Label selectTableLabel;
        private System.Windows.Forms.Label rangeInputLabel;
    }
}
