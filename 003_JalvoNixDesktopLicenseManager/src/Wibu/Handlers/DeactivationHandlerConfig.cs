/*
 * Holds the ticket, container serial and GUI-checked license ids that DeactivationHandler checks
 * against each other.
 */
using System.Collections.Generic;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class DeactivationHandlerConfig : AdvancedHandlerBaseConfig
    {
        public HashSet<uint> CheckedLicenseIds { get; set; }

        public string Ticket { get; set; }

        public string ContainerSerialNr { get; set; }
    }
}
