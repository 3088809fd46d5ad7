/*
 * Gathers every tunable that the programming algorithms read into one mutable object behind
 * ISettings. The constructor loads generic defaults, and platform classes derived from it
 * overwrite chosen values in their own constructors, which run after this one. Values are not
 * checked when assigned; CheckConstraints must be called separately to validate the burst packet
 * size, and ToString hands the whole object to PrettyPrinter. Mcu_FirmwareIdAddress is the only
 * property with logic of its own: it follows Mcu_HardwareIdAddress until something assigns it.
 */
namespace Sytavio.MIT.Components
{
    using System;
    using System.Collections.Generic;
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Advanced;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;
    using Sytavio.RENBETIX.Daas;
    using Sytavio.RENBETIX.Motorola;

    /// <summary>
    /// Base settings, every platform starts from these defaults
    /// </summary>
    public class Settings : ISettings
    {
        /// <summary>
        /// Holds the firmware id address once assigned; it may legitimately be null, so it cannot
        /// by itself tell whether an assignment happened.
        /// </summary>
        private uint? m_Mcu_FirmwareIdAddress;
        /// <summary>
        /// Set by the first assignment to Mcu_FirmwareIdAddress, including an assignment of null.
        /// STM32Settings assigns null, so its getter returns null rather than its hardware id
        /// address 0x08000FF5.
        /// </summary>
        private bool m_Mcu_FirmwareIdAddressAssigned;

        /// <summary>
        /// Platform constructors run only after this body completes, so every value here is a
        /// fallback that a derived class may replace. Anything neither sets, such as Mcu_PageSize
        /// or General_Information, keeps the CLR default.
        /// </summary>
        public Settings()
        {
            //
            // MCU
            //
            Mcu_BootWriteMaxSize = 0x80;
            Mcu_PluginPointer = 0x78;
            Mcu_HighByteFirst = true;
            Mcu_PluginPointerSize = 2;
            // Convert.ToUInt16 narrows the uint literal and would throw OverflowException above
            // 65535; 0x870 is also where the first default firmware map starts.
            Mcu_PluginStackBaseAddress = Convert.ToUInt16(0x870u);
            // Must stay at or above BurstProgramming_DefaultPacketAndPaddingSize: with 68 here and
            // 64 below, CheckConstraints passes.
            Mcu_CommunicationBufferSize = 68;
            Mcu_ReadingBufferSize = 64;
            Mcu_MemoryBytesPerRow = 64;
            Mcu_BaudParameter = 921600;
            // With Mcu_BoardIdSize 1 at 0xFE00, the three hardware id bytes follow directly at
            // 0xFE01 to 0xFE03. Mcu_FirmwareIdAddress also resolves to 0xFE01 because it is never
            // assigned here.
            Mcu_HardwareIdAddress = 0xFE01;
            Mcu_BoardIdAddress = 0xFE00;
            Mcu_HardwareIdSize = 3;
            Mcu_BoardIdSize = 1;
            Mcu_InertPluginEntryPoint = 0xFE0E;
            Mcu_SectorSize = 0x10000;
            Mcu_FirmwareIdSize = 8;
            Mcu_EnableRowCompleting = true;
            Mcu_StartupSector = 0;
            General_OperatingBaudRate = 9600;

            //
            // NormalProgramming
            //
            NormalProgramming_EnableVerify = true;
            // Three attempts with 70 between them; the ExtFlash, RAM-write, read and erase retries
            // below use the same pair.
            NormalProgramming_WriteAttempts = 3;
            NormalProgramming_SleepTimeBetweenWriteAttempts = 70;

            //
            // ExtFlashProgramming
            //
            ExtFlashProgramming_EnableVerify = true;
            ExtFlashProgramming_WriteAttempts = 3;
            ExtFlashProgramming_SleepTimeBetweenWriteAttempts = 70;

            //
            // BurstProgramming
            //
            BurstProgramming_EndOfBurstCharacter = 0x30;
            BurstProgramming_EndOfStreamCharacter = 0xC0;
            BurstProgramming_PaddingCharacter = 0x00;
            BurstProgramming_DegeneratePacketCharacter = 0x00;
            BurstProgramming_BaudRate = 230400;
            BurstProgramming_DefaultPacketAndPaddingSize = 64;
            BurstProgramming_ByteTimeMargin = 1;
            BurstProgramming_EnableVerify = true;
            General_EraseMapsBeforeProgramming = true;

            //
            // BootActivation
            //
            BootActivation_RequestPeriod = 20;
            BootActivation_NoAnswerAttempts = 8;
            BootActivation_Timeout = 10000;
            // default() gives the type's own default value rather than a named protocol.
            BootActivation_Protocol = default(BootActivationFrameProtocol);
            BootActivation_SuppressBusEcho = false;
            BootActivation_ForceBootCode = 0x02;
            BootActivation_ForceBootAttempts = 5;
            BootActivation_AnswerTimeout = 50;

            //
            // General
            //
            General_DefaultBoardId = new byte[] { 0xFF };
            General_NullBoardId = 0;
            General_DefaultComPort = 6;
            General_StartupBaudRate = 9600;
            General_ReconnectAfterProgramming = true;
            General_SleepTimeBeforeReconnecting = 1000;
            General_DisableBootActivation = false;
            General_DisableTearDown = false;
            General_RAMWriteAttempts = 3;
            General_SleepTimeBetweenRAMWriteAttempts = 70;
            General_MergingStrategy = SRecordMergingStrategy.Immediate;

            //
            // Reading
            //
            Reading_BlankCheckCharacter = 0xFF;
            Reading_SRecordLength = 19;
            Reading_SRecordHeader = " ";
            Reading_SRecordFormat = SRecordFormatCodes.S3_S7_FORMAT;
            Reading_ReadAttempts = 3;
            Reading_SleepTimeBetweenReadAttempts = 70;

            //
            // Erasing
            //
            Erasing_RangeEraseTimeout = 3000;
            Erasing_RangeEraseAttempts = 3;
            Erasing_SleepTimeBetweenEraseAttempts = 70;

            //
            // Firmware
            //
            Firmware_MemoryMaps = new[]
            {
                new MemoryArea(0x0870, 0x17FF),
                new MemoryArea(0x1860, 0xFDFF),
            };
            Firmware_NoVerificationAreas = new[]
            {
                new MemoryArea(0xFA00, 0xFDC5),
            };

            //
            // Verifying
            //
            Verifying_ReadOnlyPartsCoveredByContents = true;

            // Runs after all other defaults are set; derived constructors then replace plugins by
            // assigning the Plugin_ properties directly.
            DefaultPluginUtility.SetDefaultPlugin(new NullPluginDescriptor(), this);
        }

