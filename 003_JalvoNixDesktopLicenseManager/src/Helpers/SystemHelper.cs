using System;

namespace JalvoNix.Desktop.LicenseManager.Helpers
{
    internal static class SystemHelper
    {
        public const string EnvironmentVariablePrefix = "JalvoNix_LicenseManager_";

        public static string GetEnvironmentVariable(string key)
        {
            // Only machine-scope variables are read. For example, key "FirmCode" reads
            // JalvoNix_LicenseManager_FirmCode, and user or process values are ignored.
            return Environment.GetEnvironmentVariable(EnvironmentVariablePrefix + key, EnvironmentVariableTarget.Machine);
        }
    }
}
