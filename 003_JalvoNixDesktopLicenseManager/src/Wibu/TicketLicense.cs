/*
 * Wraps one gateway license and exposes its name, its id and the ticket containers whose type id
 * appears in the license's CmContainerTypeIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WibuLcGatewayApi;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    internal class TicketLicense
    {
        private TicketLicense(JsonLicense jsonLicense)
        {
            JsonLicense = jsonLicense ?? throw new ArgumentNullException(nameof(jsonLicense));
        }

        public JsonLicense JsonLicense { get; }

        public string Name => JsonLicense.Name;

        public uint LicenseId => JsonLicense.Id;

        public IList<TicketContainer> TicketContainers { get; private set; }

        public static TicketLicense Create(JsonLicense jsonLicense, IEnumerable<TicketContainer> ticketContainers)
        {
            // For type ids 3 and 5 and containers with ids 1, 3 and 5, the license keeps the
            // containers with ids 3 and 5, in input order.
            return new TicketLicense(jsonLicense)
            {
                TicketContainers = ticketContainers
                    .Where(c => jsonLicense.CmContainerTypeIds.Any(id => c.JsonCmContainerType.Id.Equals(id)))
                    .ToList()
                    .AsReadOnly()
            };
        }
    }
}