        /// <summary>
        /// Returns whatever PrettyPrinter produces for this object; it also satisfies the ToString
        /// that ISettings redeclares with new.
        /// </summary>
        public override string ToString()
        {
            return PrettyPrinter.Print(this);
        }

        /// <summary>
        /// The constructor does not call this, so it must run after the platform and any caller
        /// have finished changing values; it throws SettingsException on the first rule broken.
        /// </summary>
        public void CheckConstraints()
        {
            CheckCostraintsOnDefaultPacketAndPaddingSize();
        }

        /// <summary>
        /// Zero is rejected, while a size equal to Mcu_CommunicationBufferSize is allowed: with the
        /// defaults, 64 against 68 passes, while 72 against 68 would throw.
        /// </summary>
        private void CheckCostraintsOnDefaultPacketAndPaddingSize()
        {
            if (BurstProgramming_DefaultPacketAndPaddingSize == 0)
                throw new SettingsException("Failure: the size of the packet together with its padding can't be set to 0.");

            if (BurstProgramming_DefaultPacketAndPaddingSize > Mcu_CommunicationBufferSize)
                throw new SettingsException("Failure: the size of the packet together with its padding can't be greater than buffer communication.");
        }

        //
        // BootActivation
        //
        public ushort BootActivation_RequestPeriod { get; set; }
        public byte BootActivation_NoAnswerAttempts { get; set; }
        public ushort BootActivation_Timeout { get; set; }
        public BootActivationFrameProtocol BootActivation_Protocol { get; set; }
        public bool BootActivation_SuppressBusEcho { get; set; }

