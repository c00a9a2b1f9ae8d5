/*
 * Prints the machine name, the MAC address, and whether the first argument (or an empty string)
 * passes license validation.
 */
#:project src/OfficeAddInInstaller

using SYDALIX;

var utilities = new InstallationUtilities();
Console.WriteLine("Machine name: " + utilities.GetMachineName());
Console.WriteLine("MAC address: " + utilities.GetMacAddress());
Console.WriteLine("License valid: " + utilities.ValidateLicense(args.Length > 0 ? args[0] : ""));
