/*
 * Carries four license and update timing settings as plain settable properties; nothing is
 * validated, so unset integers stay zero and the date stays DateTime.MinValue.
 */
using System;

namespace Sytavio.ClientDbUpdater
{
    public class LicenseUserSettings
    {
        public LicenseUserSettings()
        {
        }
 
        public int Ex_ApplicationSettings_MaximumNoUpdateTime { get; set; }
        
        public int Ex_ApplicationSettings_UpdateWarningTime { get; set; }
        
        public DateTime Ex_ApplicationSettings_LicenseExpirationDate { get; set; }
        
        public int Ex_ApplicationSettings_LicenseExpirationWarningTime { get; set; }     
    }
}
