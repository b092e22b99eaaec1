/*
 * Drives the container list window: it holds a bindable list of license containers, the selected
 * license and the enabled state of each command button. Most user actions follow one path: an
 * *OrShowErrorAsync method asks a question or shows a dialog, a Create*Handler method turns that
 * state and the program options into a handler config, the handler's Execute runs on a worker
 * thread through Task.Run, and the container list is then reread and rebuilt. The Can* properties
 * are computed from the static ProgressForm state and the current license, and UpdateButtons
 * publishes their changes. The constructor subscribes to a static event, so Dispose must be called
 * to release it.
 */
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.Options;
using JalvoNix.Desktop.LicenseManager.UI.ActivatingLicense;
using JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense;
using JalvoNix.Desktop.LicenseManager.UI.DeactivatingLicense;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using JalvoNix.Desktop.LicenseManager.UI.SelectContainerForActivation;
using JalvoNix.Desktop.LicenseManager.Wibu;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;
using IZLocalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using WibuHelper = JalvoNix.Desktop.LicenseManager.Helpers.WibuHelper;

namespace JalvoNix.Desktop.LicenseManager.UI.ContainerList
{
    internal class ContainerListViewModel : BindingBase, IDisposable
    {
        #region Instanzkonstruktoren

        public ContainerListViewModel()
        {
            this.Containers = new System.ComponentModel.BindingList<ContainerItem>();
            // The static event keeps a reference to this instance until Dispose removes the
            // handler.
            this.SubscriveEvents();
        }

        #endregion Instanzkonstruktoren

        #region Instanzmethoden

        /// <summary>
        /// Only publishes the initial button states; Containers stays empty until one of the update
        /// or synchronization methods runs.
        /// </summary>
        internal void Initialize()
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Called on a worker thread by UpdateContainersAsync; ToList makes the whole enumeration
        /// finish there, whatever kind of sequence the helper returns, and the result is a
        /// read-only snapshot.
        /// </summary>
        System.Collections.Generic.IList<SystemContainer> GetSystemContainersCore()
        {
            Program.Services.Log.AppendLine("System-Kontainer auslesen...");
            return WibuHelper.GetSystemContainers(false, true).ToList().AsReadOnly();
        }

        /// <summary>
        /// The read runs on the thread pool and UpdateContainers runs in the continuation after the
        /// await. Every action method ends with this call so that the list reflects the changed
        /// containers.
        /// </summary>
        async System.Threading.Tasks.Task UpdateContainersAsync()
        {
            var containers = await System.Threading.Tasks.Task.Run(() => this.GetSystemContainersCore());
            this.UpdateContainers(containers);
        }

        /// <summary>
        /// Passes neither an error sink nor a confirmation callback.
        /// </summary>
        public System.Threading.Tasks.Task SynchronizeContainersAsync()
        {
            return this.SynchronizeContainersCoreAsync(default(IErrorSink), default(System.Func<string, bool>));
        }

        /// <summary>
        /// Builds the handler config from the program options plus the two optional hooks, runs
        /// synchronization on a worker thread and then rereads the containers. Exceptions from
        /// Execute or from the reread reach the caller through the awaits.
        /// </summary>
        public async System.Threading.Tasks.Task SynchronizeContainersCoreAsync(IErrorSink errorSink = null, Func<string, bool> confirmContainerSynchronization = null)
        {
            var c = Program.Services.Options;
            var config = new SynchronizationHandlerConfig
            {
                CmActId = c.CodeMeterActId,
                ConfirmUpdate = confirmContainerSynchronization,
                ErrorLog = errorSink,
                FirmCode = c.FirmCode,
                ServerUrl = c.LicenseCentralServerAddress,
                Log = Program.Services.Log,
            };
            // The handler is constructed inside the worker task, so its constructor also runs off
            // the calling thread.
            await System.Threading.Tasks.Task.Run(() =>
            {
                var handler = new SynchronizationHandler(config);
                handler.Execute();
            });
            await this.UpdateContainersAsync();
        }

