namespace JalvoNix.Desktop.LicenseManager
{
    /// <summary>
    /// Specifies license related error codes.
    /// </summary>
    public enum LicenseErrorCode
    {
        /// <summary>
        /// These are negative codes; keep the exact numbers because they are compared as plain
        /// integers.
        /// </summary>
        RuntimeNotAvailable = -2,
        LicenseNotAvailable = -51,
        WrongInstallation = -52
    }
}
