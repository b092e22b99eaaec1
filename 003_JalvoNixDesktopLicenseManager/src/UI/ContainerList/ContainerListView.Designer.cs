using System.ComponentModel;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.ContainerList
{
    partial class ContainerListView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListView containerList;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader productCodeColumnHeader;
        private ColumnHeader maintenancePeriodEndColumnHeader;
        private ColumnHeader licenseQuantityColumnHeader;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerListView));
            this.containerList = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.productCodeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.maintenancePeriodEndColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.licenseQuantityColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // containerList
            // 
            this.containerList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.productCodeColumnHeader,
            this.maintenancePeriodEndColumnHeader,
            this.licenseQuantityColumnHeader});
            resources.ApplyResources(this.containerList, "containerList");
            this.containerList.FullRowSelect = true;
            this.containerList.Name = "containerList";
            this.containerList.UseCompatibleStateImageBehavior = false;
            this.containerList.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
            // 
            // productCodeColumnHeader
            // 
            resources.ApplyResources(this.productCodeColumnHeader, "productCodeColumnHeader");
            // 
            // maintenancePeriodEndColumnHeader
            // 
            resources.ApplyResources(this.maintenancePeriodEndColumnHeader, "maintenancePeriodEndColumnHeader");
            // 
            // licenseQuantityColumnHeader
            // 
            resources.ApplyResources(this.licenseQuantityColumnHeader, "licenseQuantityColumnHeader");
            // 
            // ContainerListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerList);
            this.Name = "ContainerListView";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
