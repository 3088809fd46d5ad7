/*
 * Maps groups of Platform values to the microcontroller settings used to restore boards of those
 * platforms. Each static list names the platforms of one microcontroller and is a key of the
 * public PlatformsToMcuConfiguration dictionary, whose value gives the flash algorithm family,
 * device name and clock or trim parameters. List<Platform> keys compare by reference, so a
 * platform's settings are found by scanning the entries and testing each key list for the
 * platform, not by indexing the dictionary with a new list.
 */
using Sytavio.Bridge.Utilities;
using System.Collections.Generic;

namespace Sytavio.Bridge.Algorithms.BoardRecovery
{
    /// <summary>
    /// Holds only static data; nothing here is per instance, and the lists are private, so other
    /// code reaches them only as the dictionary's keys.
    /// </summary>
    public class McuSettings
    {
        /// <summary>
        /// Static fields initialize in textual order, so every list must stay declared above
        /// PlatformsToMcuConfiguration; if one were moved below it, it would still be null when the
        /// dictionary is built, adding a null key throws, and the type initializer fails. This
        /// group uses the HC08 algorithm with MC68HC908GP32 settings.
        /// </summary>
        static readonly List<Platform> GP32_supported_platforms =
            new List<Platform>
            {
                Platform.EDR1000N,
                Platform.EDR2000_STAR,
                Platform.EDR2000_STAR,
                Platform.EDR2KEZP,
                Platform.EDR2LACE,
                Platform.EWM1000_STAR,
                Platform.EWM1000P,
                Platform.EWM1001,
                Platform.EWM1PLUS,
                Platform.ENVDRLOW,
                Platform.EDW1,
                Platform.EDW2
            };

        /// <summary>
        /// Platforms restored with the MC9S08AW32 microcontroller.
        /// </summary>
        static readonly List<Platform> AW32_supported_platforms =
            new List<Platform>
            {
                Platform.ERF2500
            };

        /// <summary>
        /// Single-platform group for MC9S08AC32; it shares the HCS08 algorithm, trim frequency
        /// 243000 and trim address 0xFFBE with the AW32 and AC60 groups, differing only in device
        /// name.
        /// </summary>
        static readonly List<Platform> AC32_supported_platforms =
            new List<Platform>
            {
                Platform.ERF2001

            };

        /// <summary>
        /// The HCS08 entries (AW32, AC32, AC60) set a trim frequency and address but no oscillator
        /// values; the HC08 entries for GP32, AB32 and AZ60A do the reverse, with TrimFrequency 0.
        /// </summary>
        static readonly List<Platform> AC60_supported_platforms =
            new List<Platform>
            {
                Platform.EDW075,
                Platform.EDW1_2G,
                Platform.EDW3

            };
        /// <summary>
        /// The AB32 and AZ60A groups both use HC08 with an oscillator of 4,915,200 ((uint)4.9152e6)
        /// divided by 2, and are the only entries that set an EEPROM window: 0x200 bytes from 0x800
        /// here, 0x400 bytes from 0x600 for AZ60A.
        /// </summary>
        static readonly List<Platform> AB32_supported_platforms =
            new List<Platform>
            {
                Platform.EDR2000A,
                Platform.EDR2HEAT,
                Platform.EDR2KEVA,
                Platform.EWM2000N
            };
        static readonly List<Platform> AZ60A_supported_platforms =
            new List<Platform>
            {
                Platform.EWM2000E,
                Platform.EWM3000N,
                Platform.EWM3LACE
            };
        /// <summary>
        /// The EY16A and EY16 groups get identical settings apart from device name: HC08, a
        /// 12,500,000 oscillator divided by 4, a trim frequency of 4915200 and trim address 0xFF80.
        /// </summary>
        static readonly List<Platform> EY16A_supported_platforms =
            new List<Platform>
            {
                Platform.EDW05
            };
        static readonly List<Platform> EY16_supported_platforms =
            new List<Platform>
            {
                Platform.EDW05_DMC
            };
        /// <summary>
        /// The R5F group selects the RNSS_B algorithm with Device.NOT_DEFINED and sets no trim,
        /// oscillator or EEPROM values, so those keep whatever defaults McuConfigurationSettings
        /// gives them.
        /// </summary>
        static readonly List<Platform> R5F_supported_platforms =
            new List<Platform>
            {
                Platform.HOTSW,
                Platform.HOTSWCFG
            };

        //  This list must contains all platforms supported by Software.
        public static Dictionary<List<Platform>, McuConfigurationSettings>
            PlatformsToMcuConfiguration = new Dictionary<List<Platform>, McuConfigurationSettings> {
                {GP32_supported_platforms,
                    new McuConfigurationSettings{FR_Algorithm = FR_Algorithm.HC08,
                                                  DeviceName = Device.MC68HC908GP32,
                                                  TrimFrequency = 0x000000,
                                                  Osc_div = 2,
                                                  Osc_Freq = (uint)12.5e6}},

                {AW32_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HCS08,
                                                   DeviceName = Device.MC9S08AW32,
                                                   TrimFrequency = (uint)243e3,
                                                   TrimAddress = (uint)0xFFBE}},

                {AC32_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HCS08,
                                                   DeviceName = Device.MC9S08AC32,
                                                   TrimFrequency = (uint)243e3,
                                                   TrimAddress = (uint)0xFFBE}},

                {AC60_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HCS08,
                                                   DeviceName = Device.MC9S08AC60,
                                                   TrimFrequency = (uint)243e3,
                                                   TrimAddress = (uint)0xFFBE}},

                {AB32_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HC08,
                                                   DeviceName = Device.MC68HC908AB32,
                                                   TrimFrequency = 0x000000,
                                                   Osc_div = 2,
                                                   Osc_Freq = (uint)4.9152e6,
                                                   EEPROM_Start_Adresss = 0x800,
                                                   EEPROM_Size = 0x200}},

                {AZ60A_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HC08,
                                                   DeviceName = Device.MC68HC908AZ60A,
                                                   TrimFrequency = 0x000000,
                                                   Osc_div = 2,
                                                   Osc_Freq = (uint)4.9152e6,
                                                   EEPROM_Start_Adresss = 0x600,
                                                   EEPROM_Size = 0x400}},

                {EY16A_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HC08,
                                                   DeviceName = Device.MC68HC908EY16A,
                                                   TrimFrequency = (uint)4915200,
                                                   Osc_div = 4,
                                                   Osc_Freq = (uint)12.5e6,
                                                   TrimAddress = (uint)0xFF80}},

                {EY16_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.HC08,
                                                   DeviceName = Device.MC68HC908EY16,
                                                   TrimFrequency = (uint)4915200,
                                                   Osc_div = 4,
                                                   Osc_Freq = (uint)12.5e6,
                                                   TrimAddress = (uint)0xFF80}},

                {R5F_supported_platforms,
                    new McuConfigurationSettings{  FR_Algorithm = FR_Algorithm.RNSS_B,
                                                   DeviceName = Device.NOT_DEFINED}}
            };
    }


}
