#region using

using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;

#endregion

namespace Sytavio.Bridge.Algorithms.BoardRecovery
{
    /// <summary>
    /// Programming algorithms used 
    /// </summary>
    public class McuProgrammingAlgorithms
    {
        /// <summary>
        /// Settings for HC08 algorithm
        /// </summary>
        public class HC08 : IMcuProgrammingAlgorithm
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="HC08"/> class.
            /// </summary>
            /// <param name="settings">The settings(optional parameters).</param>
            public HC08(McuConfigurationSettings settings)
            {
                this.Settings = new SDFManager.McuAlgorithmSettings();
                // HC08 offers a single generic ID code, so the retry loop has only one attempt.
                string[] generic_idCodes = new string[] { "FFFFFFFFFFFFFFFF" };

                this.Settings.Manufacturer = Manufacturer.FREESCALE;
                this.Settings.DeviceName = settings.DeviceName;
                this.Settings.Algorithm = FR_Algorithm.HC08;
                this.Settings.ui32TargetVoltage = 5000;
                // With a zero clock out, the KF08 algorithm does not support board power control
                // or BDM clock toggling. Mcus on that path would then need an auxiliary K4 board.
                this.Settings.ui32ClkOut = 12500000; // if this is 0: Warning: KF08 algorithm does not support board power control and BDM clock toggling! So all mcus that use Jan18_2k_07 will need to have also an auxiliary K4 board!
                this.Settings.ui32PwUp = 100;
                this.Settings.ui32PwDown = 100;
                this.Settings.PossibleIDCodes = generic_idCodes;

                // The oscillator, trim, EEPROM and baud values are copied as nullable values; a
                // missing option stays null and is not given a default.
                this.Settings.ui32Osc_Freq = settings.Osc_Freq;
                this.Settings.ui32Osc_div = settings.Osc_div;
                this.Settings.ui32Trim_Freq = settings.TrimFrequency;
                this.Settings.ui32Trim_Address = settings.TrimAddress;
                this.Settings.ui32EEPROM_Start_Adresss = settings.EEPROM_Start_Adresss;
                this.Settings.ui32EEPROM_Size = settings.EEPROM_Size;
                this.Settings.ui32BaudRate = settings.BaudRate;
            }

            #region IMcuProgrammingAlgorithm Members

            /// <summary>
            /// Gets or sets internal settings with additional info needed by FR device to communicate with the mcu.
            /// </summary>
            /// <value>The FR_ algorithm settings.</value>
            public SDFManager.McuAlgorithmSettings Settings { get; set; }

            #endregion
        }

        /// <summary>
        /// Settings for HCS08 algorithm
        /// </summary>
        public class HCS08 : IMcuProgrammingAlgorithm
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="HCS08"/> class.
            /// </summary>
            /// <param name="settings">The settings(optional parameters).</param>
            public HCS08(McuConfigurationSettings settings)
            {
                // HCS08 sets no PossibleIDCodes, so a retry loop over ID codes would get nothing
                // from these settings.
                this.Settings = new SDFManager.McuAlgorithmSettings();
                 this.Settings.Manufacturer = Manufacturer.FREESCALE;
                 this.Settings.DeviceName = settings.DeviceName;
                 this.Settings.Algorithm = FR_Algorithm.HCS08;
                this.Settings.ui32TargetVoltage = 5000;
                // Unlike HC08, HCS08 runs with no clock out and resets the target through hardware
                // reset in background mode.
                this.Settings.ui32ClkOut = 0; // So far everything works with this setting.
                this.Settings.ui32RstUp = 100;
                this.Settings.ui32RstDown = 100;
                this.Settings.ui32PwUp = 100;
                this.Settings.ui32PwDown = 100;
                this.Settings.BackgroundMode = BDMMode.HW_RST;
                // This fixed FLL oscillator value is set for every HCS08 device; it does not come
                // from the per-device settings.
                this.Settings.ui32FLL_Osc = 40000000;
                this.Settings.ui32Trim_Freq = settings.TrimFrequency;
                this.Settings.ui32Trim_Address = settings.TrimAddress;
                this.Settings.ui32EEPROM_Start_Adresss = settings.EEPROM_Start_Adresss;
                this.Settings.ui32EEPROM_Size = settings.EEPROM_Size;
                this.Settings.ui32BaudRate = settings.BaudRate;
            }

            #region IMcuProgrammingAlgorithm Members

            /// <summary>
            /// Gets or sets internal settings with additional info needed by FR device to communicate with the mcu.
            /// </summary>
            /// <value>
            /// The FR_ algorithm settings.
            /// </value>
            public SDFManager.McuAlgorithmSettings Settings { get; set; }

            #endregion
        }

        /// <summary>
        /// Settings for RNSS algorithm
        /// </summary>
        public class RNSS_B : IMcuProgrammingAlgorithm
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RNSS_B"/> class.
            /// </summary>
            public RNSS_B()
            {
                this.Settings = new SDFManager.McuAlgorithmSettings();
                // The order of these codes is the order in which they are tried. The last code is
                // the one tried last: any error on it is final.
                string[] idCodes = new string[] {"00000000000000", "494E445445414D", "53494D50534F4E", "FFFFFFFFFFFFFF" };

                this.Settings.Manufacturer = Manufacturer.RENESAS;
                // The device stays NOT_DEFINED until LoadRecord sets it from the firmware; until
                // then, the support check rejects programming.
                this.Settings.DeviceName = Device.NOT_DEFINED;
                this.Settings.Algorithm = FR_Algorithm.RNSS_B;
                this.Settings.CommunicationMode = FR_CMode.SINGLE_WIRE;
                this.Settings.ui32TargetVoltage = 5000;
                this.Settings.ui32ClkOut = 0;
                // The reset-up delay is much longer than the other timing values, giving the
                // target time before communication starts.
                this.Settings.ui32RstUp = 200;
                this.Settings.ui32RstDown = 10;
                this.Settings.ui32PwUp = 10;
                this.Settings.ui32PwDown = 10;
                this.Settings.PossibleIDCodes = idCodes;
                // The baud rate is fixed here, since this constructor takes no per-device
                // settings.
                this.Settings.ui32BaudRate = 500000;
            }

            #region IMcuProgrammingAlgorithm Members

            /// <summary>
            /// Gets or sets internal settings with additional info needed by FR device to communicate with the mcu.
            /// </summary>
            /// <value>
            /// The FR_ algorithm settings.
            /// </value>
            public SDFManager.McuAlgorithmSettings Settings { get; set; }

            #endregion
        }
    }
}
