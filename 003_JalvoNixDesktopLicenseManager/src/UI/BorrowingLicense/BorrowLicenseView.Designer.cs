using System.ComponentModel;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    partial class BorrowLicenseView
    {
        /// <summary>
        /// Erforderliche Designervariable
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BorrowLicenseView));
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.availableLicensesGroupBox = new System.Windows.Forms.GroupBox();
            this.availableLicensesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.availableLicensesList = new BorrowableLicenseListView();
            this.filterFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.refreshButton = new System.Windows.Forms.Button();
            this.filterEdit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.localContainerGroupBox = new System.Windows.Forms.GroupBox();
            this.selectContainerForActivationView1 = new JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation.SelectContainerForActivationView();
            this.borrowEndGroupBox = new System.Windows.Forms.GroupBox();
            this.borrowEndEdit = new DateTimeEditView();
            this.buttonsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.borrowButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.mainTableLayoutPanel.SuspendLayout();
            this.availableLicensesGroupBox.SuspendLayout();
            this.availableLicensesTableLayoutPanel.SuspendLayout();
            this.filterFlowLayoutPanel.SuspendLayout();
            this.localContainerGroupBox.SuspendLayout();
            this.borrowEndGroupBox.SuspendLayout();
            this.buttonsFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = false;
            this.bindingSource1.DataSource = typeof(BorrowLicenseViewModel);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.availableLicensesGroupBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.localContainerGroupBox, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.borrowEndGroupBox, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.buttonsFlowLayoutPanel, 0, 3);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // availableLicensesGroupBox
            // 
            this.availableLicensesGroupBox.Controls.Add(this.availableLicensesTableLayoutPanel);
            resources.ApplyResources(this.availableLicensesGroupBox, "availableLicensesGroupBox");
            this.availableLicensesGroupBox.Name = "availableLicensesGroupBox";
            this.availableLicensesGroupBox.TabStop = false;
            // 
            // availableLicensesTableLayoutPanel
            // 
            resources.ApplyResources(this.availableLicensesTableLayoutPanel, "availableLicensesTableLayoutPanel");
            this.availableLicensesTableLayoutPanel.Controls.Add(this.availableLicensesList, 0, 1);
            this.availableLicensesTableLayoutPanel.Controls.Add(this.filterFlowLayoutPanel, 0, 0);
            this.availableLicensesTableLayoutPanel.Name = "availableLicensesTableLayoutPanel";
            // 
            // availableLicensesList
            // 
            resources.ApplyResources(this.availableLicensesList, "availableLicensesList");
            this.availableLicensesList.Name = "availableLicensesList";
            // 
            // filterFlowLayoutPanel
            // 
            this.filterFlowLayoutPanel.Controls.Add(this.refreshButton);
            this.filterFlowLayoutPanel.Controls.Add(this.filterEdit);
            this.filterFlowLayoutPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.filterFlowLayoutPanel, "filterFlowLayoutPanel");
            this.filterFlowLayoutPanel.Name = "filterFlowLayoutPanel";
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanRefreshAvailableLicenses", true));
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.UseVisualStyleBackColor = true;
            // 
            // filterEdit
            // 
            resources.ApplyResources(this.filterEdit, "filterEdit");
            this.filterEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "Filter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.filterEdit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanEditFilter", true));
            this.filterEdit.Name = "filterEdit";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // localContainerGroupBox
            // 
            this.localContainerGroupBox.Controls.Add(this.selectContainerForActivationView1);
            resources.ApplyResources(this.localContainerGroupBox, "localContainerGroupBox");
            this.localContainerGroupBox.Name = "localContainerGroupBox";
            this.localContainerGroupBox.TabStop = false;
            // 
            // selectContainerForActivationView1
            // 
            resources.ApplyResources(this.selectContainerForActivationView1, "selectContainerForActivationView1");
            this.selectContainerForActivationView1.Name = "selectContainerForActivationView1";
            // 
            // borrowEndGroupBox
            // 
            this.borrowEndGroupBox.Controls.Add(this.borrowEndEdit);
            resources.ApplyResources(this.borrowEndGroupBox, "borrowEndGroupBox");
            this.borrowEndGroupBox.Name = "borrowEndGroupBox";
            this.borrowEndGroupBox.TabStop = false;
            // 
            // borrowEndEdit
            // 
            resources.ApplyResources(this.borrowEndEdit, "borrowEndEdit");
            this.borrowEndEdit.Name = "borrowEndEdit";
            // 
            // buttonsFlowLayoutPanel
            // 
            resources.ApplyResources(this.buttonsFlowLayoutPanel, "buttonsFlowLayoutPanel");
            this.buttonsFlowLayoutPanel.Controls.Add(this.cancelButton);
            this.buttonsFlowLayoutPanel.Controls.Add(this.borrowButton);
            this.buttonsFlowLayoutPanel.Name = "buttonsFlowLayoutPanel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // borrowButton
            // 
            this.borrowButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanBorrow", true));
            this.borrowButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.borrowButton, "borrowButton");
            this.borrowButton.Name = "borrowButton";
            this.borrowButton.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BorrowLicenseView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.availableLicensesGroupBox.ResumeLayout(false);
            this.availableLicensesTableLayoutPanel.ResumeLayout(false);
            this.filterFlowLayoutPanel.ResumeLayout(false);
            this.filterFlowLayoutPanel.PerformLayout();
            this.localContainerGroupBox.ResumeLayout(false);
            this.borrowEndGroupBox.ResumeLayout(false);
            this.buttonsFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private BindingSource bindingSource1;
        private ErrorProvider errorProvider1;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.GroupBox availableLicensesGroupBox;
        private System.Windows.Forms.TableLayoutPanel availableLicensesTableLayoutPanel;
        private BorrowableLicenseListView availableLicensesList;
        private System.Windows.Forms.FlowLayoutPanel filterFlowLayoutPanel;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.TextBox filterEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox localContainerGroupBox;
        private UI.SelectContainerForActivation.SelectContainerForActivationView selectContainerForActivationView1;
        private System.Windows.Forms.GroupBox borrowEndGroupBox;
        private DateTimeEditView borrowEndEdit;
        private System.Windows.Forms.FlowLayoutPanel buttonsFlowLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button borrowButton;
    }
}
