namespace Sytavio.RENBETIX.Sidekick.Common
{
    public enum LicenseProvider
    {
        /// <summary>
        /// Original Sidekick license key format. 19 digits based upon converting GUID to a number
        /// </summary>
        Sidekick,
        /// <summary>
        /// Nalpeiron Sidekick v4 and previous key number. 15 digits
        /// </summary>
        NalpeironV4,
        /// <summary>
        /// Nalpeiron Sidekick v6+ key number. 18 digits
        /// </summary>
        NalpeironV6,
        /// <summary>
        /// Microsoft style key number. 5 groups of 5 alphanumeric chars separated by "-"
        /// </summary>
        Microsoft,
        /// <summary>
        /// Returned by GetLicenseProvider when no pattern matches, including for an empty string.
        /// </summary>
        Unknown
    }
}
