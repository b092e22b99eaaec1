namespace PellaRa.GUI
{
    partial class SelectGalvelioProjectWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectGalvelioProjectWizardPage));
            this.wzhSelectTableOrView = new IZWinForms.IZWizardHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.hlpProvider = new System.Windows.Forms.HelpProvider();
            this.label1 = new System.Windows.Forms.Label();
            this.clbProjects = new System.Windows.Forms.CheckedListBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // wzhSelectTableOrView
            // 
            this.wzhSelectTableOrView.BackColor = System.Drawing.SystemColors.Control;
            this.wzhSelectTableOrView.CausesValidation = false;
            this.wzhSelectTableOrView.Description = "{ Wählen Sie das GALVELIO-Projekt aus, das für die Datenbank-Abfrage relevant ist. }";
            this.wzhSelectTableOrView.Image = global::PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhSelectTableOrView, "wzhSelectTableOrView");
            this.wzhSelectTableOrView.Name = "wzhSelectTableOrView";
            this.wzhSelectTableOrView.TabStop = false;
            this.wzhSelectTableOrView.Title = "{ Auswahl des GALVELIO-Projekts }";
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
            this.hlpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // clbProjects
            // 
            this.clbProjects.CheckOnClick = true;
            this.clbProjects.FormattingEnabled = true;
            resources.ApplyResources(this.clbProjects, "clbProjects");
            this.clbProjects.Name = "clbProjects";
            this.clbProjects.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbProjects_ItemCheck);
            this.clbProjects.SelectedIndexChanged += new System.EventHandler(this.clbProjects_SelectedIndexChanged);
            // 
            // txtDescription
            // 
            this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            // 
            // SelectGalvelioProjectWizardPage
            // 
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.clbProjects);
            this.Controls.Add(this.wzhSelectTableOrView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.hlpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectGalvelioProjectWizardPage";
            this.hlpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SelectGalvelioProjectWizardPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IZWinForms.IZWizardHeader wzhSelectTableOrView;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.HelpProvider hlpProvider;
        private System.Windows.Forms.CheckedListBox clbProjects;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label1;
    }
}
