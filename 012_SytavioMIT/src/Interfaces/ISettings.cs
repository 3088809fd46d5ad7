/*
 * Declares the full set of values a platform's settings must expose, grouped as boot activation,
 * general, programming, burst, MCU, plugins, firmware maps, reading and verifying. Apart from the
 * ToString redeclaration and CheckConstraints, every member is a read-write property. Any holder
 * of an ISettings, such as the Action<ISettings> in BoardDescr.SettingsModifier, can therefore
 * change a platform's values. Settings implements it, and the platform classes reach it through
 * Settings.
 */
namespace Sytavio.MIT.Interfaces
{
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces.Advanced;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;
    using Sytavio.RENBETIX.Daas;
    using Sytavio.RENBETIX.Motorola;

    /// <summary>
    /// Attributes on these members are repeated on the Settings properties, since .NET does not
    /// carry attributes from an interface member to the property implementing it.
    /// </summary>
    public interface ISettings
    {
        // Returns a pretty printed string summarizing all settings
        new string ToString();

        //
        // BootActivation
        //
        ushort BootActivation_RequestPeriod { get; set; }
        byte BootActivation_NoAnswerAttempts { get; set; }
        ushort BootActivation_Timeout { get; set; }
        BootActivationFrameProtocol BootActivation_Protocol { get; set; }
        bool BootActivation_SuppressBusEcho { get; set; }
        [HexadecimalRepresentation]
        byte BootActivation_ForceBootCode { get; set; }
        ushort BootActivation_AnswerTimeout { get; set; }
        byte BootActivation_ForceBootAttempts { get; set; }
        //
        // General
        //
        short General_DefaultComPort { get; set; }
        uint General_StartupBaudRate { get; set; }
        uint General_OperatingBaudRate { get; set; }
        [ArrayRepresentation]
        byte[] General_DefaultBoardId { get; set; }
        [ArrayRepresentation]
        byte[] General_BoardIdForFirstActivation { get; set; }
        byte General_NullBoardId { get; set; }
        int General_SleepTimeBeforeReconnecting { get; set; }
        bool General_DisableBootActivation { get; set; }
        bool General_DisableTearDown { get; set; }
        bool General_ReconnectAfterProgramming { get; set; }
        uint General_RAMWriteAttempts { get; set; }
        int General_SleepTimeBetweenRAMWriteAttempts { get; set; }
        /// <summary>
        /// Settings accepts only null here and returns a fresh empty descriptor on every read.
        /// </summary>
        CustomSettingsDescriptor General_CustomSettings { get; set; }
        ProductLine General_ProductLine { get; set; }
        SRecordMergingStrategy General_MergingStrategy { get; set; }
        bool General_EraseMapsBeforeProgramming { get; set; }

        //
        // NormalProgramming
        //
        bool NormalProgramming_EnableVerify { get; set; }
        uint NormalProgramming_WriteAttempts { get; set; }
        int NormalProgramming_SleepTimeBetweenWriteAttempts { get; set; }

        //
        // ExtFlashProgramming
        //
        bool ExtFlashProgramming_EnableVerify { get; set; }
        uint ExtFlashProgramming_WriteAttempts { get; set; }
        int ExtFlashProgramming_SleepTimeBetweenWriteAttempts { get; set; }

        //
        // BurstProgramming
        //
        uint BurstProgramming_BaudRate { get; set; }
        bool BurstProgramming_EnableVerify { get; set; }
        /// <summary>
        /// CheckConstraints in Settings rejects 0 and any value above Mcu_CommunicationBufferSize.
        /// </summary>
        uint BurstProgramming_DefaultPacketAndPaddingSize { get; set; }
        [HexadecimalRepresentation]
        byte BurstProgramming_PaddingCharacter { get; set; }
        [HexadecimalRepresentation]
        byte BurstProgramming_EndOfStreamCharacter { get; set; }
        [HexadecimalRepresentation]
        byte BurstProgramming_EndOfBurstCharacter { get; set; }
        [HexadecimalRepresentation]
        byte BurstProgramming_DegeneratePacketCharacter { get; set; }
        uint BurstProgramming_ByteTimeMargin { get; set; }

