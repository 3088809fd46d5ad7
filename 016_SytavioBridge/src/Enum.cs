using System;
using System.IO.Ports;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge
{
    /// <summary>
    /// Modes for the BDM entry
    /// </summary>
    public enum BDMMode { HW_RST, SW_RST, PWUP_RST, NOT_DEFINED };

    public enum Manufacturer { RENESAS, FREESCALE, STMICROELECTRONICS, NOT_DEFINED };

    /// <summary>
    /// MemType, ReadType, FR_RegisterType and Registry hold the letter codes as they stand.
    /// </summary>
    public enum MemType { F, E };

    public enum FR_Algorithm { RNSS_B, HC08, HCS08, SERMEM, NOT_DEFINED };

    /// <summary>
    /// The FlashRunner command names as the device takes them, so the member names must match that
    /// spelling.
    /// </summary>
    public enum FR_Command { SPING, TCSETDEV, TCSETPAR, TPSTART, TPEND, TPSETSRC, TPCMD, FSRF, FSLS, FSCD };

    public enum FR_CMode { USART, UART, SINGLE_WIRE, NOT_DEFINED };

    /// <summary>
    /// NOT_DEFINED comes last, so the parameter members keep their ordinal positions.
    /// </summary>
    public enum FR_ParName { BAUDRATE, CMODE, FOSC, FDIV, VDD, PWUP, PWDOWN, RSTUP, RSTDOWN, CLKOUT, ID_CODE, BDM_ENTRY_MODE, FLL_OSC, SCLK, NOT_DEFINED };

    public enum FR_ProgrammingCommand { SETPWD, BLANKCHECK, MASSERASE, PROGRAM, VERIFY, TRIM, READ, CHIP_ERASE };

    public enum FR_KeyWord { CONST, FILE, SRC, NOT_DEFINED };

    public enum FR_RegisterType { S, SP, SR, SLD };

    public enum ReadType { R, S };

    public delegate void ProgrammingStatusEventHandler(object sender, ProgEventArgs e);

    public delegate void ExtraInformationRequiredEventHandler(object sender, ExtraInformationRequiredEventArgs e);

    public interface IProgrammer
    {
        /// <summary>
        /// Null leaves the erase choice to the algorithm.
        /// </summary>
        Nullable<bool> EraseBeforeProgramming { get; set; }
        bool Log { get; set; }
        string LogFile { get; set; }
        bool CheckHardwareCompatibility { get; set; }
        int MaximumCommunicationSpeed { get; set; }
        string AdditionalInformation { get; }
        string InitialFirmwareID { get; }
        string InitialFirmwareID1 { get; }
        string FinalFirmwareID { get; }
        string FinalFirmwareID1 { get; }
        string FirmwareFirstModule { get; }
        String PncParametersFirstModule { get; }
        String BmParametersFirstModule { get; }
        bool IDDataProgrammed { get; }
        BridgeDataSet.BridgeDataTableRow SelectedRecord { get; }
        bool WriteFlash { get; set; }
        bool AlwaysReplaceFirmware { get; set; }
        bool SkipVerifyAfterProgramming { get; set; }
        bool StoreIDData { get; set; }
        int SerialNumber { get; set; }
        int Port { get; set; }
        int MicroWriteTime { get; }
        int MicroprogrammingTime { get; }
        int TotalTime { get; }
        int TotalVerifyTime { get; }
        int AdditionalVerifyTime { get; }
        int ValidationErrorsCount { get; }
        string ValidationErrors { get; }
        int ValidationWarningsCount { get; }
        string ValidationWarnings { get; }
        string AlgorithmName { get; }
        bool HardwareTest { get; set; }
        bool EnablePortManagement { get; set; }
        /// <summary>
        /// Null keeps the board ID of the selected record.
        /// </summary>
        Nullable<byte> BoardIdOverride { get; set; }
        Utilities.IAbstractAlgorithmFactory AlgoFactory { get; set; }
        Utilities.IAbstractProtocolFactory ProtocolFactory { get; set; }
        Utilities.ITypeInstantiatorFactory InstantiatorFactory { get; set; }

        event ProgrammingStatusEventHandler ProgrammingStatus;
        event ExtraInformationRequiredEventHandler ExtraInformationRequired;

        void DoProgramming(BridgeDataSet ds);
        void DoProgramming(BridgeDataSet ds, string boardCodeToUse);
        void DoProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage);
        void DoProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage, ProgrammingDevice programmingDevice);
        void VerifyProgramming(BridgeDataSet ds);
        void VerifyProgramming(BridgeDataSet ds, string boardCodeToUse);
        void VerifyProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage);
        void VerifyProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage, ProgrammingDevice programmingDevice);
        void VerifyDataSetRecords(BridgeDataSet ds);
        void RepeatProgramming();
        void RepeatVerify();
        string GetAdapterModuleName(BridgeDataSet ds, string boardCodeToUse);
        string GetAlgorithmName(BridgeDataSet ds, string boardCodeToUse);

        /// <summary>
        /// <para>This method informs the Bridge which areas should be erased.</para>
        /// <para>The intent here is to restrict programming to specific areas in particular algorithms.</para>
        /// <para>While the implementation of this restriction is very flexible, for simplicity sake this implementation
        /// restricts the areas to those that describe Firmware(s). If further aggregate restrictions are necessary,
        /// keep in mind that Idd must be excluded somehow.</para>
        /// </summary>
        void RestrictProgrammingToFirmware(MemoryArea[] areas_to_erase);

        /// <summary>
        /// <para>This method informs the Bridge which areas should be erased.</para>
        /// <para>The intent here is to restrict programming to specific areas in particular algorithms.</para>
        /// <para>While the implementation of this restriction is very flexible, for simplicity sake this implementation
        /// restricts the areas to those that describe Configurations(s). If further aggregate restrictions are necessary,
        /// keep in mind that Idd must be excluded somehow.</para>
        /// </summary>
        void RestrictProgrammingToConfiguration(MemoryArea[] areas_to_erase);
    }

    /// <summary>
    /// Registry has the same members as FR_RegisterType.
    /// </summary>
    public enum Registry { S, SP, SR, SLD };

    /// <summary>
    /// Enum for each programming device for external usage.
    /// </summary>
    public enum ProgrammingDevice { NotDefined, DefaultProgrammingDevice, FlashRunner, WriteNow };

    /// <summary>
    /// Describes the folders in SD Card.
    /// </summary>
    public enum SDCardDirectory { NONE, ALGOS, BINARIES, LICENSES, LOGS, SCRIPTS };
}