        public uint General_OperatingBaudRate { get; set; }

        //
        // NormalProgramming
        //
        public bool NormalProgramming_EnableVerify { get; set; }
        public uint NormalProgramming_WriteAttempts { get; set; }
        public int NormalProgramming_SleepTimeBetweenWriteAttempts { get; set; }

        //
        // ExtFlashProgramming
        //
        public bool ExtFlashProgramming_EnableVerify { get; set; }
        public uint ExtFlashProgramming_WriteAttempts { get; set; }
        public int ExtFlashProgramming_SleepTimeBetweenWriteAttempts { get; set; }

        //
        // BurstProgramming
        //
        public uint BurstProgramming_BaudRate { get; set; }
        public bool BurstProgramming_EnableVerify { get; set; }
        public uint BurstProgramming_DefaultPacketAndPaddingSize { get; set; }

        //
        // MCU
        //
        public uint Mcu_CommunicationBufferSize { get; set; }
        public uint Mcu_ReadingBufferSize { get; set; }
        public uint Mcu_MemoryBytesPerRow { get; set; }
        [HexadecimalRepresentation]
        public uint Mcu_MemoryFirstAddress { get; set; }
        public uint Mcu_BaudParameter { get; set; }
        [HexadecimalRepresentation]
        public uint Mcu_PluginPointer { get; set; }
        public ushort Mcu_PluginPointerSize { get; set; }
        [HexadecimalRepresentation]
        public uint Mcu_InertPluginEntryPoint { get; set; }
        public uint Mcu_SectorSize { get; set; }
        [HexadecimalRepresentation]
        public ushort Mcu_PluginStackBaseAddress { get; set; }
        public uint Mcu_BootWriteMaxSize { get; set; }

        [HexadecimalRepresentation]
        public byte BurstProgramming_PaddingCharacter { get; set; }
        [HexadecimalRepresentation]
        public byte BurstProgramming_EndOfStreamCharacter { get; set; }
        [HexadecimalRepresentation]
        public byte BurstProgramming_EndOfBurstCharacter { get; set; }
        [HexadecimalRepresentation]
        public byte BurstProgramming_DegeneratePacketCharacter { get; set; }
        public uint BurstProgramming_ByteTimeMargin { get; set; }

        public bool General_EraseMapsBeforeProgramming { get; set; }

        [HexadecimalRepresentation]
        public byte BootActivation_ForceBootCode { get; set; }
        public ushort BootActivation_AnswerTimeout { get; set; }
        public byte BootActivation_ForceBootAttempts { get; set; }

        public bool Mcu_HighByteFirst { get; set; }
        /// <summary>
        /// 3000 by default; EDR14N20Settings raises it to 4000.
        /// </summary>
        public uint Erasing_RangeEraseTimeout { get; set; }
        public ushort Mcu_HardwareIdSize { get; set; }
        public ushort Mcu_BoardIdSize { get; set; }
        public ushort Mcu_FirmwareIdSize { get; set; }
        /// <summary>
        /// Never set by this class, so it stays null unless a platform assigns it.
        /// </summary>
        public uint? Mcu_PageSize { get; set; }
        public bool Mcu_EnableRowCompleting { get; set; }
        [HexadecimalRepresentation]
        public ushort Mcu_StartupSector { get; set; }

        //
        // Plugins
        //
        public IPluginDescriptor Plugin_BurstProgramming { get; set; }
        public IPluginDescriptor Plugin_NormalProgramming { get; set; }
        public IPluginDescriptor Plugin_FlashExternalProgramming { get; set; }
        public IPluginDescriptor Plugin_FlashExternalRead { get; set; }
        public IPluginDescriptor Plugin_MoveStack { get; set; }
        public IPluginDescriptor Plugin_Erase { get; set; }
        public IPluginDescriptor Plugin_FlashExternalErase { get; set; }
        public IPluginDescriptor Plugin_Read { get; set; }
        public IPluginDescriptor Plugin_ChangeBaudRate { get; set; }
        public IPluginDescriptor Plugin_Gateway { get; set; }
        public IPluginDescriptor Plugin_Seal { get; set; }

