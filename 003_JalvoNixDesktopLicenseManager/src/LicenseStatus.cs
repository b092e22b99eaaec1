namespace JalvoNix.Desktop.LicenseManager
{
    /// <summary>
    /// Specifies whether a license is available.
    /// </summary>
    public enum LicenseStatus
    {
        /// <summary>
        /// Zero is the default value, so an unset status reads as no license.
        /// </summary>
        NoLicense = 0,
        LicenseAvailable = 1
    }
}
