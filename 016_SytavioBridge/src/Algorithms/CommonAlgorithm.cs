/*
 * Programs a board through an MIT programming algorithm and checks the result, over a connection
 * that must be a DaasProtocol. Initialize checks the protocol. RecordSelection then maps the SDF
 * to MIT settings, creates the MIT algorithm, picks a compatible dataset row and merges its
 * SRecord files into ContentToProgram. BoardConfiguration writes that content and, unless told to
 * skip, re-identifies the board and runs the verification steps. The steps share Settings,
 * Algorithm, SelRecord, MitSetupInfo and the firmware ID properties, so RecordSelection must run
 * before BoardConfiguration or VerifyBoardConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sytavio.Bridge.Interfaces;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge.Algorithms
{
    public class CommonAlgorithm : AbstractAlgorithm
    {
        /// <summary>
        /// Raised by SendEvent for this class's own log messages and for progress events forwarded
        /// from the MIT algorithm; it is raised only while someone is subscribed.
        /// </summary>
        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        /// <summary>
        /// Passed together with LoadBaseModelParameters to LoadRecord each time a row's files are
        /// loaded.
        /// </summary>
        private bool LoadPncParameters { get; set; }

        public CommonAlgorithm(AbstractProtocol abstractProt, int extraMemCheckCoverage, bool skipVerifyAfterProgramming,
            bool storeIdData, bool? eraseBeforeProgramming, string algorithmName, ISDFFactory sdfFactory,
            ProductLine productLine,
            Func<ISRecord, ISRecord, ISRecord, ISRecord> fileMerging,
            FirmwareCompatibilityRulerDelegate firmwareCompatibilityRuler,
            RetrieveActualFirmwareCodeRulerDelegate retrieveActualFcRuler, IBridgeLogger logger,
            bool loadBaseModelParameters, bool loadPncParameters) : base(sdfFactory)
        {
            FirmwareCompatibilityRuler = firmwareCompatibilityRuler;
            RetrieveActualFcRuler = retrieveActualFcRuler;
            Logger = logger;
            FileMerging = fileMerging;
            ProductLine = productLine;
            Protocol = abstractProt;
            ExtraMemCheckCoverage = extraMemCheckCoverage;
            SkipVerifyAfterProgramming = skipVerifyAfterProgramming;
            StoreIdData = storeIdData;
            LoadBaseModelParameters = loadBaseModelParameters;
            LoadPncParameters = loadPncParameters;
            EraseBeforeProgramming = eraseBeforeProgramming;
            AlgorithmName = algorithmName;
            SDFFactory = sdfFactory;
        }

        /// <summary>
        /// Called with the firmware ID read before programming, the row's firmware code, the
        /// board's hardware id and the row's firmware; a true result accepts the row.
        /// </summary>
        private FirmwareCompatibilityRulerDelegate FirmwareCompatibilityRuler { get; set; }
        /// <summary>
        /// Maps the selected row's firmware code and firmware to the firmware ID the board should
        /// report after programming.
        /// </summary>
        private RetrieveActualFirmwareCodeRulerDelegate RetrieveActualFcRuler { get; set; }
        /// <summary>
        /// Merges HexFile, MCFFile and CCFFile, in that order, into the single image that gets
        /// programmed; it is also used to validate rows.
        /// </summary>
        private Func<ISRecord, ISRecord, ISRecord, ISRecord> FileMerging { get; set; }
        private ProductLine ProductLine { get; set; }
        private AbstractProtocol Protocol { get; set; }
        /// <summary>
        /// Zero makes AdditionalConfigurationCheck only tear down the MIT algorithm; any other
        /// value triggers a readout and a comparison against the expected contents.
        /// </summary>
        private int ExtraMemCheckCoverage { get; set; }
        private bool SkipVerifyAfterProgramming { get; set; }
        private bool StoreIdData { get; set; }
        private bool? EraseBeforeProgramming { get; set; }
        private bool LoadBaseModelParameters { get; set; }
        /// <summary>
        /// Created in SelectMitComponents; AdditionalConfigurationCheck temporarily replaces its
        /// Firmware_MemoryMaps during readout.
        /// </summary>
        private ISettings Settings { get; set; }
        private IProgrammingAlgorithm Algorithm { get; set; }

        /// <summary>
        /// Holds one entry with the merged image; GetExpectedContents finds entries by MemType with
        /// SingleOrDefault, which throws if two entries share a type.
        /// </summary>
        private ContentAndType[] ContentToProgram { get; set; }
        private IBridgeLogger Logger { get; set; }
        /// <summary>
        /// Result of the MIT algorithm's Setup; its HardwareId takes part in choosing a compatible
        /// row.
        /// </summary>
        private SetupInfo MitSetupInfo { get; set; }

        public override void Initialize()
        {
            // The translator is registered before the protocol type is checked, so it stays
            // registered even when the check throws.
            Protocol.RegisterEventTranslator(new ProgrammingEventTranslator(this));

            var daasProtocol = Protocol as DaasProtocol;
            if (daasProtocol == null)
            {
                throw new BridgeException("A wrong protocol ({0}) has been chosen; only DAAS protocol can be used for this algorithm ({1})", Protocol.GetType(), AlgorithmName);
            }
            
            Logger.Setup(Protocol);
        }

        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            // Each row is made the selected record so that LoadRecord and the merge work on that
            // row's files; if a row fails, the exception leaves SelRecord pointing at it.
            foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
            {
                SelRecord = row;
                LoadRecord(LoadBaseModelParameters, LoadPncParameters);
                VerifyProducLineConventions();
            }
            SelRecord = null;
        }

        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
        {
            // Order matters: SelectMitComponents creates Settings and Algorithm, SelectRecord
            // needs Algorithm.Setup to read the hardware id, and PrepareContents loads the files
            // of the record chosen.
            SelectMitComponents(initialSDF);
            SelectRecord(ds, initialSDF);
            PrepareContents();
        }

        protected override void QuickConfigurationCheck()
        {
            CheckThatProgrammedFirmwareIsAsExpected();
        }

        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            if (ExtraMemCheckCoverage == 0)
            {
                // With no extra coverage, the reported verify time is just the teardown duration.
                verifyTime = ExecuteMitAlgorithm("Failure during tearing down", a => a.TearDown());
                return;
            }

            ContentAndType[] readout = null;

            MemoryArea[] oldAreas = Settings.Firmware_MemoryMaps;

            // The memory maps are narrowed only for the readout; the finally block restores them
            // even when reading fails.
            try
            {
                Settings.Firmware_MemoryMaps = GetAreasToVerify(ExtraMemCheckCoverage);
                verifyTime = ExecuteMitAlgorithm("Failure during reading/verifying", a => readout = a.ExecuteRead());
            }
            finally
            {
                Settings.Firmware_MemoryMaps = oldAreas;
            }

            ISRecordInspector inspector = ObjectFactory.Instance().Instantiate<ISRecordInspector>();
            IMemoryAreaFilter areaFilter = ObjectFactory.Instance().Instantiate<IMemoryAreaFilter>();
            inspector.Setup(Settings.Reading_BlankCheckCharacter);

            // For internal and external flash in turn, this collects the areas excluded from
            // verification for that type, the expected contents and the readout of that type.
            // Types with no readout are dropped, and the intersection of expected and read
            // contents is compared while the excluded areas are ignored. The query is lazy, so Any
            // and the foreach below each run the comparisons again.
            var zip =
                new[] {MemoryType.FlashInternal, MemoryType.FlashExternal}.Select(
                    type => new {type, discarded = areaFilter.Select(Settings.Firmware_NoVerificationAreas, new[] {type})})
                    .Select(tm => new {im = tm, expected = GetExpectedContents(tm.type)})
                    .Select(
                        iexpec =>
                            new
                                {
                                    iq = iexpec, current = (from c in readout where c.MemType == iexpec.im.type select c.Contents).SingleOrDefault()
                                }).Where(a => a.current != null).Select(a => new {Type = a.iq.im.type, Matching = inspector.CheckIntersectionContentsAreEqual(a.iq.expected, a.current, a.iq.im.discarded)});

            if (zip.Any(r => !r.Matching))
            {
                // Each line of the message is "OK     " or "FAILURE" (both seven characters)
                // followed by the memory type name.
                var sb = new StringBuilder();
                sb.AppendLine("Verification failed - readout contents are not correct:");
                foreach (var r in zip)
                {
                    sb.Append(r.Matching? "OK     " : "FAILURE");
                    sb.AppendLine(r.Type.ToString());
                }
                throw new BridgeException(sb.ToString());
            }
        }

        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // progrTime spans the whole wrapped call, while writeTime is the time of the MIT
            // program action alone.
            int start = AbstractProtocol.GetMillisecondCount();
            writeTime = ExecuteMitAlgorithm("Failure during programming", a => a.ExecuteProgram(ContentToProgram));
            progrTime = AbstractProtocol.GetMillisecondCount() - start;
            
            if (!SkipVerifyAfterProgramming)
            {
                // ExecuteMitAlgorithm removed the event handler, so a fresh MIT algorithm is
                // created, subscribed and set up again before verifying. The firmware ID is read
                // again over a new connection.
                FirmwareIDAfterProgramming = IdentifyCurrentFirmware();
                InstantiateMitAlgorithm();
                MitSetupInfo = IdentifyCurrentMitInfo();
                VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
            }
        }

        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // totalVerifyTime covers the firmware ID check and the extra check, while
            // extraVerifyTime covers only the MIT part.
            int start = AbstractProtocol.GetMillisecondCount();
            QuickConfigurationCheck();
            AdditionalConfigurationCheck(ref extraVerifyTime);
            totalVerifyTime = AbstractProtocol.GetMillisecondCount() - start;
        }

        public override void RestrictProgrammingToFirmware()
        {
            throw new BridgeException("Programming only firmware is not supported for this algorithm ({0})", AlgorithmName);
        }

        public override void RestrictProgrammingToConfiguration()
        {
            throw new BridgeException("Programming only configuration is not supported for this algorithm ({0})", AlgorithmName);
        }

        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            throw new BridgeException("Setting areas to erase is not supported for this algorithm ({0})", AlgorithmName);
        }

        /// <summary>
        /// The arguments are applied with string.Format in SendEvent, and all progress and address
        /// fields are sent as zero.
        /// </summary>
        private void Log(string format, params object[] pars)
        {
            SendEvent(0, 0, 0, 0, 0, format, pars);
        }

        private void SendEvent(int percent, int startAddress, int endAddress, int currentAddress, int baudRate, string format = "", params object[] pars)
        {
            if (ProgrammingEvent != null)
            {
                // The message is formatted only when a subscriber exists, so formatting costs
                // nothing otherwise.
                string msg = string.Format(format, pars);
                ProgrammingEvent(this, new ProgrammingAlgorithmEventArgs(msg, percent, startAddress, endAddress, currentAddress, baudRate));
            }
        }

        private void PrepareContents()
        {
            Log("Loading and merging SRecord files...");
            
            // LoadRecord fills HexFile, MCFFile and CCFFile for SelRecord; the merged image
            // becomes the one and only content to program.
            ExtraInfo = "";
            LoadRecord(LoadBaseModelParameters, LoadPncParameters);
            ISRecord merged = FileMerging(HexFile, MCFFile, CCFFile);
            ContentToProgram = new[]
                {
                    new ContentAndType(merged)
                };

            Log("Loading and merging SRecord files COMPLETED.");
        }

        private void SelectMitComponents(SDFManager initialSDF)
        {
            Log("Selecting MIT platform...");

            // A null platform means the product line and algorithm name pair is not known.
            string platformSelected = Info.GetMitPlatform(ProductLine, AlgorithmName);
            if (platformSelected == null)
            {
                throw new BridgeException("{0} is NOT a correct name for an algorithm", AlgorithmName);
            }

            Log("Platform selection COMPLETED - the MIT platform {0} will be used.", platformSelected);

            //*************** Init settings values
            Log("Mapping SDF to MIT settings...");
            Settings = ObjectFactory.Instance().InstantiateSettings(platformSelected);
            SDFSettingsMapper mapper = new SDFSettingsMapper(ObjectFactory.Instance().Instantiate<IArgumentsParser>());
            mapper.Map(initialSDF, EraseBeforeProgramming, Settings);
            
            // The MIT algorithm must talk on the same port the protocol already uses.
            Settings.General_DefaultComPort = Protocol.Port;
            Log("Mapping settings COMPLETED.");

            //*************** I do not want to allow algorithms to operate at higher speeds than the one allowed by the communication protocol that is actually used
            if (MaximumCommunicationSpeed < Settings.General_OperatingBaudRate || MaximumCommunicationSpeed < Settings.BurstProgramming_BaudRate)
            {
                Log("Applying baud rate limitations...");
                Settings.General_OperatingBaudRate = MaximumCommunicationSpeed;
                Settings.BurstProgramming_BaudRate = MaximumCommunicationSpeed;
                Log("Applying baud rate limitations COMPLETED");
            }

            Settings.General_ProductLine = ProductLine;

            InstantiateMitAlgorithm();
        }

        private void InstantiateMitAlgorithm()
        {
            // Each new instance gets LogCompletion attached, and ExecuteMitAlgorithm detaches it
            // after one run, so only the first MIT operation after creation forwards its progress.
            Log("Instantiating MIT algorithm...");

            Algorithm = ObjectFactory.Instance().InstantiateAlgorithm(Settings, ProgrammingMode.Default);
            Algorithm.ProgrammingEvent += LogCompletion;
        }

        private void SelectRecord(BridgeDataSet ds, SDFManager initialSDF)
        {
            Log("Selecting record...");

            // Rows are tried from the highest Prog down; for Prog values 3, 1 and 2 the order is
            // 3, 2, 1.
            IOrderedEnumerable<BridgeDataSet.BridgeDataTableRow> data = ds.BridgeDataTable.Rows.Cast<BridgeDataSet.BridgeDataTableRow>().OrderByDescending(r => r.Prog);

            //***************Identify currently pgrogrammed firmware...
            FirmwareIDBeforeProgramming = IdentifyCurrentFirmware(initialSDF);
            MitSetupInfo = IdentifyCurrentMitInfo();

            Log("Examining {0} records...", data.Count());

            SelRecord = null;
            // When the board reports neither a firmware ID nor a hardware id, the first row is
            // taken without any compatibility test, since the board may be blank.
            if (AnyInfoForEvaluatingHardwareCompatibility())
            {
                // HardwareTest or a disabled compatibility check makes the predicate accept the
                // first row before the ruler is called.
                SelRecord = data.FirstOrDefault(r => HardwareTest || !CheckHardwareCompatibility || FirmwareCompatibilityRuler(FirmwareIDBeforeProgramming, r.FirmwareCode, MitSetupInfo.HardwareId, r.Firmware));

                if (SelRecord == null)
                {
                    throw new BridgeException("Cannot find any firmware that is compatible with the currently programmed firmware ({0}) or hardware id of the board ({1})", FirmwareIDBeforeProgramming, MitSetupInfo.HardwareId);
                }
            }
            else
            {
                Log("Cannot identify currently programmed firmware - let's try anyway to program board because it could be that the board has been erased.");
                SelRecord = data.FirstOrDefault();
            }

            // The expected ID is derived from the row chosen, and
            // CheckThatProgrammedFirmwareIsAsExpected later compares against it.
            ExpectedFirmwareIDAfterProgramming = RetrieveActualFcRuler(SelRecord.FirmwareCode, SelRecord.Firmware);

            Log("Record selection COMPLETED - the firmware {0} will be programmed.", ExpectedFirmwareIDAfterProgramming);
        }

        private SetupInfo IdentifyCurrentMitInfo()
        {
            return Algorithm.Setup();
        }

        private bool AnyInfoForEvaluatingHardwareCompatibility()
        {
            // True when either a firmware ID was read or the MIT setup returned a non-empty
            // hardware id.
            return FirmwareIDBeforeProgramming != null || !string.IsNullOrEmpty(MitSetupInfo.HardwareId);
        }

        /// <summary>
        /// Returns the action's elapsed milliseconds, with start reused to hold the duration. Any
        /// exception is wrapped with the selected record and the given message. The finally block
        /// detaches LogCompletion whether the action succeeds or fails.
        /// </summary>
        private int ExecuteMitAlgorithm(string failureMessage, Action<IProgrammingAlgorithm> action)
        {
            int start = 0;
            try
            {
                start = AbstractProtocol.GetMillisecondCount();
                action(Algorithm);
                start = AbstractProtocol.GetMillisecondCount() - start;
            }
            catch (Exception ex)
            {
                throw new BridgeException(SelRecord, failureMessage, ex);
            }
            finally
            {
                if(Algorithm != null)
                    Algorithm.ProgrammingEvent -= LogCompletion;
            }

            return start;
        }

        private void LogCompletion(object sender, ProgrammingAlgorithmEventArgs args)
        {
            // The event description is passed on as the format string, without arguments.
            SendEvent(args.PercentDone, args.StartAddress, args.EndAddress, args.CurrentAddress, args.BaudRate, args.Description);
        }

        private MemoryArea[] GetAreasToVerify(int percentage)
        {
            List<MemoryArea> areas = new List<MemoryArea>();

            // Either only the areas the expected images actually occupy in each flash type are
            // read, or the full configured memory maps are.
            if (Settings.Verifying_ReadOnlyPartsCoveredByContents)
            {
                SRecordAreaRetriever areaRetriever = new SRecordAreaRetriever();
                areas = new List<MemoryArea>();
                foreach (var type in new[] {MemoryType.FlashInternal, MemoryType.FlashExternal})
                {
                    MemoryArea[] currentAreas = null;
                    ISRecord data = GetExpectedContents(type);
                    if (data != null)
                    {
                        currentAreas = areaRetriever.RetrieveOccupiedAreas(data);
                        if (currentAreas != null)
                        {
                            areas.AddRange(currentAreas);
                        }
                    }
                }
            }
            else
            {
                areas.AddRange(Settings.Firmware_MemoryMaps);
            }

            return areas.ToArray();
        }

        private ISRecord GetExpectedContents(MemoryType type)
        {
            return ContentToProgram.Where(c => c.MemType == type).Select(c => c.Contents).SingleOrDefault();
        }

        private void CheckThatProgrammedFirmwareIsAsExpected()
        {
            // The service data file is loaded here only to confirm it can be retrieved.
            SDFManager h = SDFFactory.LoadPIFFiles(SelRecord).FirstOrDefault();
            if (h == null)
            {
                throw new BridgeException(
                    "Cannot verify if the programmed firmware matches with the expected firmware ({0}) because service data file retrieval failed.",
                    ExpectedFirmwareIDAfterProgramming);
            }

            // When no ID was read after programming, the ID read before programming stands in as
            // the board's current firmware.
            string actualFirmwareID = !string.IsNullOrEmpty(FirmwareIDAfterProgramming)
                                          ? FirmwareIDAfterProgramming
                                          : FirmwareIDBeforeProgramming;

            if (actualFirmwareID != ExpectedFirmwareIDAfterProgramming)
            {
                throw new BridgeException(
                    "The programmed firmware ({0}) does not match with the expected firmware ({1}) - expected firmware is the one stored in the DB",
                    string.IsNullOrEmpty(actualFirmwareID) ? "N/A" : actualFirmwareID,
                    ExpectedFirmwareIDAfterProgramming);
            }
        }

        private string IdentifyCurrentFirmware(SDFManager initialSDF)
        {
            var daasProtocol = (DaasProtocol)Protocol;
            // The connection test is limited to the default baud rate of the SDF's first
            // interface, and the connect call returns the firmware ID the board reports.
            daasProtocol.DefineConnectionTestBaudRates(new[] { initialSDF.Interfaces[0].ui32DefaultBaudRate });
            string firmwareIDInProgrammedBoard;
            daasProtocol.BoardConnect(out firmwareIDInProgrammedBoard, 0, true);
            return firmwareIDInProgrammedBoard;
        }

        private string IdentifyCurrentFirmware()
        {
            // Uses the first service data file of the selected record in place of the initial SDF.
            return IdentifyCurrentFirmware(SDFFactory.LoadPIFFiles(SelRecord).FirstOrDefault());
        }

        private void VerifyProducLineConventions()
        {
            Logger.Log("Checking that firmware and configuration(s) adhere to product line conventions...");

            Exception ex = null;
            ISRecord merged = null;
            try
            {
                // A merge that throws and a merge that returns null both count as failures; in the
                // throw case the original exception becomes the inner exception.
                merged = FileMerging(HexFile, MCFFile, CCFFile);
            }
            catch (Exception e)
            {
                ex = e;
            }

            if (ex != null || merged == null)
            {
                throw new BridgeException(
                    "Failure while merging firmware and configuration(s).... please check those srecord files for correctness AND adherence to product line conventions!",
                    ex);
            }
        }
    }
}
