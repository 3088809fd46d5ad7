namespace Sytavio.Bridge.Algorithms.FabricCare
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;

    using Sytavio.RENBETIX.SRec;

    using Sytavio.RENBETIX.Daas;
    using Sytavio.Bridge.Protocols;
    using Sytavio.Bridge.ServiceData;
    using Sytavio.Bridge.Utilities;

    using Sytavio.MIT.Components.DynamicLoading;

    using Sytavio.MIT.Utilities;
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Utilities;

    using ObjectFactory = Sytavio.MIT.ObjectFactory;



    /// <summary>
    /// Implements the AbstractAlgorithm class.
    /// </summary>
    public class BaseAlgorithm : AbstractAlgorithm
    {
        /// <summary>
        /// Time between two following break of communication.
        /// </summary>
        private const int BREAK_COMM_TIME = 2000;

        /// <summary>
        /// Max num of char that correspond to the HW Id.
        /// </summary>
        private const int HW_ID_SIZE = 3;

        /// <summary>
        /// Maximum baud rate used for verify.
        /// </summary>
        private const uint MAX_BR_VER = 115200u;

        /// <summary>
        /// Name of the log file.
        /// </summary>
        private readonly string LogFileName;

        /// <summary>
        /// Programming protocol object.
        /// </summary>
        private readonly Protocols.DaasProtocol Protocol;

        /// <summary>
        /// Flag to erase memory before programming on/off.
        /// </summary>
        private readonly bool? bEraseMemoryBeforeProgramming;

        /// <summary>
        /// Operations log flag.
        /// </summary>
        private readonly bool bLogOperations;

        /// <summary>
        /// Full set of S-Records to be programmed.
        /// </summary>
        private SimpleSRecord FLASHData;

        /// <summary>
        /// Algorithm object provided by the MIT Library for programming the product.
        /// </summary>
        private IProgrammingAlgorithm programmingAlgo;

        /// <summary>
        /// Method caller object for dynamic invocations.
        /// </summary>
        private IMethodCaller caller;

        /// <summary>
        /// Assembly collector for dynamic instantiation.
        /// </summary>
        private IAssemblyCollector collector;

        /// <summary>
        /// Type instantiator for dynamic instantiation.
        /// </summary>
        private ITypeInstantiator typeInstantiator;

        /// <summary>
        /// Model code of the connected product.
        /// </summary>
        private string hardwareID;

        /// <summary>
        /// Synchronous logger for the MIT library.
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// Settings object provided by the MIT Library.
        /// </summary>
        private ISettings settings;

        /// <summary>
        /// Maximum board rate to use for programming SOs.
        /// </summary>
        private uint ui32MaxBRForVerify = MAX_BR_VER;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseAlgorithm" /> class.
        /// </summary>
        /// <param name="CommunicationProtocol">Product communication protocol.</param>
        /// <param name="i32ExtraMemCheckCoverage">Enable extra memory check.</param>
        /// <param name="bSkipVerify">Disable verify after programming.</param>
        /// <param name="bStoreIdData">Enable board Id. data programming.</param>
        /// <param name="bEraseMemory">Erase memory before programming flag.</param>
        /// <param name="bLog">Operations log enable flag.</param>
        /// <param name="logFileName">name of the log file.</param>
        /// <param name="algorithmName">Name of the algorithm (CxKay, Prometeo...).</param>
        /// <param name="sdfFactory">SDFManager retrieval functionality.</param>
        public BaseAlgorithm(Protocols.AbstractProtocol CommunicationProtocol, int i32ExtraMemCheckCoverage, bool bSkipVerify, bool bStoreIdData, bool? bEraseMemory, bool bLog, string logFileName, string algorithmName, ISDFFactory sdfFactory)
            : base(sdfFactory)
        {
            if (CommunicationProtocol == null || !(CommunicationProtocol is DaasProtocol))
            {
                throw new BridgeException(this.SelRecord, "Bad communication protocol.");
            }

            this.AlgorithmName = algorithmName;
            this.Protocol = (DaasProtocol)CommunicationProtocol;

            // Coverage above 100 is clamped to 100, and lower values are kept as they are. Zero or
            // less disables the extra memory verify and the fast-rate connection in
            // QuickConfigurationCheck.
            this.i32ExtraVerifyCoverage = (i32ExtraMemCheckCoverage > 100) ? 100 : i32ExtraMemCheckCoverage;

            // Firmware is always replaced, even when the board already reports the expected ID.
            this.bReplaceFWAnyway = true;
            
            this.bVerifyAfterProgram = !bSkipVerify;
            this.bProgramIdData = bStoreIdData;

            this.bLogOperations = bLog;
            this.LogFileName = logFileName;
            this.bEraseMemoryBeforeProgramming = bEraseMemory;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Load and initialize the objects utilized for Burst Programming.
        /// </summary>
        /// <param name="thisSDF">The current SDF.</param>
        private void InitializeBurstProgrammingObjects(SDFManager thisSDF)
        {
            // specific Platform setting and Algo are retrieved, we can create the other objects
            this.logger = ObjectFactory.Instance().Instantiate<ILogger>();

            this.collector = new AssemblyCollector(new TypeCollector(), new TypeGrouper(), new TypeMatcher());
            this.typeInstantiator = InstantiatorFactory.GetInstance();

            // will be platform specific
             string mitPlatform = Info.GetMitPlatform(ProductLine.FabricCare, this.AlgorithmName);
             // PROMETEO_2 uses the Prometeo MIT platform whatever Info returns.
             if (this.AlgorithmName == "PROMETEO_2")
             {
                 mitPlatform = "Prometeo";
             }

            string serialization = null;
            try
            {
                serialization = thisSDF.GetMitDllSerialization();
            }
            catch (IniFileException ex)
            {
                throw new BridgeException("Failure while getting Burst Programming DLL serialization", ex);
            }

            this.settings = null;
            this.programmingAlgo = null;

            // A serialization entry only produces a warning. The local DLLs are used either way.
            if (!string.IsNullOrEmpty(serialization))
            {
                this.logger.Log(LogLevel.Concise, "WARNING: Serialized DLLs are no more supported.");
            }

            // Instantiation errors are only logged here. The SetupCompleted check below turns any
            // missing object into a single BridgeException.
            try
            {
                if (!this.SetupCompleted())
                {
                    this.logger.Log(LogLevel.Concise, "Using Settings and DefaultProgramming from local DLLs with platform {0}...", mitPlatform);

                    IObjectFactory of = ObjectFactory.Instance();
                    this.settings = of.InstantiateSettings(mitPlatform);
                    // The algorithm is built from the settings just created, in burst-only mode.
                    this.programmingAlgo = of.InstantiateAlgorithm(this.settings, ProgrammingMode.Burst);                    
                }
            } 
            catch (Exception e)
            {
                
                this.logger.Log(LogLevel.Concise, "Failure while instantiating classes from the local DLLs");
                this.logger.Log(LogLevel.Concise, "Exception Message: {0}", e.Message);
            }

             if (!this.SetupCompleted())
             {
                 throw new BridgeException(string.Format("Impossible to find programming algorithm and settings for platform {0}. Check platform name!", mitPlatform));
             }
        }

        /// <summary>
        /// Returns true if everything is ready to program.
        /// </summary>
        /// <returns>True if the algorithm is ready.</returns>
        private bool SetupCompleted()
        {
            return (this.settings != null && this.programmingAlgo != null);
        }

        /// <summary>
        /// The use of TypePairs is not supported any more!
        /// </summary>
        /// <param name="platform">name of the platform to instantiate.</param>
        private void Instantiate(string platform)
        {
            TypePair show = this.collector.GetAlgorithmAndSettings(platform, ProgrammingMode.Burst);

            if (show != null)
            {
                this.settings = this.typeInstantiator.Instantiate(show.sett_type) as ISettings;
                this.programmingAlgo = this.typeInstantiator.Instantiate(show.algo_type, this.settings, this.logger) as IProgrammingAlgorithm;
            }
        }

        /// <summary>
        /// Create and configure the programming objects.
        /// </summary>
        /// <param name="thisSDF">SDF for the current product.</param>
        private void CreateAnInitializeProgrammingItems(SDFManager thisSDF)
        {
            this.caller = new MethodCaller();

            this.InitializeBurstProgrammingObjects(thisSDF);

            #region Mapping SDF Settings

            this.caller.SetProperty(this.settings, "General_DefaultComPort", this.Protocol.Port);

            // get the parser for the argh thingie
            SDFSettingsMapper mapper = new SDFSettingsMapper(ObjectFactory.Instance().Instantiate<IArgumentsParser>());

            // map the settings objects from the SDF file
            mapper.Map(thisSDF, this.bEraseMemoryBeforeProgramming, this.settings);
            #endregion

            // Limits are applied after the SDF mapping, so rates coming from the SDF are clamped
            // too.
            this.ApplyBaudrateLimits();

            // The translator is registered on every call of this method.
            this.Protocol.RegisterEventTranslator(new ProgrammingEventTranslator(this.programmingAlgo));
        }

        /// <summary>
        /// Verify the applied board rate is lower than the max one.
        /// </summary>
        private void ApplyBaudrateLimits()
        {
            // The property is unboxed as uint. A setting of another type makes this cast throw.
            uint ui32BaudRate = (uint)this.caller.GetProperty(this.settings, "General_OperatingBaudRate");

            // override the baud rates, so the limit applies also for burst programming
            if (ui32BaudRate > this.MaximumCommunicationSpeed)
            {
                this.caller.SetProperty(this.settings, "General_OperatingBaudRate", this.MaximumCommunicationSpeed);
            }

            ui32BaudRate = (uint)this.caller.GetProperty(this.settings, "BurstProgramming_BaudRate");

            if (ui32BaudRate > this.MaximumCommunicationSpeed)
            {
                this.caller.SetProperty(this.settings, "BurstProgramming_BaudRate", this.MaximumCommunicationSpeed);
            }
        }

        /// <summary>
        /// Check if the information provided in the SDF object is correct.
        /// </summary>
        private void CheckSDFInformation()
        {
            // The SDF must describe exactly one big-endian interface and one memory map with
            // program and page mode set. The rest of the class indexes element 0 without further
            // checks.
            if (this.ServiceDataFile.Interfaces.Count != 1)
            {
                // The selection is cleared before throwing, so a failed check leaves no record
                // selected.
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad number of interfaces in the Programming Information File.");
            }

            if (this.ServiceDataFile.Interfaces[0].MitSimpleOptions == null)
            {
                // Verify that Internal Algo and Settings supports this product.
                if (!Sytavio.Bridge.Utilities.Info.HasMatchingSettings(this.AlgorithmName))
                {
                    throw new BridgeException(this.SelRecord, "Mit.Algorithm options not available in the SDF data.");
                }
            }

            if (!this.ServiceDataFile.Interfaces[0].bBigEndian)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Big-endian flag not set in the Programming Information File.");
            }

            if (this.ServiceDataFile.Maps.Count != 1)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad number of maps in the Programming Information File.");
            }

            if (!this.ServiceDataFile.Maps[0].bProgramMode || !this.ServiceDataFile.Maps[0].bPageMode)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad flag values for the internal memory bank in the Programming Information File.");
            }
        }

        /// <summary>
        /// Check if the information retrieved from the Firmware File is correct.
        /// </summary>
        private void CheckFirmwareInformation()
        {
            // Firmware, MCF and CCF files must all target memory bank 0, which is the only bank
            // this class verifies.
            if (this.HexFile.MemoryBank != 0)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad memory bank in the Firmware File.");
            }
        }

        /// <summary>
        /// Check if the information retrieved from the Machine Configuration File is correct.
        /// </summary>
        private void CheckPNCInformation()
        {
            if (this.MCFFile.MemoryBank != 0)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad memory bank in the Machine Configuration File.");
            }
        }

        /// <summary>
        /// Check if the information retrieved from the Basic Configuration File is correct.
        /// </summary>
        private void CheckBMInformation()
        {
            if (this.CCFFile.MemoryBank != 0)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad memory bank in the Basic Configuration File.");
            }

            // The basic configuration file must contain exactly as many data records as its
            // program entry value.
            if (this.CCFFile.DataRecords != this.CCFFile.ProgramEntry)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad number of data records in the Basic Configuration File.");
            }
        }

        /// <summary>
        /// Update SRecords to be programmed into the product.
        /// </summary>
        /// <param name="verifyOnly">indicate if we are in verify only mode.</param>
        private void LoadRecord(bool verifyOnly)
        {
            // The support files must be loaded before the checks below, because those checks read
            // their memory banks and record counts.
            base.LoadRecord(true);

            this.CheckSDFInformation();
            this.CheckFirmwareInformation();
            this.CheckPNCInformation();
            this.CheckBMInformation();

            // The firmware code of the selected row becomes the ID that QuickConfigurationCheck
            // later compares against the board.
            this.ExpectedFirmwareIDAfterProgramming = this.SelRecord.FirmwareCode;
            // The programming objects are created only once. RecordSelection has already created
            // them, so a later load reuses the same settings and algorithm.
            if (this.caller == null)
            {
                this.CreateAnInitializeProgrammingItems(this.ServiceDataFile);
            }

            // SRecords are loaded (CTI.SRec objects) and merged for programming
            this.FLASHData = this.MCFFile + this.CCFFile;
            this.FLASHData += this.HexFile;

            if (this.FLASHData == null)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Error merging support files.");
            }

            // The flag is reset on every load, so it is true only after this load injected the
            // identification bytes.
            this.bIdDataProgrammed = false;

            if (this.bProgramIdData)
            {
                uint? pncAddress;
                pncAddress = null;

                if (this.ServiceDataFile.Interfaces[0].MitSimpleOptions == null)
                {
                    // If ServiceDataFile.Interfaces[0].MitSimpleOptions == null then it has been tested at the beginning of the program that GetMatchingSettings(AlgorithmName) != null
                    Trace.Assert(Sytavio.Bridge.Utilities.Info.HasMatchingSettings(this.AlgorithmName));
                    // With no MIT simple options in the SDF, the PNC address comes from the MIT
                    // settings. A null result leaves pncAddress empty, and then no identification
                    // data is written.
                    pncAddress = this.caller.GetProperty(this.settings, "Mcu_PncAddress") as uint?;
                }
                else if (this.ServiceDataFile.Interfaces[0].MitSimpleOptions.IdDataWritable)
                {
                    // The address from the SDF is used only when it marks the ID data as writable.
                    // Otherwise pncAddress stays null and the block is neither injected nor
                    // skipped.
                    pncAddress = this.ServiceDataFile.Interfaces[0].MitSimpleOptions.ui32PNCAddress;
                }
                    
                if (pncAddress.HasValue)
                {
                    uint idds = pncAddress.Value;

                    if (!verifyOnly)
                    {
                        // Convert.ToInt32 and Convert.ToByte throw if PNC or ELC is not numeric or
                        // is out of range. An ELC above 255 fails here, before any byte is
                        // injected.
                        int pnc = Convert.ToInt32(this.SelRecord.PNC);
                        byte elc = Convert.ToByte(this.SelRecord.ELC);

                        // this WILL be big-endian
                        byte data = (byte)(pnc >> 24);
                        // The identification block is nine bytes starting at idds, written most
                        // significant byte first: PNC at idds..idds+3, ELC at idds+4, serial
                        // number at idds+5..idds+8. For example, PNC 0x12345678 gives 12 34 56 78
                        // at idds..idds+3.
                        this.FLASHData.Inject(idds, data);
                        data = (byte)(pnc >> 16);
                        this.FLASHData.Inject(idds + 1, data);
                        data = (byte)(pnc >> 8);
                        this.FLASHData.Inject(idds + 2, data);
                        data = (byte)pnc;
                        this.FLASHData.Inject(idds + 3, data);

                        this.FLASHData.Inject(idds + 4, elc);

                        // The serial number takes the same big-endian order as the PNC. For
                        // example, 0x00010203 gives 00 01 02 03 at idds+5..idds+8.
                        data = (byte)(this.SerialNumber >> 24);
                        this.FLASHData.Inject(idds + 5, data);
                        data = (byte)(this.SerialNumber >> 16);
                        this.FLASHData.Inject(idds + 6, data);
                        data = (byte)(this.SerialNumber >> 8);
                        this.FLASHData.Inject(idds + 7, data);
                        data = (byte)this.SerialNumber;
                        this.FLASHData.Inject(idds + 8, data);

                        this.bIdDataProgrammed = true;
                    }
                    else
                    {
                        // verify only? skip the values
                        this.FLASHData.Skip(idds);
                        // In verify-only mode the same nine addresses are skipped rather than
                        // injected, so the board-specific identification bytes are not compared
                        // against the merged data. Keep this address list in step with the Inject
                        // calls above.
                        this.FLASHData.Skip(idds + 1);
                        this.FLASHData.Skip(idds + 2);
                        this.FLASHData.Skip(idds + 3);
                        this.FLASHData.Skip(idds + 4);

                        this.FLASHData.Skip(idds + 5);
                        this.FLASHData.Skip(idds + 6);
                        this.FLASHData.Skip(idds + 7);
                        this.FLASHData.Skip(idds + 8);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the algorithm; nothing to do on this platform.
        /// </summary>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Check that the dataset records are compatible with the product.
        /// </summary>
        /// <param name="ds">Dataset read from the SO.</param>
        /// <param name="initialSDF">required service data file compatible with the OC.</param>
        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            if (initialSDF == null)
            {
                throw new BridgeException(this.SelRecord, "Bad SDF object reference.");
            }

            foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
            {
                // Each row is loaded in verify-only mode, so identification bytes are skipped and
                // the board is never touched. Loading fails on the first row that does not
                // validate, and SelRecord is left null afterwards.
                this.SelRecord = row;
                this.LoadRecord(true);
            }

            this.SelRecord = null;
        }

        /// <summary>
        /// Detect the Basic Configuration and check it's in the record set, and find the corresponding rows in datasets.
        /// </summary>
        /// <param name="ds">Dataset record.</param>
        /// <param name="boardCodeToUse">requested board code, empty if none.</param>
        /// <param name="initialSDF">the SDF to verify with reference to, if requested.</param>
        /// <param name="verifyOnly">are we only verifying?</param>
        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
        {
            ProtocolResult protRes;
            StreamWriter logFile = null;
            if (initialSDF == null)
            {
                throw new BridgeException(this.SelRecord, "Bad SDF object reference.");
            }

            if (initialSDF.Interfaces[0].MitSimpleOptions == null)
            {
                // Verify that Internal Algo and Settings supports this product.
                if (!Sytavio.Bridge.Utilities.Info.HasMatchingSettings(this.AlgorithmName))
                {
                    throw new BridgeException(this.SelRecord, "Mit.Algorithm options not available in the SDF data.");
                }
            }

            try
            {
                if (this.bLogOperations)
                {
                    logFile = new StreamWriter(this.LogFileName, true);
                    logFile.WriteLine();
                    logFile.WriteLine("----------");
                    var now = DateTime.Now;
                    logFile.WriteLine(string.Format("{0,2}:{1:00}:{2:00}:{3:000} - {4}: RecordSelection START", now.Hour, now.Minute, now.Second, now.Millisecond, this.AlgorithmName));
                }

                // The verify baud rate is capped at 115200. For example, a maximum speed of 57600
                // gives 57600, and 230400 gives 115200.
                this.ui32MaxBRForVerify = (this.MaximumCommunicationSpeed >= MAX_BR_VER) ? MAX_BR_VER : this.MaximumCommunicationSpeed;

                // Connection tests try the SDF default rate, then the verify rate, then the
                // default rate again.
                uint[] speeds = new uint[3] 
                {
                    (uint)initialSDF.Interfaces[0].ui32DefaultBaudRate,
                    ui32MaxBRForVerify,
                    (uint)initialSDF.Interfaces[0].ui32DefaultBaudRate
                };
                
                this.Protocol.DefineConnectionTestBaudRates(speeds);
                // The settings and algorithm must exist before the connection, because the normal
                // path calls Setup on the programming algorithm.
                this.CreateAnInitializeProgrammingItems(initialSDF);

                if (verifyOnly)
                {
                    // connect and get the firmware
                    protRes = this.Protocol.BoardConnect(speeds[0], out this.FirmwareIDBeforeProgramming, 0, false);
                    if (protRes != ProtocolResult.OK)
                    {
                        throw new BridgeException(this.SelRecord, AbstractProtocol.GetErrorString(protRes));
                    }

                    // The hardware ID is the first three characters of the firmware ID read from
                    // the board. A shorter or null ID makes Substring throw, and the catch block
                    // reports that failure.
                    this.hardwareID = this.FirmwareIDBeforeProgramming.Substring(0, 3);
                }
                else
                {
                    // normal operating mode
                    protRes = this.Protocol.Open();

                    if (protRes != ProtocolResult.OK)
                    {
                        throw new BridgeException(this.SelRecord, AbstractProtocol.GetErrorString(protRes));
                    }

                    this.Protocol.ProgressDescription = "Getting Board Information...";
                    // Setup is what connects in normal mode and reports the hardware ID.
                    SetupInfo info = this.caller.Call(this.programmingAlgo, "Setup") as SetupInfo;

                    this.hardwareID = info.HardwareId;
                }

                // With the compatibility check on, only a matching row can be selected. With it
                // off, the first row is the fallback when nothing matches, and it is the selection
                // when HardwareTest skips matching.
                if (this.CheckHardwareCompatibility)
                {
                    this.SelRecord = null;
                }
                else
                {
                    this.SelRecord = ds.BridgeDataTable[0];
                }

                // In hardware-test mode no row matching takes place, so the selection is decided
                // only by the compatibility setting above.
                if (!this.HardwareTest)
                {
                    foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
                    {
                        if (boardCodeToUse.Length == 0 || boardCodeToUse == row.BoardCode)
                        {
                            // Only the first three characters of the row's firmware code are
                            // compared with the hardware ID. The first matching row wins, and an
                            // empty board code accepts every row.
                            if (this.hardwareID[0] == row.FirmwareCode[0] &&
                                this.hardwareID[1] == row.FirmwareCode[1] &&
                                this.hardwareID[2] == row.FirmwareCode[2])
                            {
                                this.SelRecord = row;
                                break;
                            }
                        }
                    }
                }

                if (this.SelRecord == null)
                {
                    // no firmware found, prepare an exception message
                    string excMsg = "Cannot find a compatible firmware or board in the input dataset.";
                    // A null firmware ID means none was read, because Open/Setup does not fill it.
                    // An empty ID adds nothing to the message.
                    if (this.FirmwareIDBeforeProgramming != null)
                    {
                        if (this.FirmwareIDBeforeProgramming.Length > 0)
                        {
                            excMsg += Environment.NewLine + "Current firmware is: " + this.FirmwareIDBeforeProgramming;
                        }
                    }
                    else
                    {
                        // probably reset was disabled
                        excMsg += Environment.NewLine + "Firmware detection is disabled or no firmware is currently programmed.";
                    }

                    // Only a hardware ID of at least three characters is added to the message.
                    if (this.hardwareID.Length >= HW_ID_SIZE)
                    {
                        excMsg += Environment.NewLine + "Hardware ID code is: " + this.hardwareID;
                    }

                    if (boardCodeToUse.Length > 0)
                    {
                        excMsg += Environment.NewLine + "Required board code is: " + boardCodeToUse;
                    }

                    throw new BridgeException(this.SelRecord, excMsg);
                }
                else
                {
                    this.LoadRecord(verifyOnly);

                    this.logger.Log(this.AlgorithmName + " - RecordSelection SUCCESS: " + DateTime.Now.ToString(CultureInfo.InvariantCulture));
                }
            }
            catch (Exception ex)
            {
                // an exception was catched
                this.logger.Log(this.AlgorithmName + " - RecordSelection ERROR: " + DateTime.Now.ToString(CultureInfo.InvariantCulture));
                this.logger.Log("EXCEPTION INFO:");
                this.logger.Log(ex.ToString());

                // The logger contents are written only on failure. On success the file gets just
                // the start header.
                if (logFile != null)
                {
                    logFile.WriteLine(this.logger.GetContents());
                }

                // Every failure is rethrown as a BridgeException carrying the caught exception's
                // message and its inner exception. The original exception appears only in the
                // logger contents.
                throw new BridgeException(ex.Message, ex.InnerException);
            }
            finally
            {
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }

        /// <summary>
        /// Check if the product is programmed with the required firmware.
        /// </summary>
        protected override void QuickConfigurationCheck()
        {
            uint timeMin = 500;
            ProtocolResult protRes;
            string currFW;

            // Quick check tries the SDF default rate, then the verify rate.
            uint[] speeds = new uint[2] { ServiceDataFile.Interfaces[0].ui32DefaultBaudRate, ui32MaxBRForVerify };

            this.Protocol.DefineConnectionTestBaudRates(speeds);

            // With extra coverage on, the check connects at the verify rate, ready for the memory
            // compare that follows.
            if (this.i32ExtraVerifyCoverage > 0)
            {
                protRes = this.Protocol.BoardConnect(ui32MaxBRForVerify, out currFW, 0, false, timeMin);
            }
            else
            {
                protRes = this.Protocol.BoardConnect(out currFW, 0, false, timeMin);
            }

            if (protRes != ProtocolResult.OK)
            {
                throw new BridgeException(this.SelRecord, AbstractProtocol.GetErrorString(protRes));
            }

            if (!this.HardwareTest)
            {
                // In hardware-test mode the firmware ID is not compared.
                if (this.ExpectedFirmwareIDAfterProgramming != currFW)
                {
                    throw new BridgeException(this.SelRecord, "Firmware ID mismatch.");
                }
            }
        }

        /// <summary>
        /// Check in if the software was written correctly.
        /// </summary>
        /// <param name="verifyTime">Time in milliseconds to verify the module.</param>
        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            uint badAddress = 0;
            verifyTime = 0;

            if (this.i32ExtraVerifyCoverage > 0)
            {
                string errorStr;
                SDFManager.PIFMemMap bank = this.ServiceDataFile.Maps[0];
                this.Protocol.ProgressDescription = "Verifying FLASH Data...";
                ProtocolResult protRes;

                // default is big endian
                bool verifyBigEndian = true;

                // Address endianness reported by the protocol overrides the big-endian default.
                Endiannes? addressEndiannes = this.Protocol.GetAddressEndiannes();

                if (addressEndiannes.HasValue)
                {
                    verifyBigEndian = (addressEndiannes.Value == Endiannes.BigEndian) ? true : false;
                }

                // The no-verification areas become excluded regions in the memory compare. A
                // missing setting fails the assert.
                MemoryArea[] areas = this.caller.GetProperty(this.settings, "Firmware_NoVerificationAreas") as MemoryArea[];
                Trace.Assert(areas != null);

                List<DataRegion> regions = new List<DataRegion>();
                foreach (MemoryArea area in areas)
                {
                    regions.Add(new DataRegion { ui32StartAddress = area.FirstAddress, ui32StopAddress = area.LastAddress });
                }

                bool verifyUpperHalf = true;

                #region PROMETEO2N
                // These two algorithms verify without the upper half.
                if (this.AlgorithmName == "PROMETEO_2" || this.AlgorithmName == "EDR10221")
                {
                    verifyUpperHalf = false;
                }
                #endregion
                protRes = this.Protocol.VerifyFileContents(bank, this.FLASHData, CommandCode.DAAS_CMD_NONE, ref verifyTime, this.i32ExtraVerifyCoverage, ref badAddress, regions.ToArray(), verifyUpperHalf, verifyBigEndian);
                
                if (protRes != ProtocolResult.OK)
                {
                    errorStr = AbstractProtocol.GetErrorString(protRes);

                    if (protRes == ProtocolResult.VERIFY_ERROR)
                    {
                        // Address is printed as at least four hex digits. For example, 0x1A2B
                        // gives "1A2BH".
                        errorStr += Environment.NewLine + "Offending Memory Location: " + badAddress.ToString("X4") + "H in Memory Bank 0.";
                    }

                    throw new BridgeException(this.SelRecord, errorStr);
                }

                // The board is reset only after a successful extended verify.
                this.Protocol.BoardReset(0);
            }
        }

        /// <summary>
        /// Configure the connected board.
        /// </summary>
        /// <param name="progrTime">programming time.</param>
        /// <param name="writeTime">writing time.</param>
        /// <param name="totalVerifyTime">verify total time.</param>
        /// <param name="extraVerifyTime">extra verify time.</param>
        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // progrTime covers the whole call including verify. writeTime covers only
            // ExecuteProgram.
            int totalTimeStart = AbstractProtocol.GetMillisecondCount();

            StreamWriter logFile = null;
            try
            {
                if (this.bLogOperations)
                {
                    logFile = new StreamWriter(this.LogFileName, true);
                    logFile.WriteLine();
                    logFile.WriteLine("----------");
                    this.logger.Log(LogLevel.Concise, this.AlgorithmName + "BoardConfiguration START.");
                }

                int writeTimeStart = AbstractProtocol.GetMillisecondCount();

                this.Protocol.ProgressDescription = "Programming FLASH Data...";

                // The whole merged image, with any injected ID bytes, is passed as a single
                // content item.
                Parameters par1 = new Parameters((object)new ContentAndType[] { new ContentAndType(this.FLASHData) });
                this.caller.Call(this.programmingAlgo, "ExecuteProgram", par1);

                writeTime = AbstractProtocol.GetMillisecondCount() - writeTimeStart;

                if (this.bVerifyAfterProgram)
                {
                    // Verify runs only when it was not skipped at construction.
                    this.VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
                }

                this.logger.Log(this.AlgorithmName + " - BoardConfiguration SUCCESS: " + DateTime.Now.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                this.logger.Log(this.AlgorithmName + " - BoardConfiguration ERROR: " + DateTime.Now.ToString(CultureInfo.InvariantCulture));
                this.logger.Log("EXCEPTION INFO:");
                this.logger.Log(ex.ToString());

                throw new BridgeException(ex.Message, ex.InnerException);
            }
            finally
            {
                if (logFile != null)
                {
                    // Logger contents are written whether the call succeeded or failed.
                    logFile.WriteLine(this.logger.GetContents());
                    logFile.Close();
                }
            }

            progrTime = AbstractProtocol.GetMillisecondCount() - totalTimeStart;
        }

        /// <summary>
        /// Configures the connected SO and check entering parameters.
        /// </summary>
        /// <param name="totalVerifyTime">Total verify time in ms, included all process.</param>
        /// <param name="extraVerifyTime">Extra verify time in ms, only special check.</param>
        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // Bus-echo suppression means the connection is not DAAS, and no verify runs.
            // totalVerifyTime is then 0 and extraVerifyTime is left unchanged.
            if (this.DaasCommunicationAvailable())
            {
                int totalVerifyStart = AbstractProtocol.GetMillisecondCount();

                // The ID check runs before the memory compare, so a wrong firmware fails fast.
                this.QuickConfigurationCheck();

                this.AdditionalConfigurationCheck(ref extraVerifyTime);

                totalVerifyTime = AbstractProtocol.GetMillisecondCount() - totalVerifyStart;
            }
            else
            {
                this.logger.Log(LogLevel.Concise, "Impossible to execute verify because not working on a DAAS connection.");
                totalVerifyTime = 0;
            }
        }

        /// <summary>
        /// Return true if we are working with a DAAS connection, false otherwise.
        /// </summary>
        /// <returns>Daas connection availability.</returns>
        private bool DaasCommunicationAvailable()
        {
            return !this.settings.BootActivation_SuppressBusEcho;
        }

        /// <summary>
        /// Restrict programming only to the firmware (excluding the basic configuration) -- NOT SUPPORTED!
        /// </summary>
        public override void RestrictProgrammingToFirmware()
        {
            // Partial programming is rejected, and the firmware and configuration are always
            // programmed together.
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <summary>
        /// Setup the remaining area to erase after programming is completed.
        /// </summary>
        /// <param name="areasToErase">Memory areas to be erased.</param>
        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <summary>
        /// Restrict programming only to the configuration (excluding the firmware) -- NOT SUPPORTED!
        /// </summary>
        public override void RestrictProgrammingToConfiguration()
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }
        #endregion
    }
}
