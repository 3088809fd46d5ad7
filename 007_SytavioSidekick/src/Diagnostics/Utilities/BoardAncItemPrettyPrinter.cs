/*
 * Formats a board's ANC details as one bracketed line of quoted values for display or logging.
 */
namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public static class BoardAncItemPrettyPrinter
    {
        /// <summary>
        /// The first ANC/NAME pair shows the firmware values, the second the configuration values.
        /// </summary>
        public static string PrettyPrint(this BoardAncItem anc)
        {
            var result = string.Empty;
            result = string.Format(
                "[ANC:\"{0}\", NAME:\"{1}\",  ANC:\"{2}\", NAME:\"{3}\", HWID:\"{4}\"]",
              anc.Firmware,
              anc.FirmwareName,
              anc.Configuration,
              anc.ConfigurationName,
              anc.HWID);
            return result;
        }
    }
}
