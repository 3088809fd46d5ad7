/*
 * Produces one Motherboard identifier from the Win32_BaseBoard serial number, or, when that is
 * empty, from model, manufacturer, name and serial joined with no separators.
 */
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class MotherboardFinder : IdentifierFinder
    {
        public override void Find()
        {
            ActivationIdentifier activationIdentifier;
            string value = GetWMIIdentifier("Win32_BaseBoard", "SerialNumber");
            if (string.IsNullOrEmpty(value))
            {
                value = GetWMIIdentifier("Win32_BaseBoard", "Model") +
                GetWMIIdentifier("Win32_BaseBoard", "Manufacturer") +
                GetWMIIdentifier("Win32_BaseBoard", "Name") +
                GetWMIIdentifier("Win32_BaseBoard", "SerialNumber");
            }
            // Clear before Add so the finder exposes exactly one identifier after each Find.
            this.ActivationIdentifiers.Clear();
            activationIdentifier = new ActivationIdentifier("Motherboard", value);
            this.ActivationIdentifiers.Add(activationIdentifier);
        }
    }
}
