using System;

namespace LicenseManager
{
    public class CmServer
    {
        private string ipAddress;
        private Version version;
        private bool isRemote;
        
        /// <summary>
        /// Leaves the version null, so HasRequiredVersion is false for servers built this way.
        /// </summary>
        public CmServer(string ipAddress)
            : this(ipAddress, null)
        {
        }

        public CmServer(string ipAddress, Version version)
        {
            this.ipAddress = ipAddress;
            this.version = version;

            // This is an exact string comparison, so "localhost" or "::1" would be marked remote.
            if (ipAddress != "127.0.0.1")
            {
                this.isRemote = true;
            }
            else
            {
                this.isRemote = false;
            }
        }

        public string IpAddress
        {
            get
            {
                return this.ipAddress;
            }
        }

        public Version Version
        {
            get
            {
                return this.version;
            }
        }

        public bool IsRemote
        {
            get
            {
                return this.isRemote;
            }
        }

        public bool HasRequiredVersion
        {
            get
            {
                if (version == null)
                    return false;

                // The version must be at least 6.10.2000.202, so 6.10.2000.201 fails and
                // 6.10.2000.202 passes.
                Version min = new Version("6.10.2000.202");
                if (this.version.CompareTo(min) < 0)
                    return false;

                return true;
            }
        }        
    }
}
