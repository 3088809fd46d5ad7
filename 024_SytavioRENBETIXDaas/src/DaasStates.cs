/*
 * Defines the result codes, command bytes and mode values used by the Daas code, plus one helper
 * that derives the failing subset of GeneralResult. Utilities is static-only, and its
 * FailureDaasResults property rebuilds its array from GeneralResult on every read. In several
 * result enums, UNKNOWN and a "no result" name share the value 0. Casting or comparing cannot tell
 * those pairs apart, and ToString on 0 may show either name.
 */
using System;
using System.Collections;


namespace Sytavio.RENBETIX.Daas
{
	public class Utilities
	{
		#region Private Constructors

		/// <summary>
		/// The private constructor stops anyone creating an instance, so callers reach members only
		/// through the class name.
		/// </summary>
		private Utilities()
		{
		}

		#endregion

		#region FailureDaasResults

		/// <summary>
		/// Each get builds a fresh array in Enum.GetValues order, which is ascending by value:
		/// DAAS_FAILURE, NOT_PERFORMED, NOT_COMPLETE, NOT_SUPPORTED, IN_PROGRESS, UNKNOWN.
		/// IN_PROGRESS and UNKNOWN count as failures here. Any member later added to GeneralResult
		/// with a value other than 0 joins the list automatically.
		/// </summary>
		public static GeneralResult[] FailureDaasResults
		{
			get
			{
				ArrayList lst = new ArrayList();
				foreach (GeneralResult r in Enum.GetValues(typeof(GeneralResult)))
					if ((short)r != (short)GeneralResult.DAAS_OK)
						lst.Add(r);

				// ToArray with an element type yields a GeneralResult[], so the as cast succeeds
				// rather than producing null.
				return lst.ToArray(typeof(GeneralResult)) as GeneralResult[];
			}
		}

		#endregion
	}

	#region BootActivationBoardSelectionResult

	public enum BootActivationBoardSelectionResult : short
	{
		UNKNOWN = 0,
		/// <summary>
		/// This shares 0 with UNKNOWN, so a default-initialized field reads as both names.
		/// </summary>
		NO_BOOTACTIVATION_SELECTION = 0,
		BOOTACTIVATION_SELECTION_ERROR = 1,
		BOOTACTIVATION_SELECTION_FAILED = 2,
		BOOTACTIVATION_SELECTION_OK = 3
	}
	
	#endregion

	#region BootActivationFrameProtocol
	
	public enum BootActivationFrameProtocol : byte
	{
		Default = 0,
		Daas = 1,
		Macs = 2
	}
	
	#endregion

	#region BootActivationResult
	
	public enum BootActivationResult : short
	{
		UNKNOWN = 0,
		NO_CONNECTION = 0,
		CONNECTION_ERROR = 1,
		CONNECTION_OK = 2
	}
	
	#endregion

	#region BreakStateCode

	public enum BreakStateCode : byte
	{
		SET_COMM_BREAK_ONLY = 0,
		CLEAR_COMM_BREAK_ONLY = 1,
		TOGGLE_COMM_BREAK = 2
	}
    
	#endregion

	#region CommandCode
	
