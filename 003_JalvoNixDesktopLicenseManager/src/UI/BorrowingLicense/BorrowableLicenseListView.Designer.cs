using System.ComponentModel;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    public partial class BorrowableLicenseListView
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BorrowableLicenseListView));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serverDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.containerDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.expiresDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.borrowedCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.availableCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usedCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.serverDataGridViewTextBoxColumn,
            this.containerDataGridViewTextBoxColumn,
            this.expiresDataGridViewTextBoxColumn,
            this.totalCountDataGridViewTextBoxColumn,
            this.borrowedCountDataGridViewTextBoxColumn,
            this.availableCountDataGridViewTextBoxColumn,
            this.usedCountDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.itemsBindingSource;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // serverDataGridViewTextBoxColumn
            // 
            this.serverDataGridViewTextBoxColumn.DataPropertyName = "Server";
            resources.ApplyResources(this.serverDataGridViewTextBoxColumn, "serverDataGridViewTextBoxColumn");
            this.serverDataGridViewTextBoxColumn.Name = "serverDataGridViewTextBoxColumn";
            this.serverDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // containerDataGridViewTextBoxColumn
            // 
            this.containerDataGridViewTextBoxColumn.DataPropertyName = "Container";
            resources.ApplyResources(this.containerDataGridViewTextBoxColumn, "containerDataGridViewTextBoxColumn");
            this.containerDataGridViewTextBoxColumn.Name = "containerDataGridViewTextBoxColumn";
            this.containerDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // expiresDataGridViewTextBoxColumn
            // 
            this.expiresDataGridViewTextBoxColumn.DataPropertyName = "Expires";
            resources.ApplyResources(this.expiresDataGridViewTextBoxColumn, "expiresDataGridViewTextBoxColumn");
            this.expiresDataGridViewTextBoxColumn.Name = "expiresDataGridViewTextBoxColumn";
            this.expiresDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // totalCountDataGridViewTextBoxColumn
            // 
            this.totalCountDataGridViewTextBoxColumn.DataPropertyName = "TotalCount";
            resources.ApplyResources(this.totalCountDataGridViewTextBoxColumn, "totalCountDataGridViewTextBoxColumn");
            this.totalCountDataGridViewTextBoxColumn.Name = "totalCountDataGridViewTextBoxColumn";
            this.totalCountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // borrowedCountDataGridViewTextBoxColumn
            // 
            this.borrowedCountDataGridViewTextBoxColumn.DataPropertyName = "BorrowedCount";
            resources.ApplyResources(this.borrowedCountDataGridViewTextBoxColumn, "borrowedCountDataGridViewTextBoxColumn");
            this.borrowedCountDataGridViewTextBoxColumn.Name = "borrowedCountDataGridViewTextBoxColumn";
            this.borrowedCountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // availableCountDataGridViewTextBoxColumn
            // 
            this.availableCountDataGridViewTextBoxColumn.DataPropertyName = "AvailableCount";
            resources.ApplyResources(this.availableCountDataGridViewTextBoxColumn, "availableCountDataGridViewTextBoxColumn");
            this.availableCountDataGridViewTextBoxColumn.Name = "availableCountDataGridViewTextBoxColumn";
            this.availableCountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // usedCountDataGridViewTextBoxColumn
            // 
            this.usedCountDataGridViewTextBoxColumn.DataPropertyName = "UsedCount";
            resources.ApplyResources(this.usedCountDataGridViewTextBoxColumn, "usedCountDataGridViewTextBoxColumn");
            this.usedCountDataGridViewTextBoxColumn.Name = "usedCountDataGridViewTextBoxColumn";
            this.usedCountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // itemsBindingSource
            // 
            this.itemsBindingSource.AllowNew = false;
            this.itemsBindingSource.DataSource = typeof(BorrowableLicenseListItem);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "BorrowableLicenseListView";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DataGridView dataGridView1;
        private BindingSource itemsBindingSource;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn serverDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn containerDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn expiresDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn totalCountDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn borrowedCountDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn availableCountDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn usedCountDataGridViewTextBoxColumn;
    }
}
