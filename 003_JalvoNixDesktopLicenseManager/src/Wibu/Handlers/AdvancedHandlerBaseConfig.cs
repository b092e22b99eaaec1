/*
 * Adds the firm code, CmActId and gateway URL needed by AdvancedHandlerBase.
 */
namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class AdvancedHandlerBaseConfig : HandlerBaseConfig
    {
        public uint FirmCode { get; set; }

        public string CmActId { get; set; }

        public string ServerUrl { get; set; }
    }
}
