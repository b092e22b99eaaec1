namespace PellaRa.GUI
{
    partial class SelectCatalogWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCatalogWizardPage));
            this.wzhSelectCatalog = new IZWinForms.IZWizardHeader();
            this.label7 = new System.Windows.Forms.Label();
            this.lbxDatabases = new System.Windows.Forms.ListBox();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // wzhSelectCatalog
            // 
            this.wzhSelectCatalog.BackColor = System.Drawing.SystemColors.Control;
            this.wzhSelectCatalog.CausesValidation = false;
            this.wzhSelectCatalog.Description = "{ Wählen Sie aus der Liste der Kataloge (Datenbanken) einen Katalog aus. }";
            this.wzhSelectCatalog.Image = PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhSelectCatalog, "wzhSelectCatalog");
            this.wzhSelectCatalog.Name = "wzhSelectCatalog";
            this.wzhSelectCatalog.TabStop = false;
            this.wzhSelectCatalog.Title = "{ Auswahl des Katalogs }";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lbxDatabases
            // 
            this.lbxDatabases.FormattingEnabled = true;
            resources.ApplyResources(this.lbxDatabases, "lbxDatabases");
            this.lbxDatabases.Name = "lbxDatabases";
            this.lbxDatabases.Sorted = true;
            this.lbxDatabases.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbxDatabases_MouseDoubleClick);
            // 
            // SelectCatalogWizardPage
            // 
            this.Controls.Add(this.lbxDatabases);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.wzhSelectCatalog);
            this.hlpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectCatalogWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SelectCatalogWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private IZWinForms.IZWizardHeader wzhSelectCatalog;
        private System.Windows.Forms.ListBox lbxDatabases;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.HelpProvider hlpProvider;
    }
}
