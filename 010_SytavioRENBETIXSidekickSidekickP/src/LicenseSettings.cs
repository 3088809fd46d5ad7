/*
 * Holds the licence values as plain settable properties with no checks of their own, so any
 * expiry, warning or update-age rule must be applied by whatever reads them.
 */
using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The licence settings LicenseHelper reads once from ApplicationSettings.
    /// </summary>
    internal class LicenseSettings
    {
        public string LicenseServiceUrl { get; set; }
        public string LicenseNumber { get; set; }
        public DateTime LicenseExpirationDate { get; set; }
        public int LicenseExpirationWarningTime { get; set; }
        public DateTime LastLicenseCheckDate { get; set; }
        public int MaximumNoUpdateTime { get; set; }
    }
}
