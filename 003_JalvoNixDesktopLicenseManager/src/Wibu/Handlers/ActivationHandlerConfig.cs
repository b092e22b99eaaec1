/*
 * Holds the ticket, its license ids and the target container, or the flag to register a new one,
 * for ActivationHandler.
 */
namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class ActivationHandlerConfig : AdvancedHandlerBaseConfig
    {
        public bool CreateContainerAutomatically { get; set; }

        public string Ticket { get; set; }

        public string TicketLicenseIds { get; set; }

        public string ContainerSerialNr { get; set; }
    }
}
