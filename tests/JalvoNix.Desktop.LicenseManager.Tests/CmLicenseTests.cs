/*
 * Checks that a CmLicense whose expiration time has passed reports itself expired and counts no
 * seats, while the same license expiring tomorrow keeps its counts.
 */
using System;
using LicenseManager;
using Xunit;

namespace JalvoNix.Desktop.LicenseManager.Tests
{
    public class CmLicenseTests
    {
        private static CmLicense CreateLicense(DateTime expiration)
        {
            var container = new CmContainer(130, 1234567, new CmServer(Definitions.Localhost), new Version(3, 0));
            var license = new CmLicense(container, 6000402, 1, 1, 5, CmLicenseBorrowType.StandardLicense, 0, "Product", 0);
            // The 5 and 3 here are the total and available counts that the license that has not
            // expired reports below.
            license.SetLicenseStatus(5, 3, new string[0], 2);
            license.SetExpirationTime(new CmTimeExtended(expiration));
            return license;
        }

        [Fact]
        public void ExpiredLicenseCountsNoSeats()
        {
            CmLicense expired = CreateLicense(DateTime.Now.AddDays(-1));
            CmLicense valid = CreateLicense(DateTime.Now.AddDays(1));

            Assert.True(expired.IsExpired);
            // Expiry overrides the status set in CreateLicense, so 5 and 3 both become 0.
            Assert.Equal(0u, expired.TotalLicenses);
            Assert.Equal(0u, expired.AvailableLicenses);
            Assert.Equal("expired", expired.FormatExpirationTime());

            Assert.False(valid.IsExpired);
            Assert.Equal(5u, valid.TotalLicenses);
            Assert.Equal(3u, valid.AvailableLicenses);
        }
    }
}
