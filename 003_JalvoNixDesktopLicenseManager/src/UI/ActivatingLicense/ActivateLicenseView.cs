/*
 * Dialog for activating licenses from a ticket: the user types or pastes a ticket, refreshes the
 * ticket information from the server, checks licenses in the embedded list and picks a target
 * container. The enabled state of the text box and buttons comes from bindings to
 * ActivateLicenseViewModel properties. Clicks on the refresh button and Enter in the ticket box
 * call the view model's refresh. The view model is wired to the two child views' view models so it
 * can react to their changes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.UI.ActivatingLicense
{
    public class ActivateLicenseView : MvvmForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TextBox ticketEdit;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Label label2;
        private JalvoNix.Desktop.LicenseManager.UI.LicenseCheckedList.LicenseCheckedListView availableLicensesList;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button activateButton;
        private JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation.SelectContainerForActivationView selectContainerForActivationView1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.BindingSource bindingSource1;

        public ActivateLicenseView()
        {
            ViewModel = MvvmUtils.CreateViewModel<ActivateLicenseViewModel>();

            InitializeComponent();            
        }

        internal ActivateLicenseView(ActivateLicenseViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            InitializeComponent();            
        }

        internal ActivateLicenseViewModel ViewModel { get; }

        protected override void InitializeViewModel()
        {
            ViewModel.Initialize(availableLicensesList.ViewModel, selectContainerForActivationView1.ViewModel);
        }

        protected override void InitializeBindings()
        {
            // The designer binds only to the view model type; this line swaps in the live
            // instance, so Ticket and the Can* flags read real values.
            bindingSource1.DataSource = ViewModel;
        }

        protected override void SubscribeEvents()
        {
            refreshButton.Click += UpdateTicketInfoButton_Click;
            ticketEdit.KeyUp += TicketEdit_KeyUp;

            ViewModel.AvailableLicenses.ItemsChanged += AvailableLicenses_ItemsChanged;
        }

        private void AvailableLicenses_ItemsChanged(object sender, EventArgs e)
        {
            if (ViewModel.AvailableLicenses.Items.Count == 0)
            {
                // Posted with BeginInvoke so the message box opens after the list's change
                // notification has finished, instead of blocking inside it.
                BeginInvoke((Action)(() => Helpers.UIHelper.ShowInformation(IZResourceManager.GetString("LicenseManager.NoAvailableLicensesForActivation"))));
            }
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus is posted so it is applied once the form is visible. The refresh then starts
            // on its own with whatever ticket the view model already holds, such as one taken from
            // the clipboard.
            BeginInvoke((Action)(() => ticketEdit.Focus()));

            await ViewModel.RefreshTicketInfoOrShowErrorAsync();
        }
        
        private void TicketEdit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                UpdateTicketInfoButton_Click(this, EventArgs.Empty);
            }
        }

        private async void UpdateTicketInfoButton_Click(object sender, EventArgs e)
        {
            // The error provider is attached only here, so validation messages appear after the
            // first explicit refresh and not for the automatic one when the form is shown.
            errorProvider1.DataSource = bindingSource1;

            await ViewModel.RefreshTicketInfoOrShowErrorAsync();            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Ticket text is pushed to the view model on every change, so CanGetTicketInformation
        /// follows typing. The Enabled states of the text box, refresh button and activate button
        /// follow CanEditTicket, CanGetTicketInformation and CanActivate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivateLicenseView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.ticketEdit = new System.Windows.Forms.TextBox();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.refreshButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.availableLicensesList = new JalvoNix.Desktop.LicenseManager.UI.LicenseCheckedList.LicenseCheckedListView();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.activateButton = new System.Windows.Forms.Button();
            this.selectContainerForActivationView1 = new JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation.SelectContainerForActivationView();
            this.label3 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.availableLicensesList, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.selectContainerForActivationView1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.ticketEdit);
            this.flowLayoutPanel1.Controls.Add(this.refreshButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // ticketEdit
            // 
            resources.ApplyResources(this.ticketEdit, "ticketEdit");
            this.ticketEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "Ticket", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ticketEdit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanEditTicket", true));
            this.ticketEdit.Name = "ticketEdit";
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = false;
            this.bindingSource1.DataSource = typeof(ActivateLicenseViewModel);
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanGetTicketInformation", true));
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // availableLicensesList
            // 
            resources.ApplyResources(this.availableLicensesList, "availableLicensesList");
            this.availableLicensesList.Name = "availableLicensesList";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.cancelButton);
            this.flowLayoutPanel2.Controls.Add(this.activateButton);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanActivate", true));
            this.activateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            // 
            // selectContainerForActivationView1
            // 
            resources.ApplyResources(this.selectContainerForActivationView1, "selectContainerForActivationView1");
            this.selectContainerForActivationView1.Name = "selectContainerForActivationView1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ActivateLicenseView
            // 
            this.AcceptButton = this.activateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateLicenseView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
