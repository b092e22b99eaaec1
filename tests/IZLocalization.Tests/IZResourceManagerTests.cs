/*
 * Checks that IZResourceManager returns the English text for a known key and throws
 * KeyNotFoundException naming the key for an unknown one.
 */
using System.Collections.Generic;
using IZLocalization;
using Xunit;

namespace IZLocalization.Tests
{
    public class IZResourceManagerTests
    {
        [Fact]
        public void GetString_KnownKey_GivesTheEnglishTextWithItsPlaceholder()
        {
            string strText = IZResourceManager.GetString("LicenseManager.X0ContainersFound");

            // Formatting with 3 must fill the text's placeholder to give this exact sentence.
            Assert.Equal("3 container(s) found.", string.Format(strText, 3));
        }

        [Fact]
        public void GetString_UnknownKey_Throws()
        {
            var ex = Assert.Throws<KeyNotFoundException>(() => IZResourceManager.GetString("Database.NoSuchKey"));

            Assert.Contains("Database.NoSuchKey", ex.Message);
        }
    }
}
