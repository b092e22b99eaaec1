/*
 * Holds the server license to borrow, the borrow length in seconds, and a local container or the
 * flag to create one.
 */
using LicenseManager;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class BorrowingHandlerConfig : AdvancedHandlerBaseConfig
    {
        public bool CreateContainerAutomatically { get; set; }

        public CmContainer LocalContainer { get; set; }

        public CmLicense ServerLicense { get; set; }

        public uint BorrowSeconds { get; set; }
    }
}
