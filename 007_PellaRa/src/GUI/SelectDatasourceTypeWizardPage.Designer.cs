namespace PellaRa.GUI
{
    partial class SelectDatasourceTypeWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDatasourceTypeWizardPage));
            this.wzhSelectDataSource = new IZWinForms.IZWizardHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.lbxProvider = new System.Windows.Forms.ListBox();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhSelectDataSource
            // 
            this.wzhSelectDataSource.BackColor = System.Drawing.SystemColors.Control;
            this.wzhSelectDataSource.CausesValidation = false;
            this.wzhSelectDataSource.Description = "{ Wählen Sie den Daten-Provider für den Zugriff auf die Datenquelle aus. }";
            this.wzhSelectDataSource.Image = PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhSelectDataSource, "wzhSelectDataSource");
            this.wzhSelectDataSource.Name = "wzhSelectDataSource";
            this.wzhSelectDataSource.TabStop = false;
            this.wzhSelectDataSource.Title = "{ Auswahl der Datenquelle }";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbxProvider
            // 
            this.lbxProvider.FormattingEnabled = true;
            this.hlpProvider.SetHelpKeyword(this.lbxProvider, resources.GetString("lbxProvider.HelpKeyword"));
            resources.ApplyResources(this.lbxProvider, "lbxProvider");
            this.lbxProvider.Name = "lbxProvider";
            this.hlpProvider.SetShowHelp(this.lbxProvider, ((bool)(resources.GetObject("lbxProvider.ShowHelp"))));
            this.lbxProvider.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbxProvider_MouseDoubleClick);
            // 
            // SelectDatasourceTypeWizardPage
            // 
            this.Controls.Add(this.wzhSelectDataSource);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbxProvider);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectDatasourceTypeWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SelectDatasourceTypeWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private IZWinForms.IZWizardHeader wzhSelectDataSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbxProvider;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
