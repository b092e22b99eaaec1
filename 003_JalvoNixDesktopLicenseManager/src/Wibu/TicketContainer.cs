using System;
using System.Collections.Generic;
using System.Linq;
using JalvoNix.Desktop.LicenseManager.Helpers;
using WibuLcGatewayApi;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    /// <summary>
    /// A container type of a ticket, named by firm code and CmActId.
    /// </summary>
    internal class TicketContainer
    {
        private TicketContainer(JsonCmContainerType jsonCmContainerType)
        {
            JsonCmContainerType = jsonCmContainerType ?? throw new ArgumentNullException(nameof(jsonCmContainerType));
        }

        public JsonCmContainerType JsonCmContainerType { get; }

        public uint FirmCode => JsonCmContainerType.FirmCode;

        public string CmActId => JsonCmContainerType.CmActId;

        public string Name => JsonCmContainerType.Name;

        public static TicketContainer Create(JsonCmContainerType jsonCmContainerType)
        {
            return new TicketContainer(jsonCmContainerType);
        }

        /// <summary>
        /// The first software container of the same firm code and CmActId; null when there is
        /// none, and a container must then be created.
        /// </summary>
        public SystemContainer FindMatchingSystemContainer(IEnumerable<SystemContainer> systemContainers)
        {
            return systemContainers.FirstOrDefault(c => !c.IsDongle
                && c.FirmCode == FirmCode
                && WibuHelper.IdEquals(c.CmActId, CmActId));
        }
    }
}
