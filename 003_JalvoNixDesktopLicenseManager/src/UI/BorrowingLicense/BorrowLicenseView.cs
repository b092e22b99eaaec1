/*
 * Runs the license borrowing dialog around a BorrowLicenseViewModel, which is given the view
 * models of the embedded license list, container picker and end-date editor so it can coordinate
 * them. The designer's binding source is pointed at that view model, so the filter text and the
 * Enabled state of the buttons follow its properties. Available licenses are loaded when the form
 * is shown and reloaded on the refresh button or Enter in the filter box. Closing with OK is
 * blocked until the borrow time passes validation.
 */
using System;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    public partial class BorrowLicenseView : MvvmForm
    {
        /// <summary>
        /// The view model is created before InitializeComponent, so it already exists when the
        /// child controls are built.
        /// </summary>
        public BorrowLicenseView()
        {
            this.ViewModel = MvvmUtils.CreateViewModel<BorrowLicenseViewModel>();
            this.InitializeComponent();
        }

        /// <summary>
        /// Lets a caller supply its own view model; null is rejected here instead of failing later
        /// in InitializeViewModel.
        /// </summary>
        internal BorrowLicenseView(BorrowLicenseViewModel viewModel)
        {
            this.ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            this.InitializeComponent();
        }

        internal BorrowLicenseViewModel ViewModel { get; }

        protected override void InitializeViewModel()
        {
            // The child views create their view models in their own constructors, so
            // InitializeComponent must have run before this call.
            this.ViewModel.Initialize(this.availableLicensesList.ViewModel, this.selectContainerForActivationView1.ViewModel, this.borrowEndEdit.ViewModel);
        }

        protected override void InitializeBindings()
        {
            // Replaces the type placeholder set by the designer with the live instance, so bound
            // properties such as CanBorrow and Filter now read real values.
            this.bindingSource1.DataSource = this.ViewModel;
        }

        protected override void SubscribeEvents()
        {
            this.refreshButton.Click += this.UpdateTicketInfoButton_Click;
            this.filterEdit.KeyUp += this.TicketEdit_KeyUp;
            this.filterEdit.KeyDown += this.FilterEdit_KeyDown;
            this.ViewModel.AvailableLicenses.AllItemsChanged += this.AvailableLicenses_AllItemsChanged;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Matches Ctrl+F only; Ctrl+Shift+F fails because the modifiers must equal Control
            // exactly. The key is still passed on to the base class.
            if ((keyData & Keys.KeyCode) == Keys.F && (keyData & Keys.Modifiers) == Keys.Control)
            {
                this.filterEdit.Focus();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel and the close box end the dialog without validating.
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            if (!this.ViewModel.ValidateBorrowTimeOrShowMessage())
            {
                // Keeps the dialog open so the user can correct the end time.
                e.Cancel = true;
            }

            base.OnFormClosing(e);
        }

        private void AvailableLicenses_AllItemsChanged(object sender, EventArgs e)
        {
            // Uses the count of all items, not the filtered ones, so a filter that hides every row
            // does not show the message.
            if (this.ViewModel.AvailableLicenses.AllItemsCount == 0)
            {
                // Posted to the message queue so the message box waits until the current update,
                // which refills the list after this event, has finished.
                BeginInvoke(new Action(() => UIHelper.ShowInformation(IZResourceManager.GetString("LicenseManager.NoAvailableLicensesForBorrowing"))));
            }
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Beim ersten Anzeigen der Form das Filterfeld aktivieren, damit der Benutzer direkt
            // loslegen kann.
            this.BeginInvoke(new Action(() => this.filterEdit.Focus()));

            // Runs after the focus request has been queued.
            await this.ViewModel.RefreshAvailableLicensesOrShowErrorAsync();
        }

        private void TicketEdit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the filter box reloads, exactly like the refresh button.
                this.UpdateTicketInfoButton_Click(this, EventArgs.Empty);
            }
        }

        private void FilterEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                // Up or Down hands focus to the list so a row can be picked with the arrow keys.
                this.availableLicensesList.Focus();
            }
        }


        private async void UpdateTicketInfoButton_Click(object sender, EventArgs e)
        {
            // errorProvider1 has no data source until this runs, so binding errors appear only
            // after a refresh has been requested.
            this.errorProvider1.DataSource = this.bindingSource1;

            await this.ViewModel.RefreshAvailableLicensesOrShowErrorAsync();
        }
    }
}
