/*
 * Supplies machine identity and license checks for the installer: a MAC address, the machine name,
 * and license keys made by hashing a UTC date with a fixed salt. ValidateLicense regenerates the
 * key for each day in a window ending tomorrow and compares it, so a key is accepted for about a
 * month after its date.
 */
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace SYDALIX
{
    public class InstallationUtilities
    {
        public string GetMacAddress()
        {
            string macAddress = "";

            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            if (nics != null && nics.Length > 0)
            {
                // Takes the first interface that is up, is not loopback, and whose description
                // contains neither "vpn" nor "virtual" in any case. Returns "" if no interface
                // qualifies.
                foreach (NetworkInterface nic in nics)
                    if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && nic.OperationalStatus == OperationalStatus.Up && !nic.Description.ToLower().Contains("vpn") && !nic.Description.ToLower().Contains("virtual"))
                    {
                        PhysicalAddress address = nic.GetPhysicalAddress();
                        byte[] bytes = address.GetAddressBytes();

                        // Formats the bytes as uppercase hex pairs joined by colons, so
                        // {0x00,0x1A,0x2B} becomes "00:1A:2B". An interface with no address bytes
                        // yields "", and the loop moves on to the next one.
                        string mac = "";
                        for (int i = 0; i < bytes.Length; i++)
                        {
                            mac = mac + bytes[i].ToString("X2");
                            if (i != bytes.Length - 1)
                            {
                                mac = mac + ":";
                            }
                        }
                        if (!string.IsNullOrEmpty(mac))
                        {
                            macAddress = mac;
                            break;
                        }
                    }
            }
            return macAddress;
        }


        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        const string salt = "LICENSE-SALT-PLACEHOLDER";

        public bool ValidateLicense(string license)
        {
            bool valid = false;
            DateTime dt = DateTime.Now.AddDays(1);
            // Checks 31 dates: i=0 is tomorrow and i=30 is 29 days ago. The comparison ignores
            // case.
            for (var i = 0; i < 31; i++)
            {
                string lic = GenerateLicense(dt);

                if (lic.Equals(license, StringComparison.InvariantCultureIgnoreCase))
                {
                    valid = true;
                    break;
                }
                dt = dt.AddDays(-1);
            }
            return valid;
        }

        private string GenerateLicense(DateTime date)
        {
            // The date is converted to UTC before formatting, so near midnight it can name a
            // different day than local time.
            string today = date.ToUniversalTime().ToString("yyyy-MM-dd");

            return HashSHA256Managed(today + "|" + salt);
        }

        string HashSHA256Managed(string clearText)
        {
            // Hashes the UTF-16 little-endian bytes of the text and returns the 32-byte SHA-256
            // digest as a 44-character Base64 string.
            UnicodeEncoding UE = new UnicodeEncoding();
            byte[] hashValue;
            byte[] message = UE.GetBytes(clearText);
            SHA256Managed hashString = new SHA256Managed();

            hashValue = hashString.ComputeHash(message);

            return Convert.ToBase64String(hashValue);
        }
    }
}
