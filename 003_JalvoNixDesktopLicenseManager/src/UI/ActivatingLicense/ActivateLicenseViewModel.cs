/*
 * Drives the ticket activation dialog: it holds the ticket text and fetches ticket information
 * from the gateway. It fills the available-licenses list with licenses marked for activation and
 * keeps the container selector in step with the checked licenses. Initialize must be called with
 * the child view models first, because the Can* properties and the event handlers dereference
 * them. Button state is recomputed through property change notifications whenever the ticket, the
 * checked items or the shared progress state changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using IZLocalization;
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.UI.LicenseCheckedList;
using JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation;
using JalvoNix.Desktop.LicenseManager.Wibu;

namespace JalvoNix.Desktop.LicenseManager.UI.ActivatingLicense
{
    internal class ActivateLicenseViewModel : BindingBase, IDataErrorInfo,
        ISupportInitialize, IDisposable
    {
        private string _ticket;

        public ActivateLicenseViewModel()
        {
        }

        internal LicenseCheckedListViewModel AvailableLicenses { get; private set; }

        internal SelectContainerForActivationViewModel Container { get; private set; }

        public void Initialize(LicenseCheckedListViewModel availableLicenses, SelectContainerForActivationViewModel container)
        {
            AvailableLicenses = availableLicenses;
            Container = container;

            SubscribeEvents();
            UpdateButtons();
        }

        private async Task RefreshTicketInfoAsync()
        {    
            // Runs after the progress form is shown, so raising the Can* notifications here
            // disables the buttons while the call runs.
            UpdateButtons();

            string url = Program.Services.Options.LicenseCentralServerAddress;
            // The gateway call runs on a pool thread, and the await resumes on the captured
            // context before UpdateUI touches the child view models.
            var ticketInformation = await Task.Run(() => WibuHelper.GetTicketInformation(Ticket, url));
            
            UpdateUI(ticketInformation);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateUI(TicketInformation ticketInformation)
        {
            BeginUpdate();

            try
            {                
                // Only licenses whose JSON has ActionActivate set are offered; if none qualify,
                // the list becomes empty.
                List<TicketLicense> actionActivateLicenses = ticketInformation.TicketLicenses.Where(lic => lic.JsonLicense.ActionActivate).ToList();

                AvailableLicenses.Update(actionActivateLicenses);

                UpdateContainer();
            }
            finally
            {
                EndUpdate();
                
                OnPropertyChanged(nameof(TicketInformation));                
                // Called in finally so that button state is refreshed even when updating the lists
                // throws.
                UpdateButtons();
            }
        }

        private void UpdateContainer()
        {
            Container.Update(AvailableLicenses.GetCheckedItems());
        }

        private void UpdateButtons()
        {
            OnPropertyChanged(nameof(CanActivate));
            OnPropertyChanged(nameof(CanEditTicket));
            OnPropertyChanged(nameof(CanGetTicketInformation));
        }

        public Task RefreshTicketInfoOrShowErrorAsync()
        {
            if (!IsValid())
            {
                // An invalid ticket returns at once, without contacting the server or showing
                // progress.
                return Task.CompletedTask;
            }

            return UIHelper.InvokeOrShowErrorAsync(RefreshTicketInfoAsync, IZResourceManager.GetString("LicenseManager.UpdatingTicketInformation"));
        }

        private void UnsubscribeEvents()
        {
            AvailableLicenses.ItemsChanged -= Licenses_ItemsChanged;
            ProgressForm.IsProgressShownChanged -= ProgressForm_IsProgressShownChanged;
        }

        private void SubscribeEvents()
        {
            AvailableLicenses.ItemsChanged += Licenses_ItemsChanged;
            ProgressForm.IsProgressShownChanged += ProgressForm_IsProgressShownChanged;
        }

        private void Licenses_ItemsChanged(object sender, EventArgs e)
        {
            UpdateContainer();
            UpdateButtons();
        }

        private void ProgressForm_IsProgressShownChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        public string this[string columnName] => Validate(columnName);
        
        public string Error { get; }

        /// <summary>
        /// Removes the handlers, including the one on the static ProgressForm event, which would
        /// otherwise keep this instance reachable.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeEvents();
        }
                
        public void BeginInit()
        {
            // Prefills the ticket from the clipboard when it holds a ticket-shaped value;
            // otherwise the ticket is set to null.
            Ticket = TicketHelper.GetTicketFromClipboard();
        }

        public void EndInit()
        {            
        }

        /// <summary>
        /// The pattern must match the whole value, so "ABCDE-12345-FGHIJ-67890-KLMNO" (29
        /// characters) passes but the same ticket followed by a trailing word fails. It allows any
        /// non-whitespace characters, which is wider than the clipboard's word-character match.
        /// </summary>
        [Required]
        [StringLength(30)]
        [RegularExpression(@"\S{5}-\S{5}-\S{5}-\S{5}-\S{5}", ErrorMessageResourceName = "TicketShoulbBeInFormat", ErrorMessageResourceType = typeof(IZLocalization.Localization.Resources.LicenseManager))]
        public string Ticket
        {
            get
            {
                return _ticket;
            }
            set
            {
                _ticket = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Requires that no operation is running, at least one license is checked and a container
        /// is selected.
        /// </summary>
        public bool CanActivate => !IsWorking
            && AvailableLicenses.GetCheckedItems().Count > 0
            && Container.CurrentItem != null;

        public bool CanEditTicket => !IsWorking;

        public bool CanGetTicketInformation => !IsWorking && !string.IsNullOrEmpty(Ticket);

        /// <summary>
        /// Reads the shared progress form state, so any operation that shows progress elsewhere
        /// also disables these actions.
        /// </summary>
        public bool IsWorking => ProgressForm.IsProgressShown;
    }
}
