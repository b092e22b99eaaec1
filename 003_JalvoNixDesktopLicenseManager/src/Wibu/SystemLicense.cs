using System;
using LicenseManager;

namespace JalvoNix.Desktop.LicenseManager.Wibu
{
    /// <summary>
    /// A licence in a container, as the lists show it.
    /// </summary>
    internal class SystemLicense
    {
        public SystemLicense(CmLicense cmLicense)
        {
            CmLicense = cmLicense ?? throw new ArgumentNullException(nameof(cmLicense));
        }

        public CmLicense CmLicense { get; }

        public SystemContainer Container { get; internal set; }

        /// <summary>
        /// The product text of the licence, or "text (firm code:product code)" when it has none.
        /// </summary>
        public string Name => string.IsNullOrEmpty(CmLicense.Text) ? CmLicense.FormatName() : CmLicense.Text;

        public uint ProductCode => CmLicense.ProductCode;

        public uint LicenseQuantity => CmLicense.LicenseQuantity;

        public bool IsExpired => CmLicense.IsExpired;

        /// <summary>
        /// The effective expiry (the earlier of expiry and borrow end) in UTC; null without one.
        /// </summary>
        public DateTime? ExpirationTime => CmLicense.EffectiveExpirationTime?.ToDateTime();

        /// <summary>
        /// The end of the maintenance period in local time; null without one.
        /// </summary>
        public DateTime? MaintenancePeriodEnd => CmLicense.MaintenancePeriodEnd?.ToDateTime().ToLocalTime();

        /// <summary>
        /// The ticket the licence was activated with, as kept in its protected data.
        /// </summary>
        public string Ticket => CmLicense.Ticket;

        public override string ToString() => Name;
    }
}
