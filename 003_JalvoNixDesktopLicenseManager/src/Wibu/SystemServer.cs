using JalvoNix.Desktop.LicenseManager.Collections;
using LicenseManager;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    /// <summary>
    /// A licence server with the containers found on it.
    /// </summary>
    internal class SystemServer
    {
        public SystemServer(CmServer cmServer)
        {
            CmServer = cmServer;
            Containers = new SystemContainerCollection(this);
        }

        public CmServer CmServer { get; }

        public SystemContainerCollection Containers { get; }

        public override string ToString() => CmServer.IpAddress;
    }

    /// <summary>
    /// The containers of a server; each added container gets the server as its owner.
    /// </summary>
    internal class SystemContainerCollection : OwningCollection<SystemContainer, SystemServer>
    {
        public SystemContainerCollection(SystemServer owner)
            : base(owner)
        {
        }

        protected override void ClearItemOwner(SystemContainer item)
        {
            item.Server = null;
        }

        protected override void SetItemOwner(SystemContainer item, SystemServer owner)
        {
            item.Server = owner;
        }
    }
}
