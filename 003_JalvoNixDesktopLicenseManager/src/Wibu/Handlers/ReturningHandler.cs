/*
 * Hands Config.CmLicense to WibuHelper.ReturnLicense and logs the start and the completion. An
 * InvalidSingleOperationException is logged instead of thrown; any other exception passes through.
 */
using LicenseManager;
using JalvoNix.Desktop.LicenseManager.Helpers;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class ReturningHandler : HandlerBase<ReturningHandlerConfig>
    {
        public ReturningHandler(ReturningHandlerConfig config)
            : base(config)
        {
        }

        public void Execute()
        {
            var log = Config.Log;

            log.Clear();
            log.AppendLine(IZResourceManager.GetString("LicenseManager.ReturningLicense"));

            try
            {
                ReturnLicense();
                log.AppendLine(IZResourceManager.GetString("LicenseManager.ReturningLicenseCompleted"));
            }
            catch (InvalidSingleOperationException e)
            {
                log.AppendLine(e.Message);
            }
        }

        private void ReturnLicense()
        {
            // Unlike the gateway handlers, no container context or gateway call is involved here;
            // the whole operation is this one helper call.
            WibuHelper.ReturnLicense(Config.CmLicense);
        }
    }
}