        public async System.Threading.Tasks.Task DeleteExpiredLicensesAsync()
        {
            var handler = this.CreateDeletingExpiredLicensesHandler();
            if (handler == null)
            {
                return;
            }

            await System.Threading.Tasks.Task.Run(() =>
            {
                handler.Execute();
            });
            await this.UpdateContainersAsync();
        }

        public async System.Threading.Tasks.Task ActivateLicenseAsync(ActivateLicenseViewModel activateLicenseViewModel)
        {
            var handler = this.CreateActivationHandler(activateLicenseViewModel);
            // A null handler means the dialog gave no target container or no checked ticket
            // license; the method returns without running anything or refreshing the list.
            if (handler == null)
            {
                return;
            }

            await System.Threading.Tasks.Task.Run(() =>
            {
                handler.Execute();
            });
            await this.UpdateContainersAsync();
        }

        public async System.Threading.Tasks.Task DeactivateLicenseAsync(DeactivateLicenseViewModel deactivateLicenseViewModel)
        {
            // Null when nothing is checked in the dialog or no license is selected in the list;
            // nothing runs then.
            var handler = this.CreateDectivationHandler(deactivateLicenseViewModel);
            if (handler == null)
            {
                return;
            }

            await System.Threading.Tasks.Task.Run(() =>
            {
                handler.Execute();
            });
            await this.UpdateContainersAsync();
        }

        public async System.Threading.Tasks.Task BorrowLicenseAsync(BorrowLicenseViewModel borrowLicenseViewModel)
        {
            var handler = this.CreateBorrowingHandler(borrowLicenseViewModel);
            if (handler == null)
            {
                return;
            }

            await System.Threading.Tasks.Task.Run(() =>
            {
                handler.Execute();
            });
            await this.UpdateContainersAsync();
        }

        /// <summary>
        /// The license goes straight into the returning handler; there is no dialog state to check
        /// here.
        /// </summary>
        public async System.Threading.Tasks.Task ReturnLicenseAsync(SystemLicense license)
        {
            var handler = this.CreateReturningHandler(license);
            if (handler == null)
            {
                return;
            }

            await System.Threading.Tasks.Task.Run(() =>
            {
                handler.Execute();
            });
            await this.UpdateContainersAsync();
        }

        /// <summary>
        /// MethodImplOptions.Synchronized locks the instance for the whole call, so two rebuilds
        /// finishing together cannot interleave their Clear and Add steps.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void UpdateContainers(System.Collections.Generic.ICollection<SystemContainer> containers)
        {
            // Suspends per-item ListChanged events so bound controls are not redrawn once per
            // container. Setting the flag back to true raises nothing by itself; the
            // PropertyChanged for Containers at the end is the only notification.
            this.Containers.RaiseListChangedEvents = false;
            {
                this.Containers.Clear();
                foreach (var container in containers)
                {
                    var c = new ContainerItem(container);
                    // LicenseItems are created anew on every rebuild, each with a new Id, so ids
                    // taken from an earlier rebuild no longer match in SelectLicense.
                    var licenses = container.Licenses.Select(lic => new LicenseItem(lic));
                    c.Licenses.AddRange(licenses);
                    // A container without licenses still gets one row: the shared static
                    // NullLicenseItem, which is the same instance in every empty container's
                    // collection.
                    if (container.Licenses.Count == 0)
                    {
                        c.Licenses.Add(LicenseItem.NullLicenseItem);
                    }

                    this.Containers.Add(c);
                }
            }
            this.Containers.RaiseListChangedEvents = true;
            this.OnPropertyChanged(nameof(this.Containers));
        }

