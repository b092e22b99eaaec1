/*
 * Activates a ticket's licenses in a CodeMeter container through a round trip with the license
 * gateway. ActivateLicenses either registers a new container or uses the configured serial. It
 * then reads the container's remote context and requests an activation update for the ticket's
 * license ids. It writes that update into the container, reads the changed context and sends it
 * back as confirmation. Each step is checked through Validate or GetError. Execute logs the
 * message of an InvalidSingleOperationException and lets any other exception type pass out.
 */
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class ActivationHandler : AdvancedHandlerBase<ActivationHandlerConfig>
    {
        private readonly string _ticket;
        private readonly string _licenseIds;
        private readonly bool _createContainerAutomatically;
        private readonly string _containerSerialNr;

        public ActivationHandler(ActivationHandlerConfig config)
            : base(config)
        {
            _ticket = config.Ticket;
            _licenseIds = config.TicketLicenseIds;
            _containerSerialNr = config.ContainerSerialNr;
            _createContainerAutomatically = config.CreateContainerAutomatically;
        }

        public void Execute()
        {
            var log = Config.Log;

            // Clearing first limits the log to this run, for sinks that support clearing.
            log.Clear();
            log.AppendLine(IZResourceManager.GetString("LicenseManager.ActivatingLicenses"));

            try
            {
                ActivateLicenses();
                log.AppendLine(IZResourceManager.GetString("LicenseManager.ActivatingLicensesCompleted"));
            }
            catch (InvalidSingleOperationException e)
            {
                log.AppendLine(e.Message);
            }
        }

        private void ActivateLicenses()
        {
            var log = Config.Log;

            // With automatic creation the configured serial number is ignored and the id returned
            // by registering a new container is used instead.
            string containerId = _createContainerAutomatically ? CreateContainer() : _containerSerialNr;

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingContainerContext"));

            bool getRemoteContextResult = CodeMeterWrapper.GetRemoteContext(containerId, out string remoteContext);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.DownloadingActivation"));

            var returnType = GatewayCall.DoActivation(_ticket, Config.FirmCode, remoteContext, _licenseIds, Config.CmActId, out WibuLcGatewayApi.JsonUpdate update);
            // update is read with ?. because a failed call can leave it null; a non-empty error
            // stops here before update.Result is touched.
            string error = GetError(returnType, update?.ReturnMessage);
            if (!string.IsNullOrEmpty(error))
            {
                throw CreateException(error);
            }

            log.AppendLine(IZResourceManager.GetString("LicenseManager.UpdatingContainer"));

            getRemoteContextResult = CodeMeterWrapper.SetRemoteUpdate(update.Result.content);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingUpdatedContainerContext"));

            // The context is read again after the update, so the confirmation carries the
            // container's changed state rather than the one sent with the activation request.
            getRemoteContextResult = CodeMeterWrapper.GetRemoteContext(containerId, out remoteContext);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.SendingUpdateConfirmation"));

            returnType = GatewayCall.ConfirmLicenseUpdate(remoteContext, out WibuLcGatewayApi.JsonConfirmation confirmation);
            error = GetError(returnType, confirmation?.ReturnMessage);
            if (!string.IsNullOrEmpty(error))
            {
                throw CreateException(error);
            }
        }
    }
}
