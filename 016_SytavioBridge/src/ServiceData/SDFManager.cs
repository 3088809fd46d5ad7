using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Motorola;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.ServiceData {
    /// <summary>
    /// This class contains all the logic to manage Service Data File objects.
    /// </summary>
    public class SDFManager {
    /// <summary>
    /// Sentinel meaning "no address configured". The IdDataWritable and HwIdDefined properties test
    /// for it.
    /// </summary>
    private const uint UNDEFINED_ADDRESS = 0xFFFFFFFF;
    private const uint MIN_MAP_ADDRESS = 0x0000;
    /// <summary>
    /// Highest address a map may reach, counting its last byte inclusively.
    /// </summary>
    private const uint MAX_MAP_ADDRESS = 0x3FFFFFFF;
    
    /// <summary>
    /// Upper limit for PageSize / PageRows, enforced in ValidateMapData.
    /// </summary>
    private const ushort MAX_ROW_SIZE = 251;
       
    private const uint MAP_DEF_FL_ROUTINE_ADDR = 0x110;
    private const UInt16 BL_DEF_MAX_WRITE_SIZE = 128;
    private const uint BL_DEF_BAUD_RATE = 115200;
    private const uint BL_DEF_BOOT_ACTIVATION_ADDRESS = 0x58;
    private const UInt16 BL_BOOT_ACTIVATION_VALUE = 0x20;
    private const uint BL_BOOT_VECTOR_ADDRESS = 0xFFFE;

    private const uint MAP_DEF_PL_ENTRY_POINT = 0x194;
    private const uint MAP_DEF_PL_ACTIVATION_ADDRESS = 0x78;
    private const UInt16 PL_DEF_MAX_WRITE_SIZE = 0x80;
    private const UInt16 MAP_DEF_PL_BOOT_ACTIVATION_REQUEST_PERIOD = 20;
    private const UInt16 MAP_DEF_PL_BOOT_ACTIVATION_NO_ANSWER_ATTEMPTS = 10;
    private const UInt16 MAP_DEF_PL_BOOT_ACTIVATION_TIMEOUT = 5000;
    private const UInt16 MAP_DEF_PL_PLUGIN_STACK_BASE_ADDRESS = 0x870;
    private const UInt16 MAP_DEF_PL_FORCE_BOOT_CODE_DAAS = 0x42;
    private const UInt16 MAP_DEF_PL_FORCE_BOOT_CODE_MACS = 0xF4;
    private const UInt16 MAP_DEF_PL_FORCE_BOOT_ATTEMPTS = 5;
    private const UInt16 MAP_DEF_PL_FORCE_BOOT_ANSWER_TIMEOUT = 50;
    private const UInt32 MAP_DEF_PL_ERASE_TIMEOUT = 3000;
    private const UInt32 MAP_DEF_PL_BURST_PROGR_BAUD_RATE = 115200;
    private const UInt32 MAP_DEF_PL_PACKET_AND_PADDING_SIZE = 0x40;
    private const UInt16 MAP_DEF_PL_PADDING_CHARACTER = 0;
    private const UInt16 MAP_DEF_PL_DEGENERATE_PACKET_CHARACTER = 0;
    private const UInt16 MAP_DEF_PL_END_OF_STREAM_CHARACTER = 0xC0;
    private const UInt16 MAP_DEF_PL_END_OF_BURST_CHARACTER = 0x30;
    private const UInt32 MAP_DEF_PL_BYTE_TIME_MARGIN = 1;
    private const UInt32 MAP_DEF_PL_COMMUNICATION_BUFFER_SIZE = 0x44;
    /// <summary>
    /// Used only as the default when BaudParameter is missing. Any value read from the INI file is
    /// kept unchecked.
    /// </summary>
    private const UInt32 MAP_DEF_PL_BAUD_PARAMETER = 921600; // it is suggest to use standard bauds: 921600, 460800, 230400, 115200, 76800, 38400, 19200, 9600
    private const UInt16 MAP_DEF_PL_PLUGIN_POINTER_SIZE = 0x2;
    private const uint MAP_DEF_PL_PNC_ADDRESS = 0xF800;
    private const UInt16 MAP_DEF_PL_RESET_AFTER_PROG_DELAY = 0x514;
    private const uint MAP_DEF_PL_BOOT_INFO_ADDRESS = 0xFE00;

#region Properties definition
        public PIFInterfaces Interfaces;
        public PIFMemMaps Maps;
#endregion

#region DATA_MEMBERS
        private IniFile Ini;
#endregion //DATA_MEMBERS

#region EWM Options
    /// <summary>
    /// Used to store the application programming settings of Plana product line. 
    /// </summary>
    public class EWMAlgoSettings 
    {
        /// <summary>
        /// Determines if program identification data should be written as part of every application programming session.
        /// </summary>
        public bool IdDataWritable 
        {
            get {
                // Writing is enabled by any PNC address other than the sentinel, including 0.
                return ui32PNCAddress != UNDEFINED_ADDRESS;
            }
        }

        /// <summary>
        /// Address where PNC symbol is located inside the EEPROM. The word read is written in EEPROM just before 
        /// rebooting the target.
        /// </summary>
        public uint ui32PNCAddress = UNDEFINED_ADDRESS;
        
        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay = 1500;
    }
#endregion

#region EWM_06 Options
    /// <summary>
    /// Used to store the Brontus application programming settings. 
    /// </summary>
    public class EWM06AlgoSettings 
    {
        /// <summary>
        /// Determines if program identification data should be written as part of every application programming session.
        /// </summary>
        public bool IdDataWritable 
        {
            get {
                return ui32PNCAddress != UNDEFINED_ADDRESS;
            }
        }

        /// <summary>
        /// Address where PNC symbol is located inside the EEPROM. The word read is written in EEPROM just before 
        /// rebooting the target.
        /// </summary>
        public uint ui32PNCAddress = UNDEFINED_ADDRESS;
        
        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay = 1500;
        
        /// <summary>
        /// Address where Hardware ID symbol is located inside the EEPROM. The word read is written in EEPROM just before 
        /// rebooting the target.
        /// </summary>
        public uint ui32HwIDAddress = 0xFFAD;
    }
#endregion

#region EDW1 Options
    /// <summary>
    /// Used to store the EDW1 application programming settings. 
    /// </summary>
    public class EDW1AlgoSettings {
        /// <summary>
        /// Determines if the target hardware verification should take place or not before programming the application. 
        /// </summary>
        public bool bHardwareVerify = false;
        /// <summary>
        /// Determines if the target processor should verify its own programming by calculating a checksum.
        /// </summary>
        public bool bChecksumVerify = true;
        
        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay = 1500;
    }
#endregion

#region EDW05 Options
    /// <summary>
    /// Used to store the EDW05 application programming settings. 
    /// </summary>
    public class EDW05AlgoSettings {
        /// <summary>
        /// Determines if the target processor should verify its own programming by calculating a checksum.
        /// </summary>
        public bool bChecksumVerify = true;
        
        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay = 1500;
    }
#endregion

#region ERF2500 Options
    /// <summary>
    /// Used to store the ERF2500 application programming settings. 
    /// </summary>
    public class ERF2500AlgoSettings
    {
      /// <summary>
      /// MACS addresses are stored in a byte, so 0xFF is the largest accepted value.
      /// </summary>
      public const UInt16 MAX_MACS_ADDRESS = 0xFF;
      public const Int32 MAX_FIRMWARE_ID_LENGTH = 8;

      /// <summary>
      /// Reference to firmware ID recall in Flash, ignore if length is zero.
      /// </summary>
      public String FirmwareID;
        
      /// <summary>
      /// The MACS slave address of the application, used to identify the Module being programmed.
      /// </summary>
      public byte ui8MACSAddress;

      /// <summary>
      /// Determines if the MACSAddress has been set by the user 
      /// </summary>
      public bool bMACSAddressDefined;

      /// <summary>
      /// Address among the programmed data to not be verified. 0 = no skipping.
      /// </summary>
      public uint ui32SkipCheckAddress;
        
      /// <summary>
      /// Number of bytes starting from ui32SkipCheckAddress to not be verified.
      /// </summary>
      public UInt16 ui16SkipCheckSize;
      
      /// <summary>
      /// Memory Map list
      /// </summary>
      public PIFMemMaps Maps;
    }
#endregion

#region ERF2010 Options
    /// <summary>
    /// Used to store the ERF2010 application programming settings. 
    /// </summary>
    public class ERF2010AlgoSettings
    {
        /// <summary>
        /// Determines if critical error data should be written as part of every application programming session.
        /// </summary>
        public bool bCriticalErrDefined;

        /// <summary>
        /// Address where critical error code is located inside EEPROM. The byte is erased before the programming begins
        /// and written back at the end of the operation.
        /// </summary>
        public uint ui32CriticalErrAddress;
        
        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay = 100;
    }
#endregion

#region RNSSB Options
    /// <summary>
    /// Used to store the Application Programming configuration for MCU family devices. 
    /// </summary>
    public class McuAlgorithmSettings 
    {
        /// <summary>
        /// Manufacturer
        /// </summary>
        public Manufacturer Manufacturer = Manufacturer.NOT_DEFINED;
        /// <summary>
        /// Device.
        /// </summary>
        public Sytavio.Bridge.Utilities.Device DeviceName = Sytavio.Bridge.Utilities.Device.NOT_DEFINED;
        /// <summary>
        /// Which programming algorithm to use (customized version of standard GTY algo)
        /// </summary>
        public FR_Algorithm Algorithm = FR_Algorithm.NOT_DEFINED;
        /// <summary>
        /// Communication mode used
        /// </summary>
        public FR_CMode CommunicationMode =  FR_CMode.NOT_DEFINED;
        /// <summary>
        /// Seconds to wait after driving RESET high, before exiting
        /// </summary>
        public uint? ui32RstUp = 0;
        /// <summary>
        /// Seconds to wait after driving RESET low, after initialization
        /// </summary>
        public uint? ui32RstDown = 0;
        /// <summary>
        /// IDCode possibilities to validate
        /// </summary>
        public string[] PossibleIDCodes = new string[1];
        /// <summary>
        /// Value for oscillator frequency in MHz
        /// </summary>
        public uint? ui32Osc_Freq;
        /// <summary>
        /// Value for oscillator divide ratio
        /// </summary>
        public uint? ui32Osc_div;
        /// <summary>
        /// Value for trimming frequency in MHz
        /// </summary>
        public uint? ui32Trim_Freq;
        /// <summary>
        /// Address for trimming data in the target processor
        /// </summary>
        public uint? ui32Trim_Address;
        /// <summary>
        /// EEPROM Start address
        /// </summary>
        public uint? ui32EEPROM_Start_Adresss;
        /// <summary>
        /// EEPROM Size
        /// </summary>
        public uint? ui32EEPROM_Size;
        /// <summary>
        /// Background mode
        /// </summary>
        public BDMMode BackgroundMode = BDMMode.NOT_DEFINED;
        /// <summary>
        /// FLL frequency
        /// </summary>
        public uint? ui32FLL_Osc;
        /// <summary>
        /// Commincation baud rate in bps
        /// </summary>
        public uint? ui32BaudRate;
        /// <summary>
        /// Target voltage.
        /// </summary>
        public uint ui32TargetVoltage;
        /// <summary>
        /// Value for active low vpp control
        /// </summary>
        public uint ui32ClkOut;
        /// <summary>
        /// Seconds to wait before releasing target reset after target vdd applied
        /// </summary>
        public uint ui32PwUp;
        /// <summary>
        /// Seconds to wait before target vdd removed after releasing target reset
        /// </summary>
        public uint ui32PwDown;
    }
#endregion

#region PLANA PRO Options

    /// <summary>
    /// Used to store the Plana Pro Boot Loader application programming settings. 
    /// </summary>
    public class Prometeo_1AlgoSettings
    {
        /// <summary>
        /// Determines if program identification data should be written as part of every application programming session.
        /// </summary>
        public bool IdDataWritable 
        {
            get {
                return ui32PNCAddress != UNDEFINED_ADDRESS;
            }
        }

        /// <summary>
        /// Determines if hardware identification number data (if exist) should be written as part of every application programming session.
        /// </summary>
        public bool HwIdDefined
        {
            get {
                // A hardware ID is considered present only when its address differs from the
                // sentinel.
                return ui32HwIDAddress != UNDEFINED_ADDRESS;
            }
        }

        /// <summary>
        /// Address where PNC symbol is located inside the EEPROM. The word read is written in EEPROM just before 
        /// rebooting the target.
        /// </summary>
        public uint ui32PNCAddress = UNDEFINED_ADDRESS;

        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay = 1500;

        /// <summary>
        /// Address where Hardware ID symbol is located inside the EEPROM.
        /// </summary>
        public uint ui32HwIDAddress = UNDEFINED_ADDRESS;

        /// <summary>
        /// FlashLoader binary to execute in the Target device.
        /// </summary>
        public ISRecord FlashLoader;
        /// <summary>
        /// Routine to execute the Flash Loader program.
        /// </summary>
        public uint ui32FlashLoaderRoutine;
        /// <summary>
        /// Write command dimension accepted by the Boot Loader.
        /// </summary>
        public UInt16 ui16MaxDimWriteBootLoader;
        /// <summary>
        /// Baud rate of the communication between PC and Target device (in the Flash Loader / Boot Loader stage).
        /// </summary>
        public UInt32 ui32BootBaudRate;
        /// <summary>
        /// Address used for the boot activation.
        /// </summary>
        public UInt32 ui32BootActivationAddress;
        /// <summary>
        /// Value used for the boot activation.
        /// </summary>
        public UInt16 ui16BootActivationValue;
        /// <summary>
        /// Address where the boot vector is located.
        /// </summary>
        public UInt32 ui32BootVectorAddress;
    }

#endregion

#region MIT Simple Options

    /// <summary>
    /// Used to store the MIT Simple Devices application programming settings.
    /// </summary>
    public class MITAlgorithmSettings
    {
        /// <summary>
        /// Determines if program identification data should be written as part of every application programming session.
        /// </summary>
        public bool IdDataWritable 
        {
            get {
                return ui32PNCAddress != UNDEFINED_ADDRESS;
            }
        }
        public UInt32 ui32EntryPoint;
        public UInt32 ui32ActivationAddress;
        public UInt16 ui16BootActivationRequestPeriod;
        public UInt16 ui16MaxDimWriteBootLoader;
        public byte ui8NoAnswerAttempts;
        public UInt16 ui16Timeout;
        public byte ui8BoardID;
        public bool bSuppressBusEcho;
        public UInt16 ui16PluginStackBaseAddress;
        public bool bSectorSelect;
        public byte ui8ForceBootCode;
        public byte ui8ForceBootAttempts;
        public UInt16 ui16ForceBootAnswerTimeout;
        public UInt32 ui32EraseTimeout;
        public UInt32 ui32BurstProgrammingBaudRate;
        public bool bEnableVerify;
        public UInt32 ui32DefaultPacketAndPaddingSize;
        public byte ui8PaddingCharacter;
        public byte ui8DegeneratePacketCharacter;
        public byte ui8EndOfStreamCharacter;
        public byte ui8EndOfBurstCharacter;
        public UInt32 ui32ByteTimeMargin;
        public UInt32 ui32CommunicationBufferSize;
        public UInt32 ui32BaudParameter;
        public UInt16 ui16PluginPointerSize;
        /// <summary>
        /// Address where PNC symbol is located inside the EEPROM. The word read is written in EEPROM just before 
        /// rebooting the target.
        /// </summary>
        public UInt32 ui32PNCAddress;
        /// <summary>
        /// The value of the delay in milliseconds is transmitted in the reset request to 
        /// allow a longer boot initialization, when needed. Ignored (should be set to 0) 
        /// when EnableReset = false. To wait about 1.5 seconds, you should specify 1500. 
        /// This delay is in the LSMs boot application and is independent from the MAX delay 
        /// that is by default set to 5 seconds. 
        /// </summary>
        public UInt16 ui16ResetAfterProgrDelay;
        /// <summary>
        /// Address where Boot Info symbol is located inside the EEPROM. The word read is written in EEPROM just before 
        /// rebooting the target.
        /// </summary>
        public UInt32 ui32BootInfoAddress;
    }

#endregion

#region MemoryMap Definition
    public class PIFMemRegion {
        public uint ui32StartAddress;
        public uint ui32StopAddress;
        public bool bMassErase;
        public UInt16 ui16MassEraseDelay;
        public UInt16 ui16MassEraseCode;
    }

    public class PIFMemMap {
        public string MapName;
        /// <summary>
        /// These initial values match the defaults LoadData uses when the keys are missing.
        /// </summary>
        public uint ui32BaseAddress = 0x00008000;
        public uint ui32Size = 0x00008000;
        public uint ui32PageSize = 128;
        public UInt16 ui16PageRows = 2;
        public UInt16 ui16PageEraseTimeout;
        public UInt16 ui16DelayAfterPageErase;
        public bool bEraseAllPagesBeforeWriting;
        public bool bAutomaticPageMode;
        public bool bProgramMode = true;
        public bool bPageMode = true;
        public bool bMassErase;
        public UInt16 ui16MassEraseDelay;
        public UInt16 ui16MassEraseCode;
        public UInt32 ui16CheckTimeout;
        public uint ui32CheckAddress;
        public UInt32 ui16CheckValue = 0xFF;
        public UInt32 ui16CheckSize;
        /// <summary>
        /// Number of non-zero Layout bytes, computed after all regions are read.
        /// </summary>
        public UInt32 ui32Locations;
        /// <summary>
        /// Filled by LoadData: one byte per address, where 1 means the address belongs to some
        /// region.
        /// </summary>
        public byte[] Layout;
        public PIFMemRegions Regions;
    }

    public class PIFInterface {
        public string Protocol;
        public UInt16 ui16SourceAddress = 37;
        public UInt16 ui16DestAddress = 62;
        public string Adapter;
        public UInt32 ui32DefaultBaudRate;
        public UInt32 ui32MaxBaudRate;
        public bool bBigEndian;
        public string Algorithm;

        public SDFManager.EWMAlgoSettings EWMOptions;
        public SDFManager.EWM06AlgoSettings EWM06Options;
        public SDFManager.EDW1AlgoSettings EDW1Options;
        public SDFManager.EDW05AlgoSettings EDW05Options;
        public SDFManager.ERF2500AlgoSettings ERF2500Options;
        public SDFManager.ERF2010AlgoSettings ERF2010Options;
        public SDFManager.McuAlgorithmSettings RNSS_BOptions;
        public SDFManager.Prometeo_1AlgoSettings Prometeo_1Options;
        public SDFManager.MITAlgorithmSettings MitSimpleOptions;
        /// <summary>
        /// To store algorithm settings that don't match the standard way to store them. 
        /// </summary>
        public Dictionary<string, string> CustomSettings;
    }
#endregion

#region PIF List Definition
    public class PIFInterfaces:System.Collections.CollectionBase {
      public void Add(PIFInterface item) {
        this.List.Add(item);
      }
      
      public void Remove(int index) {
        // An out-of-range index is ignored instead of throwing.
        if (index > Count - 1 || index < 0) {
        }
        else {
          List.RemoveAt(index);
        }
      }
      
      public bool Contains(PIFInterface item) {
        return List.Contains(item);
      }
      
      public int IndexOf(PIFInterface item) {
        return List.IndexOf(item);
      }
      
      public void CopyTo(PIFInterface[] array,int index) {
        List.CopyTo(array,index);
      }
      
      public PIFInterface this[int index] {
        get { return (PIFInterface)List[index]; }
        set { List[index] = value; }
      }
    }
#endregion

#region Map List Definition
    public class PIFMemMaps:System.Collections.CollectionBase {
      public void Add(PIFMemMap item) {
        this.List.Add(item);
      }
      
      public void Remove(int index) {
        // An out-of-range index is ignored instead of throwing.
        if (index > Count - 1 || index < 0) {
        }
        else {
          List.RemoveAt(index);
        }
      }
      
      public bool Contains(PIFMemMap item) {
        return List.Contains(item);
      }
      
      public int IndexOf(PIFMemMap item) {
        return List.IndexOf(item);
      }
      
      public void CopyTo(PIFMemMap[] array,int index) {
        List.CopyTo(array,index);
      }
      
      public PIFMemMap this[int index] {
        get { return (PIFMemMap)List[index]; }
        set { List[index] = value; }
      }
    }
#endregion

#region Region List Definition
    public class PIFMemRegions:System.Collections.CollectionBase {
      public void Add(PIFMemRegion item) {
        this.List.Add(item);
      }
      
      public void Remove(int index) {
        // An out-of-range index is ignored instead of throwing.
        if (index > Count - 1 || index < 0) {
        }
        else {
          List.RemoveAt(index);
        }
      }
      
      public bool Contains(PIFMemRegion item) {
        return List.Contains(item);
      }
      
      public int IndexOf(PIFMemRegion item) {
        return List.IndexOf(item);
      }
      
      public void CopyTo(PIFMemRegion[] array,int index) {
        List.CopyTo(array,index);
      }
      
      public PIFMemRegion this[int index] {
        get { return (PIFMemRegion)List[index]; }
        set { List[index] = value; }
      }
    }
#endregion

    /// <summary>
    /// Starts with null collections. They exist only after LoadData has run.
    /// </summary>
    public SDFManager() {
        Reset();
    }

    /// <summary>
    /// Sets the data to be loaded for the SDF Manager instance.
    /// </summary>    
    public SDFReturnCodes LoadData (string DataBuffer, string Platform) {
      SDFReturnCodes ReturnCode = SDFReturnCodes.MEM_MAP_OK;
      try {
        // The whole buffer is encoded as ASCII before parsing.
        ASCIIEncoding aEnc = new ASCIIEncoding();
        Ini = new IniFile(aEnc.GetBytes(DataBuffer));
        
        // The collections are recreated on every load. An early return leaves Interfaces and Maps
        // partly filled, holding only the items read up to the failing one.
        Reset();

        // Start loading the item data
        Interfaces = new PIFInterfaces();
        Maps = new PIFMemMaps();
        int Interfacesindex = 0;
        string SectionName = "Interface";
        // The first section is always named "Interface", and it is read even if absent, falling
        // back to every default. Further sections are "Interface1", "Interface2" and so on, with
        // no "Interface0". Each is read only while its Protocol key exists, so the first missing
        // number ends the list.
        do
        {
          PIFInterface Interfaceitem = new PIFInterface();
          Interfaces.Add(Interfaceitem);
          
          // Protocol and Algorithm are upper-cased, so every later comparison is made against
          // upper-case literals.
          Interfaceitem.Protocol = Ini.ReadSTRINGIniEntry(SectionName,"Protocol", "DAAS").ToUpperInvariant();
          // When the keys are missing, the source address defaults to 62 and the destination to
          // 37.
          Interfaceitem.ui16SourceAddress = Ini.ReadUINT16IniEntry(SectionName, "SourceAddress", 62, true);
          Interfaceitem.ui16DestAddress = Ini.ReadUINT16IniEntry(SectionName, "DestAddress", 37, true);
          Interfaceitem.Adapter = Ini.ReadSTRINGIniEntry(SectionName, "Adapter", "");
          Interfaceitem.ui32DefaultBaudRate = Ini.ReadUINT32IniEntry(SectionName, "DefaultBaudRate", 9600, false);
          Interfaceitem.ui32MaxBaudRate = Ini.ReadUINT32IniEntry(SectionName, "MaxBaudRate", 38400, false);
          Interfaceitem.bBigEndian = Ini.ReadBOOLIniEntry(SectionName, "BigEndian", true);
          Interfaceitem.Algorithm = Ini.ReadSTRINGIniEntry(SectionName,"Algorithm", "").ToUpperInvariant();

          Interfacesindex++;
          SectionName = "Interface" + Interfacesindex.ToString();
        } while (Ini.IniEntryExists(SectionName, "Protocol"));

        int Mapsindex = 0;
        string MapSectionName = "Map0";
        // The Maps section lists Map0, Map1 and so on. Each value is the name of the section
        // holding that map's settings. The list ends at the first missing index, and zero maps is
        // allowed here.
        while (Ini.IniEntryExists("Maps", MapSectionName)) {
          PIFMemMap Mapitem = new PIFMemMap();
          Maps.Add(Mapitem);
          Mapitem.MapName = Ini.ReadSTRINGIniEntry("Maps",MapSectionName,"");
          
          Mapitem.ui32BaseAddress = Ini.ReadUINT32IniEntry(Mapitem.MapName, "BaseAddress", 0x00008000, true);
          Mapitem.ui32Size = Ini.ReadUINT32IniEntry(Mapitem.MapName, "Size", 0x00008000, true);
          Mapitem.ui32PageSize = Ini.ReadUINT32IniEntry(Mapitem.MapName, "PageSize", 128, true);
          Mapitem.ui16PageRows = Ini.ReadUINT16IniEntry(Mapitem.MapName, "PageRows", 2, true);
          Mapitem.ui16PageEraseTimeout = Ini.ReadUINT16IniEntry(Mapitem.MapName, "PageEraseTimeout", 0, false);
          Mapitem.ui16DelayAfterPageErase = Ini.ReadUINT16IniEntry(Mapitem.MapName, "DelayAfterPageErase", 0, false);
          Mapitem.bEraseAllPagesBeforeWriting = Ini.ReadBOOLIniEntry(Mapitem.MapName, "EraseAllPagesBeforeWriting", false);
          Mapitem.bAutomaticPageMode = Ini.ReadBOOLIniEntry(Mapitem.MapName, "AutomaticPageMode", false);
          Mapitem.bProgramMode = Ini.ReadBOOLIniEntry(Mapitem.MapName, "ProgramMode", true);
          Mapitem.bPageMode = Ini.ReadBOOLIniEntry(Mapitem.MapName, "PageMode", true);
          Mapitem.bMassErase = Ini.ReadBOOLIniEntry(Mapitem.MapName, "MassErase", false);
          Mapitem.ui16MassEraseDelay = Ini.ReadUINT16IniEntry(Mapitem.MapName, "MassEraseDelay", 0, false);
          Mapitem.ui16MassEraseCode = Ini.ReadUINT16IniEntry(Mapitem.MapName, "MassEraseCode", 0, true);
          // These three fields have UInt32 type but are filled from 16-bit reads, so their values
          // never exceed 0xFFFF.
          Mapitem.ui16CheckTimeout = Ini.ReadUINT16IniEntry(Mapitem.MapName, "CheckTimeout", 0, false);
          Mapitem.ui32CheckAddress = Ini.ReadUINT32IniEntry(Mapitem.MapName, "CheckAddress", 0, true);
          Mapitem.ui16CheckSize = Ini.ReadUINT16IniEntry(Mapitem.MapName, "CheckSize", 0, false);
          Mapitem.ui16CheckValue = Ini.ReadUINT16IniEntry(Mapitem.MapName, "CheckValue", 0xFF, true);

          // Validation must happen before Layout is allocated, because ui32Size sizes that array.
          // This guarantees a non-zero size and a map end no higher than MAX_MAP_ADDRESS.
          ReturnCode = ValidateMapData(Mapitem);
          if (ReturnCode != SDFReturnCodes.MEM_MAP_OK) {
            return ReturnCode;
          }

          // Layout holds one byte per map address, indexed by offset from the base address.
          // Regions mark their addresses with 1, so overlapping regions mark the same bytes twice
          // but are counted only once below.
          Mapitem.Layout = new byte[Mapitem.ui32Size];
          Mapitem.Regions = new PIFMemRegions();
        
          int RegionIndex = 0;
          // Regions are read as StartAddressN/StopAddressN pairs, starting at N = 0. Reading stops
          // at the first index where either key is missing, so a gap in numbering hides every
          // later region.
          while (Ini.IniEntryExists(Mapitem.MapName, "StartAddress" + RegionIndex.ToString())&& Ini.IniEntryExists(Mapitem.MapName, "StopAddress" + RegionIndex.ToString()))
          {
            UInt32 ui32StartAddress = Ini.ReadUINT32IniEntry(Mapitem.MapName, "StartAddress" + RegionIndex.ToString(), 0, true);
            UInt32 ui32StopAddress = Ini.ReadUINT32IniEntry(Mapitem.MapName, "StopAddress" + RegionIndex.ToString(), 0, true);
            // Both region bounds are inclusive and must lie inside the map. The last valid address
            // is base + size - 1. For example, with base 0x8000 and size 0x8000, a stop of 0xFFFF
            // is accepted and 0x10000 is rejected. ValidateMapData has already rejected size 0, so
            // size - 1 cannot wrap here.
            if ((ui32StartAddress > ui32StopAddress) || (ui32StartAddress < Mapitem.ui32BaseAddress) || (ui32StopAddress > Mapitem.ui32BaseAddress + (Mapitem.ui32Size - 1))) {
              return SDFReturnCodes.MEM_MAP_BAD_REGION_DEFINITION;
            }
            PIFMemRegion RegionEntry = new PIFMemRegion();
            Mapitem.Regions.Add(RegionEntry);

            RegionEntry.ui32StartAddress = ui32StartAddress;
            RegionEntry.ui32StopAddress = ui32StopAddress;
            RegionEntry.bMassErase = Ini.ReadBOOLIniEntry(Mapitem.MapName, "MassErase" + RegionIndex.ToString(), false);
            RegionEntry.ui16MassEraseDelay = Ini.ReadUINT16IniEntry(Mapitem.MapName, "MassEraseDelay" + RegionIndex.ToString(), 0, false);
            RegionEntry.ui16MassEraseCode = Ini.ReadUINT16IniEntry(Mapitem.MapName, "MassEraseCode" + RegionIndex.ToString(), 0, true);

            UInt32 iStartAddress, iStopAddress;
            // Addresses are converted to offsets from the base. Line 726 guarantees start >= base,
            // so these subtractions cannot go below zero.
            iStartAddress = ui32StartAddress - Mapitem.ui32BaseAddress;
            iStopAddress = ui32StopAddress - Mapitem.ui32BaseAddress;
            for (UInt32 i=iStartAddress;i<=iStopAddress; i+=1)
            {
              Mapitem.Layout[i] = 1;
            }
        
            RegionIndex++;
          }
        
          // ui32Locations counts the distinct addresses covered by at least one region. For
          // example, regions 0x8000-0x80FF and 0x8080-0x817F on base 0x8000 give 0x180 locations,
          // not 0x200.
          for (UInt32 i = 0; i < Mapitem.ui32Size; i += 1)
          {
            if (Mapitem.Layout[i] != 0)
            {
              Mapitem.ui32Locations += 1;
            }
          }
          // A map with no region, or whose regions cover nothing, is rejected.
          if (Mapitem.ui32Locations == 0) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
          }

          Mapsindex++;
          MapSectionName = "Map" + Mapsindex.ToString();
        }
        
        // Defines algorithm if not defined
        ReturnCode = DefineAlgorithmIfNecessary(Platform);
      } catch (IniFileException ex) {
        // Only IniFileException is wrapped in SDFException. Any other exception propagates
        // unchanged.
        throw new Sytavio.Bridge.ServiceData.SDFException("Failure while loading Service Data File", ex);
      }

      return ReturnCode;
    }
    
   /// <summary>
   /// Returns the default PNC address for the EWM algorithm on the given platform
   /// </summary>
   /// <param name="PlatformName">The Product</param>
    private uint GetEWMDefaultPNCAddress(string PlatformName)
    {
      uint addr = UNDEFINED_ADDRESS;
      // Platform names are compared exactly after upper-casing. A trailing "*" is part of the
      // literal name, not a wildcard.
      if (PlatformName.ToUpperInvariant() == "EDR1000N")                      // Krypton
      {
          addr = 0x80;
      }
      else if (PlatformName.ToUpperInvariant() == "EDR2000*" || PlatformName.ToUpperInvariant() == "EDR2000")                      // Colombo
      {
          addr = 0x80;
      }
      else if (PlatformName.ToUpperInvariant() == "EDR2000A")                 // Iberia
      {
          addr = 0x80;
      }
      else if (PlatformName.ToUpperInvariant() == "EDR2HEAT")                 // Heatflo
      {
          addr = 0xA0;
      }
      else if (PlatformName.ToUpperInvariant() == "EDR2KEVA")                 // Kevala
      {
          addr = 0xC0;
      } 
      else if (PlatformName.ToUpperInvariant() == "EDR2KEZP")                 // Zappa
      {
          addr = 0xC0;
      } 
      else if (PlatformName.ToUpperInvariant() == "EDR2LACE")                 // Lacerta
      {
          addr = 0xA8;
      }
      else if (PlatformName.ToUpperInvariant() == "EWM1000*" || PlatformName.ToUpperInvariant() == "EWM1000" || PlatformName.ToUpperInvariant() == "EWM1001*" || PlatformName.ToUpperInvariant() == "EWM1001")                 // Diega
      {
          addr = 0x60;
      }
      else if (PlatformName.ToUpperInvariant() == "EWM1000P" || PlatformName.ToUpperInvariant() == "EWM1PLUS")                 // DiegaPLUS
      {
          addr = 0x80;
      }
      else if (PlatformName.ToUpperInvariant() == "EWM2000E")                 // Dalila
      {
          addr = 0x100;
      }
      else if (PlatformName.ToUpperInvariant() == "EWM2000N")                 // Dalila
      {
          addr = 0x100;
      }
      else if (PlatformName.ToUpperInvariant() == "EWM3000N")                 // Dalila
      {
          addr = 0x100;
      }
      else if (PlatformName.ToUpperInvariant() == "EWM3LACE")
      {
          addr = 0xE8;
      }
      return addr;
    }

    /// <summary>
    /// Defines algorithms names for DAAS Interfaces when required
    /// </summary>
    /// <param name="PlatformName">The Product</param>
    private SDFReturnCodes DefineAlgorithmIfNecessary(string PlatformName) {
      foreach (PIFInterface Pifitem in Interfaces) {
        // A default algorithm is chosen only for DAAS interfaces that name none, and the choice
        // depends on how many maps were loaded. Any other map count leaves Algorithm empty, which
        // the next loop reports as MEM_MAP_UNDEFINED_ALGORITHM.
        if (Pifitem.Algorithm.Length == 0 && Pifitem.Protocol.ToUpperInvariant() == "DAAS") {
          // EDW1/EDW2 platforms with two maps get "EDW1". The continue keeps the generic two-map
          // rule below from replacing it with "EWM". With any other map count these platforms fall
          // through to the generic rules.
          if (PlatformName.ToUpperInvariant() == "EDW1----" || PlatformName.ToUpperInvariant() == "EDW2----") {
            if (Maps.Count == 2) {
              Pifitem.Algorithm = "EDW1";
              continue;
            }
          }
          // EDW05 with one map gets "EDW05". Otherwise two maps mean "EWM" and one map means
          // "EWM06".
          if (PlatformName.ToUpperInvariant() == "EDW05---" && Maps.Count == 1) {
            Pifitem.Algorithm = "EDW05";
          } else if (Maps.Count == 2) {
            Pifitem.Algorithm = "EWM";
          } else if (Maps.Count == 1) {
            Pifitem.Algorithm = "EWM06";
          }
        }
      }

      // Once default algorithms evaluated, check if some missing then validate algorithm existance and so on
      foreach (PIFInterface Pifitem in Interfaces) {
        
        Sytavio.RENBETIX.Motorola.ReturnCodes result;
        
        // The first interface that fails any check ends the whole method. Interfaces after it get
        // no options object.
        if (Pifitem.Algorithm.Length == 0) {
          return SDFReturnCodes.MEM_MAP_UNDEFINED_ALGORITHM;
        } else if (Pifitem.Algorithm == "EWM") {
          // The PNC default depends on the platform. Unknown platforms get UNDEFINED_ADDRESS,
          // which makes IdDataWritable false unless the INI sets PNCAddress.
          uint defaultPNCAddress = GetEWMDefaultPNCAddress(PlatformName);
          Pifitem.EWMOptions = new EWMAlgoSettings ();
          Pifitem.EWMOptions.ui32PNCAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"PNCAddress", defaultPNCAddress, true);
          Pifitem.EWMOptions.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm,"ResetAfterProgrDelay", 1500, false);

        } else if (Pifitem.Algorithm == "EWM06" || Pifitem.Algorithm == "EWM06-2" || Pifitem.Algorithm == "BRONTUS") {
          // HwIDAddress is required for this family. Because of this check, the 0xFFAD default on
          // line 880 only applies when the key is present but cannot supply a value.
          if (!Ini.IniEntryExists(Pifitem.Algorithm, "HwIDAddress")) {
            // Missing required parameter for EWM06
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
          }

          Pifitem.EWM06Options = new EWM06AlgoSettings();
          Pifitem.EWM06Options.ui32PNCAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"PNCAddress", UNDEFINED_ADDRESS, true);
          Pifitem.EWM06Options.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ResetAfterProgrDelay", 1500, false);
          Pifitem.EWM06Options.ui32HwIDAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "HwIDAddress", 0xFFAD, true);

        } else if (Pifitem.Algorithm == "EDW1" || Pifitem.Algorithm == "DIVA2") {
          Pifitem.EDW1Options = new EDW1AlgoSettings ();
          Pifitem.EDW1Options.bHardwareVerify = Ini.ReadBOOLIniEntry(Pifitem.Algorithm,"HardwareVerify", false);
          Pifitem.EDW1Options.bChecksumVerify = Ini.ReadBOOLIniEntry(Pifitem.Algorithm,"ChecksumVerify", true);
          Pifitem.EDW1Options.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm,"ResetAfterProgrDelay", 1500, false);

        } else if (Pifitem.Algorithm == "EDW05") {
          Pifitem.EDW05Options = new EDW05AlgoSettings ();
          Pifitem.EDW05Options.bChecksumVerify = Ini.ReadBOOLIniEntry(Pifitem.Algorithm,"ChecksumVerify", true);
          Pifitem.EDW05Options.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ResetAfterProgrDelay", 1500, false);

        } else if (Pifitem.Algorithm == "ERF2500"  || Pifitem.Algorithm == "ERF2001" ||  Pifitem.Algorithm == "ERF500L") {
          Pifitem.ERF2500Options = new ERF2500AlgoSettings();
          Pifitem.ERF2500Options.FirmwareID = Ini.ReadSTRINGIniEntry(Pifitem.Algorithm, "FirmwareID", "");
          // The defined flag comes from whether the key exists, because the read below returns 0
          // when the key is absent. That keeps an explicit 0 distinguishable from a missing
          // address.
          Pifitem.ERF2500Options.bMACSAddressDefined = Ini.IniEntryExists(Pifitem.Algorithm, "MACSAddress");
          UInt16 MACSAddress = Ini .ReadUINT16IniEntry(Pifitem.Algorithm, "MACSAddress", 0x00, true);
          // The MACS address must fit in a byte, and FirmwareID may be at most 8 characters. An
          // empty FirmwareID is allowed.
          if ((MACSAddress > ERF2500AlgoSettings.MAX_MACS_ADDRESS) || (Pifitem.ERF2500Options.FirmwareID.Length > ERF2500AlgoSettings.MAX_FIRMWARE_ID_LENGTH)) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
          }
          // This cast is lossless because values above 0xFF were rejected just above.
          Pifitem.ERF2500Options.ui8MACSAddress = (byte) MACSAddress;
          Pifitem.ERF2500Options.ui32SkipCheckAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "SkipCheckAddress", 0x00, true);
          Pifitem.ERF2500Options.ui16SkipCheckSize = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "SkipCheckSize", 0x00, false);
        } else if (Pifitem.Algorithm == "ERF2010") {
          Pifitem.ERF2010Options = new ERF2010AlgoSettings ();
          // As with MACSAddress, key existence rather than the read value tells whether a critical
          // error address was given.
          Pifitem.ERF2010Options.bCriticalErrDefined = Ini.IniEntryExists(Pifitem.Algorithm, "CriticalErrorAddress");
          Pifitem.ERF2010Options.ui32CriticalErrAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"CriticalErrorAddress", 0x00, true);
          Pifitem.ERF2010Options.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ResetAfterProgrDelay", 100, false);

        } else if (Pifitem.Algorithm == "PROMETEO_1") {
          Pifitem.Prometeo_1Options = new Prometeo_1AlgoSettings ();
          Pifitem.Prometeo_1Options.ui32FlashLoaderRoutine = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"FlashLoaderRoutine", MAP_DEF_FL_ROUTINE_ADDR, true);             
          Pifitem.Prometeo_1Options.ui16MaxDimWriteBootLoader = Ini.ReadUINT16IniEntry(Pifitem.Algorithm,"MaxDimWriteBootLoader", BL_DEF_MAX_WRITE_SIZE, false);
          Pifitem.Prometeo_1Options.ui32BootBaudRate = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"BootBaudRate", BL_DEF_BAUD_RATE, false);
          Pifitem.Prometeo_1Options.ui32BootActivationAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"BootActivationAddress", BL_DEF_BOOT_ACTIVATION_ADDRESS, true);                       
          Pifitem.Prometeo_1Options.ui16BootActivationValue = Ini.ReadUINT16IniEntry(Pifitem.Algorithm,"BootActivationValue", BL_BOOT_ACTIVATION_VALUE, true);
          Pifitem.Prometeo_1Options.ui32BootVectorAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm,"BootVectorAddress", BL_BOOT_VECTOR_ADDRESS, true);
          Pifitem.Prometeo_1Options.ui32PNCAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "PNCAddress", UNDEFINED_ADDRESS, true);
          Pifitem.Prometeo_1Options.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ResetAfterProgrDelay", 1500, false);
          Pifitem.Prometeo_1Options.ui32HwIDAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "HwIDAddress", UNDEFINED_ADDRESS, true);

          // The boot activation value must fit in a byte. The boot baud rate must be one of the
          // listed standard rates; for example, 57600 passes and 921600 is rejected.
          if ((Pifitem.Prometeo_1Options.ui16BootActivationValue > 0xFF) ||
            (Pifitem.Prometeo_1Options.ui32BootBaudRate != 9600 && Pifitem.Prometeo_1Options.ui32BootBaudRate != 19200 && Pifitem.Prometeo_1Options.ui32BootBaudRate != 38400 &&
             Pifitem.Prometeo_1Options.ui32BootBaudRate != 57600 && Pifitem.Prometeo_1Options.ui32BootBaudRate != 76800 && Pifitem.Prometeo_1Options.ui32BootBaudRate != 115200 &&
             Pifitem.Prometeo_1Options.ui32BootBaudRate != 230400)
            ) {
            // Bad map
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
          }
          // The flash loader image comes from the INI file, not from an algorithm key. It is
          // parsed as an S-record, and any result other than READ_DATA_OK rejects the file.
          if (Ini.FlashLoaderProgram == null || Ini.FlashLoaderProgram.Length <= 0) {
            // Missing flash loader
            return SDFReturnCodes.MEM_MAP_MISSING_FLASH_LOADER;
          }
          Pifitem.Prometeo_1Options.FlashLoader = new SimpleSRecord();
          result = Pifitem.Prometeo_1Options.FlashLoader.LoadData(Ini.FlashLoaderProgram);
          if (result != ReturnCodes.READ_DATA_OK) {
            // Bad FlashLoader
            return SDFReturnCodes.MEM_MAP_BAD_FLASH_LOADER_FORMAT;
          }
        
        } else if (Info.HasMatchingSettings(Pifitem.Algorithm)) {
          // Generic read for algorithm settings
          Pifitem.CustomSettings = Ini.GetSection(Pifitem.Algorithm);
        
        } else if (Info.IsSupportedAlgorithm(Sytavio.MIT.Interfaces.Utilities.ProductLine.FabricCare, Pifitem.Algorithm)) {
          Pifitem.MitSimpleOptions = new MITAlgorithmSettings();
          Pifitem.MitSimpleOptions.ui32EntryPoint = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "PluginEntryPoint", MAP_DEF_PL_ENTRY_POINT, true);
          Pifitem.MitSimpleOptions.ui32ActivationAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "PluginActivationAddress", MAP_DEF_PL_ACTIVATION_ADDRESS, true);
          Pifitem.MitSimpleOptions.ui16BootActivationRequestPeriod = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "BootActivationRequestPeriod", MAP_DEF_PL_BOOT_ACTIVATION_REQUEST_PERIOD, false);
          Pifitem.MitSimpleOptions.ui16MaxDimWriteBootLoader = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "MaxDimWriteBootLoader", PL_DEF_MAX_WRITE_SIZE, false);
          
          // The no-answer attempt count may be at most twice the default, 2 * 10 = 20. This check
          // also keeps the byte cast below lossless.
          UInt32 tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "BootActivationNoAnswerAttempts", MAP_DEF_PL_BOOT_ACTIVATION_NO_ANSWER_ATTEMPTS, false);
          if (tempData > MAP_DEF_PL_BOOT_ACTIVATION_NO_ANSWER_ATTEMPTS * 2) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }
          Pifitem.MitSimpleOptions.ui8NoAnswerAttempts = (byte)tempData;
          
          Pifitem.MitSimpleOptions.ui16Timeout = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "BootActivationTimeout", MAP_DEF_PL_BOOT_ACTIVATION_TIMEOUT, false);
          
          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "BootActivationBusMode", 0, false);
          // Any non-zero bus mode turns on echo suppression.
          Pifitem.MitSimpleOptions.bSuppressBusEcho = (tempData == 0) ? false : true;
          
          // Board ID defaults to 0xFF and must fit in a byte.
          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "BootActivationBoardID", 0xFF, true);
          if (tempData > 0xFF) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }
          Pifitem.MitSimpleOptions.ui8BoardID = (byte)tempData;

          Pifitem.MitSimpleOptions.ui16PluginStackBaseAddress = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "PluginStackBaseAddress", MAP_DEF_PL_PLUGIN_STACK_BASE_ADDRESS, true);

          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "SectorSelect", 0, false);
          Pifitem.MitSimpleOptions.bSectorSelect = (tempData == 0) ? false : true;

          Pifitem.MitSimpleOptions.ui16ForceBootAnswerTimeout = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ForceBootAnswerTimeout", MAP_DEF_PL_FORCE_BOOT_ANSWER_TIMEOUT, false);
          Pifitem.MitSimpleOptions.ui32EraseTimeout = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "EraseTimeout", MAP_DEF_PL_ERASE_TIMEOUT, false);

          // The bus mode selects the default force boot code. It also decides whether the attempt
          // count comes from the INI file, where it must be 1 to 255, or is fixed at 1.
          if (Pifitem.MitSimpleOptions.bSuppressBusEcho) {
            tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ForceBootCode", MAP_DEF_PL_FORCE_BOOT_CODE_MACS, true);
            if (tempData > 0xFF) {
              return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
            }
            Pifitem.MitSimpleOptions.ui8ForceBootCode = (byte)tempData;

            tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ForceBootAttempts", MAP_DEF_PL_FORCE_BOOT_ATTEMPTS, false);
            if ((tempData == 0) || (tempData > 0xFF)) {
              return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
            }
            Pifitem.MitSimpleOptions.ui8ForceBootAttempts = (byte)tempData;
          }
          else {
            tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ForceBootCode", MAP_DEF_PL_FORCE_BOOT_CODE_DAAS, true);
            if (tempData > 0xFF) {
              return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
            }
            Pifitem.MitSimpleOptions.ui8ForceBootCode = (byte)tempData;

            // ui8ForceBootAttempts has to be '1' for 'bSuppressBusEcho == false' mode!
            Pifitem.MitSimpleOptions.ui8ForceBootAttempts = 1;
          }

          Pifitem.MitSimpleOptions.ui32BurstProgrammingBaudRate = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "BurstProgrammingBaudRate", MAP_DEF_PL_BURST_PROGR_BAUD_RATE, false);
          
          // Verification is on by default. Only an explicit 0 turns it off.
          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "EnableVerify", 1, false);
          Pifitem.MitSimpleOptions.bEnableVerify = (tempData == 0) ? false : true;

          Pifitem.MitSimpleOptions.ui32DefaultPacketAndPaddingSize = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "DefaultPacketAndPaddingSize", MAP_DEF_PL_PACKET_AND_PADDING_SIZE, false);
          
          // Each framing character must fit in a byte, so values above 0xFF are rejected before
          // the cast.
          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "PaddingCharacter", MAP_DEF_PL_PADDING_CHARACTER, true);
          if (tempData > 0xFF ) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }
          Pifitem.MitSimpleOptions.ui8PaddingCharacter = (byte)tempData;
          
          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "DegeneratePacketCharacter", MAP_DEF_PL_DEGENERATE_PACKET_CHARACTER, true);
          if (tempData > 0xFF ) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }
          Pifitem.MitSimpleOptions.ui8DegeneratePacketCharacter = (byte)tempData;
          
          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "EndOfStreamCharacter", MAP_DEF_PL_END_OF_STREAM_CHARACTER, true);
          if (tempData > 0xFF ) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }
          Pifitem.MitSimpleOptions.ui8EndOfStreamCharacter = (byte)tempData;

          tempData = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "EndOfBurstCharacter", MAP_DEF_PL_END_OF_BURST_CHARACTER, true);
          if (tempData > 0xFF ) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }
          Pifitem.MitSimpleOptions.ui8EndOfBurstCharacter = (byte)tempData;

          Pifitem.MitSimpleOptions.ui32ByteTimeMargin = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "ByteTimeMargin", MAP_DEF_PL_BYTE_TIME_MARGIN, false);
          Pifitem.MitSimpleOptions.ui32CommunicationBufferSize = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "CommunicationBufferSize", MAP_DEF_PL_COMMUNICATION_BUFFER_SIZE, false);
          Pifitem.MitSimpleOptions.ui32BaudParameter = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "BaudParameter", MAP_DEF_PL_BAUD_PARAMETER, false);

          Pifitem.MitSimpleOptions.ui16PluginPointerSize = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "PluginPointerSize", MAP_DEF_PL_PLUGIN_POINTER_SIZE, false);
          Pifitem.MitSimpleOptions.ui32PNCAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "PNCAddress", MAP_DEF_PL_PNC_ADDRESS, true);
          Pifitem.MitSimpleOptions.ui16ResetAfterProgrDelay = Ini.ReadUINT16IniEntry(Pifitem.Algorithm, "ResetAfterProgrDelay", MAP_DEF_PL_RESET_AFTER_PROG_DELAY, false);
          Pifitem.MitSimpleOptions.ui32BootInfoAddress = Ini.ReadUINT32IniEntry(Pifitem.Algorithm, "BootInformationAddress", MAP_DEF_PL_BOOT_INFO_ADDRESS, true);

          // data items validation
          if ((Pifitem.MitSimpleOptions.ui16BootActivationRequestPeriod < 5) || // just minimal validation
              (Pifitem.MitSimpleOptions.ui16BootActivationRequestPeriod > 0x64) ||
              (Pifitem.MitSimpleOptions.ui16Timeout < 100)) {
            return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;            
          }

        } else if (Pifitem.Algorithm == "PC3") {
          Pifitem.CustomSettings = Ini.GetSection(Pifitem.Algorithm);
        }
      }

      return SDFReturnCodes.MEM_MAP_OK;
    }
 
    /// <summary>
    /// Determines the ID codes to try: the ID code defined in the INI file first, followed by the
    /// default ID codes that differ from it.
    /// </summary>
    /// <param name="iniIDCode">The ID code defined in the INI file</param>
    /// <returns>The ID Code collection to use</returns>
    private string[] GetIDCodes (string iniIDCode) {
      // Candidate ID codes, in order. The INI value always comes first. Each default follows only
      // if it differs from the INI value, so duplicates are removed. For example, if the INI value
      // equals the second default, the result is {ini, first default, third default}: three
      // entries, not four.
      string[] Defaults = { "00000000000000", "53494D50534F4E", "494E445445414D" };

        System.Collections.ArrayList alIDCodes = new System.Collections.ArrayList();
        alIDCodes.Add(iniIDCode);
        for(int j=0; j<Defaults.Length; j++) {
          if(iniIDCode != Defaults[j])
            alIDCodes.Add(Defaults[j]);
        }

        string [] cds = new string[alIDCodes.Count];
        for(int i=0; i<alIDCodes.Count; i++)
          cds[i] = (string)alIDCodes[i];
        return cds;
    }

    /// <summary>
    /// Validates the memory map definition.
    /// </summary>
    /// <param name="MapItem">The memory map to validate</param>
    private SDFReturnCodes ValidateMapData (PIFMemMap MapItem) {
      // For an unsigned size this is the same as size == 0.
      if (MapItem.ui32Size <= 0) {
        return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
      } 
      // The inclusive last address must not exceed MAX_MAP_ADDRESS. For example, base 0x8000 with
      // size 0x8000 ends at 0xFFFF.
      if (MapItem.ui32BaseAddress + MapItem.ui32Size - 1 > MAX_MAP_ADDRESS) {
        return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
      } 
      // A page must split into a whole number of rows. The zero checks come first because they
      // guard the modulo and the division.
      if (MapItem.ui32PageSize == 0 || MapItem.ui16PageRows == 0 || (MapItem.ui32PageSize % MapItem.ui16PageRows != 0)) {
        return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
      } 
      // The row size is the page size divided by the number of rows. For example, 128 / 2 = 64 is
      // accepted, while 512 / 2 = 256 exceeds 251 and is rejected.
      if ((MapItem.ui32PageSize / MapItem.ui16PageRows) > MAX_ROW_SIZE) {
        return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
      } 
      // The check size and check value must each fit in a byte.
      if (MapItem.ui16CheckSize > 255) {
        return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
      } 
      if (MapItem.ui16CheckValue > 255) {
        return SDFReturnCodes.MEM_MAP_BAD_MAP_DEFINITION;
      } 

      return SDFReturnCodes.MEM_MAP_OK;
    }

    /// <summary>
    /// Resets a SDF Manager instance.
    /// </summary>
    private void Reset() {
        Interfaces = null;
        Maps = null;
    }

    /// <summary>
    /// Converts one char per byte. Convert.ToByte throws OverflowException for any character above
    /// 255.
    /// </summary>
    private byte[] stringToByteArray(string str) {
      char[] charArray = str.ToCharArray();
      byte[] data = new byte[charArray.Length];

      for (int i = 0; i < charArray.Length; i++)
        data[i] = Convert.ToByte(charArray[i]);

      return data;
    }

    /// <summary>
    /// Returns the content of DLL SDATA key, if needed
    /// </summary>
    public string GetMitDllSerialization() {
      // Ini is set only by LoadData. Calling this method earlier dereferences null.
      return Ini.MitDllSerialization;
    }
  }
}
