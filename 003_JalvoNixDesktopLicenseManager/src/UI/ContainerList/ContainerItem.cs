/*
 * Pairs a system container with a license collection that points back to this item, and builds the
 * container's display name for the list.
 */
using JalvoNix.Desktop.LicenseManager.Wibu;

namespace JalvoNix.Desktop.LicenseManager.UI.ContainerList
{
    internal class ContainerItem
    {
        internal ContainerItem(SystemContainer container)
        {
            Container = container;
            Licenses = new LicenseItemCollection { Container = this };
        }

        internal SystemContainer Container { get; }

        internal LicenseItemCollection Licenses { get; }

        public string Id => Container.Id;

        public string Name => FormatName();

        /// <summary>
        /// A dongle shows its Id plus " (Dongle)"; any other container shows its own string form, a
        /// space, then its Name.
        /// </summary>
        private string FormatName()
        {
            if (Container.IsDongle)
            {
                return Container.Id + " (Dongle)";
            }
            else
            {
                return string.Format("{0} {1}", Container, Container.Name);
            }
        }
    }
}
