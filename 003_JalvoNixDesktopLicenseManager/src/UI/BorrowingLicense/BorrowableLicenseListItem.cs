/*
 * Flattens a SystemLicense into display strings and counters for one row of a borrowable-license
 * list. The constructor copies the values through CopyFrom and keeps the source license.
 * CreateDemo builds a row that carries only a name. The count properties carry DisplayName and
 * Display attributes, so grid columns bound to this type show headings such as Left rather than
 * AvailableCount.
 */
using JalvoNix.Desktop.LicenseManager.Wibu;
using LicenseManager;
using System;
using System.ComponentModel.DataAnnotations;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    internal class BorrowableLicenseListItem
    {
        #region Instanzkontruktoren

        public BorrowableLicenseListItem(SystemLicense license)
        {
            // CopyFrom runs first, so a null license throws ArgumentNullException before License
            // is assigned.
            this.CopyFrom(license);
            this.License = license;
        }

        /// <summary>
        /// Only CreateDemo uses this constructor; every property it does not set keeps its default,
        /// so License is null and all counts are zero.
        /// </summary>
        BorrowableLicenseListItem() { }

        #endregion Instanzkontruktoren

        #region Instanzeigenschaften

        internal SystemLicense License { get; }

        #endregion Instanzeigenschaften

        #region Instanzmethoden

        /// <summary>
        /// Can be called again to refresh the row's values; License is get-only and keeps whatever
        /// the constructor stored.
        /// </summary>
        public void CopyFrom(SystemLicense source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            this.Name = source.CmLicense.FormatName();
            this.Server = source.CmLicense.FormatServer();
            this.Container = source.CmLicense.CmContainer.ToString();
            this.Expires = source.CmLicense.FormatExpirationTime();
            // Enum.GetName returns the member name, or null when the value is not a defined
            // CmLicenseBorrowType member.
            this.Type = System.Enum.GetName(typeof(CmLicenseBorrowType), source.CmLicense.LicenseBorrowType);
            this.TotalCount = source.CmLicense.TotalLicenses;
            this.BorrowedCount = source.CmLicense.BorrowedLicenses;
            this.AvailableCount = source.CmLicense.AvailableLicenses;
            this.UsedCount = source.CmLicense.UsedLicenses;
            this.Users = source.CmLicense.Users;
        }

        public static BorrowableLicenseListItem CreateDemo(string name)
        {
            return new BorrowableLicenseListItem { Name = name, };
        }

        #endregion Instanzmethoden

        #region Instanzeigenschaften

        public string Name { get; private set; }

        public string Server { get; private set; }

        public string Container { get; private set; }

        public string Expires { get; private set; }

        public string Type { get; private set; }

        [Display(Name = "Total")]
        [System.ComponentModel.DisplayName("Total")]
        public UInt32 TotalCount { get; private set; }

        [Display(Name = "Borrowed")]
        [System.ComponentModel.DisplayName("Borrowed")]
        public UInt32 BorrowedCount { get; private set; }

        [Display(Name = "Left")]
        [System.ComponentModel.DisplayName("Left")]
        public UInt32 AvailableCount { get; private set; }

        [Display(Name = "Used")]
        [System.ComponentModel.DisplayName("Used")]
        public UInt32 UsedCount { get; private set; }

        public string Users { get; private set; }

        #endregion Instanzeigenschaften
    }
}
