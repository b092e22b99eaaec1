/*
 * Holds the deactivation state: the ticket, taken from the selected License or typed in, and the
 * checked list of that ticket's licenses that can be deactivated. A refresh validates the ticket,
 * then fetches ticket information from the central server on a worker thread. It keeps only
 * licenses flagged for deactivation in the same container as License. The Can* flags depend on the
 * progress form and on the checked items, so they are re-announced after every ticket, list or
 * progress change. Initialize must run first because it sets ActivatedLicenses, and Dispose
 * removes the handlers it adds.
 */
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.Properties;
using JalvoNix.Desktop.LicenseManager.UI.LicenseCheckedList;
using JalvoNix.Desktop.LicenseManager.Wibu;
using IZLocalization;
using IZLocalization.Localization.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace JalvoNix.Desktop.LicenseManager.UI.DeactivatingLicense
{
    internal class DeactivateLicenseViewModel
        : BindingBase, System.ComponentModel.IDataErrorInfo, IDisposable
    {
        private string _ticket;
        private SystemLicense _license;

        public DeactivateLicenseViewModel()
        {}

        internal LicenseCheckedListViewModel ActivatedLicenses { get; private set; }

        public void Initialize(LicenseCheckedListViewModel activatedLicenses)
        {
            ActivatedLicenses = activatedLicenses;

            SubscribeEvents();
            UpdateButtons();
        }

        private async Task RefreshTicketInfoAsync()
        {
            UpdateButtons();

            var url = Program.Services.Options.LicenseCentralServerAddress;
            // The lookup uses the raw SecretTicket, not the masked Ticket, and runs on a
            // thread-pool thread.
            var ticketInformation = await Task.Run(() => WibuHelper.GetTicketInformation(SecretTicket, url));
            UpdateUI(ticketInformation);
        }

        /// <summary>
        /// Synchronized takes a lock on the instance, so two overlapping refreshes cannot
        /// interleave their list updates.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateUI(TicketInformation ticketInformation)
        {
            BeginUpdate();

            try
            {
                var activatedLicenses = ticketInformation.TicketLicenses
                    .Where(IsMatchingLicense)
                    .ToList();

                ActivatedLicenses.Update(activatedLicenses);
            }
            finally
            {
                // The notifications sit in finally, so bound controls refresh even when filtering
                // or the list update throws.
                EndUpdate();

                OnPropertyChanged(nameof(TicketInformation));
                UpdateButtons();
            }
        }

        private void UpdateButtons()
        {
            OnPropertyChanged(nameof(CanDeactivate));
            OnPropertyChanged(nameof(CanEditTicket));
            OnPropertyChanged(nameof(CanGetTicketInformation));
        }

        private void UpdateTicket()
        {
            Ticket = License?.Ticket;
        }

        /// <summary>
        /// Keeps a ticket license only when ActionDeactivate is set and its CmContainer equals the
        /// selected License's container Id. License must be set before a refresh, because it is
        /// read here with no null check.
        /// </summary>
        private bool IsMatchingLicense(TicketLicense license)
        {
            if (!license.JsonLicense.ActionDeactivate)
                return false;

            if (!License.Container.Id.Equals(license.JsonLicense.CmContainer))
                return false;

            return true;
        }

        public Task RefreshTicketInfoOrShowErrorAsync()
        {
            // When IsValid fails, a completed task is returned, so there is no lookup and no error
            // dialog.
            if (!IsValid())
                return Task.CompletedTask;

            return UIHelper.InvokeOrShowErrorAsync(RefreshTicketInfoAsync, IZResourceManager.GetString("LicenseManager.UpdatingTicketInformation"));
        }

        private void UnsubscribeEvents()
        {
            ActivatedLicenses.ItemsChanged -= Licenses_ItemsChanged;
            ProgressForm.IsProgressShownChanged -= ProgressForm_IsProgressShownChanged;
        }

        private void SubscribeEvents()
        {
            ActivatedLicenses.ItemsChanged += Licenses_ItemsChanged;
            ProgressForm.IsProgressShownChanged += ProgressForm_IsProgressShownChanged;
        }

        private void Licenses_ItemsChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void ProgressForm_IsProgressShownChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// This is the IDataErrorInfo indexer; it returns Validate's message for the named
        /// property.
        /// </summary>
        public string this[string columnName] => Validate(columnName);

        public string Error { get; }

        public void Dispose()
        {
            UnsubscribeEvents();
        }

        /// <summary>
        /// The expected form is five groups of five non-whitespace characters joined by hyphens,
        /// for example ABCDE-FGHIJ-KLMNO-PQRST-UVWXY, which is 29 characters and fits the 30 limit.
        /// </summary>
        [Required]
        [StringLength(30)]
        [RegularExpression("\\S{5}-\\S{5}-\\S{5}-\\S{5}-\\S{5}", ErrorMessageResourceType = typeof(IZLocalization.Localization.Resources.LicenseManager), ErrorMessageResourceName = "TicketShoulbBeInFormat")]
        public string Ticket
        {
            get => TicketHelper.Obfuscate(_ticket);
            set
            {
                // The masked text is what the box shows, not a new ticket; a binding that writes
                // the shown text back (Mono's does) must not replace the licence's ticket with it.
                if (_ticket != null && value == Ticket)
                    return;

                _ticket = value;
                UpdateButtons();
            }
        }

        internal string SecretTicket => _ticket;

        public SystemLicense License
        {
            get => _license;
            set
            {
                _license = value;
                // Selecting a license copies its ticket into Ticket, and that setter re-announces
                // the Can* flags.
                UpdateTicket();

                OnPropertyChanged(nameof(License));
            }
        }

        /// <summary>
        /// This reads ActivatedLicenses, so it needs Initialize to have run.
        /// </summary>
        public bool CanDeactivate => !IsWorking && ActivatedLicenses.GetCheckedItems().Count > 0;

        public bool CanEditTicket => !IsWorking;

        /// <summary>
        /// A value ending in "xxxxx" is treated as masked text and cannot be looked up.
        /// </summary>
        public bool CanGetTicketInformation => !IsWorking && !String.IsNullOrEmpty(SecretTicket) && !SecretTicket.EndsWith("xxxxx");

        /// <summary>
        /// Every Can* flag derives from this, which is why IsProgressShownChanged triggers
        /// UpdateButtons.
        /// </summary>
        public bool IsWorking => ProgressForm.IsProgressShown;
    }
}
