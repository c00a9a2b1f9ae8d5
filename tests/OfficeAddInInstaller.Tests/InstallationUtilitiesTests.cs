/*
 * Checks InstallationUtilities against the live machine. The MAC address must be colon-separated
 * uppercase hex belonging to an up, non-loopback interface. The machine name must equal
 * Environment.MachineName, and wrong or empty license keys must be refused.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Xunit;

namespace SYDALIX
{
    public class InstallationUtilitiesTests
    {
        InstallationUtilities utilities = new InstallationUtilities();

        [Fact]
        public void GetMacAddressIsThatOfAnInterfaceThatIsUp()
        {
            string mac = utilities.GetMacAddress();

            Assert.Matches("^[0-9A-F]{2}(:[0-9A-F]{2})*$", mac);
            // Interface addresses are formatted the same way as the expected string, so the match
            // is a text comparison rather than a byte comparison.
            Assert.Contains(NetworkInterface.GetAllNetworkInterfaces(), nic => nic.OperationalStatus == OperationalStatus.Up
                && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))) == mac);
        }

        [Fact]
        public void GetMachineNameIsThisMachines()
        {
            Assert.Equal(Environment.MachineName, utilities.GetMachineName());
        }

        [Theory]
        [InlineData("wrong-key")]
        [InlineData("")]
        public void ValidateLicenseRefusesWrongKeys(string key)
        {
            Assert.False(utilities.ValidateLicense(key));
        }
    }
}
