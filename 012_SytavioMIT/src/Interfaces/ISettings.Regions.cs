/*
 * Declares the settings used by the programming code: bootloader activation timing, verify flags,
 * attempt counts and sleeps per programming method, burst framing bytes, MCU memory geometry and
 * id locations, general connection and flow switches, reading output format, erasing retries,
 * memory maps, and one plugin descriptor per named operation. Every property is both readable and
 * writable, and CheckConstraints is the only method.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.Daas;


namespace Sytavio.MIT.Interfaces {

    public interface ISettings {


        #region Bootloader Activation

        /// <summary>
        /// These eight values have the same types as the eight boot activation parameters of
        /// IDaasLibAdapter.BootActivation, frame protocol included.
        /// </summary>
        ushort BootActivation_RequestPeriod {get; set;}

        byte BootActivation_NoAnswerAttempts {get; set;}

        ushort BootActivation_Timeout {get; set;}

        BootActivationFrameProtocol BootActivation_Protocol {get; set;}

        bool BootActivation_SuppressBusEcho {get; set;}

        byte BootActivation_ForceBootCode {get; set;}

        ushort BootActivation_AnswerTimeout {get; set;}

        byte BootActivation_ForceBootAttempts {get; set;}
        
        #endregion
        #region Programming
        
        /// <summary>
        /// Normal and external flash programming each have the same three values: verify flag, uint
        /// attempt count and int sleep between attempts.
        /// </summary>
        bool NormalProgramming_EnableVerify {get; set;}

        uint NormalProgramming_WriteAttempts {get; set;}

        /// <summary>
        /// The sleep is an int, the same type that ITimeService.Sleep takes.
        /// </summary>
        int NormalProgramming_SleepTimeBetweenWriteAttempts { get; set; }

        bool ExtFlashProgramming_EnableVerify {get; set;}

        uint ExtFlashProgramming_WriteAttempts {get; set;}

        int ExtFlashProgramming_SleepTimeBetweenWriteAttempts { get; set; }

        uint BurstProgramming_BaudRate {get; set;}

        bool BurstProgramming_EnableVerify {get; set;}

        /// <summary>
        /// Same uint type as the write-only PacketAndPaddingSize of IBurstPreparer.
        /// </summary>
        uint BurstProgramming_DefaultPacketAndPaddingSize {get; set;}
        
        /// <summary>
        /// Four single-byte markers for bursts: padding, degenerate packet, end of stream and end
        /// of burst.
        /// </summary>
        byte BurstProgramming_PaddingCharacter {get; set;}
        
        byte BurstProgramming_DegeneratePacketCharacter {get; set;}
        
        byte BurstProgramming_EndOfStreamCharacter {get; set;}
        
        byte BurstProgramming_EndOfBurstCharacter {get; set;}
        
        uint BurstProgramming_ByteTimeMargin { get; set; }
        
        #endregion
        #region Memory Limits
        
        uint Mcu_CommunicationBufferSize { get; set; }
        
        uint Mcu_ReadingBufferSize { get; set; }

        uint Mcu_InertPluginEntryPoint { get; set; }
        
        /// <summary>
        /// A read-only uint SectorSize is also exposed by IRelativeAddressComputer and
        /// IFirstEraseLastWriteMemoryPreparer.
        /// </summary>
        uint Mcu_SectorSize { get; set; }

        uint Mcu_MemoryBytesPerRow { get; set; }

        uint Mcu_MemoryFirstAddress { get; set; }

        #endregion
        
        uint Mcu_BaudParameter {get; set;}

        bool Mcu_HighByteFirst {get; set;}
        
        uint Mcu_PluginPointer {get; set;}
        
        ushort Mcu_PluginPointerSize {get; set;}

        ushort Mcu_PluginStackBaseAddress {get; set;}

        /// <summary>
        /// ushort, the same type as the sector index taken by ISelectSector.Execute.
        /// </summary>
        ushort Mcu_StartupSector {get; set;}

        uint Mcu_BootWriteMaxSize {get; set;}

        /// <summary>
        /// The four id addresses are nullable, so each may be absent, while the board, hardware and
        /// firmware id sizes are plain ushort with no null form.
        /// </summary>
        uint? Mcu_PncAddress {get; set;}
        
        uint? Mcu_BoardIdAddress {get; set;}
        
        uint? Mcu_HardwareIdAddress {get; set;}
        
        uint? Mcu_FirmwareIdAddress {get; set;}
        
        ushort Mcu_BoardIdSize {get; set;}
        
        ushort Mcu_HardwareIdSize {get; set;}
        
        ushort Mcu_FirmwareIdSize {get; set;}

        /// <summary>
        /// Nullable, unlike Mcu_SectorSize.
        /// </summary>
        uint? Mcu_PageSize { get; set; }
        
        bool Mcu_EnableRowCompleting { get; set; }

        /// <summary>
        /// short, the same type as IDaasLibAdapter.CurrentComPort and the port number of
        /// ISerialPortController.
        /// </summary>
        short General_DefaultComPort {get; set;}
        
        uint General_StartupBaudRate {get; set;}
        
        uint General_OperatingBaudRate {get; set;}
        
        /// <summary>
        /// Byte arrays, like the candidate id lists that IApplianceProxy.SelectBoard and
        /// ActivateBoard take, while the null board id is a single byte.
        /// </summary>
        byte[] General_DefaultBoardId { get ; set; }
        
        byte[] General_BoardIdForFirstActivation { get; set; }
        
        byte General_NullBoardId { get ; set; }
        
        bool General_ReconnectAfterProgramming {get; set;}
        
        int General_SleepTimeBeforeReconnecting {get; set;}
        
        bool General_DisableBootActivation {get; set;}
        
        bool General_DisableTearDown {get; set;}
        
        bool General_DisableStackMoveOperation { get; set; }
        
        bool General_EraseMapsBeforeProgramming {get; set;}

        uint General_RAMWriteAttempts {get; set;}

        int General_SleepTimeBetweenRAMWriteAttempts { get; set; }

        /// <summary>
        /// A single MemoryArea, not an array like Firmware_MemoryMaps.
        /// </summary>
        MemoryArea General_FirstEraseLastWriteMemoryArea { get; set; }
        
        ProductLine General_ProductLine { get; set; }

        CustomSettingsDescriptor General_CustomSettings { get; set; }

        /// <summary>
        /// Same enum as the strategy parameter of ISRecordFileMerger.Merge.
        /// </summary>
        SRecordMergingStrategy General_MergingStrategy { get; set; }

        ISettingsInfo General_Information { get; set; } 
       
        /// <summary>
        /// The reading values share types with ISRecordInspector.Setup (blank-check byte) and
        /// ISRecordSerializer.Setup (length byte, header string, format).
        /// </summary>
        byte Reading_BlankCheckCharacter {get; set;}

        byte Reading_SRecordLength {get; set;}

        string Reading_SRecordHeader {get; set;}

        SRecordFormatCodes Reading_SRecordFormat {get; set;}

        uint Reading_ReadAttempts {get; set;}

        int Reading_SleepTimeBetweenReadAttempts { get; set; }
        
        uint Erasing_RangeEraseAttempts {get; set;}

        /// <summary>
        /// uint, the type of eraseTimeout in IDaasLibAdapter.EraseRange.
        /// </summary>
        uint Erasing_RangeEraseTimeout {get; set;}

        int Erasing_SleepTimeBetweenEraseAttempts { get; set; }

        bool Verifying_ReadOnlyPartsCoveredByContents { get; set; }

        MemoryArea[] Firmware_MemoryMaps {get; set;}

        /// <summary>
        /// MemoryArea array, the type of noVerificationAreas in
        /// ISRecordInspector.CheckIntersectionContentsAreEqual.
        /// </summary>
        MemoryArea[] Firmware_NoVerificationAreas {get; set;}

        /// <summary>
        /// Each plugin setting is an IPluginDescriptor carrying an executable, entry point and
        /// name.
        /// </summary>
        IPluginDescriptor Plugin_MoveStack { get; set; }
            
        IPluginDescriptor Plugin_ChangeBaudRate {get; set;}

        IPluginDescriptor Plugin_BurstProgramming {get; set;}

        IPluginDescriptor Plugin_NormalProgramming {get; set;}

        IPluginDescriptor Plugin_Erase {get; set;}

        IPluginDescriptor Plugin_Read {get; set;}

        IPluginDescriptor Plugin_FlashExternalProgramming { get; set; }

        IPluginDescriptor Plugin_FlashExternalRead { get; set; }

        IPluginDescriptor Plugin_FlashExternalErase { get; set; }
        
        IPluginDescriptor Plugin_Gateway { get; set; }

        IPluginDescriptor Plugin_Seal { get; set; }

        /// <summary>
        /// Takes no arguments and returns nothing, so any outcome has to surface other than through
        /// a return value.
        /// </summary>
        void CheckConstraints ();

    }
}
