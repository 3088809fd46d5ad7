/*
 * Wraps the native FR_COMM.dll library that drives a FlashRunner programmer: it opens a
 * communication handle, sends text commands, reads answers, transfers files and upgrades firmware.
 * Each public method forwards through a delegate field that the static constructor binds to an
 * ANSI wrapper. The wrapper turns .NET strings into null-terminated ASCII byte arrays for the
 * native call and decodes fixed-size answer buffers back into strings. The handle returned by
 * FR_OpenCommunication is what every later call takes, until FR_CloseCommunication. When the
 * library reports no error text, FR_GetLastErrorMessage looks up the code held in
 * LastCommandErrorString in a table of command error descriptions that is built once when the type
 * loads.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;

namespace Sytavio.Bridge.Devices.FlashRunner {
    /// <summary>
    /// Every member is static or const, so there is one copy of the error table, the delegate
    /// bindings and the last-command state per process. That state is shared by every communication
    /// handle the caller opens. The class is sealed and is never instantiated by its own code;
    /// callers use it as a function library.
    /// </summary>
    public sealed class FR_COMMDotNet {

        #region DLL API´s CONSTANTS
        /// <summary>
        /// Matches the 1000-byte buffer that the ANSI error wrapper allocates, although that
        /// wrapper sizes its buffer with a literal rather than this constant. The Unicode wrapper
        /// uses 2000 bytes so that 1000 UTF-16 characters of two bytes each fit.
        /// </summary>
        public const ushort MAX_ERROR_DESCRITPION_LEN = 1000;           //maximum length of FR_GetLastErrorMessage() error description
        /// <summary>
        /// Sizes the byte array used by the ANSI answer wrapper, and that array's length is passed
        /// to the DLL as maxlen, so an answer plus its terminator is limited to 65535 bytes. The
        /// Unicode answer wrapper uses 131070 bytes, which is twice this value, because each UTF-16
        /// character takes two bytes.
        /// </summary>
        public const int MAX_ANSWER_DESCRIPTION_LEN = 65535;           //maximum length of FR_GetAnswer() answer
        /// <summary>
        /// This constant and the protocol one below are used only as the sizes of arrays that the
        /// ANSI wrappers allocate and then immediately replace with the converted string. The array
        /// that reaches the DLL is therefore as long as the string plus its terminator. For
        /// example, "YMODEM" becomes 7 bytes and is not padded to 1000.
        /// </summary>
        public const ushort MAX_FILE_NAME_DESCRIPTION_LEN = 1000;       //maximum length of FR_SendFile() and FR_GetFile() source and destination filenames
        public const ushort MAX_PROTOCOL_NAME_DESCRIPTION_LEN = 1000;   //maximum length of FR_SendFile() and FR_GetFile() protocol parameter
        public const string FILE_TRANSFER_PROTOCOL = "YMODEM";        //only YMODEM protocol is available in FlashRunner (parameter must be specified anyway)
        /// <summary>
        /// 40000 ms is 40 seconds. FR_GetAnswer takes its timeout as a parameter, so this value
        /// applies only where a caller chooses to pass it.
        /// </summary>
        public const uint ANSWER_TIMEOUT_MS = 40000;             //FR_GetAnswer() default timeout (msec)
        /// <summary>
        /// 2000 ms is 2 seconds. The value is a ushort, so it widens implicitly to the uint
        /// timeout_ms parameter of FR_GetAnswer when a caller passes it.
        /// </summary>
        public const ushort SPING_ANSWER_TIMEOUT_MS = 2000;      //SPING command timeout (msec)
        #endregion

        #region FlashRunner Command Error´s STRING ARRAY
        /// <summary>
        /// Holds the command error code that FR_GetLastErrorMessage looks up when the DLL returns
        /// no text of its own. It must use the same text as the table keys, for example "$0106".
        /// The Hashtable compares strings exactly, so "$010a" would not find "$010A". Within this
        /// class only the public setter changes the value.
        /// </summary>
        public static string LastCommandErrorString {
            get { return lastCommandErrorString; }
            set { lastCommandErrorString = value; }
        }

        /// <summary>
        /// FR_GetLastErrorMessage appends this value to the DLL's own error text, after a line
        /// break and a fixed label. Nothing in this class assigns it. A null value concatenates as
        /// empty text, so the label then ends with nothing after it.
        /// </summary>
        public static string LastCommandSent { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null. A lookup made before any code is stored
        /// therefore finds no key and yields the "does not contain the description" text with an
        /// empty code at the end.
        /// </summary>
        private static string lastCommandErrorString = "";  //internal variable to store last FR command errors
        #endregion

        #region FlashRunner Command Error´s HASHTABLE

        //array of strings containing all possible FlashRunner command error codes, along with their description
        private static readonly string[,] FlashRunner_Command_Errors = {
            { "$0010","LVDSET LPW command: missing or invalid parameter"},
            { "$0011","LVDSET LPT command: missing or invalid parameter"},
            { "$0012","LVDSET CH command: missing parameter"},
            { "$0013","LVDSET CH command: invalid parameter"},
            { "$0014","LVDSET ENABLE command: the LVDSET CH command specified an invalid channel" },
            { "$0015","LVDSET ENABLE command: execution error"},
            { "$0016","LVDSET ENABLE command: the LVDSET LPT command specified an out-of-range value"},
            { "$0017","LVDSET ENABLE command: the LVDSET LPW command specified an out-of-range value"},
            { "$0018","LVDSET DISABLE command: execution error"},
            { "$001D", "LVDSET command: missing command option" },
            { "$001E", "LVDSET command: invalid command option"},
            { "$001F", "LVDSET command: internal error"},
            { "$0031", "RLYGET command: missing command option" },
            { "$0032", "RLYGET command: invalid command option"},
            { "$0033", "RLYGET command: internal error"},
            { "$0034", "RLYSET command: missing command option" },
            { "$0035", "RLYSET command: invalid command option"},
            { "$0036", "RLYSET command: internal error"},
            { "$0037", "RLYSET OPEN command: missing parameter"},
            { "$0038", "RLYSET OPEN command: invalid parameter"},
            { "$0039", "RLYSET OPEN command: invalid when the relay driving mode is set to hardware (RLYSET DRVMODE HW)"},
            { "$003A", "RLYSET OPEN command: execution error"},
            { "$003B", "RLYSET CLOSE command: missing parameter"},
            { "$003C", "RLYSET CLOSE command: invalid parameter"},
            { "$003D", "RLYSET CLOSE command: invalid when the relay driving mode is set to hardware (RLYSET DRVMODE HW)"},
            { "$003E", "RLYSET CLOSE command: execution error"},
            { "$003F", "RLYSET DRVMODE command: missing command option"},
            { "$0040", "RLYSET DRVMODE command: invalid command option"},
            { "$0041", "RLYSET DRVMODE command: execution error"},
            { "$0045", "RLYGET DRVMODE command: execution error"},
            { "$0046", "RLYGET CYCLES command: missing parameter"},
            { "$0047", "RLYGET CYCLES command: invalid parameter"},
            { "$0048", "RLYGET CYCLES command: execution error"},
            { "$0050", "OCDSET command: missing command option" },
            { "$0051", "OCDSET command: invalid command option"},
            { "$0052", "OCDSET command: internal error"},
            { "$0056", "OCDSET ENABLE command: execution error" },
            { "$0057", "OCDSET DISABLE command: execution error"},
            { "$0060", "TPCMD command: execution error"},
            { "$0061", "TPCMD command: low-voltage event detected"},
            { "$0062", "TPCMD command: over-current event detected on VPROG0 line"},
            { "$0063", "TPCMD command: over-current event detected on VPROG1 line"},
            { "$0064", "TPCMD command: low-voltage detect capabilities not supported by the selected programming algorithm"},
            { "$0065", "TPSTART command: execution error"},
            { "$0066", "TPSTART command: low-voltage event detected"},
            { "$0067", "TPSTART command: over-current event detected on VPROG0 line"},
            { "$0068", "TPSTART command: over-current event detected on VPROG1 line"},
            { "$0069", "TPSTART command: low-voltage detect capabilities not supported by the selected programming algorithm"},
            { "$006A", "TPEND command: execution error"},
            { "$006B", "TPEND command: low-voltage event detected"},
            { "$006C", "TPEND command: over-current event detected on VPROG0 line"},
            { "$006D", "TPEND command: over-current event detected on VPROG1 line"},
            { "$006E", "TPEND command: low-voltage detect capabilities not supported by the selected programming algorithm"},
            { "$00FF", "Command not supported by this FlashRunner hardware model or configuration"},
            { "$0100","Invalid command"},
            { "$0101", "Numeric parameter invalid or out of range"},
            { "$0104", "Command not executable inside a script, or command execution not allowed to the active user"},
            { "$0105", "Missing command"},
            { "$0106", "Missing parameter"},
            { "$0107","FSFORMAT command: execution error"},
            { "$0108", "FSRD command: missing or invalid directory parameter"},
            { "$0109", "FSRD command: execution error"},
            { "$010A", "FSMD command: missing or invalid directory parameter"},
            { "$010B", "FSMD command: execution error"},
            { "$010C", "FSCD command: missing or invalid directory parameter"},
            { "$010D", "FSCD command: execution error"},
            { "$010E", "FSSENDFILE command: protocol parameter missing or protocol not supported"},
            { "$010F", "FSSENDFILE command: missing or invalid filename parameter"},
            { "$0110", "FSSENDFILE command: card write error"},
            { "$0111", "FSGETFILE command: protocol parameter missing or protocol not supported"},
            { "$0112", "FSGETFILE command: missing or invalid filename parameter"},
            { "$0113", "FSGETFILE command: card read error"},
            { "$0114", "FSRF command: missing or invalid filename parameter"},
            { "$0115","FSRF command: execution error"},
            { "$0116", "FSLS command: card read error"},
            { "$0117", "FSMKLOG command: missing or invalid filename parameter"},
            { "$0118", "FSMKLOG command: card write error"},
            { "$0119","FSCLRLOG command: card write error"},
            { "$011A", "FSSETTIME command: execution error"},
            { "$011B", "FSSETTIME command: missing, invalid or out of range parameter"},
            { "$011C", "FSGETTIME command: execution error"},
            { "$011D", "SSETBR command: missing or invalid baud rate"},
            { "$011E", "SGETCRC command: missing or invalid memory source parameter"},
            { "$011F", "SGETCRC DYNAMIC command: missing, invalid or out of range parameter"},
            { "$0120", "SGETCRC FILE command: missing, invalid or out of range parameter"},
            { "$0121", "SGETCRC FILE command: card read error"},
            { "$0122", "DMSET command: missing, invalid or out of range parameter"},
            { "$0123", "DMSET command: missing data parameters"},
            { "$0124", "DMGET command: missing, invalid or out of range parameter"},
            { "$0125", "TCSETDEV command: missing or invalid device code"},
            { "$0126", "TCSETDEV command: missing or invalid manufacturer code"},
            { "$0127", "TCSETDEV command: missing or invalid algorithm code"},
            { "$0128", "TCSETDEV command: specified algorithm not present on card"},
            { "$0129", "TCSETDEV command: specified device not supported"},
            { "$012A", "TCSETDEV command: missing or invalid algorithm license"},
            { "$012B", "TCSETDEV command: algorithm loading error"},
            { "$012C", "TPSETSRC command: missing or invalid source parameter"},
            { "$012D", "TPSETSRC FILE command: missing or invalid filename parameter"},
            { "$012E", "TPSETSRC FILE command: file reading error (CRC error)"},
            { "$012F","TPSETSRC FILE command: file open error"},
            { "$0130","SGETERR command: execution error"},
            { "$0131", "RUN command: missing parameter"},
            { "$0132", "TPCMD command: command not preceded by TPSTART command"},
            { "$0133", "TPCMD command: command not preceded by TCSETDEV command"},
            { "$0134", "TCSETPAR command: command not preceded by TCSETDEV command"},
            { "$0135", "TPSTART command: command not preceded by TCSETDEV command"},
            { "$0136","TPEND command: command not preceded by TPSTART command"},
            { "$0137","MXGET command: missing or invalid parameter"},
            { "$0138","MXGET command: missing or invalid parameter type"},
            { "$0139","MXGET RELAYCYCLES command: command execution error"},
            { "$013A","MXGET command: generic execution error"},
            { "$013E","MXOPEN command: command execution error"},
            { "$013F","MXCLOSE command: missing or invalid parameter"},
            { "$0140","MXCLOSE command: command execution error"},
            { "$0141","FSGETTIME command: command not supported by this FlashRunner model"},
            { "$0142","FSSETTIME command: command not supported by this FlashRunner model"},
            { "$0143","FSMKLOG command: command not supported by this FlashRunner model"},
            { "$0144","FSCLRLOG command: command not supported by this FlashRunner model"},
            { "$0145","SGETCRC DYNAMIC command: command not supported by this FlashRunner model"},
            { "$0146","DMSET DYNAMIC command: command not supported by this FlashRunner model"},
            { "$0147","DMGET DYNAMIC command: command not supported by this FlashRunner model"},
            { "$0148","TPSETSRC DYNAMIC command: command not supported by this FlashRunner model"},
            { "$0149","SGETSTS command: execution error"},
            { "$0150","SGETSTS command: invalid command option"},
            { "$0151","SGETCRC32 command: missing or invalid source parameter"},
            { "$0152","SGETCRC32 DYNAMIC command: FlashRunner model doesn’t feature Dynamic memory"},
            { "$0153","SGETCRC32 FILE command: missing or invalid parameter"},
            { "$0154","SGETCRC32 FILE command: file reading error"},
            { "$0164","ACHGPWD command: missing or invalid option/parameter"},
            { "$0165","ACHGPWD command: execution error"},
            { "$0166","ACHGUSER command: missing or invalid command option"},
            { "$0167","ACHGUSER command: execution error"},
            { "$0168","ASECURE command: execution error"},
            { "$0169","ASECURE command: Data Protection System license not found on SD card"},
            { "$016A","AUNSECURE command: execution error"},
            { "$0181","DLOCK command: missing or invalid password"},
            { "$0182","DLOCK command: execution error"},
            { "$0183","DLOCK command: data encryption not supported by SD card"},
            { "$0184","DUNLOCK command: missing or invalid password"},
            { "$0185","DUNLOCK command: execution error"},
            { "$01A0","TST command: execution error"},
            { "$01A1","TST WRWORD command: TCSETPAR SOFTEC DEFAULT DEFAULT command not sent"},
            { "$01A2","TST WRWORD command: missing or invalid parameter"},
            { "$01A3","TST WRWORD command: missing or invalid parameter"},
            { "$01A4","TST WRWORD command: missing or invalid parameter"},
            { "$01A5","TST WRWORD command: execution error"},
            { "$01A6","TST RDWORD command: missing or invalid parameter"},
            { "$01A7","TST RDWORD command: missing or invalid parameter"},
            { "$01A8","TST RDWORD command: execution error"},

            { "$1B00" , "TCSETDEV command: manufacturer not supported" },
            { "$1B01" , "TCSETDEV command: algorithm not found on card" },
            { "$1B02" , "TCSETDEV command: device not supported" },
            { "$1B03" , "TCSETDEV command: corrupted algorithm file" },
            { "$1B04" , "TCSETPAR command: parameter not supported" },
            { "$1B05" , "TCSETPAR CLKOUT command: out of range parameter" },
            { "$1B06" , "TCSETPAR CLKOUT command: missing or invalid parameter" },
            { "$1B07" , "TCSETPAR PWDOWN command: missing, invalid or out of range parameter" },
            { "$1B08" , "TPSTART command: command not preceded by TCSETPAR PWDOWN command" },
            { "$1B09" , "TCSETPAR PWUP command: missing, invalid or out of range parameter" },
            { "$1B0A" , "TPSTART command: command not preceded by TCSETPAR PWUP command" },
            { "$1B0B" , "TCSETPAR RSTDOWN command: missing, invalid or out of range parameter" },
            { "$1B0C" , "TPSTART command: command not preceded by TCSETPAR RSTDOWN command" },
            { "$1B0D" , "TCSETPAR RSTUP command: missing, invalid or out of range parameter" },
            { "$1B0E" , "TPSTART command: command not preceded by TCSETPAR RSTUP command" },
            { "$1B0F" , "TCSETPAR VDD command: missing, invalid or out of range parameter" },
            { "$1B10" , "TPSTART command: command not preceded by TCSETPAR VDD command" },
            { "$1B11" , "TCSETPAR VDD_AUX command: missing, invalid or out of range parameter" },
            { "$1B12" , "TPSTART command: command not preceded by TCSETPAR VDD_AUX command" },
            { "$1B13" , "TCSETPAR BAUDRATE command: missing, invalid or out of range parameter" },
            { "$1B14" , "TPSTART command: command not preceded by TCSETPAR BAUDRATE command" },
            { "$1B15" , "TCSETPAR FOSC command: missing, invalid or out of range parameter" },
            { "$1B16" , "TPSTART command: command not preceded by TCSETPAR FOSC command" },
            { "$1B17" , "TCSETPAR CK_MODE command: missing, invalid or out of range parameter" },
            { "$1B18" , "TPSTART command: command not preceded by TCSETPAR CK_MODE command" },
            { "$1B19" , "TCSETPAR CKM command: missing, invalid or out of range parameter" },
            { "$1B1A" , "TPSTART command: command not preceded by TCSETPAR CKM command" },
            { "$1B1B" , "TCSETPAR CKP command: missing, invalid or out of range parameter" },
            { "$1B1C" , "TPSTART command: command not preceded by TCSETPAR CKP command" },
            { "$1B1D" , "TCSETPAR CMODE command: missing or invalid parameter" },
            { "$1B1E" , "TPSTART command: command not preceded by TCSETPAR CMODE command" },
            { "$1B1F" , "TCSETPAR DIO1 command: missing or invalid parameter" },
            { "$1B20" , "TPSTART command: command not preceded by TCSETPAR DIO1 command" },
            { "$1B21" , "TCSETPAR DIO2 command: missing or invalid parameter" },
            { "$1B22" , "TPSTART command: command not preceded by TCSETPAR DIO2 command" },
            { "$1B23" , "TCSETPAR DIO3 command: missing or invalid parameter" },
            { "$1B24" , "TPSTART command: command not preceded by TCSETPAR DIO3 command" },
            { "$1B25" , "TCSETPAR DIO4 command: missing or invalid parameter" },
            { "$1B26" , "TPSTART command: command not preceded by TCSETPAR DIO4 command" },
            { "$1B27" , "TPCMD command: parameter not supported" },
            { "$1B28" , "TPCMD RUN command: execution error" },
            { "$1B2A" , "TPCMD MASSERASE command: missing or invalid parameter" },
            { "$1B2C" , "TPCMD MASSERASE command: Flash mass erase error" },
            { "$1B2D" , "TPCMD BLOCKERASE command: missing parameter" },
            { "$1B2E" , "TPCMD BLOCKERASE command: target start address parameter or length parameter out of range" },
            { "$1B2F" , "TPCMD BLOCKERASE command: Flash block erase error" },
            { "$1B30" , "TPCMD BLANKCHECK command: missing parameter" },
            { "$1B31" , "TPCMD BLANKCHECK command: target start address parameter or length parameter out of range" },
            { "$1B32" , "TPCMD BLANKCHECK command: Flash blank check error" },
            { "$1B33" , "TPCMD PROGRAM command: missing or invalid parameter" },
            { "$1B34" , "TPCMD PROGRAM command: target start address parameter or length parameter out of range" },
            { "$1B35" , "TPCMD PROGRAM command: source offset parameter out of range" },
            { "$1B36" , "TPCMD PROGRAM command: Flash program error" },
            { "$1B37" , "TPCMD VERIFY command: missing or invalid parameter" },
            { "$1B38" , "TPCMD VERIFY command: target start address parameter or length parameter out of range" },
            { "$1B39" , "TPCMD VERIFY command: source offset parameter out of range" },
            { "$1B3A" , "TPCMD VERIFY command: Flash verify error" },
            { "$2A3B" , "TPCMD READ command: missing or invalid parameter" },
            { "$2A3C" , "TPCMD READ command: target start address parameter or length parameter out of range" },
            { "$2A3D" , "TPCMD READ command: Flash read error" },
            { "$1B3E" , "TPSTART command: execution error" },
            { "$1B3F" , "TPEND command: execution error" },

            { "$1100" , "TCSETDEV command: manufacturer not supported"},
            { "$1101" , "TCSETDEV command: algorithm not found on card"},
            { "$1102" , "TCSETDEV command: device not supported"},
            { "$1103" , "TCSETDEV command: corrupted algorithm file"},
            { "$1104" , "TCSETDEV command: internal hardware configuration error"},
            { "$1105" , "TCSETPAR command: parameter not supported "},
            { "$1106" , "TCSETPAR FOSC command: missing, invalid or out of range parameter"},
            { "$1107" , "TPSTART command: command not preceded by TCSETPAR FOSC command "},
            { "$1108" , "TCSETPAR FDIV command: missing, invalid or out of range parameter "},
            { "$1109" , "TPSTART command: command not preceded by TCSETPAR FDIV command "},
            { "$110A" , "TCSETPAR VDD command: missing, invalid or out of range parameter "},
            { "$110B" , "TPSTART command: command not preceded by TCSETPAR VDD command "},
            { "$110C" , "TCSETPAR PWDOWN command: missing, invalid or out of range parameter"},
            { "$110D" , "TPSTART command: command not preceded by TCSETPAR PWDOWN command"},
            { "$110E" , "TCSETPAR PWUP command: missing, invalid or out of range parameter"},
            { "$110F" , "TPSTART command: command not preceded by TCSETPAR PWUP command"},
            { "$1110" , "TCSETPAR CLKOUT command: missing, invalid or out of range parameter"},
            { "$1111" , "TPCMD command: parameter not supported"},
            { "$1112" , "TPCMD VERIFY command: missing or invalid parameter"},
            { "$1113" , "TPCMD VERIFY command: target start address parameter or length parameter out of range"},
            { "$1114" , "TPCMD VERIFY command: source offset parameter out of range "},
            { "$1115" , "TPCMD VERIFY command: Flash verify error"},
            { "$1116" , "TPCMD VERIFY command: EEPROM verify error"},
            { "$1117" , "TPCMD PROGRAM command: missing or invalid parameter"},
            { "$1118" , "TPCMD PROGRAM command: target start address parameter or length parameter out of range"},
            { "$1119" , "TPCMD PROGRAM command: source offset parameter out of range "},
            { "$111A" , "TPCMD PROGRAM command: Flash program error "},
            { "$111B" , "TPCMD PROGRAM command: EEPROM program error "},
            { "$111C" , "TPCMD BLANKCHECK command: missing or invalid parameter"},
            { "$111D" , "TPCMD BLANKCHECK command: target start address parameter or length parameter out of range"},
            { "$111E" , "TPCMD BLAN command: Flash blank check  KCHECK  error"},
            { "$111F" , "TPCMD BLAN command: EEPROM b KCHECK  lank check error"},
            { "$1120" , "TPCMD MASSERASE command: missing or invalid parameter"},
            { "$1121" , "TPCMD MASS command: Flash mass erase error  ERASE"},
            { "$1122" , "TPCMD MASS command: EEPROM mass  ERASE  erase error"},
            { "$1123" , "TPCMD TRIM command: missing, invalid or out of range parameter"},
            { "$1124" , "TPCMD TRIM command: trimming not supported by target device"},
            { "$1125" , "TPCMD TRI command: execution error "},
            { "$1126" , "TPCMD RUN command: execution error "},
            { "$1127" , "TPCMD SETPWD command: missing, invalid or out of range parameter"},
            { "$1128" , "TPCMD SETPWD FILE command: file read error "},
            { "$112B" , "TPEND command : execution command "},
            { "$112C" , "TPSTART command: the combination of TCSETPAR FOSC and TCSETPAR FDIV commands specify an invalid programming frequency "},

            { "$1500" , "TCSETDEV command: manufacturer not supported" },
            { "$1501" , "  TCSETDEV command: algorithm not found on card" },
            { "$1502" , " TCSETDEV command: device not supported " },
            { "$1503" , "  TCSETDEV command: corrupted algorithm file" },
            { "$1504" , "  TCSETDEV command: internal hardware configuration error" },
            { "$1510" , "  TCSETPAR  and: parameter not su comm pported " },
            { "$1511" , "  TCSETPAR CLKOUT command: missing, invalid or out of range parameter" },
            { "$1512" , "  TCSETPAR PWDOWN command: missing, invalid or out of range parameter   " },
            { "$1513" , "  TPSTART command: command not preceded by TCSETPAR PWDOWN command " },
            { "$1514" , "  TCSETPAR PWUP command: missing, invalid or out of range parameter " },
            { "$1515" , "  TPSTART command: command not preceded by TCSETPAR PWUP command " },
            { "$1516" , "  TCSETPAR RSTDOWN command: missing, invalid or out of range parameter" },
            { "$1517" , "  TPSTART command: command not preceded by TCSETPAR RSTDOWN command " },
            { "$1518" , "  TCSETPAR RSTUP command: missing, invalid or out of range parameter " },
            { "$1519" , "  TPSTART command: command not preceded by TCSETPAR RSTUP command " },
            { "$151A" , "  TCSETPAR VDD command: missing, invalid or out of range parameter " },
            { "$151B" , "  TPSTART command: command not preceded by TCSETPAR VDD command " },
            { "$151C" , "  TCSETPAR BDM_ENTRY_MODE command: missing, invalid or out of range parameter" },
            { "$151D" , "  TPSTART command: command not preceded by TCSETPAR BDM_ENTRY_MODE command " },
            { "$151E" , "  TCSETPAR FLL_OSC command: missing, invalid or out of range parameter " },
            { "$151F" , "  TPSTART command: command not preceded by TCSETPAR FLL_OSC command " },
            { "$1520" , "  TPCMD command: parameter not supported " },
            { "$1521" , "  TPCMD RUN command: execution error " },
            { "$1522" , "  TPCMD IS_DEVICE_SECURED command: execution error " },
            { "$1523" , "  TPCMD TRIM command: missing, invalid or out of range parameter " },
            { "$1524" , "  TPCMD TRIM command: trimming not supported by target device " },
            { "$1525" , "  TPCMD TRIM command: execution error  " },
            { "$1526" , "  TPCMD VERIFY command: missing or invalid parameter " },
            { "$1527" , "  TPCMD VERIFY command: target start address parameter or length parameter out of range " },
            { "$1528" , "  TPCMD VERIFY command: source offset parameter out of range  " },
            { "$1529" , "  TPCMD VERIFY command: Flash verify error  " },
            { "$152A" , "  TPCMD VERIFY command: EEPROM verify error  " },
            { "$152B" , "  TPCMD PROGRAM command: missing or invalid parameter " },
            { "$152C" , "  TPCMD PROGRAM command: target start address parameter or length parameter out of range " },
            { "$152D" , "  TPCMD PROGRAM command: source offset parameter out of range  " },
            { "$152E" , "  TPCMD PROGRAM command: Flash program error  " },
            { "$152F" , "  TPCMD PROGRAM command: EEPROM program error  " },
            { "$1530" , "  TPCMD BLANKCHECK command: missing or invalid parameter " },
            { "$1531" , "  TPCMD BLANKCHECK command: target start address parameter or length parameter out of range  " },
            { "$1532" , "  TPCMD BLANKCHECK command: Flash blank check error  " },
            { "$1533" , "  TPCMD BLANKCHECK command: EEPROM blank check error  " },
            { "$1534" , "  TPCMD MASSERASE command: missing or invalid parameter  " },
            { "$1535" , "  TPCMD MASSERASE command: Flash mass erase error  " },
            { "$1536" , "  TPCMD MASSERASE command: EEPROM mass erase error  " },
            { "$1537" , "  TPSTART command: execution error  " },
            { "$1538" , "  TPEND command: execution error  " },
            { "$1539" , "  TCSETPAR VDD_AUX command: missing, invalid or out of range parameter  " },
            { "$153A" , "  TPCMD VERIFY command: device is protected  " },
            { "$153B" , "  TPCMD PROGRAM command: device is protected  " },
            { "$153C" , "  TPCMD BLANKCHECK command: device is protected  " },
            { "$153D" , "  TPCMD READ command: missing or invalid parameter  " },
            { "$153E" , "  TPCMD READ command: target start address parameter or length parameter out of range  " },
            { "$153F" , " TPCMD READ command: device is protected  " },
            { "$1540" , "  TPCMD READ command: read error  " },
            { "$1541" , "  TPCMD DUMP command: missing or invalid parameter  " },
            { "$1542" , " TPCMD DUMP command: target start address parameter or length parameter out of range  " },
            { "$1543" , "  TPCMD DUMP command: destination offset parameter out of range  " },
            { "$1544" , "  TPCMD DUMP command: Flash dump error  " },
            { "$1545" , "  TPCMD DUMP command: EEPROM dump error  " },
            { "$1546" , "  TPCMD DUMP command: device is protected  " },
            { "$1547" , "  TPCMD DUMP command: requires FlashRunner firmware version 01.03.00.00 or newer  " },

            { "$1F00" , "TCSETDEV command: manufacturer not supported" },
            { "$1F01" , "TCSETDEV command: algorithm not found on card" },
            { "$1F02" , "TCSETDEV command: device not supported" },
            { "$1F03" , "TCSETDEV command: corrupted algorithm file" },
            { "$1F04" , "TCSETPAR command: parameter not supported" },
            { "$1F05" , "TCSETPAR CLKOUT command: out of range parameter" },
            { "$1F06" , "TCSETPAR CLKOUT command: missing or invalid parameter" },
            { "$1F07" , "TCSETPAR PWDOWN command: missing, invalid or out of range parameter" },
            { "$1F08" , "TPSTART command: command not preceded by TCSETPAR PWDOWN command" },
            { "$1F09" , "TCSETPAR PWUP command: missing, invalid or out of range parameter" },
            { "$1F0A" , "TPSTART command: command not preceded by TCSETPAR PWUP command" },
            { "$1F0B" , "TCSETPAR RSTDOWN command: missing, invalid or out of range parameter" },
            { "$1F0C" , "TPSTART command: command not preceded by TCSETPAR RSTDOWN command" },
            { "$1F0D" , "TCSETPAR RSTUP command: missing, invalid or out of range parameter" },
            { "$1F0E" , "TPSTART command: command not preceded by TCSETPAR RSTUP command" },
            { "$1F0F" , "TCSETPAR VDD command: missing, invalid or out of range parameter" },
            { "$1F10" , "TPSTART command: command not preceded by TCSETPAR VDD command" },
            { "$1F11" , "TPSTART command: command not preceded by TCSETPAR VDD_AUX command" },
            { "$1F12" , "TCSETPAR VDD_AUX command: missing, invalid or out of range parameter" },
            { "$1F17" , "TPSTART command: command not preceded by TCSETPAR ID_CODE command" },
            { "$1F18" , "TCSETPAR ID_CODE command: missing, invalid or out of range parameter" },
            { "$1F19" , "TPSTART command: command not preceded by TCSETPAR CMODE command" },
            { "$1F1A" , "TCSETPAR CMODE command: missing, invalid or out of range parameter" },
            { "$1F1B" , "TPSTART command: command not preceded by TCSETPAR SCLK command" },
            { "$1F1C" , "TCSETPAR SCLK command: missing, invalid or out of range parameter" },
            { "$1F1D" , "TCSETPAR BAUDRATE command: missing, invalid or out of range parameter" },
            { "$1F1E" , "TPSTART command: command not preceded by TCSETPAR BAUDRATE command" },
            { "$1F1F" , "TPCMD command: missing parameter" },
            { "$1F20" , "TPCMD command: parameter not supported" },
            { "$1F21" , "TPCMD RUN command: execution error" },
            { "$1F27" , "TPCMD VERIFY command: missing or invalid parameter" },
            { "$1F28" , "TPCMD VERIFY command: target start address parameter or length parameter out of range" },
            { "$1F29" , "TPCMD VERIFY command: source offset parameter out of range" },
            { "$1F2A" , "TPCMD VERIFY command: User Flash verify error" },
            { "$1F2B" , "TPCMD VERIFY command: Data Flash verify error" },
            { "$1F2C" , "TPCMD PROGRAM command: missing or invalid parameter" },
            { "$1F2D" , "TPCMD PROGRAM command: target start address parameter or length parameter out of range" },
            { "$1F2E" , "TPCMD PROGRAM command: source offset parameter out of range" },
            { "$1F2F" , "TPCMD PROGRAM command: User Flash program error" },
            { "$1F30" , "TPCMD PROGRAM command: Data Flash program error" },
            { "$1F31" , "TPCMD BLANKCHECK command: missing parameter" },
            { "$1F32" , "TPCMD BLANKCHECK command: target start address parameter or length parameter out of range" },
            { "$1F33" , "TPCMD BLANKCHECK command: User Flash blank check error" },
            { "$1F34" , "TPCMD BLANKCHECK command: Data Flash blank check error" },
            { "$1F39" , "TPCMD MASSERASE command: missing or invalid parameter" },
            { "$1F3A" , "TPCMD MASSERASE command: User Flash mass erase error" },
            { "$1F3B" , "TPCMD MASSERASE command: Data Flash mass erase error" },
            { "$1F3C" , "TPCMD BLOCKERASE command: missing parameter" },
            { "$1F3D" , "TPCMD BLOCKERASE command: target start address parameter or length parameter out of range" },
            { "$1F3E" , "TPCMD BLOCKERASE command: User Flash block erase error" },
            { "$1F3F" , "TPCMD BLOCKERASE command: Data Flash block erase error" },
            { "$1F40" , "TPSTART command: execution error" },
            { "$1F41" , "TPEND command: execution error" },
            { "$1F42" , "TPCMD LOCK command: missing parameter" },
            { "$1F43" , "TPCMD LOCK command: target start address parameter or length parameter out of range" },
            { "$1F44" , "TPCMD LOCK command: lock error" },
            { "$1F45" , "TPCMD UNLOCK command: unlock error" },
            { "$1F49" , "TCSETDEV command: programming algorithm requires FlashRunner firmware version 01.01.00.00 or newer" },

            { "$1C00" , "TCSETDEV command: manufacturer not supported" },
            { "$1C01" , "TCSETDEV command: algorithm not found on card" },
            { "$1C02" , "TCSETDEV command: device not supported" },
            { "$1C03" , "TCSETDEV command: internal hardware configuration error" },
            { "$1C04" , "TCSETPAR command: parameter not supported" },
            { "$1C05" , "TCSETPAR SCLK command: missing, invalid or out of range parameter" },
            { "$1C06" , "TPSTART command: command not preceded by TCSETPAR SCLK command" },
            { "$1C07" , "TCSETPAR VDD command: missing, invalid or out of range parameter" },
            { "$1C08" , "TPSTART command: command not preceded by TCSETPAR VDD command" },
            { "$1C09" , "TCSETPAR VDD_AUX command: invalid or out of range parameter" },
            { "$1C0B" , "TCSETPAR DATA_WIDTH command: missing, invalid or out of range parameter" },
            { "$1C0C" , "TPSTART command: command not preceded by TCSETPAR DATA_WIDTH command" },
            { "$1C0D" , "TCSETPAR PWDOWN command: missing, invalid or out of range parameter" },
            { "$1C0E" , "TPSTART command: command not preceded by TCSETPAR PWDOWN command" },
            { "$1C0F" , "TCSETPAR PWUP command: missing, invalid or out of range parameter" },
            { "$1C10" , "TPSTART command: command not preceded by TCSETPAR PWUP command" },
            { "$1C11" , "TPCMD command: parameter not supported" },
            { "$1C12" , "Can't establish communication with the target device" },
            { "$1C13" , "TPCMD VERIFY command: missing or invalid parameter" },
            { "$1C14" , "TPCMD VERIFY command: target start address parameter or length parameter out of range" },
            { "$1C15" , "TPCMD VERIFY command: source offset parameter out of range" },
            { "$1C16" , "TPCMD VERIFY command: memory data verify error" },
            { "$1C17" , "TPCMD VERIFY command: status register verify error" },
            { "$1C18" , "TPCMD PROGRAM command: missing or invalid parameter" },
            { "$1C19" , "TPCMD PROGRAM command: target start address parameter or length parameter out of range" },
            { "$1C1A" , "TPCMD PROGRAM command: source offset parameter out of range" },
            { "$1C1B" , "TPCMD PROGRAM command: memory data program error" },
            { "$1C1C" , "TPCMD PROGRAM command: status register program error" },
            { "$1C1D" , "TPCMD BLANKCHECK command: missing or invalid parameter" },
            { "$1C1E" , "TPCMD BLANKCHECK command: target start address parameter or length parameter out of range" },
            { "$1C1F" , "TPCMD BLANKCHECK command: Flash blank check error" },
            { "$1C20" , "TPCMD READ command: missing or invalid parameter" },
            { "$1C21" , "TPCMD READ command: target start address parameter or length parameter out of range" },
            { "$1C22" , "TPCMD READ command: memory data read error" },
            { "$1C23" , "TPCMD READ command: status register read error" },
            { "$1C24" , "TPCMD CHIP_ERASE command: chip erase error" },
            { "$1C25" , "TPCMD CHIP_ERASE command: command not supported" },
            { "$1C26" , "TPCMD SECTOR_ERASE command: missing or invalid parameter" },
            { "$1C27" , "TPCMD SECTOR_ERASE command: sector erase error" },
            { "$1C28" , "TPCMD SECTOR_ERASE command: command not supported" },
            { "$1C29" , "TPCMD BLOCK_ERASE command: missing or invalid parameter" },
            { "$1C2A" , "TPCMD BLOCK_ERASE command: chip erase error" },
            { "$1C31" , "TPCMD START command: execution error" },
            { "$1C33" , "TPCMD END command: execution error" },
            { "$1C34" , "TCSETPAR DEVICE_ADDR command: missing, invalid or out of range parameter" },
            { "$1C35" , "TPSTART command: command not preceded by TCSETPAR DEVICE_ADDR command" },
            { "$1C36" , "TPCMD DATA WIDTH command: command not supported by the selected device" },
            { "$1C37" , "TPCMD DEVICE_ADDR command: command not supported by the selected device" },
            { "$1C38" , "TPCMD ENABLE command: missing or invalid parameter" },
            { "$1C39" , "TPCMD ENABLE command: execution error" },
            { "$1C3A" , "TPCMD ENABLE command: command not supported by the selected device" },
            { "$1C3B" , "TPCMD DISABLE command: missing or invalid parameter" },
            { "$1C3C" , "TPCMD DISABLE command: execution error" },
            { "$1C3D" , "TPCMD DISABLE command: command not supported by the selected device" },
            { "$1C3E" , "TPCMD ERASE command: missing or invalid parameter" },
            { "$1C3F" , "TPCMD ERASE command: execution error" },
            { "$1C40" , "TPCMD ERASE command: command not supported by the selected device" },
            { "$1C41" , "TCSETPAR PAGESIZE command: missing, invalid or out of range parameter" },
            { "$1C42" , "TCSETPAR PAGESIZE command: command not supported by the selected device" },
            { "$1C43" , "TPSTART command: command not preceded by TCSETPAR PAGESIZE command" },
            { "$1C44" , "TPCMD BLOCKERASE command: command not supported by the selected device" },
            { "$1C4F" , "TCSETDEV command: the current FlashRunner firmware version doesn't support the specified Programming Algorithm version" }
        };

        /// <summary>
        /// Built once by the static constructor from the two-column array: column 0 supplies the
        /// keys and column 1 the descriptions. Values come back as object and are cast to string on
        /// lookup. Several blocks repeat the same description under different codes, for example
        /// "$1B00" and "$1100" both read "manufacturer not supported". That is allowed, because
        /// only the keys must be unique. Some descriptions carry leading or trailing spaces, and
        /// these are returned exactly as stored.
        /// </summary>
        private static readonly Hashtable FlashRunner_Command_Errors_HashTable;
        #endregion

        #region FlashRunner_Command_ErrorsHashTable

        /// <summary>
        /// Each delegate field is assigned once in the static constructor and is read-only
        /// afterwards. The delegate signatures take .NET strings and out strings. That is why the
        /// constructor's method-group assignments resolve to the string-based private wrappers
        /// rather than the ref byte extern declarations of the same name. The public methods
        /// null-check these fields before invoking them.
        /// </summary>
        private static readonly FR_GetLastErrorMessageDelegate _FR_GetLastErrorMessage;
        private static readonly FR_OpenCommunicationDelegate _FR_OpenCommunication;
        private static readonly FR_CloseCommunicationDelegate _FR_CloseCommunication;
        private static readonly FR_SendCommandDelegate _FR_SendCommand;
        private static readonly FR_GetAnswer _FR_GetAnswer;
        private static readonly FR_SendFile _FR_SendFile;
        private static readonly FR_SendFileHex _FR_SendFileHex;
        private static readonly FR_GetFile _FR_GetFile;
        private static readonly FR_FirmwareUpgrade _FR_FirmwareUpgrade;

        #endregion

        #region FlashRunner DLL´s INITIALIZATION

        /// <summary>
        /// Runs once, before any static member is first used. It binds every delegate to the ANSI
        /// variant and then fills the error table. If anything here throws, the runtime raises
        /// TypeInitializationException, and every later use of the class fails the same way for the
        /// rest of the application domain.
        /// </summary>
        static FR_COMMDotNet() {

            // Overload resolution picks FR_GetLastErrorMessageA(out string), the wrapper that
            // allocates and decodes a buffer, not the extern that takes ref byte. The Unicode W
            // wrappers and the public W externs are never bound here and can only be reached by
            // calling them directly.
            _FR_GetLastErrorMessage = FR_GetLastErrorMessageA;
            _FR_OpenCommunication = FR_OpenCommunicationA;
            // FR_CloseCommunicationA exists only as an extern, with no string wrapper, because it
            // takes just the handle. This delegate therefore points straight at the native
            // declaration and returns the DLL's status code unchanged.
            _FR_CloseCommunication = FR_CloseCommunicationA;
            _FR_SendCommand = FR_SendCommandA;
            _FR_GetAnswer = FR_GetAnswerA;
            _FR_SendFile = FR_SendFileA;
            _FR_SendFileHex = FR_SendFileHexA;
            _FR_GetFile = FR_GetFileA;
            _FR_FirmwareUpgrade = FR_FirmwareUpgradeA;

            // The initial capacity equals the row count, GetLength(0), so the table does not need
            // to grow while the loop below fills it.
            FlashRunner_Command_Errors_HashTable = new Hashtable(FlashRunner_Command_Errors.GetLength(0));
            for (int i = 0; i < FlashRunner_Command_Errors.GetLength(0); i++) {
                // Hashtable.Add throws ArgumentException when a key is already present. Because
                // this runs inside the static constructor, one repeated code in the array would
                // make the whole class fail to initialise. Any row added to the array needs a code
                // that does not appear anywhere else in it.
                FlashRunner_Command_Errors_HashTable.Add(FlashRunner_Command_Errors[i, 0], FlashRunner_Command_Errors[i, 1]);
            }
        }

        #endregion

        #region FlashRunner DLL API´s WITH INTERNAL BUFFER MEMORY ALLOCATION AND STRING CONVERSIONS

        #region DLL NATIVE METHODS IMPORT DECLARATIONS

        /// <summary>
        /// Every entry point comes as a W and an A pair, declared with StdCall. For the ref byte
        /// parameters CharSet has no effect. The text encoding depends only on which entry point is
        /// called and on how the managed wrapper fills or decodes the bytes. Passing ref to element
        /// 0 hands the DLL a pointer to the array's data, and the array is pinned for the duration
        /// of the call. The native side writes at most string_len bytes into it.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern void FR_GetLastErrorMessageW(ref byte error_msg, uint string_len);

        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern void FR_GetLastErrorMessageA(ref byte error_msg, uint string_len);

        /// <summary>
        /// The LPWStr parameters are marshaled automatically as null-terminated UTF-16 strings, so
        /// the W form needs no manual byte conversion. The A form needs it because its parameters
        /// are raw byte references.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr FR_OpenCommunicationW([In] [MarshalAs(UnmanagedType.LPWStr)] string com_port, [In] [MarshalAs(UnmanagedType.LPWStr)] string com_settings);

        /// <summary>
        /// Takes references to the first bytes of two null-terminated ASCII arrays built by
        /// ConvertSystemStringToCStyleStringA. It returns the opaque handle that every other call
        /// in this class takes as its first argument.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr FR_OpenCommunicationA(ref byte com_port, ref byte com_settings);

        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_CloseCommunicationW(IntPtr handle);

        /// <summary>
        /// This is the extern that the constructor binds directly to the close delegate. Its uint
        /// result is handed unchanged to callers of FR_CloseCommunication.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_CloseCommunicationA(IntPtr handle);

        /// <summary>
        /// Public, so callers can send a command as UTF-16 directly. Doing so bypasses the ANSI
        /// delegate path that FR_SendCommand uses.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern uint FR_SendCommandW(IntPtr handle, [In] [MarshalAs(UnmanagedType.LPWStr)] string command);

        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_SendCommandA(IntPtr handle, ref byte command);

        /// <summary>
        /// The Unicode answer wrapper passes the byte length of its buffer, 131070, as maxlen, and
        /// passes timeout_ms through unchanged.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_GetAnswerW(IntPtr handle, ref byte answer, uint maxlen, uint timeout_ms);

        /// <summary>
        /// The ANSI answer wrapper calls this with a 65535-byte buffer and passes that same length
        /// as maxlen. The uint result is the status that FR_GetAnswer finally returns.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_GetAnswerA(IntPtr handle, ref byte answer, uint maxlen, uint timeout_ms);

        /// <summary>
        /// Public, so a caller can start a UTF-16 file transfer directly. The progress delegate is
        /// marshaled as a native function pointer, and the marshaler keeps it alive only while this
        /// call is running.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern uint FR_SendFileW(IntPtr handle, [In] [MarshalAs(UnmanagedType.LPWStr)] string protocol,
                                               [In] [MarshalAs(UnmanagedType.LPWStr)] string src_filename,
                                               [In] [MarshalAs(UnmanagedType.LPWStr)] string dst_path,
                                               FR_FileTransferProgressProc progress);

        /// <summary>
        /// Unlike FR_SendFileW, this takes the file contents in src_buf, and src_size is passed
        /// separately from the array. The buffer is marked [In], so its contents are marshaled only
        /// toward the DLL.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern uint FR_SendFileHexW(IntPtr handle, [In] [MarshalAs(UnmanagedType.LPWStr)] string protocol,
                                                  [In] [MarshalAs(UnmanagedType.LPWStr)] string src_filename,
                                                  [In] [MarshalAs(UnmanagedType.LPWStr)] string dst_path,
                                                  [In] byte[] src_buf, uint src_size, FR_FileTransferProgressProc progress);

        /// <summary>
        /// The ANSI wrapper FR_SendFileA fills the three ref byte parameters from null-terminated
        /// ASCII arrays of protocol, source name and destination path.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_SendFileA(IntPtr handle, ref byte protocol,
                                        ref byte src_filename,
                                        ref byte dst_path,
                                        FR_FileTransferProgressProc progress);

        /// <summary>
        /// Receives the same three converted strings as FR_SendFileA, plus the caller's raw buffer
        /// and size, which are passed through without conversion.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_SendFileHexA(IntPtr handle, ref byte protocol,
                                           ref byte src_filename,
                                           ref byte dst_path,
                                           [In] byte[] src_buf, uint src_size, FR_FileTransferProgressProc progress);

        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_GetFileW(IntPtr handle, [In] [MarshalAs(UnmanagedType.LPWStr)] string protocol, [In] [MarshalAs(UnmanagedType.LPWStr)] string src_filename, [In] [MarshalAs(UnmanagedType.LPWStr)] string dst_path, FR_FileTransferProgressProc progress);

        /// <summary>
        /// Bound through the ANSI wrapper FR_GetFileA. The parameter order is protocol, source name
        /// on the device side and destination path, matching the W form above.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_GetFileA(IntPtr handle, ref byte protocol, ref byte src_filename, ref byte dst_path, FR_FileTransferProgressProc progress);

        [DllImport("FR_COMM.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_FirmwareUpgradeW(IntPtr handle, [In] [MarshalAs(UnmanagedType.LPWStr)] string filename, FR_FileTransferProgressProc progress);

        /// <summary>
        /// Takes a single converted file name and the progress callback. FR_FirmwareUpgrade reaches
        /// it through the ANSI wrapper.
        /// </summary>
        [DllImport("FR_COMM.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern uint FR_FirmwareUpgradeA(IntPtr handle, ref byte filename, FR_FileTransferProgressProc progress);
        #endregion

        #region STRING CONVERTION METHODS

        //it converts native C style string byte buffer into correct C# .NET framework string,
        //enforcing ASCII string encoding.
        static private string ConvertCStyleStringToSystemStringA(byte[] cStyleString) {
            // Scans for the first zero byte to find where the C string ends. For example, the
            // bytes 'O','K',0,'x' give a length of 2 and the result "OK". If the array holds no
            // zero at all, the loop runs to the end and the whole array is decoded.
            Int32 lengthtmp = 0;
            for (; lengthtmp < cStyleString.Length; lengthtmp++) {
                //find the early 0 chars to cut the string
                if (cStyleString[lengthtmp] == 0) {
                    break;
                }
            }

            //Encoding instance is created to be sure to obtain correctly encoded FR answer
            Encoding enc = new ASCIIEncoding();
            // ASCIIEncoding turns any byte above 0x7F into '?', so answers containing non-ASCII
            // bytes come back with question marks in those positions.
            string strString = enc.GetString(cStyleString, 0, lengthtmp);

            return (strString);
        }

        //it converts native C style string byte buffer into correct C# .NET framework string,
        //enforcing UTF-16 Little Endian (Unicode) string encoding.
        static private string ConvertCStyleStringToSystemStringU(byte[] cStyleString) {
            //Encoding instance is created to be sure to obtain correctly encoded FR answer
            Encoding enc = new UnicodeEncoding();
            // Decodes the whole array as UTF-16 little-endian, two bytes per character, and does
            // not scan for a terminator the way the ASCII variant does.
            char[] ca = enc.GetChars(cStyleString, 0, cStyleString.Length);

            string strString = new string(ca);

            return (strString);
        }

        //This will convert strings into null terminated ASCII byte arrays
        static private byte[] ConvertSystemStringToCStyleStringA(string sSystemString) {
            // Appending "\0" before encoding produces the terminator the DLL reads. For example,
            // "COM1" becomes the 5 bytes 'C','O','M','1',0.
            ASCIIEncoding ae = new ASCIIEncoding();
            // A null input concatenates as empty, giving a single zero byte, so the result always
            // has at least one element. That is what lets every caller take ref buffer[0] without
            // an index error. Characters outside ASCII are encoded as '?'.
            return (ae.GetBytes(sSystemString + "\0"));
        }

        #endregion

        #region WRAPPING METHODS FOR FR_COMM.DLL WITH UNICODE STRINGS

        private static void FR_GetLastErrorMessageW(out string error_msg) {
            // 2000 bytes holds 1000 UTF-16 characters, which matches MAX_ERROR_DESCRITPION_LEN
            // counted in characters rather than bytes.
            byte[] buffer = new byte[2000]; //will be as default value for a C style string of 1000 chars size

            // Passes the buffer's byte length as string_len, so the DLL is told it has 2000 bytes
            // to write into.
            FR_GetLastErrorMessageW(ref buffer[0], (uint)buffer.Length);

            error_msg = new string(' ', 1);

            error_msg = ConvertCStyleStringToSystemStringU(buffer);
        }
        private static void FR_GetLastErrorMessageA(out string error_msg) {
            // The array starts zero-filled. If the DLL writes no message, the first byte is
            // already a terminator and the decoded text is empty. FR_GetLastErrorMessage relies on
            // that empty result to fall back to the command error table.
            byte[] buffer = new byte[1000]; //will be as default value for a C style string of 1000 chars size

            FR_GetLastErrorMessageA(ref buffer[0], (uint)buffer.Length);

            error_msg = new string(' ', 1);

            // Cuts the text at the first zero byte. A message that fills all 1000 bytes without a
            // terminator is decoded in full.
            error_msg = ConvertCStyleStringToSystemStringA(buffer);
        }

        private static IntPtr FR_OpenCommunicationA(string com_port, string com_settings) {

            byte[] com_portbuffer;
            byte[] com_settingsbuffer;

            // Both strings are converted before the native call, and the arrays stay referenced by
            // these locals until the call returns, so the pointers the DLL receives remain valid
            // throughout the call.
            com_portbuffer = ConvertSystemStringToCStyleStringA(com_port);
            com_settingsbuffer = ConvertSystemStringToCStyleStringA(com_settings);

            // Returns the native handle unchanged. This wrapper does not inspect it, so any check
            // of whether opening succeeded is left to the caller.
            return FR_OpenCommunicationA(ref com_portbuffer[0], ref com_settingsbuffer[0]);
        }

        private static uint FR_SendCommandA(IntPtr handle, string command) {

            byte[] buffer;
            // The command text gets a terminating zero, and any non-ASCII character in it is sent
            // to the device as '?'.
            buffer = ConvertSystemStringToCStyleStringA(command);

            // Returns the DLL's status code unchanged. This wrapper does not touch LastCommandSent
            // or LastCommandErrorString.
            return FR_SendCommandA(handle, ref buffer[0]);
        }

        private static uint FR_GetAnswerW(IntPtr handle, out string answer, uint timeout_ms) {

            // 131070 bytes is 2 × 65535, so an answer of 65535 UTF-16 characters fits. The whole
            // array is later decoded, whatever the length of the answer.
            byte[] buffer = new byte[131070]; //will be as default value for a C style string of 65535 chars size

            // The answer buffer is decoded whatever res holds, so the result code and the text
            // have to be read together.
            uint res = FR_GetAnswerW(handle, ref buffer[0], (uint)buffer.Length, timeout_ms);

            answer = new string(' ', 1);

            answer = ConvertCStyleStringToSystemStringU(buffer);

            return (res);
        }
        private static uint FR_GetAnswerA(IntPtr handle, out string answer, uint timeout_ms) {

            // Sized by MAX_ANSWER_DESCRIPTION_LEN, so the DLL is told it has 65535 bytes. The
            // array is zero-filled, so any part the DLL leaves untouched reads as a terminator.
            byte[] buffer = new byte[MAX_ANSWER_DESCRIPTION_LEN]; //will be as default value for a C style string of 65535 chars size

            // If the call times out or fails without writing to the buffer, the zero-filled array
            // decodes to an empty string. The caller then sees answer == "" alongside the returned
            // status.
            uint res = FR_GetAnswerA(handle, ref buffer[0], (uint)buffer.Length, timeout_ms);

            answer = new string(' ', 1);

            // Cuts the answer at its first zero byte, so bytes left over after the terminator are
            // never returned.
            answer = ConvertCStyleStringToSystemStringA(buffer);

            return (res);
        }

        private static uint FR_SendFileA(IntPtr handle, string protocol, string src_filename, string dst_path, FR_FileTransferProgressProc progress) {

            byte[] protocolbuffer = new byte[MAX_PROTOCOL_NAME_DESCRIPTION_LEN];
            // The array allocated on the line above is replaced here, so the protocol array that
            // reaches the DLL is as long as the protocol text plus one. For "YMODEM" that is 7
            // bytes.
            protocolbuffer = ConvertSystemStringToCStyleStringA(protocol);

            byte[] src_filenamebuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            // As with the protocol, the file name array is sized by its own text, so no 1000-byte
            // limit is applied here. A longer name is passed to the DLL in full.
            src_filenamebuffer = ConvertSystemStringToCStyleStringA(src_filename);

            byte[] dst_pathbuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            dst_pathbuffer = ConvertSystemStringToCStyleStringA(dst_path);

            // Passes the first byte of each array as the native pointer, and passes the progress
            // delegate through unchanged. The returned status is not inspected here.
            return FR_SendFileA(handle, ref protocolbuffer[0], ref src_filenamebuffer[0], ref dst_pathbuffer[0], progress);
        }

        private static uint FR_SendFileHexA(IntPtr handle, string protocol, string src_filename, string dst_path, byte[] src_buf, uint src_size, FR_FileTransferProgressProc progress) {

            byte[] protocolbuffer = new byte[MAX_PROTOCOL_NAME_DESCRIPTION_LEN];
            // The protocol, the source name and the destination path are converted exactly as in
            // FR_SendFileA. Only the byte buffer and its size differ.
            protocolbuffer = ConvertSystemStringToCStyleStringA(protocol);

            byte[] src_filenamebuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            src_filenamebuffer = ConvertSystemStringToCStyleStringA(src_filename);

            byte[] dst_pathbuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            dst_pathbuffer = ConvertSystemStringToCStyleStringA(dst_path);

            // src_buf and src_size go to the DLL unchanged, and no check relates src_size to
            // src_buf.Length.
            return FR_SendFileHexA(handle, ref protocolbuffer[0], ref src_filenamebuffer[0], ref dst_pathbuffer[0], src_buf, src_size, progress);
        }

        private static uint FR_GetFileA(IntPtr handle, string protocol, string src_filename, string dst_path, FR_FileTransferProgressProc progress) {

            byte[] protocolbuffer = new byte[MAX_PROTOCOL_NAME_DESCRIPTION_LEN];
            // The same conversion as the send wrappers: three null-terminated ASCII arrays, each
            // sized to its own string.
            protocolbuffer = ConvertSystemStringToCStyleStringA(protocol);

            byte[] src_filenamebuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            src_filenamebuffer = ConvertSystemStringToCStyleStringA(src_filename);

            byte[] dst_pathbuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            dst_pathbuffer = ConvertSystemStringToCStyleStringA(dst_path);

            // The status code comes back unchanged, and the progress callback is handed to the DLL
            // as is.
            return FR_GetFileA(handle, ref protocolbuffer[0], ref src_filenamebuffer[0], ref dst_pathbuffer[0], progress);
        }

        private static uint FR_FirmwareUpgradeA(IntPtr handle, string filename, FR_FileTransferProgressProc progress) {

            byte[] filenamebuffer = new byte[MAX_FILE_NAME_DESCRIPTION_LEN];
            // Only the firmware file name is converted, to a null-terminated ASCII array sized to
            // the name plus one.
            filenamebuffer = ConvertSystemStringToCStyleStringA(filename);

            // Passes the handle, the converted name and the progress callback to the ANSI extern,
            // and returns its status unchanged.
            return FR_FirmwareUpgradeA(handle, ref filenamebuffer[0], progress);
        }
        #endregion

        #endregion

        #region FlashRunner API´s MODIFIED WITH C# DELEGATES, WITH UNICODE AND ANSI STRINGS SUPPORT

        /// <summary>
        /// Returns the DLL's last error text when it has any, with the last command sent appended
        /// after a line break. When the DLL text is empty, it instead describes the code in
        /// LastCommandErrorString from the error table. Unlike the other public methods, it changes
        /// no status and returns nothing but the out string.
        /// </summary>
        public static void FR_GetLastErrorMessage(out string error_msg) {
            if (_FR_GetLastErrorMessage != null) {
                // Calls the bound ANSI wrapper, which decodes up to 1000 bytes of native error
                // text into error_msg.
                _FR_GetLastErrorMessage(out error_msg);

                // An empty DLL message selects the table lookup. Any other message has the line
                // "Last command sent to FlashRunner: " plus LastCommandSent appended after
                // Environment.NewLine.
                if (error_msg.Length == 0) {
                    // For an empty code, this first sets the result to "". The check that follows
                    // then still runs, because an empty string is not null. No key is empty, so
                    // the final text becomes the "does not contain" message with nothing after the
                    // colon.
                    if (lastCommandErrorString == null || lastCommandErrorString.Length == 0) {
                        error_msg = "";
                    }
                    if (lastCommandErrorString != null) {
                        // A stored code such as "$0106" is a key, so the result is "Missing
                        // parameter". A code that is absent from the table drops through to the
                        // not-found message below.
                        if (FlashRunner_Command_Errors_HashTable.ContainsKey(lastCommandErrorString)) {
                            //Get The Error message associated with the command error string
                            error_msg = (string)FlashRunner_Command_Errors_HashTable[lastCommandErrorString];
                        }
                        else {
                            // The unknown code is quoted at the end so that the caller still sees
                            // the raw value, for example "... for this error : $9999".
                            error_msg = "The <<FlashRunner_Command_ErrorsHashTable>> does not contain " + "the description for this error : " + lastCommandErrorString;
                        }
                    }
                    else {
                        // Reached only when LastCommandErrorString was explicitly set to null,
                        // because its backing field starts as "".
                        error_msg = "The last command error reference for FlashRunner is null.";
                    }
                }
                else
                    error_msg += Environment.NewLine + "Last command sent to FlashRunner: " + LastCommandSent;
            }
            else {
                // The out parameter is set to null before throwing, so error_msg holds null if the
                // exception is caught.
                error_msg = null;
                throw new ArgumentNullException("_FR_GetLastErrorMessage");
            }
        }

        /// <summary>
        /// Forwards to the ANSI wrapper bound in the static constructor. The returned handle is
        /// what FR_SendCommand, FR_GetAnswer, the file calls and FR_CloseCommunication expect.
        /// </summary>
        public static IntPtr FR_OpenCommunication(string com_port, string com_settings) {
            if (_FR_OpenCommunication != null) {
                return _FR_OpenCommunication(com_port, com_settings);
            }
            else
                throw new ArgumentNullException("_FR_OpenCommunication");
        }

        /// <summary>
        /// Passes the handle straight to the native close and returns its status code. This class
        /// keeps no record of open handles, so closing each one is left to the caller.
        /// </summary>
        public static uint FR_CloseCommunication(IntPtr handle) {
            if (_FR_CloseCommunication != null) {
                return _FR_CloseCommunication(handle);
            }
            else
                throw new ArgumentNullException("_FR_CloseCommunication");
        }

        /// <summary>
        /// The command is sent as ASCII through the bound wrapper. Storing LastCommandSent and
        /// LastCommandErrorString, which FR_GetLastErrorMessage reads, is left to callers, because
        /// this method sets neither.
        /// </summary>
        public static uint FR_SendCommand(IntPtr handle, string command) {
            if (_FR_SendCommand != null) {
                return _FR_SendCommand(handle, command);
            }
            else
                throw new ArgumentNullException("_FR_SendCommand");
        }

        /// <summary>
        /// Returns the native status and sets answer from the zero-filled 65535-byte buffer. If the
        /// device writes nothing before timeout_ms, answer is "". When the delegate is null, answer
        /// is set to null before the throw.
        /// </summary>
        public static uint FR_GetAnswer(IntPtr handle, out string answer, uint timeout_ms) {
            if (_FR_GetAnswer != null) {
                return _FR_GetAnswer(handle, out answer, timeout_ms);
            }
            else {
                answer = null;
                throw new ArgumentNullException("_FR_GetAnswer");
            }
        }

        /// <summary>
        /// Converts the protocol and both paths to ASCII and forwards them. FILE_TRANSFER_PROTOCOL
        /// holds the protocol value that the header constants describe.
        /// </summary>
        public static uint FR_SendFile(IntPtr handle, string protocol, string src_filename, string dst_path, FR_FileTransferProgressProc progress) {
            if (_FR_SendFile != null) {
                return _FR_SendFile(handle, protocol, src_filename, dst_path, progress);
            }
            else
                throw new ArgumentNullException("_FR_SendFile");
        }

        /// <summary>
        /// Passes src_buf and src_size unchanged to the native hex transfer after converting the
        /// three strings. The result is the native status code.
        /// </summary>
        public static uint FR_SendFileHex(IntPtr handle, string protocol, string src_filename, string dst_path, byte[] src_buf, uint src_size, FR_FileTransferProgressProc progress) {
            if (_FR_SendFileHex != null) {
                return _FR_SendFileHex(handle, protocol, src_filename, dst_path, src_buf, src_size, progress);
            }
            else
                throw new ArgumentNullException("_FR_SendFileHex");
        }

        /// <summary>
        /// Same shape as FR_SendFile, but bound to the native receive call. The progress delegate
        /// must stay usable by the DLL for the whole transfer.
        /// </summary>
        public static uint FR_GetFile(IntPtr handle, string protocol, string src_filename, string dst_path, FR_FileTransferProgressProc progress) {
            if (_FR_GetFile != null) {
                return _FR_GetFile(handle, protocol, src_filename, dst_path, progress);
            }
            else
                throw new ArgumentNullException("_FR_GetFile");
        }

        /// <summary>
        /// Converts the firmware file name to ASCII and forwards it with the handle and the
        /// progress callback. The result is the native status code, returned unchanged.
        /// </summary>
        public static uint FR_FirmwareUpgrade(IntPtr handle, string filename, FR_FileTransferProgressProc progress) {
            if (_FR_FirmwareUpgrade != null) {
                return _FR_FirmwareUpgrade(handle, filename, progress);
            }
            else
                throw new ArgumentNullException("_FR_FirmwareUpgrade");
        }

        #endregion
    }
}
