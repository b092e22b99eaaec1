/*
 * Gives one entry point to the CodeMeter licensing layer: it caches a WibuLicenseManager per firm
 * code, creates the Api lazily, and wraps container listing, borrowing, returning, cleanup and
 * ticket lookup. Most operations go through the parameterless GetLicenseManager, which takes the
 * firm code from Program.Services.Options and logs the lookup, so they act on the configured firm
 * code. Ticket lookup calls the License Central gateway at the configured server address. A non-Ok
 * gateway result becomes an exception whose message GetError builds.
 */
using CodeMeter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalvoNix.Desktop.LicenseManager.Wibu;
using JalvoNix.Desktop.LicenseManager.Extensions;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Helpers
{
    internal static class WibuHelper
    {
        /// <summary>
        /// Keyed by firm code: GetOrAdd builds a manager the first time a code is requested and
        /// reuses it afterwards, and each manager is given LogPath for its logs.
        /// </summary>
        private static readonly ConcurrentDictionary<uint, global::LicenseManager.WibuLicenseManager> _licenseManagerFactory = new ConcurrentDictionary<uint, global::LicenseManager.WibuLicenseManager>();

        /// <summary>
        /// The Api instance is created only on the first access of the Api property.
        /// </summary>
        private static readonly Lazy<Api> WibuApi = new Lazy<Api>(() => new Api());

        private static readonly string LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LicenseManager");

        public static Api Api => WibuApi.Value;

        public static global::LicenseManager.WibuLicenseManager GetLicenseManager()
        {
            uint firmCode = Program.Services.Options.FirmCode;
            
            Program.Services.Log.AppendLine($"Get license manager for firm code '{firmCode}'.");

            return GetLicenseManager(firmCode);
        }

        public static global::LicenseManager.WibuLicenseManager GetLicenseManager(uint firmCode)
        {
            return _licenseManagerFactory.GetOrAdd(firmCode, f => new global::LicenseManager.WibuLicenseManager(f, LogPath));
        }

        public static IList<SystemContainer> GetSystemContainers(bool includeRemoteServers = false, bool includeDongles = false)
        {            
            return GetLicenseManager().GetSystemContainers(includeRemoteServers, includeDongles).ToList().AsReadOnly();
        }

        public static IList<SystemLicense> GetRemoteBorrowableLicenses()
        {
            // Remote servers are included but dongles are not, and the licenses of every container
            // are flattened into one sequence.
            IEnumerable<SystemLicense> licenses = GetSystemContainers(true).ToList()
                .SelectMany(container => container.Licenses);

            // Keeps only licenses whose borrow type is BorrowServer and whose container is on a
            // remote server.
            IList<SystemLicense> borrowableLicenses = licenses
                .Where(lic => lic.CmLicense.LicenseBorrowType == global::LicenseManager.CmLicenseBorrowType.BorrowServer)
                .Where(lic => lic.CmLicense.CmContainer.Server.IsRemote)
                .ToList()
                .AsReadOnly();

            return borrowableLicenses;
        }

        public static TicketInformation GetTicketInformation(string ticket, string serverUrl)
        {
            var gc = new WibuLcGatewayApi.GatewayCall(Program.Services.Options.LicenseCentralServerAddress);

            // The returned result type decides success; the parsed JSON is read with
            // null-conditional access, both for the message here and inside GetError.
            var returnType = gc.GetTicketInformation(ticket, out WibuLcGatewayApi.JsonTicketInformation jsonTicketInformation);

            string error = GetError(returnType, jsonTicketInformation?.ReturnMessage);

            if (!string.IsNullOrEmpty(error))
            {
                throw new InvalidOperationException(error);
            }            

            return TicketInformation.Create(jsonTicketInformation);
        }

        public static void DeleteExpiredLicenes()
        {            
            global::LicenseManager.WibuLicenseManager licenseManager = GetLicenseManager();

            // Only local containers are listed here; remote servers and dongles are excluded.
            foreach (SystemContainer container in GetSystemContainers())
            {
                licenseManager.DeleteExpiredAndDeletedLicenses(container.CmContainer);
            }            
        }

        public static string GetError(WibuLcGatewayApi.JsonReturnType returnType, WibuLcGatewayApi.JsonMessage.JsonReturnMessage jsonReturnMessage)
        {
            if (returnType == WibuLcGatewayApi.JsonReturnType.Ok)
            {
                return string.Empty;
            }
            
            string name = Enum.GetName(typeof(WibuLcGatewayApi.JsonReturnType), returnType);
            
            var sb = new StringBuilder();

            // Example: a non-Ok result whose ErrorText is non-empty yields the localized line with
            // the enum member name as {0}, then a line break and the server's text.
            sb.Append(string.Format(IZResourceManager.GetString("LicenseManager.ErrorX0ContactingServer"), name));

            string text = jsonReturnMessage?.ErrorText;

            if (!string.IsNullOrEmpty(text))
            {
                sb.AppendLine();
                sb.Append(text);
            }

            return sb.ToString();
        }

        public static bool IdEquals(string cmActId1, string cmActId2)
        {
            // The comparison is ordinal and case-insensitive, so "ab12" equals "AB12", and two
            // nulls also compare equal.
            return string.Equals(cmActId1, cmActId2, StringComparison.OrdinalIgnoreCase);
        }

        public static void BorrowLicense(global::LicenseManager.CmContainer borrowClientContainer, global::LicenseManager.CmLicense serverLicense, uint borrowSeconds)
        {
            global::LicenseManager.WibuLicenseManager licenseManager = GetLicenseManager();

            licenseManager.BorrowLicense(borrowClientContainer, serverLicense, borrowSeconds);
        }

        public static void ReturnLicense(global::LicenseManager.CmLicense license)
        {
            global::LicenseManager.WibuLicenseManager licenseManager = GetLicenseManager();

            licenseManager.ReturnLicense(license);
        }
    }    
}
