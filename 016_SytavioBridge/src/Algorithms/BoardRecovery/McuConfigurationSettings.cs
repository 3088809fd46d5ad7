#region using

using Sytavio.Bridge.Utilities;

#endregion

namespace Sytavio.Bridge.Algorithms.BoardRecovery
{
    /// <summary>
    /// Configuration settings for mcu programming
    /// </summary>
    public class McuConfigurationSettings
    {
        /// <summary>
        /// Gets or sets the mcu programming algorithm used by ProtocolDotnet to program the mcu.
        /// </summary>
        public FR_Algorithm FR_Algorithm { get; set; }

        /// <summary>
        /// Gets or sets the name of the device(mcu).
        /// </summary>
        public Device DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the trim frequency.
        /// </summary>
        /// <value>The trim frequency.</value>
        public uint? TrimFrequency { get; set; }

        /// <summary>
        /// Gets or sets the frequency of the on-board oscillator used by the mcu.
        /// </summary>
        /// <value>The frequency of the on-board oscillator used by the mcu.</value>
        public uint? Osc_Freq { get; set; }

        /// <summary>
        /// Gets or sets the divider for frequency of the on-board oscillator used by the mcu.
        /// </summary>
        /// <value>Divider parameter for frequency of the on-board oscillator used by the mcu.</value>
        public uint? Osc_div { get; set; }

        /// <summary>
        /// Gets or sets the trim address.
        /// </summary>
        /// <value>The trim address.</value>
        public uint? TrimAddress { get; set; }

        /// <summary>
        /// Gets or sets the EEPROM start address.
        /// </summary>
        /// <value>The EEPROM start adresss.</value>
        public uint? EEPROM_Start_Adresss { get; set; }

        /// <summary>
        /// Gets or sets the EEPROM size.
        /// </summary>
        public uint? EEPROM_Size { get; set; }

        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        /// <value>The baud rate.</value>
        public uint? BaudRate { get; set; }
    }
}