        /// <summary>
        /// Returns null, meaning no action, when the dialog has no current container or no checked
        /// ticket licenses; a null view model throws instead. Container identity and firm code come
        /// from the chosen container item, and only the server address comes from the options.
        /// </summary>
        ActivationHandler CreateActivationHandler(ActivateLicenseViewModel activateLicenseViewModel)
        {
            if (activateLicenseViewModel == null) throw new System.ArgumentNullException(nameof(activateLicenseViewModel));

            var containerItemViewModel = activateLicenseViewModel.Container?.CurrentItem;
            if (containerItemViewModel == null)
            {
                return null;
            }

            var ticketLicenses = activateLicenseViewModel.AvailableLicenses.GetCheckedItems();
            if (ticketLicenses == null || ticketLicenses.Count == 0)
            {
                return null;
            }

            return new ActivationHandler(new ActivationHandlerConfig
            {
                CmActId = containerItemViewModel.CmActId,
                ContainerSerialNr = containerItemViewModel.Id,
                FirmCode = containerItemViewModel.FirmCode,
                CreateContainerAutomatically = containerItemViewModel.CreateContainer,
                ServerUrl = Program.Services.Options.LicenseCentralServerAddress,
                Ticket = activateLicenseViewModel.Ticket,
                TicketLicenseIds = this.FormatLicenseIds(ticketLicenses),
                Log = Program.Services.Log,
            });
        }

        /// <summary>
        /// Checked licenses come from the dialog, but the container identity comes from this view
        /// model's CurrentLicense, so deactivation targets the container of the license selected in
        /// the list.
        /// </summary>
        DeactivationHandler CreateDectivationHandler(DeactivateLicenseViewModel deactivateLicenseViewModel)
        {
            if (deactivateLicenseViewModel == null) throw new System.ArgumentNullException(nameof(deactivateLicenseViewModel));

            var activatedLicenses = deactivateLicenseViewModel.ActivatedLicenses.GetCheckedItems();
            if (activatedLicenses == null || activatedLicenses.Count == 0)
            {
                return null;
            }

            var license = this.CurrentLicense?.License;
            if (license == null)
            {
                return null;
            }

            var container = license.Container;
            // ToHashSet merges duplicate license ids from the checked items into one entry each.
            return new DeactivationHandler(new DeactivationHandlerConfig
            {
                CheckedLicenseIds = activatedLicenses.Select(li => li.LicenseId).ToHashSet(),
                CmActId = container.CmActId,
                ContainerSerialNr = container.Id,
                FirmCode = container.FirmCode,
                ServerUrl = Program.Services.Options.LicenseCentralServerAddress,
                Ticket = deactivateLicenseViewModel.SecretTicket,
                Log = Program.Services.Log,
            });
        }

        /// <summary>
        /// Here CmActId and FirmCode come from the program options, unlike activation, where they
        /// come from the selected container item. LocalContainer is null when the chosen item has
        /// no SystemContainer. BorrowEnd must have a value, since Value on an empty nullable throws
        /// InvalidOperationException.
        /// </summary>
        BorrowingHandler CreateBorrowingHandler(BorrowLicenseViewModel borrowLicenseViewModel)
        {
            if (borrowLicenseViewModel == null) throw new System.ArgumentNullException(nameof(borrowLicenseViewModel));

            var c = Program.Services.Options;
            var serverLicense = borrowLicenseViewModel.AvailableLicenses.CurrentItem;
            var container = borrowLicenseViewModel.Container.CurrentItem;
            return new BorrowingHandler(new BorrowingHandlerConfig
            {
                CmActId = c.CodeMeterActId,
                FirmCode = c.FirmCode,
                LocalContainer = container.SystemContainer?.CmContainer,
                ServerLicense = serverLicense.License.CmLicense,
                CreateContainerAutomatically = container.CreateContainer,
                BorrowSeconds = this.CalculateSeconds(borrowLicenseViewModel.BorrowEnd.Value),
                Log = Program.Services.Log,
                ServerUrl = c.LicenseCentralServerAddress
            });
        }

        /// <summary>
        /// Needs only the log, and this factory never returns null.
        /// </summary>
        DeletingExpiredLicensesHandler CreateDeletingExpiredLicensesHandler()
        {
            return new DeletingExpiredLicensesHandler(new DeletingExpiredLicensesHandlerConfig
            {
                Log = Program.Services.Log,
            });
        }

        ReturningHandler CreateReturningHandler(SystemLicense license)
        {
            if (license == null) throw new ArgumentNullException(nameof(license));

            return new ReturningHandler(new ReturningHandlerConfig
            {
                CmLicense = license.CmLicense,
                Log = Program.Services.Log,
            });
        }

