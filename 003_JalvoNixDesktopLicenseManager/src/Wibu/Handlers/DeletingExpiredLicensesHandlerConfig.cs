/*
 * Adds nothing to HandlerBaseConfig; it only carries the log and error sinks.
 */
namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class DeletingExpiredLicensesHandlerConfig : HandlerBaseConfig
    {
    }
}
