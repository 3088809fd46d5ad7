namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
    // The host and the command assemblies exchange these by name (the database stores the names,
    // and the host parses them without regard to case), so the names matter, not the values;
    // OnPreConnect and OnConnectionLost, the names of HostImplementation's guards, are the same
    // events as hevPreconnect and hevDisconnect.

    /// <summary>Event during which the host runs a command assembly.</summary>
    public enum EventType
    {
        Complete,
        READ_PLATFORM,
        StepTurnOn,
        StepTurnOff,
        OpenTroubleShootingStep,
        hevOpen,
        hevChange,
        hevPreconnect,
        OnPreConnect = hevPreconnect,
        hevDisconnect,
        OnConnectionLost = hevDisconnect,
        EV_START,
        EV_TEST_COMMAND,
        EV_CONNECTION_TERMINATING,
        SAVE,
        RESTORE,
        EXECUTE,
        CLEAR,
    }

    /// <summary>Kind of a monitored reference and of the memory behind it.</summary>
    public enum ReferenceType
    {
        mrtUnknown,
        mrtStatic,
        mrtRTStatic,
        mrtStaticEEPROM,
        mrtLogVariable,
        mrtMetric,
        rtfPMR,
        rtfRCI,
        rtfTDG,
        rtfCalculated,
        rtfOverall,
        EEPROM,
        FLASH_LINEAR,
        RAM_LINEAR,
        REF_POINTER,
        RCI_2_0_SYMBOL,
        RCI_2_0_POINTER,
        MCC,
        Input,
        Output,
        Symbol,
        Pointer,
        GroupReference,
        GenericReference,
        // Remote-control groups: HMI items are read once (static group), mother-board items polled.
        HMI_CONTROL,
        HMI_DISPLAY_OUT,
        HMI_DISPLAY_IN,
        SERVICE_MODE_HMI,
        MOTHER_BOARD_CONTROL,
        SERVICE_MODE_MB,
    }

    /// <summary>Data type of a reference's value.</summary>
    public enum DataType
    {
        DataType_UInt8,
        DataType_Int8,
        DataType_UInt16,
        DataType_Int16,
        DataType_UInt32,
        DataType_Int32,
        DataType_Float,
        DataType_String,
        vtReal,
        BLOB,
        bits,
        // The same types under their memory-size names.
        BYTE = DataType_UInt8,
        Char = DataType_Int8,
        WORD = DataType_UInt16,
        SHORT = DataType_Int16,
        DWORD = DataType_UInt32,
        LONG = DataType_Int32,
        // ... and under the names the service data stores (cDiagnostic parses them).
        unsigned4 = DataType_UInt8,
        signed4 = DataType_Int8,
        unsigned8 = DataType_UInt16,
        signed8 = DataType_Int16,
        unsigned16 = DataType_UInt32,
        signed16 = DataType_Int32,
        floating32 = DataType_Float,
    }

    /// <summary>How a reference is laid out and reached.</summary>
    public enum VariableType
    {
        vrtNormal,
        vtfPMR,
        VariableType_Direct,
        Simple,
        DataRecord,
        Bridge,
        SINGLE,
        BITFIELD,
        REFERENCE_TO_ADDRESS_ONLY,
    }

    /// <summary>How a reference's value is shown.</summary>
    public enum ShowMode
    {
        ValOffSet,
        smRead,
        AlarmEnum,
        BitField,
        DateTime,
        ASCII,
        Graph,
        ModuleOnly,
        ShowMode_None,
        ShowMode_Bin,
        ShowMode_Dec,
        ShowMode_Hex,
        ShowMode_Ascii,
    }

    /// <summary>Where a reference comes from.</summary>
    public enum OriginType
    {
        dmSidekick,
        otfRDG,
        Proxy,
    }

    /// <summary>Outcome a command assembly reports at the end of a test.</summary>
    public enum TestResult
    {
        trPending,
        trPassed,
        trFailed,
        trAborted,
        Crashed,
        Cancel,
    }

    /// <summary>Outcome of a command sent to the device.</summary>
    public enum CommandResult
    {
        cdrOK,
        cdrError,
        cdrInvalidParam,
        cdrNoResponse,
        cdrNotImplemented,
        cdrNotInBoot,
        cdrColdReset,
    }

    /// <summary>Display form of a reference, as a command assembly sets it.</summary>
    public enum ReferenceDisplayType
    {
        rdtDefault,
        rdtAscii,
        rdtAlarmEnum,
        rdtBitField,
        rdtTimeDate,
    }
}
