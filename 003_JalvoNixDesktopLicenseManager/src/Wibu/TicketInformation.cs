/*
 * Wraps a gateway ticket information reply and derives read-only lists of its containers and
 * licenses. Create builds the containers first, because each license links to the containers
 * matching its type ids. Only the first ticket in the reply is used. Building licenses throws
 * InvalidOperationException when that ticket is missing or temporarily blocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WibuLcGatewayApi;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    internal class TicketInformation
    {
        private TicketInformation(JsonTicketInformation jsonTicketInformation)
        {
            JsonTicketInformation = jsonTicketInformation ?? throw new ArgumentNullException(nameof(jsonTicketInformation));
        }

        public JsonTicketInformation JsonTicketInformation { get; }

        public IList<TicketLicense> TicketLicenses { get; private set; }

        public IList<TicketContainer> TicketContainers { get; private set; }

        public static TicketInformation Create(JsonTicketInformation jsonTicketInformation)
        {
            var ticketInformation = new TicketInformation(jsonTicketInformation);
            ticketInformation.TicketContainers = ticketInformation.GetTicketContainers();
            ticketInformation.TicketLicenses = ticketInformation.GetTicketLicenses(ticketInformation.TicketContainers);
            return ticketInformation;
        }

        private IList<TicketLicense> GetTicketLicenses(ICollection<TicketContainer> containers)
        {
            // Each JSON license of the first ticket becomes a TicketLicense linked to the matching
            // entries of the shared container list.
            return GetTicketOrThrow().licenses
                .Select(lic => TicketLicense.Create(lic, containers))
                .ToList()
                .AsReadOnly();
        }

        private IList<TicketContainer> GetTicketContainers()
        {
            // This list is built from the whole reply, not from the chosen ticket.
            return this.JsonTicketInformation.Result.cmContainerTypes
                .Select(TicketContainer.Create)
                .ToList()
                .AsReadOnly();
        }

        private JsonTicket GetTicketOrThrow()
        {
            JsonTicket ticket = this.JsonTicketInformation.Result.tickets.FirstOrDefault();
            if (ticket == null)
            {
                throw new InvalidOperationException(IZResourceManager.GetString("LicenseManager.TicketIsNotDefined"));
            }

            // A blocked ticket is refused the same way as a missing one, so no license list is
            // built from it.
            if (ticket.tempBlocked)
            {
                throw new InvalidOperationException(IZResourceManager.GetString("LicenseManager.TicketIsBlocked"));
            }

            return ticket;
        }
    }
}
