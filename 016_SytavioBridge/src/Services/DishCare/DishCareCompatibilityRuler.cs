using Sytavio.Bridge.Interfaces.DishCare;
using Sytavio.Bridge.Interfaces;

namespace Sytavio.Bridge.Services.DishCare
{
    class DishCareCompatibilityRuler : IDishCareCompatibilityRuler
    {
        #region IDishCareCompatibilityRuler Members

        /// <summary>
        /// Compatible only when both IDs have at least 3 characters and the first three match; null
        /// or short IDs always give false.
        /// </summary>
        public bool IsCompatibleFirmware(string firmwareIdBeforeProgramming, string firmwareIdAfterProgramming)
        {
            bool isCompatibile = false;
            // For PC51 firmware's, first 3 digits are release cycle number identifier and the last 3 digits are revision count
            // we need to check first 3 digits to know whether the firmwares are compatibile or not. 
            // If firmware code is null, we are supplying algorithm default code. For 
            // eg: For Dishcare PC51 this is 999UUU. We cannot verify whether this is compatibile or not. Hence we just return isCompatibile as false.
            if (firmwareIdBeforeProgramming != null
               && firmwareIdBeforeProgramming.Length >= 3
               && firmwareIdAfterProgramming != null
               && firmwareIdAfterProgramming.Length >= 3)
            {
                string releaseCyclenumberBeforeProgrmmaing
                    = firmwareIdBeforeProgramming.Substring(0, 3);
                string releaseCyclenumberAfterProgrmmaing
                    = firmwareIdAfterProgramming.Substring(0, 3);
                isCompatibile = (releaseCyclenumberBeforeProgrmmaing == releaseCyclenumberAfterProgrmmaing);
            }

            return (isCompatibile);
        }

        /// <summary>
        /// Returns the code unchanged; fwContent is not used.
        /// </summary>
        public string RetrieveActualFirmwareCode(string fwCode, string fwContent)
        {
            return fwCode;
        }

        #endregion
    }
}
