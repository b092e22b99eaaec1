using System;
using System.Linq;
using JalvoNix.Desktop.LicenseManager.Helpers;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;
using LicenseManager;
using WibuLcGatewayApi;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    /// <summary>
    /// The CodeMeter steps of the gateway handlers, over the <see cref="WibuLicenseManager"/> of
    /// the container type's firm code: list the local containers, read a container's context,
    /// import an update into it, and register a new container. A failing step is written to the
    /// log and answered with false.
    /// </summary>
    internal class CodeMeterWrapper
    {
        private readonly JsonCmContainerType _containerType;

        /// <summary>
        /// The container whose context was read last; updates are imported into it.
        /// </summary>
        private CmContainer _contextContainer;

        public CodeMeterWrapper(JsonCmContainerType containerType)
        {
            _containerType = containerType ?? throw new ArgumentNullException(nameof(containerType));
            Log = new NullTextSink();
        }

        public ITextSink Log { get; set; }

        private WibuLicenseManager Manager => WibuHelper.GetLicenseManager(_containerType.FirmCode);

        /// <summary>
        /// The ids ("mask-serial") of the local software containers that hold the firm code.
        /// </summary>
        public string[] GetCmContainerList()
        {
            return Manager.ListCmContainersSingleServer(new CmServer(Definitions.Localhost), false, false)
                .Select(c => c.ToString())
                .ToArray();
        }

        public bool GetRemoteContext(string containerId, out string remoteContext)
        {
            remoteContext = null;
            try
            {
                CmContainer container = CmContainer.ParseFromContainerId(containerId);
                remoteContext = Manager.GetRemoteContextBuffer(container);
                _contextContainer = container;
                return true;
            }
            catch (Exception e)
            {
                Log.AppendLine(e.Message);
                return false;
            }
        }

        public bool SetRemoteUpdate(string update)
        {
            if (_contextContainer == null)
            {
                Log.AppendLine("No container context has been read for the update.");
                return false;
            }

            try
            {
                Manager.SetRemoteUpdateBuffer(update, _contextContainer);
                return true;
            }
            catch (Exception e)
            {
                Log.AppendLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Creates a container from a licence information file; gives its id.
        /// </summary>
        public bool RegisterCmActLicense(string licenseInformation, out string containerId)
        {
            containerId = null;
            try
            {
                containerId = Manager.RegisterCmContainer(licenseInformation, false).ToString();
                return true;
            }
            catch (Exception e)
            {
                Log.AppendLine(e.Message);
                return false;
            }
        }
    }
}