	/// <summary>
	/// Flags is applied even though most members are sequential codes rather than single bits.
	/// Several names share a value: BANK_0, DAAS_CMD_NONE and START_PROG_SUB_CMD are all 0, and
	/// DAAS_MEM_CMD_MSK equals DAAS_CMD_FLASH_PROG. Because of this, ToString on a value may print
	/// a different name or a comma-joined combination.
	/// </summary>
	[Flags]
	public enum CommandCode : byte
	{
		BANK_0 = (0x00),
		BANK_1 = (0x01),
		BANK_2 = (0x02),
		BANK_3 = (0x03),
		/// <summary>
		/// MAX_BANK_NR equals BANK_3, the highest bank that the low two bits can encode.
		/// </summary>
		MAX_BANK_NR = (0x03),
		PAGE_BANK_MASS_ERASE = (0x04),
		PAGE_BANK_AUTO_MODE = (0x08),
		/// <summary>
		/// This is an alias for bit 0x04, the same bit as PAGE_BANK_MASS_ERASE.
		/// </summary>
		EXTENDED_ADDRESS_MSK = (PAGE_BANK_MASS_ERASE),
		//11. Multi-port commands and data
		DAAS_CMD_NONE = (0x00),
		DAAS_CMD_REMOTE_CTRL = (0x01),
		DAAS_CMD_RESTART = (0x02),
		DAAS_CMD_WAKE_UP = (0x03),
		DAAS_CMD_GET_BUFFER_SIZE = (0x04),
		DAAS_CMD_BAUD_1200 = (0x10),
		DAAS_CMD_BAUD_2400 = (0x11),
		DAAS_CMD_BAUD_4800 = (0x12),
		DAAS_CMD_BAUD_9600 = (0x13),
		DAAS_CMD_BAUD_19200 = (0x14),
		DAAS_CMD_BAUD_38400 = (0x15),
		DAAS_CMD_BAUD_57600 = (0x16),
		DAAS_CMD_BAUD_76800 = (0x17),
		DAAS_CMD_BAUD_115200 = (0x18),
		DAAS_CMD_BAUD_230400 = (0x19),
		DAAS_CMD_BAUD_460800 = (0x1a),
		DAAS_CMD_BAUD_921600 = (0x1b),
		DAAS_CMD_BAUD_1843200 = (0x1c),
		DAAS_CMD_BAUD_CUSTOM = (0x1F),
		DAAS_MEM_CMD_MSK = (0x20),
		START_PROG_SUB_CMD = (0x00),
		START_PROG_ME_SUB_CMD = (0x04),
		PAGE_ERASE_SUB_CMD = (0x08),
		/// <summary>
		/// Memory commands OR the 0x20 group bit with a sub-command in bits 2-3 and a bank in bits
		/// 0-1. For example, PAGE_ERASE_BANK_2 = 0x20|0x08|0x02 = 0x2A, and START_PROG_ME_BANK_1 =
		/// 0x20|0x04|0x01 = 0x25.
		/// </summary>
		DAAS_CMD_START_PROG_BANK_0 = (DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_0),
		DAAS_CMD_START_PROG_BANK_1 = (DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_1),
		DAAS_CMD_START_PROG_BANK_2 = (DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_2),
		DAAS_CMD_START_PROG_BANK_3 = (DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_3),
		DAAS_CMD_START_PROG_ME_BANK_0 = (DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD |BANK_0),
		DAAS_CMD_START_PROG_ME_BANK_1 = (DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD |BANK_1),
		DAAS_CMD_START_PROG_ME_BANK_2 = (DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD |BANK_2),
		DAAS_CMD_START_PROG_ME_BANK_3 = (DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD |BANK_3),
		DAAS_CMD_PAGE_ERASE_BANK_0 = (DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD |BANK_0),
		DAAS_CMD_PAGE_ERASE_BANK_1 = (DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD |BANK_1),
		DAAS_CMD_PAGE_ERASE_BANK_2 = (DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD |BANK_2),
		DAAS_CMD_PAGE_ERASE_BANK_3 = (DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD |BANK_3),
		DAAS_CMD_DIAG_0 = (0x30),
		DAAS_CMD_DIAG_1 = (0x31),
		DAAS_CMD_DIAG_2 = (0x32),
		DAAS_CMD_DIAG_3 = (0x33),
		DAAS_CMD_DIAG_4 = (0x34),
		DAAS_CMD_DIAG_5 = (0x35),
		DAAS_CMD_DIAG_6 = (0x36),
		DAAS_CMD_DIAG_7 = (0x37),
		DAAS_CMD_DIAG_8 = (0x38),
		DAAS_CMD_DIAG_9 = (0x39),
		DAAS_CMD_DIAG_10 = (0x3A),
		DAAS_CMD_DIAG_11 = (0x3B),
		DAAS_CMD_DIAG_12 = (0x3C),
		DAAS_CMD_DIAG_13 = (0x3D),
		DAAS_CMD_DIAG_14 = (0x3E),
		DAAS_CMD_DIAG_CUSTOM = (0x3F),
		DAAS_CMD_SEAL_BOOT = (0x43),
		DAAS_CMD_PLUGIN_ENABLE = (0x44),
		DAAS_CMD_PLUGIN_DISABLE = (0x45),
		DAAS_CMD_GET_USER_DATA = (0x46),
		//12. Multiprocessor communication
		DAAS_CMD_FLASH_PROG = (0x20),
		DAAS_CMD_SEE_PROG = (0x21),
		/// <summary>
		/// Values from 0x80 up have the top bit set and match no other member.
		/// </summary>
		DAAS_CMD_WAKEUP_EXT_CTRL = (0x80),
		DAAS_CMD_SET_DELAY_TIME = (0x81),
		DAAS_CMD_GET_MACHINE_STATUS = (0x82),
		DAAS_CMD_GET_ALARM_STATUS = (0x83)
	}