        //
        // Firmware
        //
        [ArrayRepresentation]
        public MemoryArea[] Firmware_MemoryMaps { get; set; }
        [ArrayRepresentation]
        public MemoryArea[] Firmware_NoVerificationAreas { get; set; }

        //
        // General
        //
        public short General_DefaultComPort { get; set; }
        public uint General_StartupBaudRate { get; set; }
        [ArrayRepresentation]
        public byte[] General_DefaultBoardId { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null unless assigned.
        /// </summary>
        [ArrayRepresentation]
        public byte[] General_BoardIdForFirstActivation { get; set; }
        public byte General_NullBoardId { get; set; }
        public int General_SleepTimeBeforeReconnecting { get; set; }
        public bool General_DisableBootActivation { get; set; }
        public bool General_DisableTearDown { get; set; }
        public bool General_ReconnectAfterProgramming { get; set; }
        public uint General_RAMWriteAttempts { get; set; }
        public int General_SleepTimeBetweenRAMWriteAttempts { get; set; }

        // Custom settings are not supported by built-in platforms
        public CustomSettingsDescriptor General_CustomSettings
        {
            // Builds a new descriptor on every read, with empty strings and an empty dictionary,
            // so changes made to a returned descriptor are not kept.
            get
            {
                return new CustomSettingsDescriptor
                {
                    Contents = string.Empty,
                    CustomSettings = new Dictionary<string, string>(),
                    OriginalPath = string.Empty,
                    SettingsType = string.Empty,
                };
            }
            // Assigning null is accepted and ignored; any non-null descriptor throws MITException,
            // so custom settings cannot be supplied through this property.
            set
            {
                if (value != null)
                    throw new MITException("General_CustomSettings cannot be used with this platform");
            }
        }

        public ProductLine General_ProductLine { get; set; }
        public SRecordMergingStrategy General_MergingStrategy { get; set; }

        //
        // Reading
        //
        public byte Reading_BlankCheckCharacter { get; set; }
        public uint Reading_ReadAttempts { get; set; }
        public uint Erasing_RangeEraseAttempts { get; set; }
        public int Reading_SleepTimeBetweenReadAttempts { get; set; }
        public int Erasing_SleepTimeBetweenEraseAttempts { get; set; }
        public byte Reading_SRecordLength { get; set; }
        public string Reading_SRecordHeader { get; set; }
        public SRecordFormatCodes Reading_SRecordFormat { get; set; }

        //
        // Verifying
        //
        public bool Verifying_ReadOnlyPartsCoveredByContents { get; set; }
        /// <summary>
        /// Not assigned by the constructor, so it is false unless a platform sets it.
        /// </summary>
        public bool General_DisableStackMoveOperation { get; set; }
        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        [HexadecimalRepresentation]
        public uint? Mcu_PncAddress { get; set; }
        [HexadecimalRepresentation]
        public uint? Mcu_HardwareIdAddress { get; set; }
        [HexadecimalRepresentation]
        public uint? Mcu_BoardIdAddress { get; set; }

        // Until explicitly assigned, the firmware id shares the hardware id address
        [HexadecimalRepresentation]
        public uint? Mcu_FirmwareIdAddress
        {
            // Once any assignment has happened this returns the stored value, even null. Before
            // that it reads Mcu_HardwareIdAddress live, so a platform that moves the hardware id
            // moves the firmware id too: with the base defaults both give 0xFE01.
            get
            {
                if (m_Mcu_FirmwareIdAddressAssigned)
                    return m_Mcu_FirmwareIdAddress;

                return Mcu_HardwareIdAddress;
            }
            set
            {
                // The flag is set before the value and never cleared, so the fallback cannot be
                // restored once assigned.
                m_Mcu_FirmwareIdAddressAssigned = true;
                m_Mcu_FirmwareIdAddress = value;
            }
        }

        /// <summary>
        /// The base constructor never sets this, so it is null here; derived platforms create it,
        /// and MKE04Settings edits the instance created by EDR14N20Settings.
        /// </summary>
        public ISettingsInfo General_Information { get; set; }
        public MemoryArea General_FirstEraseLastWriteMemoryArea { get; set; }
    }
}
