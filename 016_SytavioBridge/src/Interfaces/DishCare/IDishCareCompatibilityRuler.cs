namespace Sytavio.Bridge.Interfaces.DishCare
{
    /// <summary>
    /// Encapsulates the rules of firmware compatibility applied for DishCare product line.
    /// </summary>
    internal interface IDishCareCompatibilityRuler
    {
        /// <summary>
        /// Checks if firmware codes (before and after programming) are compatible.
        /// </summary>
        /// <param name="firmwareIdBeforeProgramming">The firmware id before programming.</param>
        /// <param name="firmwareIdAfterProgramming">The firmware id after programming.</param>
        /// <returns>
        /// True if it is compatible. Otherwise, false.
        /// </returns>
        bool IsCompatibleFirmware(string firmwareIdBeforeProgramming, string firmwareIdAfterProgramming);

        /// <summary>
        /// Retrieves the actual firmware code of given firmware.
        /// </summary>
        /// <param name="fwCode">The firmware code.</param>
        /// <param name="fwContent">The original firmware content.</param>
        /// <returns>The firmware code.</returns>
        string RetrieveActualFirmwareCode(string fwCode, string fwContent);
    }
}
