/*
 * Deactivates licenses checked in the GUI from a container, using the same gateway round trip as
 * activation. DeactivateLicenses first loads the ticket information and turns the checked ids into
 * a semicolon list. It refuses to continue unless the ticket allows deactivation for licenses in
 * the target container and covers every checked id. It then reads the container context, requests
 * the deactivation update, writes it into the container, reads the changed context and confirms
 * it. Failures become InvalidSingleOperationException, which Execute catches and logs.
 */
using LicenseManager;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvoNix.Desktop.LicenseManager.Helpers;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class DeactivationHandler : AdvancedHandlerBase<DeactivationHandlerConfig>
    {
        private readonly HashSet<uint> _checkedLicenseIds;
        private readonly string _containerSerialNr;
        private readonly string _ticket;

        public DeactivationHandler(DeactivationHandlerConfig config)
            : base(config)
        {
            // The set is held by reference, so changes made to the config's set after construction
            // are seen here.
            _checkedLicenseIds = config.CheckedLicenseIds;
            _containerSerialNr = config.ContainerSerialNr;
            _ticket = config.Ticket;
        }

        public void Execute()
        {
            var log = Config.Log;

            log.Clear();
            log.AppendLine(IZResourceManager.GetString("LicenseManager.DeactivatingLicense"));

            try
            {
                DeactivateLicenses();
                log.AppendLine(IZResourceManager.GetString("LicenseManager.DeactivatingLicenseCompleted"));
            }
            catch (InvalidSingleOperationException e)
            {
                log.AppendLine(e.Message);
            }
        }

        private void DeactivateLicenses()
        {
            var log = Config.Log;

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingTicketInformation"));
            // Ticket checks run before any CodeMeter or gateway call, so a bad selection fails
            // without touching the container.
            TicketInformation ticketInformation = GetTicketInformation();
            string licenseIds = GetTicketLicenseIds(ticketInformation);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingContainerContext"));

            bool getRemoteContextResult = CodeMeterWrapper.GetRemoteContext(_containerSerialNr, out string remoteContext);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.DownloadingActivation"));

            var returnType = GatewayCall.DoDeactivation(_ticket, Config.FirmCode, remoteContext, licenseIds, Config.CmActId, _containerSerialNr, out WibuLcGatewayApi.JsonUpdate update);
            string error = GetError(returnType, update?.ReturnMessage);
            if (!string.IsNullOrEmpty(error))
            {
                throw CreateException(error);
            }

            log.AppendLine(IZResourceManager.GetString("LicenseManager.UpdatingContainer"));

            getRemoteContextResult = CodeMeterWrapper.SetRemoteUpdate(update.Result.content);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingUpdatedContainerContext"));

            // Re-reading the context after the update gives the confirmation the container's
            // changed state.
            getRemoteContextResult = CodeMeterWrapper.GetRemoteContext(_containerSerialNr, out remoteContext);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.SendingUpdateConfirmation"));

            returnType = GatewayCall.ConfirmLicenseUpdate(remoteContext, out WibuLcGatewayApi.JsonConfirmation confirmation);
            error = GetError(returnType, confirmation?.ReturnMessage);
            if (!string.IsNullOrEmpty(error))
            {
                throw CreateException(error);
            }
        }

        /// <summary>
        /// Calls to Validate in this class resolve here, so a failed CodeMeter step reports the
        /// deactivation error text instead of the activation one.
        /// </summary>
        private void Validate(bool value, string errorMessage = null)
        {
            if (!value)
            {
                string exceptionMessage = errorMessage ?? IZResourceManager.GetString("LicenseManager.ErrorDuringDeactivatingLicense");
                throw CreateException(exceptionMessage);
            }
        }

        /// <summary>
        /// An InvalidOperationException from the lookup is rewrapped through CreateException,
        /// keeping it as the inner exception, so Execute logs its message rather than letting it
        /// escape.
        /// </summary>
        private TicketInformation GetTicketInformation()
        {
            try
            {
                return WibuHelper.GetTicketInformation(_ticket, Config.ServerUrl);
            }
            catch (InvalidOperationException e)
            {
                throw CreateException(e.Message, e);
            }
        }

        private string GetTicketLicenseIds(TicketInformation ticketInformation)
        {
            // Alle Lizenzen prüfen, ob für diese die Deaktivierungsaktion angegeben wurden.
            List<TicketLicense> possibleLicensesToDeactivate = ticketInformation.TicketLicenses
                .Where(lic => lic.JsonLicense.ActionDeactivate)
                .ToList();
            // The first check is that the ticket has at least one license marked for deactivation
            // at all.
            if (!possibleLicensesToDeactivate.Any())
            {
                throw CreateException(string.Format(IZResourceManager.GetString("LicenseManager.NoLicensesToDeactivateForTicketX0"), TicketHelper.Obfuscate(_ticket)));
            }

            // Von den möglichen Lizenzen die ausfiltern, die zu dem übergebenen Container gehören.
            List<TicketLicense> licensesToDeactivateInTargetContainer = possibleLicensesToDeactivate
                .Where(lic => _containerSerialNr.Equals(lic.JsonLicense.CmContainer.ToString()))
                .ToList();
            // A license counts for this container only when its CmContainer value, as a string,
            // equals _containerSerialNr exactly; _containerSerialNr must not be null.
            if (!licensesToDeactivateInTargetContainer.Any())
            {
                throw CreateException(string.Format(IZResourceManager.GetString("LicenseManager.NoLicensesToDeactivateInContainerX0"), _containerSerialNr));
            }

            // Stellen wir sicher, dass diese Ziel-Licenses enthalten sind die der Benutzer (via GUI) ausgewählt hat.
            HashSet<uint> containerLicenses = licensesToDeactivateInTargetContainer
                .Select(lic => lic.LicenseId)
                .ToHashSet();
            // Every checked id must be among this container's deactivatable ids; an empty checked
            // set passes and yields an empty id string, and CheckedLicenseIds must not be null
            // since IsSupersetOf throws on null. For checked ids 12 and 7 the aggregate builds
            // "12;7;", trimmed to "12;7", in the set's enumeration order.
            if (!containerLicenses.IsSupersetOf(_checkedLicenseIds))
            {
                throw CreateException(string.Format(IZResourceManager.GetString("LicenseManager.SomeLicensesWereNotActivatedInContainerX0"), _containerSerialNr));
            }

            // Erstelle nun aus den übergebenen Lizenznummern die Liste der zu deaktivierenden IDs.
            return _checkedLicenseIds.Aggregate(string.Empty, (s, id) => s + id + ";")
                .TrimEnd(';');
        }
    }
}