        /// <summary>
        /// Turns the chosen end time into a borrow length in whole seconds plus one, never below
        /// 60. Example: an end 600 s away gives 601; one 30 s away gives 31, raised once to 91; one
        /// 100 s in the past gives -99, then -39, 21 and finally 81.
        /// </summary>
        uint CalculateSeconds(System.DateTime borrowEnd)
        {
            var now = Program.Now;
            int seconds = Convert.ToInt32((borrowEnd - now).TotalSeconds) + 1;
            // Adds whole minutes until the value reaches 60, so short or past end times land
            // between 60 and 119 seconds.
            for (; seconds < 60; seconds += 60)
                ;
            return Convert.ToUInt32(seconds);
        }

        /// <summary>
        /// Joins the ids with semicolons: ids 5, 12 and 7 first give "5;12;7;", and TrimEnd removes
        /// the trailing separator to leave "5;12;7".
        /// </summary>
        string FormatLicenseIds(System.Collections.Generic.IEnumerable<TicketLicense> items)
        {
            return items.Aggregate(System.String.Empty, (s, item) => s + item.LicenseId.ToString() + ";").TrimEnd(';');
        }

        /// <summary>
        /// Searches the licenses of every container by Id. An id that matches nothing, including
        /// one kept from before the last rebuild, sets CurrentLicense to null. Button states are
        /// refreshed either way.
        /// </summary>
        public void SelectLicense(string id)
        {
            var allLicenses = this.Containers.SelectMany(c => c.Licenses).ToList();
            this.CurrentLicense = allLicenses.FirstOrDefault(lic => lic.Id.Equals(id));
            this.UpdateButtons();
        }

        /// <summary>
        /// The Can* properties and CurrentLicense raise no notifications of their own, so bound
        /// controls update only when this raises PropertyChanged for each of them.
        /// </summary>
        void UpdateButtons()
        {
            this.OnPropertyChanged(nameof(CanRefresh));
            this.OnPropertyChanged(nameof(CanSynchronize));
            this.OnPropertyChanged(nameof(CanDeleteExpiredLicenses));
            this.OnPropertyChanged(nameof(CanActivateLicense));
            this.OnPropertyChanged(nameof(CanDeactivateLicense));
            this.OnPropertyChanged(nameof(CanBorrowLicense));
            this.OnPropertyChanged(nameof(CanReturnLicense));
            this.OnPropertyChanged(nameof(CurrentLicense));
        }

        /// <summary>
        /// Returns the user's answer to a two-line localized yes/no question.
        /// </summary>
        bool ConfirmContainerSynchronization(string containerSerial)
        {
            var b = new StringBuilder();
            b.AppendLine(IZResourceManager.GetString("LicenseManager.ContainerUpdateAvailable"));
            b.AppendLine(IZResourceManager.GetString("LicenseManager.ProceedContainerSynchronization"));
            return JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.ShowQuestion(b.ToString(), MessageBoxButtons.YesNo);
        }

        /// <summary>
        /// Logs the start, then passes the refresh and a localized operation caption to
        /// UIHelper.InvokeOrShowErrorAsync, which all the *OrShowErrorAsync wrappers use.
        /// </summary>
        public System.Threading.Tasks.Task UpdateContainersOrShowErrorAsync()
        {
            Program.Services.Log.AppendLine("Kontainer aktualisieren...");
            return JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(this.UpdateContainersAsync, IZResourceManager.GetString("LicenseManager.UpdatingContainerList"));
        }

        public System.Threading.Tasks.Task SynchronizeContainersOrShowErrorAsync()
        {
            return JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(this.SynchronizeContainersAsync, IZResourceManager.GetString("LicenseManager.SynchronizingContainer"));
        }

        /// <summary>
        /// Runs synchronization without hooks and writes any exception to the log instead of
        /// showing it, so this method never fails for its caller.
        /// </summary>
        public async Task SynchronizeContainersQuietlyOrSupressErrorAsync()
        {
            var log = Program.Services.Log;
            log.AppendLine("Leise Synchronisierung...");
            try
            {
                await this.SynchronizeContainersCoreAsync(default(IErrorSink), default(Func<string, bool>));
            }
            catch (Exception ex)
            {
                log.AppendLine(ex.ToString());
            }
        }

