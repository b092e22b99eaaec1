namespace IZLocalization.Localization.Resources
{
    /// <summary>
    /// Resource class of the licence manager texts, for attributes that name a resource type and
    /// property (ErrorMessageResourceType / ErrorMessageResourceName). The texts are the
    /// "LicenseManager.*" entries of the string table read by <see cref="IZResourceManager"/>.
    /// </summary>
    public static class LicenseManager
    {
        /// <summary>The message shown when a ticket does not have the form XXXXX-XXXXX-XXXXX-XXXXX-XXXXX.</summary>
        public static string TicketShoulbBeInFormat => IZResourceManager.GetString("LicenseManager.TicketShoulbBeInFormat");
    }
}
