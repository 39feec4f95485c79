/*
 * Checks the registry reader's fallbacks and the bit extraction of the major device class.
 */
using Microsoft.Win32;
using Win7UI.Infrastructure;
using Xunit;

namespace Phone.Tests
{
    /// <summary>
    /// The rules that the Phone module's visibility rests on.
    /// </summary>
    public class CommDataTests
    {
        [Fact]
        public void ReadValueFromRegGivesTheValueOrTheDefault()
        {
            // Writes the value under the current user's hive so that the first assertion can read
            // it back.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Phone.Tests"))
            {
                key.SetValue("HidePBAP", "1");
            }
            Assert.Equal("1", CommData.ReadValueFromReg(Registry.CurrentUser, @"Software\Phone.Tests", "HidePBAP", "0"));
            // A missing value under an existing key, and on the next line a missing key, both fall
            // back to the default.
            Assert.Equal("0", CommData.ReadValueFromReg(Registry.CurrentUser, @"Software\Phone.Tests", "Missing", "0"));
            Assert.Equal("0", CommData.ReadValueFromReg(Registry.CurrentUser, @"Software\Missing", "HidePBAP", "0"));
        }

        [Fact]
        public void GetCodMajorGivesTheMajorDeviceClass()
        {
            // 0x5A020C & 0x1F00 is 0x0200, and shifting it right by 8 gives 2.
            Assert.Equal(2u, CommData.GET_COD_MAJOR(0x5A020C));
        }
    }
}
