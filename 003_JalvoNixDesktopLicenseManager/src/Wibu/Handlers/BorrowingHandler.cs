/*
 * Borrows a server license into a local container, optionally registering a new container first.
 * Execute clears the log and runs BorrowLicense. It then logs either completion or the message of
 * an InvalidSingleOperationException.
 */
using LicenseManager;
using JalvoNix.Desktop.LicenseManager.Helpers;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class BorrowingHandler : AdvancedHandlerBase<BorrowingHandlerConfig>
    {
        public BorrowingHandler(BorrowingHandlerConfig config)
            : base(config)
        {
        }

        public void Execute()
        {
            var log = Config.Log;

            log.Clear();
            log.AppendLine(IZResourceManager.GetString("LicenseManager.BorrowingLicense"));

            try
            {
                BorrowLicense();
                log.AppendLine(IZResourceManager.GetString("LicenseManager.BorrowingLicenseCompleted"));
            }
            catch (InvalidSingleOperationException e)
            {
                log.AppendLine(e.Message);
            }
        }

        private void BorrowLicense()
        {
            CmContainer container = Config.LocalContainer;
            if (Config.CreateContainerAutomatically)
            {
                Log.AppendLine(IZResourceManager.GetString("LicenseManager.RegisteringContainer"));
                // The new container's id string is parsed into a CmContainer, replacing
                // Config.LocalContainer for this borrow.
                container = CmContainer.ParseFromContainerId(CreateContainer());
            }

            // Config.BorrowSeconds goes unchanged to WibuHelper.BorrowLicense along with the
            // chosen container.
            WibuHelper.BorrowLicense(container, Config.ServerLicense, Config.BorrowSeconds);
        }
    }
}
