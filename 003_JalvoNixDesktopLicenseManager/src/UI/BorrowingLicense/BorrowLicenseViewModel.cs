using System;
using System.ComponentModel;
using System.Threading.Tasks;
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    /// <summary>
    /// View model of the borrow dialog: the borrowable licences of the network servers (filtered
    /// by name), the local container to borrow into, and the borrow end, limited by the licence's
    /// maximum borrow period.
    /// </summary>
    internal class BorrowLicenseViewModel : BindingBase, IDisposable
    {
        /// <summary>
        /// The longest borrow period the runtime accepts: 365 days.
        /// </summary>
        internal static readonly TimeSpan LongestBorrowPeriod = TimeSpan.FromSeconds(31536000);

        private string _filter;

        internal BorrowableLicenseListViewModel AvailableLicenses { get; private set; }

        internal SelectContainerForActivationViewModel Container { get; private set; }

        internal DateTimeEditViewModel BorrowEndEdit { get; private set; }

        /// <summary>
        /// Must run before any Can* getter or refresh, since those read the child view models.
        /// </summary>
        public void Initialize(BorrowableLicenseListViewModel availableLicenses, SelectContainerForActivationViewModel container, DateTimeEditViewModel borrowEnd)
        {
            AvailableLicenses = availableLicenses ?? throw new ArgumentNullException(nameof(availableLicenses));
            Container = container ?? throw new ArgumentNullException(nameof(container));
            BorrowEndEdit = borrowEnd ?? throw new ArgumentNullException(nameof(borrowEnd));

            AvailableLicenses.FilterFactory = () => Filter;

            // The local containers, with the entry for creating one first.
            Container.Update();

            SubscribeEvents();
            UpdateBorrowPeriod();
            UpdateButtons();
        }

        private async Task RefreshAvailableLicensesAsync()
        {
            UpdateButtons();

            // The network servers are searched on a worker thread; the list is filled back on the
            // UI thread.
            var licenses = await Task.Run(() => WibuHelper.GetRemoteBorrowableLicenses());
            AvailableLicenses.Update(licenses);

            UpdateButtons();
        }

        public Task RefreshAvailableLicensesOrShowErrorAsync()
        {
            return UIHelper.InvokeOrShowErrorAsync(RefreshAvailableLicensesAsync, IZResourceManager.GetString("LicenseManager.UpdatingContainerList"));
        }

        /// <summary>
        /// Checks the borrow end against now and the licence's longest borrow period; shows the
        /// reason when it does not fit.
        /// </summary>
        public bool ValidateBorrowTimeOrShowMessage()
        {
            string error = BorrowEndEdit.ValidateValue();
            if (string.IsNullOrEmpty(error))
            {
                return true;
            }

            UIHelper.ShowError(error);
            return false;
        }

        /// <summary>
        /// The period of the selected licence: its own maximum when it has one, never more than
        /// the runtime's longest period.
        /// </summary>
        private void UpdateBorrowPeriod()
        {
            uint maxBorrowSeconds = AvailableLicenses.CurrentItem?.License?.CmLicense.MaxBorrowSeconds ?? 0;
            TimeSpan period = maxBorrowSeconds > 0 ? TimeSpan.FromSeconds(maxBorrowSeconds) : LongestBorrowPeriod;
            BorrowEndEdit.MaximumPeriod = period < LongestBorrowPeriod ? period : LongestBorrowPeriod;
        }

        private void UpdateButtons()
        {
            OnPropertyChanged(nameof(CanRefreshAvailableLicenses));
            OnPropertyChanged(nameof(CanEditFilter));
            OnPropertyChanged(nameof(CanBorrow));
        }

        private void SubscribeEvents()
        {
            AvailableLicenses.CurrentItemChanged += AvailableLicenses_CurrentItemChanged;
            Container.CurrentItemChanged += Container_CurrentItemChanged;
            BorrowEndEdit.PropertyChanged += BorrowEndEdit_PropertyChanged;
            ProgressForm.IsProgressShownChanged += ProgressForm_IsProgressShownChanged;
        }

        private void UnsubscribeEvents()
        {
            if (AvailableLicenses == null)
            {
                return;
            }

            AvailableLicenses.CurrentItemChanged -= AvailableLicenses_CurrentItemChanged;
            Container.CurrentItemChanged -= Container_CurrentItemChanged;
            BorrowEndEdit.PropertyChanged -= BorrowEndEdit_PropertyChanged;
            ProgressForm.IsProgressShownChanged -= ProgressForm_IsProgressShownChanged;
        }

        private void AvailableLicenses_CurrentItemChanged(object sender, EventArgs e)
        {
            UpdateBorrowPeriod();
            UpdateButtons();
        }

        private void Container_CurrentItemChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void BorrowEndEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DateTimeEditViewModel.Value))
            {
                UpdateButtons();
            }
        }

        private void ProgressForm_IsProgressShownChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Detaches from the static ProgressForm event, which would otherwise keep this instance
        /// alive.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeEvents();
        }

        /// <summary>
        /// Name filter of the licence list; two characters or more filter it.
        /// </summary>
        public string Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                AvailableLicenses?.Update();
                OnPropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// The chosen borrow end in local time; null while none is set.
        /// </summary>
        public DateTime? BorrowEnd => BorrowEndEdit?.Value;

        public bool CanRefreshAvailableLicenses => !IsWorking;

        public bool CanEditFilter => !IsWorking;

        /// <summary>
        /// True only when idle, with a licence, a target container and a borrow end chosen.
        /// </summary>
        public bool CanBorrow => !IsWorking
            && AvailableLicenses?.CurrentItem != null
            && Container?.CurrentItem != null
            && BorrowEnd.HasValue;

        public bool IsWorking => ProgressForm.IsProgressShown;
    }
}
