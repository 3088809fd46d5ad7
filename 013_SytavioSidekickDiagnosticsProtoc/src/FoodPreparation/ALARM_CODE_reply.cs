/*
 * Wraps a three-byte MACS reply in which an appliance reports one alarm code. Byte 0 holds the
 * operating code, byte 1 the control byte and byte 2 the alarm, which is read and written through
 * Code as a Code_Enum. Received bytes come in through the array constructor. The parameterless
 * constructor builds a zeroed three-byte body and writes the fixed header. Because the array
 * constructor accepts any length, callers should check CorrectBodyLength before reading Code.
 */
using System;

using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// 
	/// MACS 3 Message: ALARM_CODE_reply
	/// 
    /// Message sent by Oven to Master to report alarm
    /// </summary>

	public class ALARM_CODE_reply : MacsMessage
    {
		/// <summary>
		/// Keeps the given array as Body without checking its length, so reading Code on a body
		/// shorter than three bytes throws IndexOutOfRangeException.
		/// </summary>
		public ALARM_CODE_reply(Byte[] body) : base(body) {}

		/// <summary>
		/// Allocates DataIndex + DataLength = 2 + 1 = 3 zeroed bytes before the body below writes
		/// the header. The static members resolved here are this class's own, not the hidden
		/// MacsMessage ones.
		/// </summary>
		public ALARM_CODE_reply() : 
			this(new byte[DataIndex + DataLength])
		{
			// Only this parameterless path sets the operating code; a body passed to the array
			// constructor keeps whatever byte 0 already holds.
			OperatingCode = 0x73;
			// Control spans bits 0 through 7 of byte 1, so this writes the whole control byte.
			Control = 0x03;		
		}

		/// <summary>
		/// Hides the base DataIndex. The payload starts right after the base header (2 + 0 = 2), so
		/// the alarm byte sits at Body[2].
		/// </summary>
		public static new Int32 DataIndex { get { return MacsMessage.DataIndex + MacsMessage.DataLength; } }
	    /// <summary>
	    /// One payload byte; together with DataIndex this fixes the expected body length at 3.
	    /// </summary>
	    public static new Int32 DataLength { get { return 0x0001; } }

	    /// <summary>
	    /// True only for an exact length: a 3-byte body passes, while a 2-byte or 4-byte body
	    /// fails. This replaces the base version, which always returns true.
	    /// </summary>
	    public override Boolean CorrectBodyLength { get { return (Length == DataIndex + DataLength); } }

        /// <summary>
        /// Alarm.
        /// </summary>
        [MessageField(typeof(ALARM_CODE_reply), 0x0000)]
        public virtual Code_Enum Code
        {
            // Casts the raw byte without checking it against the enum, so a byte with no named
            // member, such as 0x01, still comes back as a Code_Enum holding that number.
            get { return (Code_Enum)Body[DataIndex]; }
            // Stores the enum's underlying byte directly at Body[2]; any byte value can be
            // written, named or not.
            set { Body[DataIndex] = (Byte)value; }
        }

        /// <summary>
        /// Alarm.
        /// </summary>
        public enum Code_Enum : byte
        {
            /// <summary>
            /// Zero is also what a freshly constructed message reads here, because the
            /// parameterless constructor leaves Body[2] zeroed.
            /// </summary>
            ALARM_NULL                                                          = 0x00,
            INTERNAL_ERROR                                                      = 0x03,
            MEAT_PROBE_HUMIDITY_ALARM                                           = 0x08,
            ERASE_ALARM_HISTORY                                                 = 0x0e,
            CONFIGURATION_ALARM                                                 = 0x31,
            CONFIGURATION_COMPATIBILITY_ALARM                                   = 0x33,
            /// <summary>
            /// Listed after 0x33 but valued 0x32; member order has no effect, since a cast matches
            /// by value only.
            /// </summary>
            ALM_COMP_HUI_WRONG_COMPATIBILTY_CODE_OF_HUI_CONFIGURATION           = 0x32,
            ALM_PD_TOUT                                                         = 0x34,
            ALM_HUI_TOUT                                                        = 0x35,
            ALM_REL_GLUE                                                        = 0x39,
            ALM_400V_DETECT                                                     = 0x3A,
            ALM_LOW_MAINS_VOLT                                                  = 0x3B,
            ALM_HIGH_MAINS_VOLT                                                 = 0x3C,
            ALM_15V_BAD                                                         = 0x3D,
            ALM_HUI_FMEA                                                        = 0x3E,
            ALM_CL_FAN_BLOCK                                                    = 0x40,
            ALM_IND_SENS_OPEN_Z0                                                = 0x41,
            ALM_INT_PB_COMM_SPI_COMM_ERR                                        = 0x43,
            ALM_MVOLT_COMP                                                      = 0x44,
            ALM_MCURR_COMP                                                      = 0x45,
            ALM_MAINS_FREQ_ERR                                                  = 0x46,
            ALM_BAD_MAINS_CURR                                                  = 0x47,
            ALM_PWRMICRO_SYNC                                                   = 0x48,
            ALM_ZONE_HI_TEMP                                                    = 0x49,
            ALM_IND_SENS_IGBT_FMEA                                              = 0x4A,
            ALM_SENS_FMEA_Z0                                                    = 0x4B,
            ALM_PD_FAIL_POT_DET_USER_INTERFACE_COMMUNIC_FROM_POT_DET_MISSING_FOR_30_SEC                                                       = 0x4C,
            ALM_PD_SENS_POTDET_ERROR_POT_DET_MODULE_SENSOR_OR_OTHER_FAILURE     = 0x4D,
            ALM_NR_PWR_FAIL                                                     = 0x50,
            ALM_CL_FAN_NC_DOOR_LOCK_SENSOR_ALARM                                = 0x51,
            DOOR_LOCK_ACTUATOR                                                  = 0x52,
            PT500_OUT_OF_RANGE_ALARM_                                           = 0x54,
            PT500_TOO_HIGH_TEMPERATURE_ALARM                                    = 0X55,
            NTC_TOO_HIGH_TEMPERATURE_ALARM                                      = 0X56,
            PT500_STEAM_OUT_OF_RANGE_ALARM                                      = 0x57,
            COMMUNICATION_ALARM_OC_                                             = 0x58,
            SOFTWARE_COMPATIBILITY_CODE_ALARM                                   = 0x59,
            TRIAC_ALARM                                                         = 0x5A,
            MEAT_PROBE_OUT_OF_RANGE_ALARM                                       = 0x5b,
            NTC_OUT_OF_RANGE_WARNING                                            = 0x5c,
            NTC_OUT_OF_RANGE_ALARM                                              = 0x5d,
            PT500_OUT_OF_RANGE_WARNING                                          = 0x5e,
            PT500_STEAM_OUT_OF_RANGE_WARNING                                    = 0x5f,
            NTC_TEMPERATURE_SENSOR_ALARM                                        = 0x60,
            DOOR_LOCK_CONFIGURATION_ALARM                                       = 0x61,
            DATA_FLASH_ALARM_OC                                                 = 0x62,
            AD_CONVERTER_REFERENCE_ALARM                                        = 0x63,
            ELECTRONIC_CLIXON_ALARM                                             = 0x64,
            FOOD_PROBE_CONFIGURATION_ALARM                                      = 0x65,
            FOOD_PROBE_COMMUNICATION_ALARM                                      = 0x66,
            FIX_SENSOR_DETECTION_ALARM                                          = 0x67,
            QUANTUM_TOUCH_CONTROLLER_ALARM                                      = 0x68,
            DATA_FLASH_ALARM_UI                                                 = 0x69,
            COOKING_FAN_CONFIG_ALARM                                            = 0x6A,
            HOB_OVEN_COMMUNICATION_ALARM                                        = 0x70,
            HOB_OVEN_POWER_MANAGEMENT_ALARM                                     = 0x71,
            PYRO_HOB_ALARM                                                      = 0x72,
            // External range mapping
            CONFIGURATION_COHERENT_ALARM                                        = 0x73,
            // Smart Clima
            SMART_HIGH_START_TEMPERATURE                                        = 0x74,
            SMART_NO_START_TEMPERATURE                                          = 0x75,
            SMART_INVALID_CONFIGURATION_ERROR                                   = 0x76,
            SMART_UNKNOWN_STATE_ERROR                                           = 0x77,
            SMART_READ_FLASH_ERROR                                              = 0x78,
            SMART_AD_CALIBRATION_RUNNING_ERROR                                  = 0x79,
            // Smart Clima Cont.
            SMART_ERROR_UNKNOWN                                                 = 0x80,
            SMART_COMMUNICATION_ALARM_OUI_SC                                    = 0x81,
            SMART_ADC_ERROR                                                     = 0x82,
            COMMUNICATION_ALARM_OUI_OC                                          = 0x83,
            // Tochscreen interface module
            KEY_ERROR_TOO_LOW_KEY_REFERENCE_VALUE                               = 0x91,
            KEY_ERROR_TOO_LOW_KEY_REFERENCE_SIGNAL                              = 0x92,
            KEY_ERROR_TOO_HIGH_KEY_REFERENCE_VALUE                              = 0x93,
            KEY_ERROR_TOO_HIGH_KEY_REFERENCE_SIGNAL                             = 0x94,
            KEY_ERROR_ROTARY_FAILURE                                            = 0x95,
            KEY_ERROR_COMMUNICATION_WITH_EXT                                    = 0x96,
            KEY_ERROR_FMEA                                                      = 0x97,
            KEY_ERROR_ANY_OTHER_FAULT_FROM_KEY_DETECTION                        = 0x9F,
            // External data flash check
            FLASH_COMP_HUI_CONFIGURATION_NOT_COMPATIBLE                         = 0xA0,
            FLASH_ERR_DEFECT_DATA_IN_DATA_FLASH                                 = 0xA1,
            FLASH_ERR_DEFECT_CRC_OF_HUI_CONFIGURATION_BLOCK                     = 0xA2,
            FLASH_ERR_DEFECT_CRC_OF_PROJECT_CONFIGURATION_BLOCK                 = 0xA3,
            FLASH_ERR_TWO_HUI_APPLIANCE_RECEIVED_CONFIGURATION_FALSE            = 0xA4,
            FLASH_ERR_WRITE_ACCESS_FAULT_TO_DATA_FLASH                          = 0xA5,
            FLASH_ERR_READ_ACCESS_FAULT_TO_DATA_FLASH                           = 0xA6,
            /// <summary>
            /// Flash-check values run from 0xA0 to 0xA6 and then jump to 0xAF, so bytes 0xA7
            /// through 0xAE decode to unnamed values.
            /// </summary>
            FLASH_ERR_ANY_OTHER_FAULT                                           = 0xAF,
            // Smart Clima Cont.
            HC_COMMUNICATION_TIMEOUT                                            = 0xB0,
            MACS_ACKNOWLEDGEMENTS_MISSING                                       = 0xB1,
            HUI2_COMMUNICATION_TIMEOUT                                          = 0xB2,
            OUI_COMMUNICATION_TIMEOUT                                           = 0xB3,
            FAULT_AT_TEMPERATURE_MEASUREMENT_SENSOR                             = 0xB5,
            /// <summary>
            /// This is the highest named value. Bytes above 0xB6, or in gaps such as 0xB4, cast to
            /// unnamed values whose ToString gives the number rather than a name.
            /// </summary>
            FAULT_REGARDING_AD_CONVERTER                                        = 0xB6
        }
	}
}
