using JalvoNix.Desktop.LicenseManager.Collections;
using LicenseManager;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    /// <summary>
    /// A container of a server (a dongle or a software container) with its licences of one firm
    /// code. Its id is the "mask-serial" text of the container.
    /// </summary>
    internal class SystemContainer
    {
        /// <summary>
        /// Dongles have a box mask below this value; software containers have it or higher.
        /// </summary>
        private const ushort FirstSoftwareContainerMask = 127;

        public SystemContainer(CmContainer cmContainer, uint firmCode)
        {
            CmContainer = cmContainer;
            FirmCode = firmCode;
            Licenses = new SystemLicenseCollection(this);
        }

        public CmContainer CmContainer { get; }

        public uint FirmCode { get; }

        /// <summary>
        /// The CmActId the software container was created for; null when the runtime did not
        /// report it (dongles).
        /// </summary>
        public string CmActId => CmContainer.CmActLicenseInfo2?.CmActId.ToString();

        public string Id => CmContainer.ToString();

        public bool IsDongle => CmContainer.Mask < FirstSoftwareContainerMask;

        public string Name => IsDongle ? "CmDongle" : "CmActLicense";

        public SystemServer Server { get; internal set; }

        public SystemLicenseCollection Licenses { get; }

        public override string ToString() => Id;
    }

    /// <summary>
    /// The licences of a container; each added licence gets the container as its owner.
    /// </summary>
    internal class SystemLicenseCollection : OwningCollection<SystemLicense, SystemContainer>
    {
        public SystemLicenseCollection(SystemContainer owner)
            : base(owner)
        {
        }

        protected override void ClearItemOwner(SystemLicense item)
        {
            item.Container = null;
        }

        protected override void SetItemOwner(SystemLicense item, SystemContainer owner)
        {
            item.Container = owner;
        }
    }
}
