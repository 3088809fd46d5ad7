/*
 * Produces a single HardDisk activation identifier from the Win32_DiskDrive SerialNumber, falling
 * back to model, manufacturer, signature and head count joined with no separators when the serial
 * is empty.
 */
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class HardDiskFinder : IdentifierFinder
    {
        public override void Find()
        {
            ActivationIdentifier activationIdentifier;
            string value = GetWMIIdentifier("Win32_DiskDrive", "SerialNumber");
            if (string.IsNullOrEmpty(value))
            {
                value = GetWMIIdentifier("Win32_DiskDrive", "Model") +
                GetWMIIdentifier("Win32_DiskDrive", "Manufacturer") +
                GetWMIIdentifier("Win32_DiskDrive", "Signature") +
                GetWMIIdentifier("Win32_DiskDrive", "TotalHeads");
            }
            // Clearing first keeps exactly one identifier in the list across repeated Find calls.
            this.ActivationIdentifiers.Clear();
            activationIdentifier = new ActivationIdentifier("HardDisk", value);
            this.ActivationIdentifiers.Add(activationIdentifier);
        }
    }
}
