using System;

namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// Several names share a value (0x00, 0x03 and 0x04 occur more than once), so ToString and flag
/// checks cannot tell them apart.
/// </summary>
[Flags]
public enum CommandCode : byte
{
//Page bank defines
BANK_0 = 0x00,
BANK_1 = 0x01,
BANK_2 = 0x02,
BANK_3 = 0x03,
/// <summary>
/// Banks 0 to 3 occupy the low two bits, which the memory commands OR in.
/// </summary>
MAX_BANK_NR = 0x03, //Bank for page erase or start prog.
PAGE_BANK_MASS_ERASE = 0x04, //Flag to erase the whole flash memory 
PAGE_BANK_AUTO_MODE = 0x08, //Flag to search for the first empty flash page
/// <summary>
/// Same bit as PAGE_BANK_MASS_ERASE; which meaning applies depends on the command it is sent with.
/// </summary>
EXTENDED_ADDRESS_MSK = 0x04, //Flag to indicate the 24bit address mode for flash memory access

// DaasMgr command codes
DAAS_CMD_NONE = 0x00,   //!< dummy command

DAAS_CMD_REMOTE_CTRL = 0x01,    //!< Remote control functions
DAAS_CMD_RESTART = 0x02,    //!< Restart Mcu
DAAS_CMD_WAKE_UP = 0x03,//!< Wake up Mcu
DAAS_CMD_GET_BUFFER_SIZE = 0x04, //!< Get DAAS buffer size

//Additional Commands
DAAS_CMD_BAUD_1200 = 0x10,  //!< 1200 Baud
DAAS_CMD_BAUD_2400 = 0x11,  //!< 2400 Baud
DAAS_CMD_BAUD_4800 = 0x12,  //!< 4800 Baud
DAAS_CMD_BAUD_9600 = 0x13,  //!< 9600 Baud
DAAS_CMD_BAUD_19200 = 0x14, //!< 19200 Baud
DAAS_CMD_BAUD_38400 = 0x15, //!< 38400 Baud
DAAS_CMD_BAUD_57600 = 0x16, //!< 57600 Baud
DAAS_CMD_BAUD_76800 = 0x17,  //!< 76800 Baud
DAAS_CMD_BAUD_115200 = 0x18, //!< 115200 Baud
DAAS_CMD_BAUD_230400 = 0x19, //!< 230400 Baud
DAAS_CMD_BAUD_460800 = 0x1A, //!< 460800 Baud
DAAS_CMD_BAUD_921600 = 0x1B, //!< 921600 Baud
DAAS_CMD_BAUD_1843200 = 0x1C, //!< 1843200 Baud
DAAS_CMD_BAUD_CUSTOM = 0x1F, //!< custom Baudrate as in the control table

DAAS_MEM_CMD_MSK = 0x20,    //!< mask for a daasMemoryCommand
START_PROG_SUB_CMD = 0x00,  //!< start flash programmer sub command
START_PROG_ME_SUB_CMD = 0x04,   //!< start flash Mass Erase programmer sub command
PAGE_ERASE_SUB_CMD = 0x08,  //!< start page erase programmer sub command

/// <summary>
/// Memory commands are 0x20 | sub-command | bank, e.g. page erase on bank 2 gives 0x20|0x08|0x02 =
/// 0x2A.
/// </summary>
DAAS_CMD_START_PROG_BANK_0 = DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_0, /*!< prog flash command bank 0 -> used for seeprom, too */
DAAS_CMD_START_PROG_BANK_1 = DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_1, /*!< prog flash command bank 1*/
DAAS_CMD_START_PROG_BANK_2 = DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_2, /*!< prog flash command bank 2*/
DAAS_CMD_START_PROG_BANK_3 = DAAS_MEM_CMD_MSK | START_PROG_SUB_CMD | BANK_3, /*!< prog flash command bank 3*/

DAAS_CMD_START_PROG_ME_BANK_0 = DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD | BANK_0, /*!< prog flash command bank 0 -> used for seeprom, too */
DAAS_CMD_START_PROG_ME_BANK_1 = DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD | BANK_1, /*!< prog flash command bank 1*/
DAAS_CMD_START_PROG_ME_BANK_2 = DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD | BANK_2, /*!< prog flash command bank 2*/
DAAS_CMD_START_PROG_ME_BANK_3 = DAAS_MEM_CMD_MSK | START_PROG_ME_SUB_CMD | BANK_3, /*!< prog flash command bank 3*/

DAAS_CMD_PAGE_ERASE_BANK_0 = DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD | BANK_0, /*!< page erase flash command bank 0 -> used for erase seeprom */
DAAS_CMD_PAGE_ERASE_BANK_1 = DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD | BANK_1, /*!< page erase flash command bank 1*/
DAAS_CMD_PAGE_ERASE_BANK_2 = DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD | BANK_2, /*!< page erase flash command bank 2*/
DAAS_CMD_PAGE_ERASE_BANK_3 = DAAS_MEM_CMD_MSK | PAGE_ERASE_SUB_CMD | BANK_3, /*!< page erase flash command bank 3*/

//Diag commands
DAAS_CMD_DIAG_0 = 0x30,     //!< Execute diag 0
DAAS_CMD_DIAG_1 = 0x31,		//!< Execute diag 1
DAAS_CMD_DIAG_2 = 0x32,		//!< Execute diag 2
DAAS_CMD_DIAG_3 = 0x33,		//!< Execute diag 3
DAAS_CMD_DIAG_4 = 0x34,		//!< Execute diag 4
DAAS_CMD_DIAG_5 = 0x35,		//!< Execute diag 5
DAAS_CMD_DIAG_6 = 0x36,		//!< Execute diag 6
DAAS_CMD_DIAG_7 = 0x37,		//!< Execute diag 7
DAAS_CMD_DIAG_8 = 0x38,		//!< Execute diag 8
DAAS_CMD_DIAG_9 = 0x39,		//!< Execute diag 9
DAAS_CMD_DIAG_10 = 0x3A,	//!< Execute diag 10
DAAS_CMD_DIAG_11 = 0x3B,	//!< Execute diag 11
DAAS_CMD_DIAG_12 = 0x3C,	//!< Execute diag 12
DAAS_CMD_DIAG_13 = 0x3D,	//!< Execute diag 13
DAAS_CMD_DIAG_14 = 0x3E,	//!< Execute diag 14
DAAS_CMD_DIAG_CUSTOM = 0x3F, //!< Execute custom diagnostics

//Aliases for compatibility reasons
DAAS_CMD_FLASH_PROG = DAAS_CMD_START_PROG_BANK_0,
DAAS_CMD_SEE_PROG = DAAS_CMD_START_PROG_BANK_1,

/// <summary>
/// Codes 0x80 and up have the high bit set, outside every group above.
/// </summary>
DAAS_CMD_WAKEUP_EXT_CTRL = 0x80,     //!< wakeup mcu and go into ext ctrl 
DAAS_CMD_SET_DELAY_TIME = 0x81,      //!< set minimum delay time (10 sec default) => boost java OS functions
DAAS_CMD_GET_MACHINE_STATUS = 0x82,  //!< read machine user interface board and return 8 bit bitfield. !11111111 no ui board available!
DAAS_CMD_GET_ALARM_STATUS = 0x83     //!< read status of castellated pins	
}
}
