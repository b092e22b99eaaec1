namespace JalvoNix.Desktop.LicenseManager
{
    /// <summary>
    /// Specifies how the license manager presents itself.
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// The values are fixed numbers and must keep them if they are stored or passed elsewhere.
        /// </summary>
        Normal = 0,
        Passive = 1,
        Quiet = 2
    }
}
