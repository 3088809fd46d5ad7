/*
 * Holds firmware and EEPROM version strings, with an extension method that formats them as
 * [FW:"...", EEPROM:"..."] for display.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public class SoftwareId
    {
        public string Fw { get; set; }
        public string Eeprom { get; set; }
    }

    public static class SoftwareIdPrettyPrinter
    {
        public static string PrettyPrint(this SoftwareId id)
        {
            return String.Format("[FW:\"{0}\", EEPROM:\"{1}\"]", id.Fw, id.Eeprom);
        }
    }
}
