using System.Collections.Generic;
using System.Linq;

using JalvoNix.Desktop.LicenseManager.Wibu;

using LicenseManager;


namespace JalvoNix.Desktop.LicenseManager.Extensions
{
    /// <summary>
    /// Provides extensions for instances of <see cref="WibuLicenseManager"/> class.
    /// </summary>
    internal static class WibuLicenseManagerExtensions
    {
        /// <summary>
        /// List all cm servers, depending on the specified options.
        /// </summary>
        public static IEnumerable<SystemServer> GetSystemServers(this WibuLicenseManager lm, bool includeRemoteServers, bool includeDongles)
        {
            // The server list is fetched at once, but each server's containers and licenses are
            // only queried when the caller advances this lazy iterator; enumerating twice queries
            // the runtime twice.
            CmServer[] servers = lm.ListAllCmServers(includeRemoteServers);
            foreach (CmServer cmServer in servers)
            {
                SystemServer systemServer = new SystemServer(cmServer);
                // Passing false here means local-only listing is not requested; includeDongles
                // decides whether hardware containers appear.
                foreach (CmContainer cmContainer in lm.ListCmContainersSingleServer(cmServer, false, includeDongles))
                {
                    SystemContainer systemContainer = new SystemContainer(cmContainer, lm.FirmCode);
                    systemServer.Containers.Add(systemContainer);

                    // ToList copies the result so the sort below works on a private list rather
                    // than on what the runtime returned.
                    List<CmLicense> cmLicenses = lm.ListLicensesSingleServer(cmServer, true, cmContainer).ToList();
                    // Licenses come out ordered by product code within each container, for example
                    // codes 30, 12, 7 become 7, 12, 30.
                    cmLicenses.Sort((i1, i2) => i1.ProductCode.CompareTo(i2.ProductCode));

                    foreach (CmLicense cmLicense in cmLicenses)
                    {
                        SystemLicense systemLicense = new SystemLicense(cmLicense);
                        systemContainer.Licenses.Add(systemLicense);
                    }
                }
                // Yielded only after all its containers and licenses are attached, so a caller
                // never sees a half-filled server.
                yield return systemServer;
            }
        }

        /// <summary>
        /// Flattens the structure of <see cref="GetSystemServers(WibuLicenseManager, bool, bool)"/> into a list of containers.
        /// </summary>
        public static IList<SystemContainer> GetSystemContainers(this WibuLicenseManager lm, bool includeRemoteServers, bool includeDongles)
        {
            // ToList forces the lazy server enumeration once, so the returned read-only list is a
            // snapshot that does not requery.
            return lm.GetSystemServers(includeRemoteServers, includeDongles)
                .SelectMany(server => server.Containers)
                .ToList()
                .AsReadOnly();
        }

        /// <summary>
        /// Flattens the structure of <see cref="GetSystemServers(WibuLicenseManager, bool, bool)"/> into a list of licenses.
        /// </summary>
        public static IList<SystemLicense> GetSystemLicenses(this WibuLicenseManager lm, bool includeRemoteServers, bool includeDongles)
        {
            return lm.GetSystemContainers(includeRemoteServers, includeDongles)
                .SelectMany(container => container.Licenses)
                .ToList()
                .AsReadOnly();
        }
    }
}
