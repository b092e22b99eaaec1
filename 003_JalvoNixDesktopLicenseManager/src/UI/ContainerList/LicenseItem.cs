/*
 * Wraps one SystemLicense, or none, as a row of the container list. It supplies a per-instance Id
 * for selection, a display name with a status suffix, and accessors that return 0 or null for the
 * placeholder. NullLicenseItem is the shared placeholder without a license, and
 * LicenseItemCollection sets the Container back-reference.
 */
using JalvoNix.Desktop.LicenseManager.Wibu;
using IZLocalization;
using LicenseManager;
using System;
using System.ComponentModel;

namespace JalvoNix.Desktop.LicenseManager.UI.ContainerList
{
    internal class LicenseItem
    {
        /// <summary>
        /// One shared instance with IsNull true, used as the row for containers without licenses.
        /// </summary>
        public static readonly LicenseItem NullLicenseItem = new LicenseItem(null);

        internal LicenseItem(SystemLicense license)
        {
            this.Id = this.GetId(license);
            this.License = license;
        }

        [Browsable(false)]
        public string Id { get; }

        [Browsable(false)]
        public bool IsNull => this.License == null;

        internal SystemLicense License { get; }

        /// <summary>
        /// Each real license gets a fresh GUID, so two items built from the same SystemLicense
        /// still get different ids; the placeholder gets Guid.Empty.
        /// </summary>
        string GetId(SystemLicense license)
        {
            return (license != null ? Guid.NewGuid() : Guid.Empty).ToString("D");
        }

        /// <summary>
        /// Reached only through Name when a license is present. Standard licenses show the plain
        /// name and borrow-server licenses get a borrowable suffix. All other types get either an
        /// expired suffix or a borrowed-until date and time in the local short format.
        /// </summary>
        string FormatName(SystemLicense license)
        {
            switch (license.CmLicense.LicenseBorrowType)
            {
                case CmLicenseBorrowType.StandardLicense:
                    return license.Name;

                case CmLicenseBorrowType.BorrowServer:
                    return license.Name + " (" + IZResourceManager.GetString("LicenseManager.Borrowable") + ")";

                default:
                    if (license.IsExpired)
                    {
                        return license.Name + " (" + IZResourceManager.GetString("LicenseManager.Expired") + ")";
                    }

                    // Without an expiration time, the default DateTime value is formatted.
                    var localTime = (ExpirationLocalTime ?? new DateTime()); // Insbesondere für CmLicenseBorrowType.BorrowClient
                    var ex = localTime.ToShortDateString() + ' ' + localTime.ToShortTimeString();
                    var text = IZResourceManager.GetString("LicenseManager.BorrowedUntilX0");
                    var t = System.String.Format(text, ex);
                    return license.Name + " (" + t + ")";
            }
        }

        public string Name => this.IsNull ? IZResourceManager.GetString("LicenseManager.NoLicenses") : this.FormatName(this.License);

        public uint ProductCode
        {
            get { return this.License?.ProductCode ?? 0; }
        }

        public System.DateTime? ExpirationLocalTime
        {
            get { return this.License?.ExpirationTime?.ToLocalTime(); }
        }

        public System.DateTime? MaintenancePeriodEnd
        {
            get { return this.License?.MaintenancePeriodEnd; }
        }

        public uint LicenseQuantity
        {
            get { return this.License?.LicenseQuantity ?? 0; }
        }

        /// <summary>
        /// False for the placeholder, because the null-conditional comparison yields false when
        /// License is null.
        /// </summary>
        public bool IsBorrowed => this.License?.CmLicense.LicenseBorrowType == CmLicenseBorrowType.BorrowClient;

        /// <summary>
        /// Checks IsExpired on CmLicense, while FormatName checks IsExpired on the SystemLicense.
        /// </summary>
        public bool IsBorrowExpired => this.IsBorrowed ? (this.License?.CmLicense.IsExpired ?? false) : false;

        public ContainerItem Container { get; internal set; }
    }
}
