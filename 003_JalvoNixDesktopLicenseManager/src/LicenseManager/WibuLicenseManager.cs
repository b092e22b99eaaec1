using CodeMeter;
using System;

namespace LicenseManager
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides some methods to handle Codemeter licenses.
    /// </summary>
    public class WibuLicenseManager
    {
        #region Constants

        /// <summary>
        /// Entry option of the product item text.
        /// </summary>
        private const int EntryOptionText = 1024;

        /// <summary>
        /// Entry option of the extended protected data.
        /// </summary>
        private const int EntryOptionExtendedProtectedData = 64;

        #endregion

        #region Instance fields

        private uint firmCode;

        private Api cmApi;

        private Logging logging;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WibuLicenseManager"/> class.
        /// </summary>
        /// <param name="firmCode">
        /// The firm code of the license.
        /// </param>
        /// <param name="baseLogPath">
        /// The base path to write the logs to.
        /// </param>
        public WibuLicenseManager(uint firmCode, string baseLogPath)
        {
            this.firmCode = firmCode;
            this.logging = new Logging(baseLogPath, firmCode);
            this.cmApi = new Api();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Lists the available licenses. If the list of licenses on a remote host is needed <c>includeRemoteServers</c> must be <c>true</c>,
        /// therefore the service must be run before. If the host has not been detected because it is no more available, the host will not be
        /// shown as result of this method.
        /// </summary>
        /// <param name="includeRemoteServers">Should the codemeter licenses on remote servers be included.</param>
        /// <param name="includeUserInformation">Should user information be added to license, requires more time</param>
        /// <param name="cmContainer">Should only licenses of the containter be shown.</param>
        /// <returns>Returns the list of found licenses.</returns>
        public CmLicense[] ListAllLicenses(bool includeRemoteServers, bool includeUserInformation, CmContainer cmContainer)
        {
            List<CmServer> detectedCmServers = this.ListAllServers(includeRemoteServers);
            CmLicense[] cmLicenses = new CmLicense[0];

            // list all servers
            foreach (CmServer server in detectedCmServers)
            {
                // Concat builds a new array on every pass. The total is the licenses of all
                // servers, in the same order as the servers.
                cmLicenses = cmLicenses.Concat(this.ListLicensesSingleServer(server, includeUserInformation, cmContainer)).ToArray();
            }
            return cmLicenses;
        }

        /// <summary>
        /// The method returns a list of servers.
        /// </summary>
        /// <param name="includeRemoteServers">
        /// Should remote servers be added to the list.
        /// </param>
        /// <returns>
        /// The <see cref="List{T}"/> of servers..
        /// </returns>
        private List<CmServer> ListAllServers(bool includeRemoteServers)
        {
            List<string> ipAddresses = new List<string>();
            List<CmServer> servers = new List<CmServer>();

            // first ask localhost
            ipAddresses.Add("127.0.0.1");
            if (includeRemoteServers)
            {
                logging.WriteEntry("Include remote servers.");
                string[] cmServers = this.cmApi.CmGetServers(CmGetServersOption.WIBU_CM_GETSERVERS_ALL | CmGetServersOption.WIBU_CM_GETSERVERS_ACTIVECT | CmGetServersOption.WIBU_CM_GETSERVERS_CT);
                logging.WriteEntry(string.Format("Remote servers: {0}", string.Join(", ", cmServers ?? Array.Empty<string>())));
                // CmGetServers may return null, so a null result is treated as an empty list.
                foreach (string cmserver in cmServers ?? Array.Empty<string>())
                {
                    ipAddresses.Add(cmserver);
                }
            }


            // Add result of each network server
            foreach (string ipAddress in ipAddresses)
            {
                logging.WriteEntry("Get handle subsystem for IP '" + ipAddress + "'.");
                CmServer cmServer = new CmServer(ipAddress);
                CodeMeter.HCMSysEntry hcmseSystem;
                try
                {
                    hcmseSystem = GetHandleSubsystem(cmServer);
                }
                catch (Exception)
                {
                    // Any server whose subsystem cannot be opened is no more available and is skipped.
                    continue;
                }
                Version version = this.cmApi.CmGetVersion(hcmseSystem);
                this.cmApi.CmRelease(hcmseSystem);

                servers.Add(new CmServer(ipAddress, version));
            }

            return servers;
        }

        /// <summary>
        /// This method borrows a license from a remote server. The flag borrowSeconds must be in between 0 and 31536000.
        /// </summary>
        /// <param name="borrowClientContainer">
        /// The CodeMeter dongle which is to be updated.
        /// </param>
        /// <param name="serverLicense">
        /// The license to borrow from.
        /// </param>
        /// <param name="borrowSeconds">
        /// The time in seconds to borrow from the server.
        /// </param>
        public void BorrowLicense(CmContainer borrowClientContainer, CmLicense serverLicense, uint borrowSeconds)
        {
            // A push request can also be built from a license handle, but that license must be on
            // this container, and a legacy license item may be destroyed by the import. Using the
            // container handle avoids both problems.
            var firmItemHandleClient = this.GetHandleContainer(borrowClientContainer); // also can be lic item handle, but must be on this container and license could be destroyed afterwards (legacy lic items).
            byte[] pushRequest = this.CreatePushRequest(firmItemHandleClient);
            this.logging.WriteFile("WibuCmRaC", pushRequest, borrowClientContainer);
            // Each handle is released as soon as its step is done. A new handle is opened for
            // every later step because the import changes the container contents, and an older
            // handle may then point to a stale or removed item.
            this.cmApi.CmRelease(firmItemHandleClient);

            // The borrow expiration is computed in UTC. For example, with borrowSeconds = 3600 it
            // is one hour after the current UTC time. The summary limits borrowSeconds to at most
            // 31536000, which is 365 days.
            DateTime now = DateTime.Now.ToUniversalTime();
            CmTimeExtended cmTimeExtendedBorrowExp = new CmTimeExtended(now.AddSeconds(borrowSeconds));

            var licHandleServer = this.GetHandleLicense(serverLicense);
            byte[] pushUpdate = this.DoBorrow(licHandleServer, pushRequest, cmTimeExtendedBorrowExp);
            this.logging.WriteFile("WibuCmRaU", pushUpdate, borrowClientContainer);
            this.cmApi.CmRelease(licHandleServer);

            // Import the update

            firmItemHandleClient = this.GetHandleContainer(borrowClientContainer); // also can be lic item handle, but must be on this container and license could be destroyed afterwards (legacy lic items).
            this.ImportUpdate(firmItemHandleClient, pushUpdate);
            this.cmApi.CmRelease(firmItemHandleClient);

            // Transfer receipt

            var hcmseFirmItem = this.GetHandleFirmItem(borrowClientContainer);
            byte[] transferReceipt = this.CreateReceipt(hcmseFirmItem);
            this.logging.WriteFile("WibuCmRaR", transferReceipt, borrowClientContainer);
            this.cmApi.CmRelease(hcmseFirmItem);
            licHandleServer = this.GetHandleLicense(serverLicense);
            // If the server never receives this confirmation, the transfer stays open on the
            // server side.
            this.DoConfirmTransfer(licHandleServer, transferReceipt);
            this.cmApi.CmRelease(licHandleServer);

            // delete expired licenses
            this.DoDeleteExpiredAndReturnedLicenses(borrowClientContainer);
        }

        /// <summary>
        /// This method returns a license to the server.
        /// </summary>
        /// <param name="clientLicense">
        /// The license to be returned. This will be updated.
        /// </param>
        public void ReturnLicense(CmLicense clientLicense)
        {
            // get handle of license to return
            var licHandleClien = this.GetHandleLicense(clientLicense);

            // get server license
            var serverLicense = this.GetServerLicenseForClientLicense(licHandleClien); // needs licHandleClien

            byte[] pushRequestReturn = this.CreateReturnRequest(licHandleClien);
            this.logging.WriteFile("WibuCmRaC", pushRequestReturn, clientLicense.CmContainer);
            this.cmApi.CmRelease(licHandleClien);

            // The server license comes from the transfer target of the client license. It is a
            // different license from clientLicense, on a different container.
            var licHandleServer = this.GetHandleLicense(serverLicense);
            byte[] pushUpdateReturn = this.DoReturn(licHandleServer, pushRequestReturn);
            this.logging.WriteFile("WibuCmRaU", pushUpdateReturn, clientLicense.CmContainer);
            this.cmApi.CmRelease(licHandleServer);

            // Import the response
            var hcmseFirmItemClient = this.GetHandleContainer(clientLicense.CmContainer);
            this.ImportUpdate(hcmseFirmItemClient, pushUpdateReturn);
            this.cmApi.CmRelease(hcmseFirmItemClient);

            // Generate the receipt
            var hcmseFirmItem = this.GetHandleFirmItem(clientLicense.CmContainer);
            byte[] transferReceipt = this.CreateReceipt(hcmseFirmItem);
            this.logging.WriteFile("WibuCmRaR", transferReceipt, clientLicense.CmContainer);
            this.cmApi.CmRelease(hcmseFirmItem);

            // Send receipt to the server
            licHandleServer = this.GetHandleLicense(serverLicense);
            this.DoConfirmTransfer(licHandleServer, transferReceipt);
            this.cmApi.CmRelease(licHandleServer);

            // delete expired licenses
            this.DoDeleteExpiredAndReturnedLicenses(clientLicense.CmContainer);
        }

        /// <summary>
        /// Gets the number of licenses which are currently borrowed from the passed license.
        /// </summary>
        /// <param name="hcmseLicense">The license.</param>
        /// <returns>Returns the amount of borrowed licenses.</returns>
        private uint GetAmountOfBorrowedLicenses(CodeMeter.HCMSysEntry hcmseLicense)
        {
            CmLtHistory[] cmLtHistory = (CmLtHistory[])this.cmApi.CmGetInfo(hcmseLicense, CmGetInfoOption.CM_GETINFO_LTHISTORY);
            uint amountOfLicensesBorrowed = 0;
            foreach (var lic in cmLtHistory)
            {
                if (lic.Status == CmLtHistory.HistoryStatus.ACTIVE)
                {
                    amountOfLicensesBorrowed++;
                }
            }

            return amountOfLicensesBorrowed;
        }

        /// <summary>
        /// Gets the assigned firm code usd by this wibu codemeter license manager.
        /// </summary>
        public uint FirmCode => this.firmCode;

        /// <summary>
        /// Deletes all expired, borrowed and expired and returned licenses of the item. The method must be called after a license returning.
        /// Here, the client is a CodeMeter server client and the server is licensing to the client.
        /// </summary>
        /// <param name="container">The container for which to clean up the licenses.</param>
        public void DeleteExpiredAndDeletedLicenses(CmContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            this.DoDeleteExpiredAndReturnedLicenses(container);
        }

        /// <summary>
        /// Lists all active servers. If the list of servers on a remote host is needed <c>includeRemoteServers</c> must be <c>true</c>,
        /// therefore the service must be run before. If the host has not been detected because it is no more available, the host will not be
        /// shown as result of this method
        /// Since CmAccess for querying available servers and dongles does not assign them to one IP address you cannot know whether the
        /// server is WAN (very uncommon). This case is not relevant for CodeMeter clients. Clients cannot use a remote server which is
        /// in WAN and which is not reachable via IP address. Clients also do not query with a container id.
        /// </summary>
        /// <returns>The CM servers.</returns>
        public CmServer[] ListAllCmServers()
        {
            return this.ListAllServers(true).ToArray();
        }

        /// <summary>
        /// Lists all active servers.
        /// </summary>
        /// <param name="includeRemoteServers">
        /// Should remote servers be added to the list.
        /// </param>
        /// <returns>The CM servers.</returns>
        public CmServer[] ListAllCmServers(bool includeRemoteServers)
        {
            return this.ListAllServers(includeRemoteServers).ToArray();
        }

        /// <summary>
        /// Gets a list of all available containers of all detected servers.
        /// </summary>
        /// <param name="cmContainerId">
        /// The container id which dongle to return.
        /// </param>
        /// <param name="includeRemoteServers">
        /// Should the containers on remote servers be included.
        /// </param>
        /// <param name="showCreateContainerAutomatically">
        /// Should the first license be automatically created if no License could be found.
        /// </param>
        /// <returns>
        /// The <see cref="CmContainer"/> array of containers.
        /// </returns>
        public CmContainer[] ListAllCmContainers(string cmContainerId, bool includeRemoteServers, bool showCreateContainerAutomatically)
        {
            List<CmServer> detectedCmServers = this.ListAllServers(includeRemoteServers);
            CmContainer[] cmContainers = new CmContainer[0];

            foreach (CmServer server in detectedCmServers)
            {
                cmContainers = cmContainers.Concat(this.ListCmContainersSingleServer(cmContainerId, server, showCreateContainerAutomatically)).ToArray();
            }

            return cmContainers;
        }

        /// <summary>
        /// Gets a list of all available containers. Since CmAccess for querying available servers and dongles does not assign
        /// them to one IP address you cannot know whether the container is the server or a remote one. The server will always
        /// have the entry with the 127.0.0.1 address and will be more likely to be the first entry in the array.
        /// This method is deprecated. Use <see cref="ListCmContainersSingleServer(CmServer, bool, bool)"/> instead.
        /// </summary>
        /// <param name="containerId">
        /// The container id which dongle to return. Set <c>null</c> to return all dongles of the passed <paramref name="server"/>
        /// object on all firm codes.
        /// </param>
        /// <param name="server">
        /// The <see cref="CmServer"/> to check for available dongles.
        /// </param>
        /// <param name="showCreateContainerAutomatically">
        /// Should the first license be automatically created if no License could be found.
        /// </param>
        /// <returns>
        /// The <see cref="CmContainer"/> array of containers.
        /// </returns>
        public CmContainer[] ListCmContainersSingleServer(string containerId, CmServer server, bool showCreateContainerAutomatically)
        {
            return this.ListCmContainersSingleServer(server, showCreateContainerAutomatically, true);
        }

        /// <summary>
        /// Gets a list of all available containers. Since CmAccess for querying available servers and dongles does not assign
        /// them to one IP address you cannot know whether the container is the server or a remote one. The server will always
        /// have the entry with the 127.0.0.1 address and will be more likely to be the first entry in the array.
        /// </summary>
        /// <param name="server">
        /// Optional. The server to check for available dongles. <c>null</c> can be passed to find containers without a server.
        /// </param>
        /// <param name="showCreateContainerAutomatically">
        /// Should the first license be automatically created if no License could be found.
        /// </param>
        /// <param name="includeDongles">
        /// Should CodeMeter dongle containers be included. This can take long as the CodeMeter library will fail accessing first/last fsb for old containers.
        /// </param>
        /// <returns>
        /// The <see cref="CmContainer"/> array of containers.
        /// </returns>
        public CmContainer[] ListCmContainersSingleServer(CmServer server, bool showCreateContainerAutomatically, bool includeDongles)
        {
            SortedList<string, CmContainer> servers = new SortedList<string, CmContainer>();

            CodeMeter.HCMSysEntry hcmseSystem = null;
            try
            {
                hcmseSystem = this.GetHandleSubsystem(server);
            }
            catch (Exception)
            {
                // cannot access server
            }

            if (hcmseSystem != null)
            {
                CmBoxInfo[] cmBoxesInfo = this.cmApi.CmGetBoxes(hcmseSystem, CmGetBoxesOption.CMGETBOXES_ALLBOXINFO);
                this.cmApi.CmRelease(hcmseSystem);

                foreach (var boxInfo in cmBoxesInfo)
                {
                    Version version = new Version((int)boxInfo.MajorVersion, (int)boxInfo.MinorVersion);
                    var container = new CmContainer(boxInfo.BoxMask, boxInfo.SerialNumber, server, version);

                    if (includeDongles)
                    {
                        // Both branches add the container and skip the firm item query. Because of
                        // that, every dongle with a box mask below 127 is listed while
                        // includeDongles is true, whatever its version.
                        if (boxInfo.BoxMask < 127 && boxInfo.BoxMask >= 3 && boxInfo.MajorVersion >= 3)
                        {
                            servers.Add(container.ToString(), container);
                            continue;
                        }
                        else if (boxInfo.BoxMask < 127)
                        {
                            servers.Add(container.ToString(), container);
                            continue;
                        }
                    }

                    // Containers that are not added above are listed only if a firm item for this
                    // firm code can be opened. If the access fails, the container is silently left
                    // out.
                    try
                    {
                        var hcmseFirmItem = this.GetHandleFirmItem(container);
                        CmActLicenseInfo2 cmActLicenseInfo2 = (CmActLicenseInfo2)this.cmApi.CmGetInfo(hcmseFirmItem, CmGetInfoOption.CM_GETINFO_ACT20);
                        container.CmActLicenseInfo2 = cmActLicenseInfo2;
                        this.cmApi.CmRelease(hcmseFirmItem);

                        // SortedList.Add throws on a duplicate key. The key is
                        // container.ToString(), so two boxes that produce the same string would
                        // raise an exception here.
                        servers.Add(container.ToString(), container);
                    }
                    catch (Exception)
                    {
                        // cannot access item with our firmcode
                    }
                }

                // The placeholder container with mask 0 and serial 0 is added only when the server
                // was reachable and nothing was found. If the server could not be reached, the
                // result stays empty.
                if (showCreateContainerAutomatically && servers.Count == 0)
                {
                    // The key joins a fixed text with the server, so it cannot clash with the keys
                    // of real containers because none were added.
                    servers.Add("Automatic CmContainer" + server, new CmContainer(0, 0, server, null));
                }
            }

            // The values are copied in key order, so the result is sorted by the container's
            // string form and not by the order the boxes were reported.
            CmContainer[] containers = new CmContainer[servers.Count];
            for (int i = 0; i < servers.Count; i++)
            {
                containers[i] = servers.Values[i];
            }

            return containers;
        }

        /// <summary>
        /// Gets a remote context buffer.
        /// </summary>
        /// <param name="cmContainer">
        /// The CodeMeter dongle.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetRemoteContextBuffer(CmContainer cmContainer)
        {
            CodeMeter.HCMSysEntry hcmseFirmItem;

            // A local dongle (mask below 127) is opened as a container. Every other container is
            // opened through its firm item, so that item must already exist there.
            if (cmContainer.Server.IsRemote == false && cmContainer.Mask < 127)
            {
                hcmseFirmItem = this.GetHandleContainer(cmContainer);
            }
            else
            {
                try
                {
                    hcmseFirmItem = this.GetHandleFirmItem(cmContainer);
                }
                catch (Exception e)
                {
                    // For a dongle, a missing firm item gets its own error message. For any other
                    // container, the original exception is thrown again.
                    if (cmContainer.Mask < 127)
                    {
                        throw new Exception("Cannot create WibuCmRaC file from a remote CmDongle, if Firm Item does not exist.");
                    }
                    else
                    {
                        throw e;
                    }
                }
            }

            byte[] requestToFsb = this.CreateRequestToFsb(hcmseFirmItem);
            this.cmApi.CmRelease(hcmseFirmItem);

            // The request bytes are turned into a string as UTF-8, and SetRemoteUpdateBuffer turns
            // the update string back into bytes with the same encoding.
            return System.Text.Encoding.UTF8.GetString(requestToFsb);
        }

        /// <summary>
        /// Sets a remote update buffer.
        /// </summary>
        /// <param name="update">
        /// The update content.
        /// </param>
        /// <param name="cmContainer">
        /// The CodeMeter dongle.
        /// </param>
        public void SetRemoteUpdateBuffer(string update, CmContainer cmContainer)
        {
            var hcmseFirmItem = this.GetHandleContainer(cmContainer);
            this.ImportUpdateFromFsb(hcmseFirmItem, System.Text.Encoding.UTF8.GetBytes(update));
            this.cmApi.CmRelease(hcmseFirmItem);
        }

        /// <summary>
        /// Registers a new container by using a lif file string. The lif string can also be the content of a lif file.
        /// The new container is fist created on the local container list and then moved to the specified container of the passed
        /// server.
        /// </summary>
        /// <param name="lif">
        /// The lif file string.
        /// </param>
        /// <param name="isFile">
        /// Indicates whether the lif string is the content of a lif file or the path to the file.
        /// </param>
        /// <returns>
        /// The <see cref="CmContainer.ToString"/>.
        /// </returns>
        public CmContainer RegisterCmContainer(string lif, bool isFile)
        {
            return this.RegisterCmContainer(lif, new CmServer("127.0.0.1"), isFile);
        }

        /// <summary>
        /// Registers a new container by using a lif file string. The lif string can also be the content of a lif file.
        /// The new container is fist created on the local container list and then moved to the specified container of the passed
        /// server.
        /// </summary>
        /// <param name="lif">
        /// The lif file string.
        /// </param>
        /// <param name="server">
        /// The CmServer instance.
        /// </param>
        /// <param name="isFile">
        /// Indicates whether the lif string is the content of a lif file or the path to the file.
        /// </param>
        /// <returns>
        /// The <see cref="CmContainer.ToString"/>.
        /// </returns>
        public CmContainer RegisterCmContainer(string lif, CmServer server, bool isFile)
        {
            if (isFile)
            {
                lif = this.ReadFileToBuffer(lif);
            }
            // The lif content is passed to the runtime as UTF-8 bytes. When isFile is true, the
            // content is read from the path first.
            return this.ImportLif(System.Text.Encoding.UTF8.GetBytes(lif), server);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the handle of the subsystem.
        /// </summary>
        /// <param name="server">The server to get the subsystem for.</param>
        /// <returns>
        /// The <see cref="CodeMeter.HCMSysEntry"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Thrown if the there is an error in accessing the subsystem.
        /// </exception>
        private CodeMeter.HCMSysEntry GetHandleSubsystem(CmServer server)
        {
            // Access codemeter
            CmAccess2 cmAccess2 = new CmAccess2();
            cmAccess2.Ctrl = CmAccess.Option.CM_ACCESS_SUBSYSTEM;
            CmAccessOption option = default(CmAccessOption);
            if (server.IpAddress != "127.0.0.1")
            {
                option = CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH;
                cmAccess2.Servername = server.IpAddress;
            }

            var hcmseSystem = this.cmApi.CmAccess2(option, cmAccess2);

            if (hcmseSystem is null)
            {
                throw new Exception("Subsystem Access Failed.");
            }

            return hcmseSystem;
        }

        /// <summary>
        /// Gets the handle of the specified CmContainer.
        /// </summary>
        /// <param name="cmContainer">
        /// The CmContainer.
        /// </param>
        /// <returns>
        /// The <see cref="CodeMeter.HCMSysEntry"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Thrown if the there is an error in accessing the handle of license.
        /// </exception>
        private CodeMeter.HCMSysEntry GetHandleContainer(CmContainer cmContainer)
        {
            CmAccess2 cmAccess2 = new CmAccess2();
            cmAccess2.BoxMask = cmContainer.Mask;
            cmAccess2.SerialNumber = cmContainer.Serial;
            cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_USEHTTPS;
            cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_DEACTIVATELOCALACCESS;
            CmAccessOption option = default(CmAccessOption);
            // A null server means local access. Unlike GetHandleFirmItem, the network search also
            // sets this manager's firm code.
            if (cmContainer.Server == null)
            {
                option = CmAccessOption.CMAPI_CM_ACCESS_LOCAL;
            }
            else if (cmContainer.Server.IpAddress != "127.0.0.1")
            {
                option = CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH;
                cmAccess2.Servername = cmContainer.Server.IpAddress;
                cmAccess2.FirmCode = this.firmCode;
            }

            var hcmseFirmItem = this.cmApi.CmAccess2(option, cmAccess2);
            if (hcmseFirmItem is null)
            {
                throw new Exception($"CmContainer {cmContainer.ToString()} not found.");
            }

            return hcmseFirmItem;
        }

        /// <summary>
        /// Gets the handle of the specified CmContainer.
        /// </summary>
        /// <param name="cmContainer">
        /// The CmContainer.
        /// </param>
        /// <returns>
        /// The <see cref="CodeMeter.HCMSysEntry"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Thrown if the there is an error in accessing the handle of license.
        /// </exception>
        private CodeMeter.HCMSysEntry GetHandleFirmItem(CmContainer cmContainer)
        {
            CmAccess2 cmAccess2 = new CmAccess2();
            cmAccess2.BoxMask = cmContainer.Mask;
            cmAccess2.SerialNumber = cmContainer.Serial;
            cmAccess2.FirmCode = this.firmCode;
            cmAccess2.ProductCode = 0;
            cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_USEHTTPS;
            cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_DEACTIVATELOCALACCESS;
            CmAccessOption option = default(CmAccessOption);
            if (cmContainer.Server == null)
            {
                option = CmAccessOption.CMAPI_CM_ACCESS_LOCAL;
            }
            else if (cmContainer.Server.IpAddress != "127.0.0.1")
            {
                option = CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH;
                cmAccess2.Servername = cmContainer.Server.IpAddress;
            }

            var hcmseFirmItem = this.cmApi.CmAccess2(option, cmAccess2);
            if (hcmseFirmItem is null)
            {
                throw new Exception($"Firm Code {cmAccess2.FirmCode} in CmContainer {cmContainer.ToString()} not found.");
            }

            return hcmseFirmItem;
        }


        /// <summary>
        /// Gets the handle of the specified license.
        /// </summary>
        /// <param name="license">
        /// The CmLicense.
        /// </param>
        /// <returns>
        /// The <see cref="CodeMeter.HCMSysEntry"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Thrown if the there is an error in accessing the handle of license.
        /// </exception>
        private CodeMeter.HCMSysEntry GetHandleLicense(CmLicense license)
        {
            // The handle is located by the full set of firm code, product code, item reference,
            // mask and serial.
            CmAccess2 cmAccess2 = new CmAccess2();
            cmAccess2 = new CmAccess2();
            cmAccess2.FirmCode = license.FirmCode;
            cmAccess2.ProductCode = license.ProductCode;
            cmAccess2.ProductItemReference = license.ProductItemReference;
            cmAccess2.BoxMask = license.CmContainer.Mask;
            cmAccess2.SerialNumber = license.CmContainer.Serial;

            cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_USEHTTPS;
            cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_DEACTIVATELOCALACCESS;
            CmAccessOption option = default(CmAccessOption);
            // Server must not be null here, unlike in the container and firm item lookups, or this
            // line throws a NullReferenceException.
            if (license.CmContainer.Server.IpAddress != "127.0.0.1")
            {
                option = CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH;
                cmAccess2.Servername = license.CmContainer.Server.IpAddress;
            }

            var hcmseLicense = this.cmApi.CmAccess2(option, cmAccess2);
            if (hcmseLicense is null)
            {
                throw new Exception($"License {license.FirmCode}:{license.ProductCode} not found.");
            }

            return hcmseLicense;
        }

        /// <summary>
        /// Gets the license on the server from which the specified client license has been borrowed.
        /// </summary>
        /// <param name="hcmseClientLicense">
        /// The client license.
        /// </param>
        /// <returns>
        /// The <see cref="CmLicense"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// thrown if an error occurs.
        /// </exception>
        private CmLicense GetServerLicenseForClientLicense(CodeMeter.HCMSysEntry hcmseClientLicense)
        {
            var cmBoxEntry2 = (CmBoxEntry2)this.cmApi.CmGetInfo(hcmseClientLicense, CmGetInfoOption.CM_GETINFO_TRANSTARGET);
            // The transfer serial is the serial of the remote server container. The server is left
            // null so the license listing matches on mask and serial only.
            CmContainer cmContainer = new CmContainer(cmBoxEntry2.TransferBoxMask, cmBoxEntry2.TransferSerialNumber, null, null); // TransferserialNumber is the actual serial of the remote conatiner
            var servers = this.ListAllLicenses(true, false, cmContainer);

            foreach (var server in servers)
            {
                if (server.LicenseBorrowType == CmLicenseBorrowType.BorrowServer)
                {
                    // A server license matches only if firm code, product code and transfer
                    // container all agree. The exact borrow is then confirmed by the transfer id
                    // in the server's history.
                    if (cmBoxEntry2.FirmCode == server.FirmCode && cmBoxEntry2.ProductCode == server.ProductCode && cmBoxEntry2.TransferBoxMask == server.Mask && cmBoxEntry2.TransferSerialNumber == server.Serial)
                    {
                        CmAccess2 cmAccess2 = new CmAccess2();
                        cmAccess2.Servername = server.CmContainer.Server.IpAddress;
                        cmAccess2.BoxMask = server.Mask;
                        cmAccess2.SerialNumber = server.Serial;
                        cmAccess2.FirmCode = server.FirmCode;
                        cmAccess2.ProductCode = server.ProductCode;
                        cmAccess2.ProductItemReference = server.ProductItemReference;
                        cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_USEHTTPS;
                        cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_DEACTIVATELOCALACCESS;
                        CmAccessOption option = server.CmContainer.Server.IpAddress != "127.0.0.1" ? CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH : default(CmAccessOption);

                        var hcmseLicServer = this.cmApi.CmAccess2(option, cmAccess2);
                        CmLtHistory[] cmLtHistory = (CmLtHistory[])this.cmApi.CmGetInfo(hcmseLicServer, CmGetInfoOption.CM_GETINFO_LTHISTORY);
                        this.cmApi.CmRelease(hcmseLicServer);

                        // Only a matching transfer id proves that this server license is the
                        // source of the client license. A product match alone is not enough.
                        foreach (var lic in cmLtHistory)
                        {
                            bool equal = this.CompareTransferId(lic.TransferId, cmBoxEntry2.TransferId);
                            if (equal)
                            {
                                return server;
                            }
                        }
                    }
                }
            }

            // The client handle is released only on this path. The caller's later CmRelease then
            // receives a handle that has already been released.
            this.cmApi.CmRelease(hcmseClientLicense);
            throw new Exception("Server License not found.");
        }

        /// <summary>
        /// Creates the client push request. This method uses FSB(2) or FAS(2) with the firmCode. firmCode = 0 cuases CM_ACCESS_DP2 not to be used.
        /// </summary>
        /// <returns>
        /// The <see cref="byte"/> array.
        /// </returns>
        /// <param name="hcmseClient">
        /// The license or firm item to be updated. Use a specific license e.g. if the container
        /// has another licenses on it which are borrowed which should not be returned.
        /// </param>
        /// <exception cref="Exception">
        /// thrown if borrowing fails.
        /// </exception>
        private byte[] CreatePushRequest(CodeMeter.HCMSysEntry hcmseClient)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            byte[] request;
            CmLtFlags flags = CmLtFlags.CMLTFLAG_UPDATE_LICENSE;
            if (!this.cmApi.CmLtCreateContext(hcmseClient, flags, cmLtRequest, null, out request))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseClient);
                throw new Exception(status.ToString());
            }

            return request;
        }

        /// <summary>
        /// Creates the client return request. This method uses FSB(2) or FAS(2) with the firmCode. firmCode = 0 cuases CM_ACCESS_DP2 not to be used.
        /// </summary>
        /// <param name="hcmseClientLicense">
        /// The license or firm item to be updated. Use a specific license e.g. if the container
        /// has another licenses on it which are borrowed which should not be overwritten.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array with the content of the WibuCmRaC.
        /// </returns>
        /// <exception cref="Exception">
        /// thrown if borrowing fails.
        /// </exception>
        private byte[] CreateReturnRequest(CodeMeter.HCMSysEntry hcmseClientLicense)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            byte[] request;
            CmLtFlags flags = CmLtFlags.CMLTFLAG_RETURN_LICENSE;
            if (!this.cmApi.CmLtCreateContext(hcmseClientLicense, flags, cmLtRequest, null, out request))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseClientLicense);
                throw new Exception(status.ToString());
            }

            return request;
        }

         /// <summary>
        /// Creates the request to be sent to server. This method uses FSB(2) or FAS(2) with the firmCode. firmCode = 0 cuases CM_ACCESS_DP2 not to be used. 
        /// </summary>
        /// <param name="hcmseFirmItem">
        /// The firm item to be updated.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array with the content of the WibuCmRaC.
        /// </returns>
        /// <exception cref="Exception">
        /// thrown if borrowing fails.
        /// </exception>
        private byte[] CreateRequestToFsb(CodeMeter.HCMSysEntry hcmseFirmItem)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            byte[] request;
            CmLtFlags flags = CmLtFlags.CMLTFLAG_TRANSFER_FSB; // Does not use a transfer , just gets RaC file for FSB
            if (!this.cmApi.CmLtCreateContext(hcmseFirmItem, flags, cmLtRequest, null, out request))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseFirmItem);
                throw new Exception(status.ToString());
            }

            return request;
        }

        /// <summary>
        /// This method creates a receipt of the successful license transfer on the client.
        /// </summary>
        /// <param name="hcmseClient">
        /// The license to be updated.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array of the transfer receipt.
        /// </returns>
        /// <exception cref="Exception">
        /// thrown if borrowing fails.
        /// </exception>
        private byte[] CreateReceipt(CodeMeter.HCMSysEntry hcmseClient)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            byte[] request;
            CmLtFlags flags = CmLtFlags.CMLTFLAG_UPDATE_LICENSE;
            if (!this.cmApi.CmLtCreateReceipt(hcmseClient, flags, cmLtRequest, out request))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseClient);
                throw new Exception(status.ToString());
            }

            return request;
        }

        /// <summary>
        /// This method imports the update files using an istance of CmContainer for container identification and licItemRef for switching between
        /// license item = 1 and Firm item = 0.
        /// </summary>
        /// <param name="hcmseClient">
        /// The license or firm item to be updated.
        /// </param>
        /// <param name="update">Update content.</param>
        /// <exception cref="Exception">
        /// thrown if borrowing fails.
        /// </exception>
        private void ImportUpdate(CodeMeter.HCMSysEntry hcmseClient, byte[] update)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            CmLtFlags flags = CmLtFlags.CMLTFLAG_UPDATE_LICENSE;
            if (!this.cmApi.CmLtImportUpdate(hcmseClient, flags, update))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseClient);
                throw new Exception(status.ToString());
            }
        }

         /// <summary>
        /// This method imports the update files from a fsb access
        /// </summary>
        /// <param name="hcmseClient">
        /// The to be updated.
        /// </param>
        /// <param name="update">Update content.</param>
        /// <exception cref="Exception">
        /// thrown if borrowing fails.
        /// </exception>
        private void ImportUpdateFromFsb(CodeMeter.HCMSysEntry hcmseClient, byte[] update)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            CmLtFlags flags = CmLtFlags.CMLTFLAG_TRANSFER_FSB; // Firm item context
            if (!this.cmApi.CmLtImportUpdate(hcmseClient, flags, update))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseClient);
                throw new Exception(status.ToString());
            }
        }

        /// <summary>
        /// This method creates the license on the server and returns the result.
        /// </summary>
        /// <param name="hcmseServerLicense">
        /// The license to borrow from the server.
        /// </param>
        /// <param name="request">
        /// The original WibuCmRaC download.
        /// </param>
        /// <param name="BorrowExpTime">The borrow expiration time.</param>
        /// <returns>
        /// The <see cref="byte"/> array.
        /// </returns>
        /// <exception cref="Exception">
        /// If the borrowing fails.
        /// </exception>
        private byte[] DoBorrow(CodeMeter.HCMSysEntry hcmseServerLicense, byte[] request, CmTime BorrowExpTime)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            CmLtFlags flags = CmLtFlags.CMLTFLAG_UPDATE_LICENSE;
            CmLtTransfer CmLtTransferData = new CmLtTransfer();

            CmLtTransferData.BorrowExpirationTime = BorrowExpTime;
            CmLtTransferData.Ctrl =  CmLtTransfer.Option.CMLTTRANS_DONT_GENERATE_COUNTER; // 0x04;

            byte[] pullUpdate;
            if (!this.cmApi.CmLtDoTransfer(hcmseServerLicense, flags, CmLtTransferData, request, out pullUpdate))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseServerLicense);
                throw new Exception(status.ToString());
            }

            return pullUpdate;
        }

        /// <summary>
        /// This method returns the license to the server and returns the result.
        /// </summary>
        /// <param name="hcmseServerLicense">
        /// The license to return to the server.
        /// </param>
        /// <param name="request">
        /// The original WibuCmRaC download for the return request.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array.
        /// </returns>
        /// <exception cref="Exception">
        /// If the borrowing fails.
        /// </exception>
        private byte[] DoReturn(CodeMeter.HCMSysEntry hcmseServerLicense, byte[] request)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            CmLtFlags flags = CmLtFlags.CMLTFLAG_RETURN_LICENSE;

            CmLtTransfer CmLtTransferData = new CmLtTransfer();
            CmLtTransferData.Ctrl = CmLtTransfer.Option.CMLTTRANS_DONT_GENERATE_COUNTER; //0x04;

            byte[] returnUpdate;
            if (!this.cmApi.CmLtDoTransfer(hcmseServerLicense, flags, CmLtTransferData, request, out returnUpdate))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseServerLicense);
                throw new Exception(status.ToString());
            }

            return returnUpdate;
        }

        /// <summary>
        /// This method confirms the transfer to a server. The server will destroy the license if the transfer was successful.
        /// </summary>
        /// <param name="hcmseServerLicense">
        /// The license to confirm the transfer of.
        /// </param>
        /// <param name="receipt">
        /// The transfer receipt.
        /// </param>
        /// <exception cref="Exception">
        /// If the transfer confirmation fails.
        /// </exception>
        private void DoConfirmTransfer(CodeMeter.HCMSysEntry hcmseServerLicense, byte[] receipt)
        {
            CmLtRequest cmLtRequest = new CmLtRequest();
            cmLtRequest.FirmCode = this.firmCode;
            CmLtTransfer CmLtTransferData = new CmLtTransfer();
            CmLtFlags flags = CmLtFlags.CMLTFLAG_UPDATE_LICENSE;
            if (!this.cmApi.CmLtConfirmTransfer(hcmseServerLicense, flags, receipt))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(hcmseServerLicense);
                throw new Exception(status.ToString());
            }
        }

         private void DoDeleteExpiredAndReturnedLicenses(CmContainer cmContainer)
         {
            var hcmseFirmItem = this.GetHandleFirmItem(cmContainer);
            CmBoxInfo boxInfo = (CmBoxInfo)this.cmApi.CmGetInfo(hcmseFirmItem, CmGetInfoOption.CM_GETINFO_BOX);
            CmSystem system = (CmSystem)this.cmApi.CmGetInfo(hcmseFirmItem, CmGetInfoOption.CM_GETINFO_SYSTEM);
            var cmBoxContentsInfos = Array.Empty<CmBoxEntry2>();

            // The list is read through the firm item handle with the firm code of this manager, so
            // only licenses under that firm code are considered for cleanup.
            cmBoxContentsInfos = cmApi.CmGetBoxContents2(hcmseFirmItem, CmGetBoxContentsOption.CMGETBOXCONTENTS_INFOEXTENDED | CmGetBoxContentsOption.CMGETBOXCONTENTS_INFO, firmCode, boxInfo);

            // The firm item handle is released before the loop because every entry opens its own
            // license handle through GetHandleLicense.
            cmApi.CmRelease(hcmseFirmItem);

            // Client: delete licenses which are expired including expired and returned, expired but not returned will be shown as expired.
            // Server: delete licenses which are expired  but not returned
            for (int i = cmBoxContentsInfos.Count()-1; i >= 0; i--)
            {
                var current_licentry = cmBoxContentsInfos[i];

                // Expired and returned licenses are set to borrowed but expired.
                if (current_licentry.TransferStatus == CmBoxEntry2.Status.TRANSFERSTATUS_BORROWED || current_licentry.TransferStatus == CmBoxEntry2.Status.TRANSFERSTATUS_BORROWEDEXPIRED)
                {
                    // Only the container, firm code, product code and item reference matter here;
                    // they are what GetHandleLicense uses to open the handle. The quantity, borrow
                    // data and text are left at zero or empty because cleanup needs none of them.
                    CmLicense cmLicense = new CmLicense(cmContainer, this.firmCode, current_licentry.ProductCode, (uint)current_licentry.ProductItemRef, 0, CmLicenseBorrowType.BorrowClient, 0, "", 0); // Produces the file content, but with no license status informations

                    var hcmseLicense = this.GetHandleLicense(cmLicense);
                    if (!this.cmApi.CmLtCleanup(hcmseLicense, CmLtCleanupOption.CMLTCLEANUP_CLIENT))
                    {
                        ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                        this.cmApi.CmRelease(hcmseLicense);
                        throw new Exception(status.ToString());
                    }

                    this.cmApi.CmRelease(hcmseLicense);
                }
            }
         }

        /// <summary>
        /// Compares the content of two transfer ids.
        /// </summary>
        /// <param name="transferId1">
        /// The first transfer id.
        /// </param>
        /// <param name="transferId2">
        /// The second transfer id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CompareTransferId(byte[] transferId1, byte[] transferId2)
        {
            // Ids of different length never match. After that, the bytes are compared one by one
            // in order.
            if (transferId1.Length != transferId2.Length)
            {
                return false;
            }

            for (int index = 0; index < transferId1.Length; index++)
            {
                if (transferId1[index] != transferId2[index])
                {
                    return false;
                }
            }

            return true;
        }

        private string ReadFileToBuffer(string fileName)
        {
            return System.IO.File.ReadAllText(fileName);
        }

        private void WriteFileFromBuffer(string fileName, string buffer)
        {
            System.IO.File.WriteAllText(fileName, buffer);
        }

        /// <summary>
        /// This method imports the content of a WibuCmRaU file to the local servers container list.
        /// </summary>
        /// <param name="update">Update content.</param>
        /// <param name="server">
        /// The server for which the lif data is. This is a local server but the server can also be remote.
        /// </param>
        /// <returns>
        /// The <see cref="CmContainer"/> which has been added.
        /// </returns>
        /// <exception cref="Exception">
        /// Thrown if the admiteic update using the lif data failed.
        /// </exception>
        private CmContainer ImportLif(byte[] update, CmServer server)
        {
            var handleSubsystem = this.GetHandleSubsystem(server);
            CmFas[] containers;
            if (!this.cmApi.CmExecuteRemoteUpdate(handleSubsystem, CmExecuteRemoteUpdateOption.CMREMOTEUPDATEOPTION_LIC, update, null, out containers))
            {
                ErrorCodes2 status = this.cmApi.CmGetLastErrorCode2();
                this.cmApi.CmRelease(handleSubsystem);
                throw new Exception(status.ToString());
            }

            this.cmApi.CmRelease(handleSubsystem);

            // Exactly one new container is expected from one lif. Receiving none, or more than
            // one, is reported as an error.
            if (containers.Count() != 1)
            {
                throw new Exception("Internal error.");
            }

            return new CmContainer(containers[0].Mask, containers[0].Serial, server, null);
        }
        #endregion

        /// <summary>
        /// Lists all licenses of the selected container.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="includeUserInformation">if set to <c>true</c> the license will include the license status with user information.</param>
        /// <param name="cmContainer">The codemeter container. If <c>null</c> all containers will be enumerated.</param>
        /// <returns></returns>
        public CmLicense[] ListLicensesSingleServer(CmServer server, bool includeUserInformation, CmContainer cmContainer)
        {
            // List licenses
            List<CmLicense> cmLicenses = new List<CmLicense>();
            try
            {
                CodeMeter.HCMSysEntry hcmseSystem = this.GetHandleSubsystem(server);

                // Get box information
                var boxes = cmApi.CmGetBoxes(hcmseSystem, CmGetBoxesOption.CMGETBOXES_ALLBOXINFO);

                foreach (var boxInfo in boxes)
                {
                    // A null container means every box on the server is listed. Otherwise only the
                    // box with the same mask and serial is listed.
                    if (cmContainer == null ||
                        (cmContainer.Mask == boxInfo.BoxMask && cmContainer.Serial == boxInfo.SerialNumber))
                    {
                        this.ListLicensesSingleContainer(server, hcmseSystem, cmLicenses, boxInfo);
                    }
                }

                if (includeUserInformation)
                {
                    this.GetCurrentUsageInformation(cmLicenses, hcmseSystem);
                }

                // If any step before this line throws, the exception is swallowed, and the
                // licenses collected so far are returned.
                this.cmApi.CmRelease(hcmseSystem);
            }
            catch (Exception)
            {
                // at this point we could add the information that there are some inaccessible boxes
            }

            return cmLicenses.ToArray();
        }

        /// <summary>
        /// Adds the licenses of a single container of the server to the passed list.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="hcmseSystem">The handle of the subsystem.</param>
        /// <param name="cmLicenses">The list to which the found licenses are added.</param>
        /// <param name="boxInfo">The container whose licenses are listed.</param>
        private void ListLicensesSingleContainer(CmServer server, CodeMeter.HCMSysEntry hcmseSystem, List<CmLicense> cmLicenses, CmBoxInfo boxInfo)
        {
            CmBoxEntry2[] boxEntries = this.cmApi.CmGetBoxContents2(hcmseSystem, CmGetBoxContentsOption.CMGETBOXCONTENTS_INFOEXTENDED | CmGetBoxContentsOption.CMGETBOXCONTENTS_INFO, this.firmCode, boxInfo);

            foreach (CmBoxEntry2 boxEntry in boxEntries)
            {
                // skip empty entries and expired borrowed licenses
                if (boxEntry.FirmCode == 0 || boxEntry.ProductCode == 0 || boxEntry.TransferStatus == CmBoxEntry2.Status.TRANSFERSTATUS_BORROWEDEXPIRED)
                {
                    continue;
                }

                CmAccess2 cmAccess2 = new CmAccess2();
                cmAccess2.Servername = server.IpAddress;
                cmAccess2.BoxMask = boxInfo.BoxMask;
                cmAccess2.SerialNumber = boxInfo.SerialNumber;
                cmAccess2.FirmCode = boxEntry.FirmCode;
                cmAccess2.ProductCode = boxEntry.ProductCode;
                cmAccess2.ProductItemReference = boxEntry.ProductItemRef;
                cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_DEACTIVATELOCALACCESS;
                cmAccess2.Ctrl |= CmAccess.Option.CM_ACCESS_USEHTTPS;
                CmAccessOption option = default(CmAccessOption);
                if (server.IpAddress != "127.0.0.1")
                {
                    option = CmAccessOption.CMAPI_CM_ACCESS_NETWORKSEARCH;
                }

                // A license that cannot be opened is skipped and not reported as an error.
                var hcmseLicense = this.cmApi.CmAccess2(option, cmAccess2);
                if (hcmseLicense is null)
                {
                    continue;
                }

                var transferOptions = (CmLtTransferOptions)this.cmApi.CmGetInfo(hcmseLicense, CmGetInfoOption.CM_GETINFO_LTTRANSFEROPTIONS);
                var licenseEntry = (CmBoxEntry2)this.cmApi.CmGetInfo(hcmseLicense, CmGetInfoOption.CM_GETINFO_TRANSTARGET);
                var entryDatas = (CmEntryData[])this.cmApi.CmGetInfo(hcmseLicense, CmGetInfoOption.CM_GETINFO_ENTRYDATA);

                // modules are not listed as licenses
                if (licenseEntry.ProductItemRef != licenseEntry.ModuleRef)
                {
                    this.cmApi.CmRelease(hcmseLicense);
                    continue;
                }

                CmLicenseBorrowType borrowType = CmLicenseBorrowType.StandardLicense;
                uint maxBorrowPeriod = 0;
                // A license that can be borrowed one more level (transfer depth above zero) is a
                // borrow server. The max borrow period is recorded only for that case.
                if (transferOptions != null && transferOptions.TransferType == CmLtTransferOptions.eTransferType.BORROW && transferOptions.TransferDepth > 0)
                {
                    borrowType = CmLicenseBorrowType.BorrowServer;
                    maxBorrowPeriod = transferOptions.MaxBorrowPeriod;
                }

                // A set borrow expiration marks a borrowed copy. This overrides the server type,
                // even when the transfer options also allow borrowing.
                if (boxEntry.TransferBorrowExpirationTime.SecondsSince01_01_2000 != 0)
                {
                    borrowType = CmLicenseBorrowType.BorrowClient;
                }

                uint borrowedLicenses = 0;
                if (borrowType == CmLicenseBorrowType.BorrowServer)
                {
                    borrowedLicenses = this.GetAmountOfBorrowedLicenses(hcmseLicense);
                }

                this.cmApi.CmRelease(hcmseLicense);

                string productText = "";
                string protectedDataText = null;
                foreach (CmEntryData entryData in entryDatas)
                {
                    // The upper 16 bits of Ctrl hold the extended type, and the converted option
                    // is compared with the entry option constants.
                    uint extendedType = entryData.Ctrl >> 16;
                    int entryOption = (int)CmConvert.ToGlobalEntryOption(entryData.Ctrl);
                    if (entryOption == EntryOptionText)
                    {
                        // The data is decoded as UTF-16, and then DataLen / 2 characters are taken,
                        // since DataLen counts bytes.
                        productText = System.Text.Encoding.Unicode.GetString(entryData.Data).Substring(0, (int)entryData.DataLen / 2);
                    }

                    // Only extended protected data of base type with exactly 29 bytes is read as
                    // text. All other protected data is ignored.
                    if (entryOption == EntryOptionExtendedProtectedData && extendedType == 0 && entryData.DataLen == 29)
                    {
                        protectedDataText = System.Text.Encoding.ASCII.GetString(entryData.Data).Substring(0, (int)entryData.DataLen);
                    }
                }

                Version version = new Version((int)boxInfo.MajorVersion, (int)boxInfo.MinorVersion);
                CmLicense cmLicense = new CmLicense(
                    new CmContainer(boxInfo.BoxMask, boxInfo.SerialNumber, server, version),
                    licenseEntry.FirmCode,
                    licenseEntry.ProductCode,
                    (uint)licenseEntry.ProductItemRef,
                    licenseEntry.LicenseQuantity,
                    borrowType,
                    maxBorrowPeriod,
                    productText,
                    borrowedLicenses,
                    protectedDataText);
                cmLicense.SetBorrowExpirationTime(licenseEntry.TransferBorrowExpirationTime);
                cmLicense.SetExpirationTime(licenseEntry.ExpirationTime);
                cmLicense.SetMaintenancePeriodEnd(licenseEntry.MaintenancePeriodEnd);
                cmLicenses.Add(cmLicense);
            }
        }

        /// <summary>
        /// Gets additional information about the current user of the licenses. It list the users by network name and
        /// their access ip address.
        /// </summary>
        /// <param name="licenses">The licenses for which the usage info shall be acquired.</param>
        /// <param name="hcmseSystem">The handle of the CM access.</param>
        private void GetCurrentUsageInformation(List<CmLicense> licenses, CodeMeter.HCMSysEntry hcmseSystem)
        {
            var LicenseSpecialCmAccessesRaw = (CmNetInfoCluster[])this.cmApi.CmGetInfo(hcmseSystem, CmGetInfoOption.CM_GETINFO_NETCLUSTER);
            var licenseUsers = (CmNetInfoUserExt[])this.cmApi.CmGetInfo(hcmseSystem, CmGetInfoOption.CM_GETINFO_NETUSER_EX);

            foreach (var license in licenses)
            {
                // First find license counters for specific license

                foreach (var licenseSpecialCmAccess in LicenseSpecialCmAccessesRaw)
                {
                    // Usage is matched on item reference, serial, mask and firm code. The product
                    // code is not part of the match.
                    if (license.ProductItemReference == licenseSpecialCmAccess.ProductItemRef &&
                    license.Serial == licenseSpecialCmAccess.Serial &&
                    license.Mask == licenseSpecialCmAccess.Mask &&
                    license.FirmCode == licenseSpecialCmAccess.FirmCode)
                    {
                        List<CmNetInfoUserExt> usersOfLicense = new List<CmNetInfoUserExt>();
                        List<string> users = new List<string>();

                        // Find users of specific license

                        foreach (var licenseUser in licenseUsers)
                        {
                            if (license.ProductItemReference == licenseUser.ProductItemRef &&
                        license.Serial == licenseUser.Serial &&
                        license.Mask == licenseUser.Mask &&
                        license.FirmCode == licenseUser.FirmCode)
                            {
                                users.Add($"{licenseUser.Credential.Username}({licenseUser.ClientAddress})");
                            }
                        }

                        // Let us assume every license has one user that creates a session
                        uint total = licenseSpecialCmAccess.TotalLicenses;
                        uint used = licenseSpecialCmAccess.UsedLicenses;
                        uint free = licenseSpecialCmAccess.FreeLicenses;
                        var lid = $"{license.Mask}-{license.Serial}";

                        // Users are counted once for each distinct "name(address)" pair, even if
                        // one user holds several sessions.
                        license.SetLicenseStatus(total, free, users.Distinct().ToArray(), used);
                    }
                }
            }
        }
    }
}