        /// <summary>
        /// Collects handler errors in an ErrorCache and asks the user through
        /// ConfirmContainerSynchronization whenever the handler invokes the callback.
        /// interactiveMode holds the most recent answer. Collected errors are logged and shown as
        /// one message. Exceptions are logged and shown too.
        /// </summary>
        public async Task SynchronizeContainersPassivelyOrShowErrorAsync()
        {
            var log = Program.Services.Log;
            log.AppendLine("Passive Synchronisierung...");
            try
            {
                var interactiveMode = false;
                var errorCache = new ErrorCache();
                await SynchronizeContainersCoreAsync(errorCache, containerSerial =>
                {
                    log.AppendLine($"Bestätigen Kontainer-Synchronisierung für Kontainer '{containerSerial}'.");
                    interactiveMode = ConfirmContainerSynchronization(containerSerial);
                    return interactiveMode;
                }
                );
                // Success is reported only when the user was asked, last answered yes, and no
                // error was collected; with no question or a final no and no errors, nothing is
                // shown.
                if (interactiveMode && !errorCache.HasErrors())
                {
                    log.AppendLine(IZResourceManager.GetString("LicenseManager.ContainerSynchronizationSucceeded"));
                    JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.ShowInformation(IZResourceManager.GetString("LicenseManager.ContainerSynchronizationSucceeded"));
                }
                else if (errorCache.HasErrors())
                {
                    var b = new StringBuilder();
                    b.AppendLine(IZResourceManager.GetString("LicenseManager.ContainerSynchronizationFailed"));
                    b.AppendLine();
                    // One line per message yielded by GetDistinctErrorMessages, under a localized
                    // heading and a blank line.
                    foreach (var error in errorCache.GetDistinctErrorMessages())
                    {
                        b.AppendLine(error);
                    }

                    log.AppendLine(b.ToString());
                    JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.ShowError(b.ToString());
                }
            }
            catch (Exception ex)
            {
                log.AppendLine(ex.ToString());
                JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.ShowError(ex);
            }
        }

        /// <summary>
        /// The using block keeps the dialog view model alive until the awaited activation has used
        /// it, then disposes it. Any dialog result other than OK ends the method with nothing done.
        /// </summary>
        public async System.Threading.Tasks.Task ActivateLicenseOrShowErrorAsync()
        {
            using (var vm = MvvmUtils.CreateViewModel<ActivateLicenseViewModel>())
            {
                if (MvvmUtils.ShowDialog(vm) != DialogResult.OK)
                {
                    return;
                }

                await JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(() => this.ActivateLicenseAsync(vm), IZResourceManager.GetString("LicenseManager.ActivatingLicense"));
            }
        }

        /// <summary>
        /// Does nothing unless a real license is selected. The dialog receives the selected
        /// license, and the deactivation afterwards also takes its container from CurrentLicense.
        /// </summary>
        public System.Threading.Tasks.Task DeactivateLicenseOrShowErrorAsync()
        {
            if (!IsCurrentLicenseDefined)
            {
                return Task.CompletedTask;
            }

            var vm = MvvmUtils.CreateViewModel<DeactivateLicenseViewModel>();
            vm.License = this.CurrentLicense?.License;
            if (MvvmUtils.ShowDialog(vm) != DialogResult.OK)
            {
                return Task.CompletedTask;
            }

            return JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(() => this.DeactivateLicenseAsync(vm), IZResourceManager.GetString("LicenseManager.DeactivatingLicense"));
        }

        public async System.Threading.Tasks.Task BorrowLicenseOrShowErrorAsync()
        {
            using (var vm = MvvmUtils.CreateViewModel<BorrowLicenseViewModel>())
            {
                if (MvvmUtils.ShowDialog(vm) != DialogResult.OK)
                {
                    return;
                }

                await JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(() => this.BorrowLicenseAsync(vm), IZResourceManager.GetString("LicenseManager.BorrowingLicense"));
            }
        }

