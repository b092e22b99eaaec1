/*
 * Drives the four licence jobs of the container list through MainView on the shared UI thread.
 * Each dialog is answered from a Dialogs.Drive callback and each message box through MessageBoxes.
 * Every test first calls ShowMainViewAsync, which waits for the opening listing to end before
 * swapping in the collecting log, so only lines written by the job under test are checked. The
 * dialog driver is set up before the job method is called, and both tasks are awaited. The log
 * checks then confirm that the job started and reached the server's refusal text but never wrote
 * its completion line.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IZLocalization;
using JalvoNix.Desktop.LicenseManager.UI;
using JalvoNix.Desktop.LicenseManager.UI.ActivatingLicense;
using JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense;
using JalvoNix.Desktop.LicenseManager.UI.ContainerList;
using JalvoNix.Desktop.LicenseManager.UI.DeactivatingLicense;
using JalvoNix.Desktop.LicenseManager.Wibu;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;
using LicenseManager;
using WibuLcGatewayApi;
using Xunit;

namespace JalvoNix.Desktop.LicenseManager.Tests
{
    /// <summary>
    /// Activate, deactivate, borrow and return, run as the main window starts them, with the
    /// dialogs answered as a user would. The licence runtime and the gateway stand-ins refuse, so
    /// each job ends at the refusal. Where a job needs a licence the stand-in runtime never lists,
    /// the test puts one where the program would show it.
    /// </summary>
    public class LicenseJobTests : IDisposable
    {
        /// <summary>
        /// Five groups of five characters. The deactivate test expects the dialog to show only the
        /// first group, with the rest masked by x, while SecretTicket keeps the whole value.
        /// </summary>
        private const string Ticket = "ABCDE-12345-FGHIJ-67890-KLMNO";

        /// <summary>
        /// Read when xunit constructs the class, which it does for each test method, so Dispose can
        /// put back whatever sink the program had before the test replaced it with _log.
        /// </summary>
        private readonly ITextSink _savedLog = Program.Services.Log;
        /// <summary>
        /// Fresh for every test, and it only receives lines written after ShowMainViewAsync
        /// installs it.
        /// </summary>
        private readonly CollectingTextSink _log = new CollectingTextSink();

        public void Dispose()
        {
            Program.Services.Log = _savedLog;
        }

        /// <summary>
        /// Looks up a LicenseManager resource string, so the assertions follow the current
        /// localisation instead of fixed English text.
        /// </summary>
        private static string Text(string key) => IZResourceManager.GetString("LicenseManager." + key);

        /// <summary>
        /// Expected in every refusal message, built from the configured LicenseCentralServerAddress
        /// so it matches whatever address the options hold.
        /// </summary>
        private static string Refusal => "No licence server can be reached at '" + Program.Services.Options.LicenseCentralServerAddress + "'";

        /// <summary>
        /// Shows the main window, waits for its first listing, then keeps the log lines.
        /// </summary>
        private async Task<ContainerListViewModel> ShowMainViewAsync()
        {
            var view = new MainView(new MainViewConfig(DisplayMode.Normal));
            view.Show();
            // Showing the window starts a listing; waiting for the progress form to disappear
            // keeps that listing's boxes and log lines out of the test.
            await UiThread.WaitUntil(() => !ProgressForm.IsProgressShown);
            // Installed only after the first listing, so _log holds just the job's own lines.
            Program.Services.Log = _log;
            return view.ViewModel.ContainerList;
        }

        private static void CloseMainView() => Program.Services.MainView.Close();

        /// <summary>
        /// Shows a licence in the container list and selects it, as after a listing.
        /// </summary>
        private static void ShowAndSelect(ContainerListViewModel containerList, CmLicense cmLicense)
        {
            // Builds the same chain a listing produces: a SystemContainer holding a SystemLicense,
            // wrapped in a ContainerItem with one LicenseItem, added to the visible list.
            var container = new SystemContainer(cmLicense.CmContainer, cmLicense.FirmCode);
            var license = new SystemLicense(cmLicense);
            container.Licenses.Add(license);
            var item = new ContainerItem(container);
            item.Licenses.Add(new LicenseItem(license));
            containerList.Containers.Add(item);
            // Selecting by the new item's Id is what turns on CanDeactivateLicense and
            // CanReturnLicense in the tests below.
            containerList.SelectLicense(item.Licenses[0].Id);
        }

        /// <summary>
        /// A container on Definitions.Localhost with a fixed identity, shared by the deactivate and
        /// return tests.
        /// </summary>
        private static CmContainer LocalContainer() => new CmContainer(130, 1234567, new CmServer(Definitions.Localhost), new Version(3, 0));

        [Fact]
        public void ActivateRejectsAMalformedTicketAndEndsAtTheGatewaysRefusal()
        {
            UiThread.Run(async () =>
            {
                ContainerListViewModel containerList = await ShowMainViewAsync();
                using (var boxes = new MessageBoxes(DialogResult.OK))
                {
                    Task dialog = Dialogs.Drive<ActivateLicenseView>(async view =>
                    {
                        ActivateLicenseViewModel vm = view.ViewModel;

                        // A ticket with only two groups. Validation must reject it without any
                        // server call, so the refresh task is already complete, no progress form
                        // appears, and the Ticket property's error names the expected format.
                        vm.Ticket = "ABCDE-12345";
                        Task refresh = vm.RefreshTicketInfoOrShowErrorAsync();
                        Assert.True(refresh.IsCompleted);
                        Assert.False(ProgressForm.IsProgressShown);
                        Assert.Contains(global::IZLocalization.Localization.Resources.LicenseManager.TicketShoulbBeInFormat, vm[nameof(vm.Ticket)]);

                        vm.Ticket = Ticket;
                        // With a well-formed ticket the refresh asks the gateway, which refuses.
                        // Single() below also proves that exactly one OK box was shown, carrying
                        // both the ServerNotFound error and the refusal.
                        await vm.RefreshTicketInfoOrShowErrorAsync();
                        Assert.Contains(string.Format(Text("ErrorX0ContactingServer"), nameof(JsonReturnType.ServerNotFound)), boxes.Texts.Single());
                        Assert.Contains(Refusal, boxes.Texts.Single());
                        // Without ticket information there are no licences to check, so activation
                        // stays disabled.
                        Assert.Empty(vm.AvailableLicenses.Items);
                        Assert.False(vm.CanActivate);

                        // A licence the ticket would offer, checked by the user, into a new
                        // container of the configured type.
                        var options = Program.Services.Options;
                        // The licence below refers to this type by Id 1 through
                        // CmContainerTypeIds, and its firm code and act id come from the options.
                        var type = new JsonCmContainerType { Id = 1, FirmCode = options.FirmCode, CmActId = options.CodeMeterActId };
                        var license = new JsonLicense { Id = 7, Name = "Product", ActionActivate = true, CmContainerTypeIds = { 1 } };
                        vm.AvailableLicenses.Update(new[] { TicketLicense.Create(license, new[] { TicketContainer.Create(type) }) });
                        vm.AvailableLicenses.Items[0].Checked = true;
                        Assert.True(vm.Container.CurrentItem.CreateContainer);
                        Assert.True(vm.CanActivate);
                        // Setting DialogResult closes the dialog with OK and hands control back to
                        // the job, which then tries the activation and meets the refusal.
                        view.DialogResult = DialogResult.OK;
                    });

                    // Awaiting the driver as well as the job rethrows any assertion that failed
                    // inside the dialog callback.
                    await containerList.ActivateLicenseOrShowErrorAsync();
                    await dialog;
                }

                Assert.Contains(Text("ActivatingLicenses"), _log.Text);
                Assert.Contains(Refusal, _log.Text);
                // The completion line must be absent, because the refusal ends the job before it
                // finishes.
                Assert.DoesNotContain(Text("ActivatingLicensesCompleted"), _log.Text);
                CloseMainView();
            });
        }

        [Fact]
        public void DeactivateNeedsALicenceAndEndsAtTheGatewaysRefusal()
        {
            UiThread.Run(async () =>
            {
                ContainerListViewModel containerList = await ShowMainViewAsync();

                // The stand-in runtime lists no licence: nothing to deactivate, no dialog.
                Assert.False(containerList.CanDeactivateLicense);
                // With nothing selected the call returns an already completed task, so no dialog
                // opens and no driver is needed.
                Assert.True(containerList.DeactivateLicenseOrShowErrorAsync().IsCompleted);

                // A standard licence that carries the ticket, so the deactivate dialog has a
                // ticket to look up.
                var cmLicense = new CmLicense(LocalContainer(), Program.Services.Options.FirmCode, 1, 1, 1, CmLicenseBorrowType.StandardLicense, 0, "Product", 0, Ticket);
                ShowAndSelect(containerList, cmLicense);
                Assert.True(containerList.CanDeactivateLicense);

                using (var boxes = new MessageBoxes(DialogResult.OK))
                {
                    Task dialog = Dialogs.Drive<DeactivateLicenseView>(async view =>
                    {
                        DeactivateLicenseViewModel vm = view.ViewModel;
                        // The visible ticket keeps only the first group; SecretTicket holds the
                        // full value.
                        Assert.Equal("ABCDE-xxxxx-xxxxx-xxxxx-xxxxx", vm.Ticket);
                        Assert.Equal(Ticket, vm.SecretTicket);

                        // The dialog asks the gateway for the ticket as it opens.
                        await UiThread.WaitUntil(() => boxes.Texts.Count == 1 && !ProgressForm.IsProgressShown);
                        Assert.Contains(Refusal, boxes.Texts[0]);
                        Assert.False(vm.CanDeactivate);

                        // A licence of the ticket activated in this container, checked by the user.
                        var license = new JsonLicense { Id = 7, Name = "Product", ActionDeactivate = true, CmContainer = cmLicense.CmContainer.ToString() };
                        vm.ActivatedLicenses.Update(new[] { TicketLicense.Create(license, new TicketContainer[0]) });
                        vm.ActivatedLicenses.Items[0].Checked = true;
                        Assert.True(vm.CanDeactivate);
                        view.DialogResult = DialogResult.OK;
                    });

                    await containerList.DeactivateLicenseOrShowErrorAsync();
                    await dialog;
                    // Only the box shown while the dialog opened exists; confirming with OK added
                    // no second box.
                    Assert.Single(boxes.Texts);
                }

                Assert.Contains(Text("GettingTicketInformation"), _log.Text);
                Assert.Contains(Refusal, _log.Text);
                // GettingContainerContext never appears, so the job stops at the ticket lookup.
                Assert.DoesNotContain(Text("GettingContainerContext"), _log.Text);
                Assert.DoesNotContain(Text("DeactivatingLicenseCompleted"), _log.Text);
                CloseMainView();
            });
        }

        [Fact]
        public void BorrowListsNoBorrowableLicenceChecksTheEndAndEndsAtTheRefusal()
        {
            UiThread.Run(async () =>
            {
                ContainerListViewModel containerList = await ShowMainViewAsync();
                using (var boxes = new MessageBoxes(DialogResult.OK))
                {
                    Task dialog = Dialogs.Drive<BorrowLicenseView>(async view =>
                    {
                        BorrowLicenseViewModel vm = view.ViewModel;

                        // No network server: nothing to borrow, once on opening and once per refresh.
                        await UiThread.WaitUntil(() => boxes.Texts.Count == 1 && !ProgressForm.IsProgressShown);
                        // Finds the button by control name, searching nested controls, and clicks
                        // it as a user would.
                        Button refresh = view.Controls.Find("refreshButton", true).OfType<Button>().Single();
                        refresh.PerformClick();
                        await UiThread.WaitUntil(() => boxes.Texts.Count >= 2 && !ProgressForm.IsProgressShown);
                        // The extra half second gives any further box time to appear, so the exact
                        // comparison below would catch a third one.
                        await Task.Delay(500);
                        Assert.Equal(new[] { Text("NoAvailableLicensesForBorrowing"), Text("NoAvailableLicensesForBorrowing") }, boxes.Texts);
                        Assert.False(vm.CanBorrow);

                        // A licence a network server would offer, picked by the user.
                        var server = new CmContainer(130, 7654321, new CmServer("licence-server"), new Version(3, 0));
                        // A BorrowServer licence on a container of a remote server, with the firm
                        // code taken from the options.
                        vm.AvailableLicenses.Update(new[] { new SystemLicense(new CmLicense(server, Program.Services.Options.FirmCode, 1, 1, 5, CmLicenseBorrowType.BorrowServer, 0, "Product", 0)) });
                        vm.AvailableLicenses.CurrentItem = vm.AvailableLicenses.Items[0];
                        Assert.True(vm.Container.CurrentItem.CreateContainer);

                        // A borrow end in the past keeps the dialog open.
                        vm.BorrowEndEdit.Value = Program.Now.AddMinutes(-5);
                        view.DialogResult = DialogResult.OK;
                        // The past end is rejected with a third box, and the dialog stays visible
                        // so the same view can be corrected and confirmed again.
                        await UiThread.WaitUntil(() => boxes.Texts.Count == 3);
                        Assert.Equal(Text("BorrowEndMustBeInTheFuture"), boxes.Texts[2]);
                        Assert.True(view.Visible);

                        // An end two days ahead passes the check and enables borrowing.
                        vm.BorrowEndEdit.Value = Program.Now.AddDays(2);
                        Assert.True(vm.CanBorrow);
                        view.DialogResult = DialogResult.OK;
                    });

                    await containerList.BorrowLicenseOrShowErrorAsync();
                    await dialog;
                    // Three boxes in all: two reported nothing to borrow and one rejected the end.
                    // The refusal after the second OK reached only the log.
                    Assert.Equal(3, boxes.Texts.Count);
                }

                Assert.Contains(Text("RegisteringContainer"), _log.Text);
                Assert.Contains(Refusal, _log.Text);
                Assert.DoesNotContain(Text("BorrowingLicenseCompleted"), _log.Text);
                CloseMainView();
            });
        }

        [Fact]
        public void ReturnNeedsABorrowedLicenceAndEndsAtTheRuntimesRefusal()
        {
            UiThread.Run(async () =>
            {
                ContainerListViewModel containerList = await ShowMainViewAsync();

                // The stand-in runtime lists no licence: nothing to return, no question.
                Assert.False(containerList.CanReturnLicense);
                Assert.True(containerList.ReturnLicenseOrShowErrorAsync().IsCompleted);

                // A BorrowClient licence with an expiry one day ahead; with it selected, the list
                // offers a return.
                var cmLicense = new CmLicense(LocalContainer(), Program.Services.Options.FirmCode, 1, 1, 1, CmLicenseBorrowType.BorrowClient, 0, "Product", 0);
                cmLicense.SetBorrowExpirationTime(new CmTimeExtended(DateTime.Now.AddDays(1)));
                ShowAndSelect(containerList, cmLicense);
                Assert.True(containerList.CanReturnLicense);

                // Yes answers the confirmation question, the first of the two boxes.
                using (var boxes = new MessageBoxes(DialogResult.Yes))
                {
                    await containerList.ReturnLicenseOrShowErrorAsync();

                    Assert.Equal(2, boxes.Texts.Count);
                    Assert.Equal(string.Format(Text("ReturnLicenseX0"), "Product"), boxes.Texts[0]);
                    // The runtime lists no licence, so it reports this one as not found by firm
                    // and product code.
                    Assert.Equal($"License {cmLicense.FirmCode}:{cmLicense.ProductCode} not found.", boxes.Texts[1]);
                }

                Assert.Contains(Text("ReturningLicense"), _log.Text);
                Assert.DoesNotContain(Text("ReturningLicenseCompleted"), _log.Text);
                CloseMainView();
            });
        }
    }
}
