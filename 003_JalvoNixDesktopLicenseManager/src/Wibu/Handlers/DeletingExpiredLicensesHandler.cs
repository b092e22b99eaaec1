/*
 * Removes expired licenses through WibuHelper and logs the start and the completion. Only an
 * InvalidSingleOperationException is caught and logged; any other exception from WibuHelper leaves
 * Execute.
 */
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class DeletingExpiredLicensesHandler : HandlerBase<DeletingExpiredLicensesHandlerConfig>
    {
        public DeletingExpiredLicensesHandler(DeletingExpiredLicensesHandlerConfig config)
            : base(config)
        {
        }

        public void Execute()
        {
            var log = Config.Log;

            log.Clear();
            log.AppendLine(IZResourceManager.GetString("LicenseManager.DeletingExpiredLicenses"));

            try
            {
                DeleteExpiredLicenses();
                log.AppendLine(IZResourceManager.GetString("LicenseManager.DeletingExpiredLicensesCompleted"));
            }
            catch (InvalidSingleOperationException e)
            {
                log.AppendLine(e.Message);
            }
        }

        private void DeleteExpiredLicenses()
        {
            // The call takes no arguments, so nothing in Config influences which licenses are
            // removed.
            Helpers.WibuHelper.DeleteExpiredLicenes();
        }
    }
}
