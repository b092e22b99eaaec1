/*
 * Runs an update round trip for each container that CodeMeterWrapper lists. Execute clears both
 * logs, then calls SynchronizeContainer per container. It catches InvalidSingleOperationException,
 * so a failing container is logged to both sinks and the loop moves on. SynchronizeContainer reads
 * the context, asks the gateway for an automatic update and lets ConfirmUpdate veto it. It then
 * writes the update, re-reads the context and confirms it. A gateway reply marking the container
 * as already current ends that container's run as a success.
 */
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class SynchronizationHandler : AdvancedHandlerBase<SynchronizationHandlerConfig>
    {
        public SynchronizationHandler(SynchronizationHandlerConfig config)
            : base(config)
        {
        }

        public void Execute()
        {
            var log = Config.Log;
            var errorLog = Config.ErrorLog;

            log.Clear();
            // ErrorLog is cleared alongside Log, so callers checking it afterwards see only this
            // run's errors.
            errorLog.Clear();

            // Container abfragen
            string[] containerList = CodeMeterWrapper.GetCmContainerList();

            // ... für jeden einzelnen den Ablauf durchlaufen
            log.AppendLine(string.Format(IZResourceManager.GetString("LicenseManager.X0ContainersFound"), containerList.Length));
            // With zero containers, only the count and the completion line are logged.
            foreach (string container in containerList)
            {
                log.AppendLine(string.Format(IZResourceManager.GetString("LicenseManager.SynchronizingContainerX0"), container));

                try
                {
                    SynchronizeContainer(container);
                }
                catch (InvalidSingleOperationException e)
                {
                    log.AppendLine(e.Message);
                    // The exception object also goes to the error sink, so a sink such as
                    // ErrorCache can report failures after the loop.
                    errorLog.AppendError(e);
                }
            }

            log.AppendLine(IZResourceManager.GetString("LicenseManager.SynchronizingCompleted"));
        }

        private void SynchronizeContainer(string container)
        {
            var log = Config.Log;

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingContainerContext"));

            bool getRemoteContextResult = CodeMeterWrapper.GetRemoteContext(container, out string remoteContext);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.DownloadingUpdate"));

            var returnType = GatewayCall.DoAutoUpdate(Config.FirmCode, remoteContext, Config.CmActId, out WibuLcGatewayApi.JsonUpdate update);
            string error = GetError(returnType, update?.ReturnMessage);
            if (!string.IsNullOrEmpty(error))
            {
                // Wenn keine Update-Information zu erwarten ist weil das Ziel-
                // zertifikat schon auf dem neusten Stand ist, dann ist das kein
                // Fehlerfall - den wir abbrechen - sondern einfach nur ein Zustand,
                // der wie ein Erfolg protokolliert wird.
                if (IsLicenseUpToDate(update?.ReturnMessage))
                {
                    log.AppendLine(IZResourceManager.GetString("LicenseManager.ContainerIsUpToDate"));
                    return;
                }

                throw CreateException(error);
            }

            // This runs after the download and before anything is written, so a false answer
            // leaves the container unchanged with no log line; the default callback accepts every
            // container.
            bool confirmResult = Config.ConfirmUpdate(container);
            if (!confirmResult)
            {
                return;
            }

            log.AppendLine(IZResourceManager.GetString("LicenseManager.UpdatingContainer"));

            getRemoteContextResult = CodeMeterWrapper.SetRemoteUpdate(update.Result.content);
            Validate(getRemoteContextResult);

            log.AppendLine(IZResourceManager.GetString("LicenseManager.GettingUpdatedContainerContext"));

            // The fresh context read after writing is what ConfirmLicenseUpdate reports back.
            getRemoteContextResult = CodeMeterWrapper.GetRemoteContext(container, out remoteContext);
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
        /// Returns true only for a non-null message whose InternalErrorCode is 10095, the value
        /// SynchronizeContainer accepts as an already current container.
        /// </summary>
        public static bool IsLicenseUpToDate(WibuLcGatewayApi.JsonMessage.JsonReturnMessage value)
        {
            if (value == null)
            {
                return false;
            }

            return value.InternalErrorCode == 10095;
        }

        /// <summary>
        /// Shadows the base Validate in this class, so failed CodeMeter steps report the
        /// synchronization error text.
        /// </summary>
        private void Validate(bool value, string errorMessage = null)
        {
            if (!value)
            {
                string exceptionMessage = errorMessage ?? IZResourceManager.GetString("LicenseManager.ErrorDuringSynchronizingContainer");
                throw CreateException(exceptionMessage);
            }
        }
    }
}
