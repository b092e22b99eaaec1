namespace JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation
{
    partial class SelectContainerForActivationView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectContainerForActivationView));
            this.containerList = new System.Windows.Forms.ComboBox();
            this.statusDisplay = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerList
            // 
            resources.ApplyResources(this.containerList, "containerList");
            this.containerList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.containerList.FormattingEnabled = true;
            this.containerList.Name = "containerList";
            // 
            // statusDisplay
            // 
            resources.ApplyResources(this.statusDisplay, "statusDisplay");
            this.statusDisplay.ForeColor = System.Drawing.SystemColors.GrayText;
            this.statusDisplay.Name = "statusDisplay";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.containerList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.statusDisplay, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SelectContainerForActivationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SelectContainerForActivationView";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox containerList;
        private System.Windows.Forms.Label statusDisplay;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
