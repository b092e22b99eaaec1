/*
 * Carries the license that ReturningHandler passes to WibuHelper.ReturnLicense.
 */
using LicenseManager;
namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class ReturningHandlerConfig : HandlerBaseConfig
    {
        public CmLicense CmLicense { get; set; }
    }
}
