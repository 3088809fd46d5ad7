/*
 * Maps the 0x45 reply with Control 3 onto four data bytes after the MacsMessage block: an index, a
 * byte named AlarmCodeMsb, an alarm code and an owner byte. The hobui, hobui_ext and ovenui
 * replies derive from it and append their bytes at DataIndex + 4, so any change to DataLength here
 * moves their offsets too. Every accessor indexes Body directly at a fixed offset from the static
 * DataIndex, so the field layout is set by those offsets and not by the order of declarations.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {

	public class FACTORY_ALARM_reply : MacsMessage
	{
		public FACTORY_ALARM_reply(byte[] body) : base(body) {}
		/// <summary>
		/// Sizes the body for exactly this reply. The byte-array constructor accepts any array, and
		/// the accessors do no length check of their own; CorrectBodyLength reports a mismatch.
		/// </summary>
		public FACTORY_ALARM_reply() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0x45;
			Control = 3;
		}
	
		/// <summary>
		/// For each field in this class, the second MessageField argument equals its byte offset
		/// from DataIndex, 0 to 3.
		/// </summary>
		[MessageField(typeof(FACTORY_ALARM_reply), 0)]
		public virtual byte Index {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply), 1)]
		public virtual byte AlarmCodeMsb {
			// AlarmCodeMsb and AlarmCode are separate single-byte fields, and nothing here
			// combines them into one value.
			get { return Body[DataIndex+1]; }
			set { Body[DataIndex+1] = value; }
		}
		/// <summary>
		/// The enum is byte-backed, so each code fits the one byte at DataIndex+2. Members are
		/// listed out of numeric order (0x32 follows 0x33), which does not affect their values.
		/// </summary>
		public enum AlarmCode_Enum : byte {
			ALARM_NULL = 0x00,
			INTERNAL_ERROR = 0x03,
			MEAT_PROBE_HUMIDITY_ALARM = 0x08,
			ERASE_ALARM_HISTORY = 0x0E,
			CONFIGURATION_ALARM = 0x31,
			CONFIGURATION_COMPATIBILITY_ALARM = 0x33,
			ALM_COMP_HUI_WRONG_COMPATIBILTY_CODE_OF_HUI_CONFIGURATION = 0x32,
			ALM_PD_TOUT = 0x34,
			ALM_HUI_TOUT = 0x35,
			ALM_REL_GLUE = 0x39,
			ALM_400V_DETECT = 0x3A,
			ALM_LOW_MAINS_VOLT = 0x3B,
			ALM_HIGH_MAINS_VOLT = 0x3C,
			ALM_15V_BAD = 0x3D,
			ALM_HUI_FMEA = 0x3E,
			ALM_CL_FAN_BLOCK = 0x40,
			ALM_IND_SENS_OPEN_Z0 = 0x41,
			ALM_INT_PB_COMM_SPI_COMM_ERR = 0x43,
			ALM_MVOLT_COMP = 0x44,
			ALM_MCURR_COMP = 0x45,
			ALM_MAINS_FREQ_ERR = 0x46,
			ALM_BAD_MAINS_CURR = 0x47,
			ALM_PWRMICRO_SYNC = 0x48,
			ALM_ZONE_HI_TEMP = 0x49,
			ALM_IND_SENS_IGBT_FMEA = 0x4A,
			ALM_SENS_FMEA_Z0 = 0x4B,
			ALM_PD_FAIL_POT_DET_USER_INTERFACE_COMMUNIC_FROM_POT_DET_MISSING_FOR_30_SEC = 0x4C,
			ALM_PD_SENS_POTDET_ERROR_POT_DET_MODULE_SENSOR_OR_OTHER_FAILURE = 0x4D,
			ALM_NR_PWR_FAIL = 0x50,
			ALM_CL_FAN_NC_DOOR_LOCK_SENSOR_ALARM = 0x51,
			DOOR_LOCK_ACTUATOR = 0x52,
			PT500_OUT_OF_RANGE_ALARM_ = 0x54,
			PT500_TOO_HIGH_TEMPERATURE_ALARM = 0x55,
			NTC_TOO_HIGH_TEMPERATURE_ALARM = 0x56,
			PT500_STEAM_OUT_OF_RANGE_ALARM = 0x57,
			COMMUNICATION_ALARM_OC_ = 0x58,
			SOFTWARE_COMPATIBILITY_CODE_ALARM = 0x59,
			TRIAC_ALARM = 0x5A,
			MEAT_PROBE_OUT_OF_RANGE_ALARM = 0x5B,
			NTC_OUT_OF_RANGE_WARNING = 0x5C,
			NTC_OUT_OF_RANGE_ALARM = 0x5D,
			PT500_OUT_OF_RANGE_WARNING = 0x5E,
			PT500_STEAM_OUT_OF_RANGE_WARNING = 0x5F,
			NTC_TEMPERATURE_SENSOR_ALARM = 0x60,
			DOOR_LOCK_CONFIGURATION_ALARM = 0x61,
			DATA_FLASH_ALARM_OC = 0x62,
			AD_CONVERTER_REFERENCE_ALARM = 0x63,
			ELECTRONIC_CLIXON_ALARM = 0x64,
			FOOD_PROBE_CONFIGURATION_ALARM = 0x65,
			FOOD_PROBE_COMMUNICATION_ALARM = 0x66,
			FIX_SENSOR_DETECTION_ALARM = 0x67,
			QUANTUM_TOUCH_CONTROLLER_ALARM = 0x68,
			DATA_FLASH_ALARM_UI = 0x69,
			COOKING_FAN_CONFIG_ALARM = 0x6A,
			HOB_OVEN_COMMUNICATION_ALARM = 0x70,
			HOB_OVEN_POWER_MANAGEMENT_ALARM = 0x71,
			PYRO_HOB_ALARM = 0x72,
			CONFIGURATION_COHERENT_ALARM = 0x73,
			SMART_HIGH_START_TEMPERATURE = 0x74,
			SMART_NO_START_TEMPERATURE = 0x75,
			SMART_INVALID_CONFIGURATION_ERROR = 0x76,
			SMART_UNKNOWN_STATE_ERROR = 0x77,
			SMART_READ_FLASH_ERROR = 0x78,
			SMART_AD_CALIBRATION_RUNNING_ERROR = 0x79,
			SMART_ERROR_UNKNOWN = 0x80,
			SMART_COMMUNICATION_ALARM_OUI_SC = 0x81,
			SMART_ADC_ERROR = 0x82,
			COMMUNICATION_ALARM_OUI_OC = 0x83,
			KEY_ERROR_TOO_LOW_KEY_REFERENCE_VALUE = 0x91,
			KEY_ERROR_TOO_LOW_KEY_REFERENCE_SIGNAL = 0x92,
			KEY_ERROR_TOO_HIGH_KEY_REFERENCE_VALUE = 0x93,
			KEY_ERROR_TOO_HIGH_KEY_REFERENCE_SIGNAL = 0x94,
			KEY_ERROR_ROTARY_FAILURE = 0x95,
			KEY_ERROR_COMMUNICATION_WITH_EXT = 0x96,
			KEY_ERROR_FMEA = 0x97,
			KEY_ERROR_ANY_OTHER_FAULT_FROM_KEY_DETECTION = 0x9F,
			FLASH_COMP_HUI_CONFIGURATION_NOT_COMPATIBLE = 0xA0,
			FLASH_ERR_DEFECT_DATA_IN_DATA_FLASH = 0xA1,
			FLASH_ERR_DEFECT_CRC_OF_HUI_CONFIGURATION_BLOCK = 0xA2,
			FLASH_ERR_DEFECT_CRC_OF_PROJECT_CONFIGURATION_BLOCK = 0xA3,
			FLASH_ERR_TWO_HUI_APPLIANCE_RECEIVED_CONFIGURATION_FALSE = 0xA4,
			FLASH_ERR_WRITE_ACCESS_FAULT_TO_DATA_FLASH = 0xA5,
			FLASH_ERR_READ_ACCESS_FAULT_TO_DATA_FLASH = 0xA6,
			FLASH_ERR_ANY_OTHER_FAULT = 0xAF,
			HC_COMMUNICATION_TIMEOUT = 0xB0,
			MACS_ACKNOWLEDGEMENTS_MISSING = 0xB1,
			HUI2_COMMUNICATION_TIMEOUT = 0xB2,
			OUI_COMMUNICATION_TIMEOUT = 0xB3,
			FAULT_AT_TEMPERATURE_MEASUREMENT_SENSOR = 0xB5,
			FAULT_REGARDING_AD_CONVERTER = 0xB6,
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply), 2)]
		public virtual AlarmCode_Enum AlarmCode {
			// The cast does not validate, so an undefined code byte such as 0x01 comes back as an
			// unnamed AlarmCode_Enum value instead of throwing.
			get { return (AlarmCode_Enum) Body[DataIndex+2]; }
			set { Body[DataIndex+2] = (byte) value; }
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply), 3)]
		public virtual byte AlarmOwner {
			get { return Body[DataIndex+3]; }
			set { Body[DataIndex+3] = value; }
		}
	
		public new static int DataIndex {
			// With N = MacsMessage.DataIndex + MacsMessage.DataLength, Index is at N, AlarmCodeMsb
			// at N+1, AlarmCode at N+2 and AlarmOwner at N+3.
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
		}

		public new static int DataLength {
			get { return 4; }
		}

		/// <summary>
		/// Gives a indication if the length of the body is correct
		/// </summary>
		public override bool CorrectBodyLength {
			// Checks for exactly N+4 bytes. A longer body built for a derived reply makes an
			// instance of this class report false, while the derived override reports true for its
			// own length.
			get { return this.Length == DataIndex + DataLength; }
		}	
	}
}
