/*
 * Produces one Processor identifier by trying the Win32_Processor ProcessorId, then UniqueId, then
 * the name (or the manufacturer if the name is empty) with the maximum clock speed appended.
 */
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class ProcessorFinder : IdentifierFinder
    {
        public override void Find()
        {
            ActivationIdentifier activationIdentifier;
            string value = GetWMIIdentifier("Win32_Processor", "ProcessorId");
            if (string.IsNullOrEmpty(value))
            {
                value = GetWMIIdentifier("Win32_Processor", "UniqueId");
                if (string.IsNullOrEmpty(value))
                {
                    value = GetWMIIdentifier("Win32_Processor", "Name");
                    if (string.IsNullOrEmpty(value))
                    {
                        value = GetWMIIdentifier("Win32_Processor", "Manufacturer");
                    }
                    // Speed is appended to whichever of name or manufacturer was found, e.g. "CPU
                    // X" and 3400 give "CPU X3400"; the ProcessorId and UniqueId paths don't use
                    // it.
                    value += GetWMIIdentifier("Win32_Processor", "MaxClockSpeed");
                }
            }
            this.ActivationIdentifiers.Clear();
            activationIdentifier = new ActivationIdentifier("Processor", value);
            this.ActivationIdentifiers.Add(activationIdentifier);
        }
    }
}