        //
        // MCU
        //
        uint Mcu_CommunicationBufferSize { get; set; }
        uint Mcu_ReadingBufferSize { get; set; }
        uint Mcu_MemoryBytesPerRow { get; set; }
        [HexadecimalRepresentation]
        uint Mcu_MemoryFirstAddress { get; set; }
        uint Mcu_BaudParameter { get; set; }
        [HexadecimalRepresentation]
        uint Mcu_PluginPointer { get; set; }
        /// <summary>
        /// Settings defaults this to 2 with Mcu_HighByteFirst true; STM32Settings switches to 4 and
        /// false.
        /// </summary>
        ushort Mcu_PluginPointerSize { get; set; }
        [HexadecimalRepresentation]
        uint Mcu_InertPluginEntryPoint { get; set; }
        uint Mcu_SectorSize { get; set; }
        [HexadecimalRepresentation]
        ushort Mcu_PluginStackBaseAddress { get; set; }
        uint Mcu_BootWriteMaxSize { get; set; }
        ushort Mcu_HardwareIdSize { get; set; }
        ushort Mcu_BoardIdSize { get; set; }
        ushort Mcu_FirmwareIdSize { get; set; }
        /// <summary>
        /// Nullable; Settings leaves it null.
        /// </summary>
        uint? Mcu_PageSize { get; set; }
        bool Mcu_EnableRowCompleting { get; set; }
        [HexadecimalRepresentation]
        ushort Mcu_StartupSector { get; set; }
        bool Mcu_HighByteFirst { get; set; }
        /// <summary>
        /// Declared in the MCU group although it is an erasing value; Erasing_RangeEraseAttempts
        /// and the erase sleep are declared under Reading.
        /// </summary>
        uint Erasing_RangeEraseTimeout { get; set; }

        //
        // Plugins
        //
        IPluginDescriptor Plugin_BurstProgramming { get; set; }
        /// <summary>
        /// Several of these may hold the same descriptor instance: the platform classes assign one
        /// extracted plugin to several slots and use null descriptors for unsupported operations.
        /// </summary>
        IPluginDescriptor Plugin_NormalProgramming { get; set; }
        IPluginDescriptor Plugin_FlashExternalProgramming { get; set; }
        IPluginDescriptor Plugin_FlashExternalRead { get; set; }
        IPluginDescriptor Plugin_MoveStack { get; set; }
        IPluginDescriptor Plugin_Erase { get; set; }
        IPluginDescriptor Plugin_FlashExternalErase { get; set; }
        IPluginDescriptor Plugin_Read { get; set; }
        IPluginDescriptor Plugin_ChangeBaudRate { get; set; }
        IPluginDescriptor Plugin_Gateway { get; set; }
        IPluginDescriptor Plugin_Seal { get; set; }

        //
        // Firmware
        //
        [ArrayRepresentation]
        MemoryArea[] Firmware_MemoryMaps { get; set; }
        /// <summary>
        /// In Settings and the platform classes, each area listed here falls inside a memory map;
        /// for example, 0xFA00 to 0xFDC5 lies inside 0x1860 to 0xFDFF.
        /// </summary>
        [ArrayRepresentation]
        MemoryArea[] Firmware_NoVerificationAreas { get; set; }

        /// <summary>
        /// Settings does not assign it, so it keeps its type's default.
        /// </summary>
        MemoryArea General_FirstEraseLastWriteMemoryArea { get; set; }

        //
        // Reading
        //
        byte Reading_BlankCheckCharacter { get; set; }
        uint Reading_ReadAttempts { get; set; }
        uint Erasing_RangeEraseAttempts { get; set; }
        int Reading_SleepTimeBetweenReadAttempts { get; set; }
        int Erasing_SleepTimeBetweenEraseAttempts { get; set; }
        byte Reading_SRecordLength { get; set; }
        string Reading_SRecordHeader { get; set; }
        SRecordFormatCodes Reading_SRecordFormat { get; set; }

        //
        // Verifying
        //
        bool Verifying_ReadOnlyPartsCoveredByContents { get; set; }
        bool General_DisableStackMoveOperation { get; set; }
        [HexadecimalRepresentation]
        uint? Mcu_PncAddress { get; set; }
        [HexadecimalRepresentation]
        uint? Mcu_HardwareIdAddress { get; set; }
        [HexadecimalRepresentation]
        uint? Mcu_BoardIdAddress { get; set; }
        /// <summary>
        /// In Settings this returns Mcu_HardwareIdAddress until assigned, and an assigned null
        /// stays null.
        /// </summary>
        [HexadecimalRepresentation]
        uint? Mcu_FirmwareIdAddress { get; set; }

        /// <summary>
        /// Settings leaves this null; each platform class either creates it or edits the one its
        /// base created.
        /// </summary>
        ISettingsInfo General_Information { get; set; }
        /// <summary>
        /// Settings does not call this from its constructor, so callers invoke it after all
        /// changes; it throws SettingsException on a bad burst packet size.
        /// </summary>
        void CheckConstraints();
    }
}
