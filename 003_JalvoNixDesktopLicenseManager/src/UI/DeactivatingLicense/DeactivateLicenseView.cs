/*
 * A dialog where the user enters a ticket, looks up its licenses and checks which ones to
 * deactivate. It can build its own view model or take one passed in. The checked list's own view
 * model is handed to DeactivateLicenseViewModel, and the binding source exposes that view model to
 * the designer bindings. A lookup runs once when the dialog is shown, and again on the refresh
 * button or on Return in the ticket box.
 */
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.UI.LicenseCheckedList;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using IZLocalization;
using System;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.DeactivatingLicense
{
    public partial class DeactivateLicenseView : MvvmForm
    {
        public DeactivateLicenseView()
        {
            ViewModel = MvvmUtils.CreateViewModel<DeactivateLicenseViewModel>();

            InitializeComponent();
        }

        /// <summary>
        /// This is the one-argument constructor that MvvmUtils.ShowDialog finds by reflection,
        /// since it includes non-public constructors.
        /// </summary>
        internal DeactivateLicenseView(DeactivateLicenseViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            InitializeComponent();
        }

        internal DeactivateLicenseViewModel ViewModel { get; }

        protected override void InitializeViewModel()
        {
            ViewModel.Initialize(activatedLicensesList.ViewModel);
        }

        protected override void InitializeBindings()
        {
            bindingSource1.DataSource = ViewModel;
        }

        protected override void SubscribeEvents()
        {
            refreshButton.Click += UpdateTicketInfoButton_Click;
            ticketEdit.KeyUp += TicketEdit_KeyUp;
            ViewModel.ActivatedLicenses.ItemsChanged += ActivatedLicenses_ItemsChanged;
        }

        private void ActivatedLicenses_ItemsChanged(object sender, EventArgs e)
        {
            if (ViewModel.ActivatedLicenses.Items.Count == 0)
            {
                // BeginInvoke queues the message box so that it opens after the ItemsChanged
                // handlers have returned.
                BeginInvoke((Action)(() => UIHelper.ShowInformation(IZResourceManager.GetString("LicenseManager.NoActivatedLicenses"))));
            }
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus is queued so it runs after the current Shown processing.
            BeginInvoke((Action)(() => ticketEdit.Focus()));

            await ViewModel.RefreshTicketInfoOrShowErrorAsync();
        }

        private void TicketEdit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                UpdateTicketInfoButton_Click(this, EventArgs.Empty);
        }

        private async void UpdateTicketInfoButton_Click(object sender, EventArgs e)
        {
            // Attaching the error provider here means validation errors appear only once the user
            // asks for a lookup; the lookup started in OnShown does not attach it.
            errorProvider1.DataSource = bindingSource1;

            await ViewModel.RefreshTicketInfoOrShowErrorAsync();
        }
    }
}
