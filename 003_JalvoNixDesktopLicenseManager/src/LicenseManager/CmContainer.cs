/*
 * Models a license container identified by a mask and serial, paired with the CmServer that hosts
 * it and the container's version. The mask and serial come either from a "mask-serial" string or
 * are passed in directly. A missing or zero identity marks the container for automatic creation.
 * HasRequiredVersion combines the container's own version minimum with the server's check.
 * ParseFromContainerId builds a container bound to the local loopback server.
 */
using CodeMeter;
using System;

namespace LicenseManager
{
    public class CmContainer
    {
        private ushort mask;
        private uint serial;
        private CmServer server;
        private bool createAutomatically;
        private Version version;
        
        public uint Serial
        {
            get
            {
                return this.serial;
            }
        }

        public ushort Mask
        {
            get
            {
                return this.mask;
            }
        }
        
        public CmServer Server
        {
            get
            {
                return this.server;
            }
        }
        
        public bool CreateAutomatically
        {
            get
            {
                return this.createAutomatically;
            }
        }

        /// <summary>
        /// For auto-created containers only the server version matters. Otherwise the container
        /// version must be at least 3.0 (2.9 fails, 3.0 passes), and the server check must pass as
        /// well.
        /// </summary>
        public bool HasRequiredVersion
        {
            get
            {
                if(this.createAutomatically) return  this.server.HasRequiredVersion;

                if (version == null)
                    return false;

                Version min = new Version("3.0");
                if (this.version.CompareTo(min) < 0)
                    return false;

                return this.server.HasRequiredVersion;
            }
        }

        public Version Version
        {
            get
            {
                return this.version;
            }
        }
        
        public override string ToString()
        {
            return string.Format("{0}-{1}", mask, serial, server);
        }

        /// <summary>
        /// A null string sets createAutomatically, and Split then throws, so the outer catch leaves
        /// mask and serial at 0. "12-345" gives mask 12 and serial 345. A wrong part count or an
        /// unparsable number also gives 0 and 0, but createAutomatically stays false.
        /// </summary>
        public CmContainer(String serialString, CmServer server, Version version)
        {
            this.createAutomatically = false;
            if (serialString == null)
                createAutomatically = true;

            try
            {
                String[] serial = serialString.Split('-');
                if(2 == serial.Length)
                {
                    try
                    {
                        this.mask = UInt16.Parse(serial[0]);
                        this.serial = UInt32.Parse(serial[1]);
                    }
                    catch(Exception)
                    {
                        this.mask = 0;
                        this.serial = 0;
                    }
                }
                else
                {
                    this.mask = 0;
                    this.serial = 0;
                }
            }
            catch {
                this.mask = 0;
                this.serial = 0;
            }

            this.server = server;
            this.version = version;
        }
        
        public CmContainer(UInt16 mask, uint serial, CmServer server, Version version)
        {
            this.mask = mask;
            this.serial = serial;
            this.server = server;
            this.version = version;

            this.createAutomatically = false;
            // Unlike the string constructor, here a 0/0 identity is exactly what marks the
            // container for automatic creation.
            if (mask == 0 && serial == 0)
                this.createAutomatically = true;
        }

        public CmActLicenseInfo2 CmActLicenseInfo2 { get; internal set; }

        public static CmContainer ParseFromContainerId(string containerId)
        {
            if (containerId == null)
            {
                throw new ArgumentNullException(nameof(containerId));
            }

            var server = new CmServer("127.0.0.1");
            // new Version() is 0.0, which is below the 3.0 minimum, so a container built here
            // reports HasRequiredVersion as false.
            Version version = new Version();

            return new CmContainer(containerId, server, version);
        }
    }
}