        /// <summary>
        /// Repeats the CanReturnLicense conditions except IsWorking: only a borrowed client license
        /// whose borrow has not expired can be returned, and the user must first confirm by license
        /// name.
        /// </summary>
        public System.Threading.Tasks.Task ReturnLicenseOrShowErrorAsync()
        {
            if (!IsCurrentLicenseDefined || !CurrentLicense.IsBorrowed || CurrentLicense.IsBorrowExpired)
            {
                return Task.CompletedTask;
            }

            if (!JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.ShowQuestion(string.Format(IZResourceManager.GetString("LicenseManager.ReturnLicenseX0"), this.CurrentLicense.License.Name), MessageBoxButtons.YesNo))
            {
                return Task.CompletedTask;
            }

            return JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(() => this.ReturnLicenseAsync(this.CurrentLicense.License), IZResourceManager.GetString("LicenseManager.ReturningLicense"));
        }

        public System.Threading.Tasks.Task DeleteExpiredLicensesOrShowErrorAsync()
        {
            // The question names every listed container id, joined as "id1, id2".
            if (!JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.ShowQuestion(string.Format(IZResourceManager.GetString("LicenseManager.DeleteExpiredLicensesInContainerX0"), string.Join(", ", this.Containers.Select(c => c.Id))), MessageBoxButtons.YesNo))
            {
                return Task.CompletedTask;
            }

            return JalvoNix.Desktop.LicenseManager.Helpers.UIHelper.InvokeOrShowErrorAsync(this.DeleteExpiredLicensesAsync, IZResourceManager.GetString("LicenseManager.DeletingExpiredLicenses"));
        }

        void UnsubscriveEvents()
        {
            ProgressForm.IsProgressShownChanged -= this.ProgressForm_IsProgressShownChanged;
        }

        void SubscriveEvents()
        {
            ProgressForm.IsProgressShownChanged += this.ProgressForm_IsProgressShownChanged;
        }

        void ProgressForm_IsProgressShownChanged(object sender, System.EventArgs e)
        {
            this.UpdateButtons();
        }

        /// <summary>
        /// Calling Dispose more than once is harmless, because removing a handler that is no longer
        /// attached has no effect.
        /// </summary>
        public void Dispose() // Anhang: https://stackoverflow.com/questions/538060/proper-use-of-the-idisposable-interface
        {
            this.UnsubscriveEvents();
        }

        #endregion Instanzmethoden

        #region Instanzeigenschaften

        /// <summary>
        /// Reads static state, so every instance sees the same flag; while the progress form is
        /// shown, all commands are disabled.
        /// </summary>
        public bool IsWorking => ProgressForm.IsProgressShown;

        /// <summary>
        /// Created once in the constructor and rebuilt in place by UpdateContainers, so bindings to
        /// this list stay attached.
        /// </summary>
        public System.ComponentModel.BindingList<ContainerItem> Containers { get; }

        /// <summary>
        /// Set only by SelectLicense; rebuilding Containers does not change it.
        /// </summary>
        public LicenseItem CurrentLicense { get; private set; }

        public bool CanRefresh => !this.IsWorking;
        public bool CanSynchronize => !this.IsWorking;
        public bool CanDeleteExpiredLicenses => !this.IsWorking;
        public bool CanActivateLicense => !this.IsWorking;
        /// <summary>
        /// Needs a selected real license; the NullLicenseItem placeholder does not count.
        /// </summary>
        public bool CanDeactivateLicense => !this.IsWorking && this.IsCurrentLicenseDefined;
        public bool CanBorrowLicense => !this.IsWorking;
        /// <summary>
        /// Offered only for a borrowed client license whose borrow has not yet expired.
        /// </summary>
        public bool CanReturnLicense => !this.IsWorking && this.IsCurrentLicenseDefined && this.CurrentLicense.IsBorrowed && !this.CurrentLicense.IsBorrowExpired;

        /// <summary>
        /// False when nothing is selected and for the placeholder row of an empty container.
        /// </summary>
        public bool IsCurrentLicenseDefined => this.CurrentLicense != null && !this.CurrentLicense.IsNull;

        #endregion Instanzeigenschaften
    }
}
