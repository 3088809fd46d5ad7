/*
 * Builds one BIOS-based activation identifier from WMI. It uses the Win32_BIOS Version when
 * present, otherwise a concatenation of several BIOS properties, and replaces whatever the finder
 * held before.
 */
using System;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class BiosFinder : IdentifierFinder
    {
        public override void Find()
        {
            ActivationIdentifier activationIdentifier;
            string value = GetWMIIdentifier("Win32_BIOS", "Version");
            if (string.IsNullOrEmpty(value))
            {
                // The fallback joins values with no separators; a property that can't be read adds
                // an empty string, so the result can still be empty.
                value = GetWMIIdentifier("Win32_BIOS", "Manufacturer") +
                GetWMIIdentifier("Win32_BIOS", "SMBIOSBIOSVersion") +
                GetWMIIdentifier("Win32_BIOS", "IdentificationCode") +
                GetWMIIdentifier("Win32_BIOS", "SerialNumber") +
                GetWMIIdentifier("Win32_BIOS", "ReleaseDate") +
                GetWMIIdentifier("Win32_BIOS", "Version");
            }
            this.ActivationIdentifiers.Clear();
            activationIdentifier = new ActivationIdentifier("Bios", value);
            this.ActivationIdentifiers.Add(activationIdentifier);
        }
    }
}
