namespace Sytavio.Bridge.Interfaces.FoodPreservation
{
    /// <summary>
    /// Encapsulates the rules of firmware compatibility applied for Food preservation product line.
    /// </summary>
    internal interface IFoodPreservationCompatibilityRuler
    {
        /// <summary>
        /// Checks if firmware codes (before and after programming) are compatible.
        /// </summary>
        /// <param name="firmwareIdBeforeProgramming">The firmware id before programming.</param>
        /// <param name="firmwareIdAfterProgramming">The firmware id after programming.</param>
        /// <param name="boardHardwareId">The board hw id.</param>
        /// <param name="firmware">The firmware content.</param>
        /// <returns>
        /// True if it is compatible. Otherwise, false.
        /// </returns>
        bool IsCompatibleFirmware(string firmwareIdBeforeProgramming, string firmwareIdAfterProgramming, string boardHardwareId, string firmware);

        /// <summary>
        /// Retrieves the actual firmware code of given firmware.
        /// </summary>
        /// <param name="fwCode">The firmware code.</param>
        /// <param name="fwContent">The original firmware content.</param>
        /// <returns>The firmware code.</returns>
        string RetrieveActualFirmwareCode(string fwCode, string fwContent);
    }
}