	#endregion

	#region ConnectionTestResult
	
	public enum ConnectionTestResult : short
	{
		UNKNOWN = 0,
		NO_CONNECTION = 0,
		CONNECTION_ERROR = 1,
		CONNECTION_OK = 2
	}
	
	#endregion

	#region GeneralResult
	
	/// <summary>
	/// FailureDaasResults treats only DAAS_OK (0) as success. UNKNOWN sits at 1000, well apart from
	/// the sequential codes.
	/// </summary>
	public enum GeneralResult : short
	{
		DAAS_OK = 0,
		DAAS_FAILURE = 1,
		NOT_PERFORMED = 2,
		NOT_COMPLETE = 3,
		NOT_SUPPORTED = 4,
		IN_PROGRESS = 5,
		UNKNOWN = 1000
	}
	
	#endregion

	#region GetSamplesResult
	
	public enum GetSamplesResult : short
	{
		UNKNOWN = 0,
		/// <summary>
		/// This shares 0 with UNKNOWN, as in the other result enums.
		/// </summary>
		NO_SAMPLE_RECEIVED = 0,
		GET_SAMPLES_ERROR = 1,
		VOID_SAMPLE_RECEIVED = 2,
		GOOD_SAMPLE_RECEIVED = 3
	}
	
	#endregion

	#region PortTestResult
	
	public enum PortTestResult : short
	{
		/// <summary>
		/// The values are not contiguous: 0, then 30 and 31.
		/// </summary>
		PORT_NOT_AVAILABLE = 0,
		DAAS_SETUP = 30,
		DAAS_NOT_SETUP = 31
	}
	
	#endregion

	#region ProcessResult

	public enum ProcessResult : short
	{
		PROCESS_NOTHING = 0,
		PROCESS_REC_IN_PROGRESS = 1,
		//Daas Self Configuration
		PROCESS_CONFIG_1 = 2,
		PROCESS_CONFIG_2 = 3,
		PROCESS_READ = 4,
		PROCESS_WRITE_OK = 5,
		PROCESS_WRITE_ERROR = 6,
		PROCESS_BIT_WRITE_OK = 7,
		PROCESS_BIT_WRITE_ERROR = 8,
		PROCESS_TABLE_OK = 9,
		PROCESS_TABLE_ERROR = 10,
		PROCESS_RATE = 11,
		PROCESS_GOOD_VALUE = 12,
		PROCESS_BAD_VALUE = 13,
		PROCESS_COMMAND_OK = 14,
		PROCESS_COMMAND_OK_NO_DATA = 15,
		PROCESS_COMMAND_NOT_DONE = 16,
		PROCESS_COMMAND_IN_PROGR = 17,
		PROCESS_COMMAND_ERROR = 18,
		PROCESS_EXECUTE = 19,
		// CSS_SendStream
		PROCESS_SENDSTREAM_ERR_REC_BYTE = 20,
		PROCESS_SENDSTREAM_ERR_MSG_LEN = 21,
		PROCESS_SENDSTREAM_ERR_MSG_CHKS = 22,
		PROCESS_SENDSTREAM_ERR_OVERRUN = 23,
		PROCESS_SENDSTREAM_ERR_TIMEOUT = 24,
		PROCESS_SENDSTREAM_ERR_PRMT_END = 25,
		PROCESS_SENDSTREAM_ERR_OVERFLOW = 26,
		PROCESS_SENDSTREAM_PRG_FLASH_ERR = 27,
		PROCESS_SENDSTREAM_PRG_VRF_FAILED = 28,
		PROCESS_CUSTOM_OK = 29
	}
	
	#endregion

	#region SectorSelectionMode
	
	/// <summary>
	/// The enum is backed by byte, so each value fits in one byte.
	/// </summary>
	public enum SectorSelectionMode : byte
	{
		AutomaticSectorSelectionOff = 0,
		AutomaticSectorSelectionOn = 1,
		AutomaticSectorSelectionAuto = 2,
		// Sector selection for the network interface unit's memory (frmNetworkUnit serialization).
		TYPE_NIUX = 3
	}
	
	#endregion
}
