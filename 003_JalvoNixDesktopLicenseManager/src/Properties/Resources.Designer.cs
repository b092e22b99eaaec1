namespace JalvoNix.Desktop.LicenseManager.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's bitmaps (the toolbar images), read from Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("JalvoNix.Desktop.LicenseManager.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap synchronize_license_containers_32 => (Bitmap)ResourceManager.GetObject("synchronize_license_containers_32", Culture);

        internal static Bitmap deactivate_license_32 => (Bitmap)ResourceManager.GetObject("deactivate_license_32", Culture);

        internal static Bitmap borrow_license_32 => (Bitmap)ResourceManager.GetObject("borrow_license_32", Culture);

        internal static Bitmap return_license_32 => (Bitmap)ResourceManager.GetObject("return_license_32", Culture);
    }
}
