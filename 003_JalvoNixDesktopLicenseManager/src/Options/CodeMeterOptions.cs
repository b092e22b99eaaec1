/*
 * Holds CodeMeter settings that the constructor reads once from machine-level environment
 * variables, each falling back to a built-in default when its variable is missing or empty.
 */
using JalvoNix.Desktop.LicenseManager.Helpers;

namespace JalvoNix.Desktop.LicenseManager.Options
{
    public class CodeMeterOptions
    {
        public CodeMeterOptions()
        {
            CodeMeterActId = GetCodeMeterActId();
            LicenseCentralServerAddress = GetLicenseCentralServerAddress();
            FirmCode = GetFirmCode();
        }

        public string CodeMeterActId { get; }

        public uint FirmCode { get; }

        public string LicenseCentralServerAddress { get; }

        private string GetCodeMeterActId()
        {
            string value = SystemHelper.GetEnvironmentVariable("CmActId");

            if (string.IsNullOrEmpty(value))
            {
                return "2002";
            }

            return value;
        }

        private uint GetFirmCode()
        {
            string value = SystemHelper.GetEnvironmentVariable("FirmCode");

            if (!string.IsNullOrEmpty(value))
            {
                // A value that is not a valid unsigned integer, such as "-5" or "abc", is replaced
                // by the default without any report.
                if (uint.TryParse(value, out uint uintvalue))
                {
                    return uintvalue;
                }
            }

            return 6000402U;
        }

        private string GetLicenseCentralServerAddress()
        {
            string value = SystemHelper.GetEnvironmentVariable("ServerUrl");

            // Any non-empty value is used as given, with no URL check.
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return "https://lc.codemeter.com/YOUR_LICENSE_CENTRAL_ID/gateways_210/";
        }
    }
}
