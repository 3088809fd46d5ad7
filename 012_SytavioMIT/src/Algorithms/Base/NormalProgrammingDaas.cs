/*
 * Builds and drives a programming algorithm that talks to the board through a DAAS library adapter
 * and handles internal and external flash. Setup wires up all collaborators in SetupCollaborators,
 * runs the resulting ProgrammerEraser's own setup and returns its setup info. Each Execute method
 * forwards to that ProgrammerEraser and then tears it down. Setup must therefore run first,
 * because ProgrammerEraser stays null until then and any Execute call before it throws a
 * NullReferenceException. Progress events raised by ProgrammerEraser are passed on through this
 * class's ProgrammingEvent.
 */
using Sytavio.MIT.Algorithms.Executors.Erasing;
using Sytavio.MIT.Algorithms.Executors.Programming;
using Sytavio.MIT.Algorithms.Executors.Reading;
using Sytavio.MIT.Algorithms.Executors.Restarting;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components.Executors;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using ProgrammingAlgorithmEventHandler = Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler;

namespace Sytavio.MIT.Algorithms.Base
{
    class NormalProgrammingDaas : IProgrammingAlgorithmAdvanced
    {
        /// <summary>
        /// Only Settings and Logger are assigned here; every other property keeps its default until
        /// SetupCollaborators runs.
        /// </summary>
        public NormalProgrammingDaas(ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }

        #region IProgrammingAlgorithmAdvanced Members

        /// <summary>
        /// SetupCollaborators builds a new object graph on every call, so a second Setup replaces
        /// all collaborators and subscribes to the new ProgrammerEraser, while the previous
        /// instance keeps its own subscription.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();

            ProgrammerEraser.Setup();

            return ProgrammerEraser.RetrieveSetupInfo();
        }

        /// <summary>
        /// Programming is followed by TearDown and then Reconnect, in that order. There is no
        /// try/finally, so if ExecuteProgram throws, neither TearDown nor Reconnect runs and the
        /// exception reaches the caller.
        /// </summary>
        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            ProgrammerEraser.ExecuteProgram(contentsToProgram);

            ProgrammerEraser.TearDown();

            ProgrammerEraser.Reconnect();
        }


        /// <summary>
        /// Erase, boot protection and read follow the programming pattern without a reconnect, and
        /// their TearDown is skipped when the operation throws.
        /// </summary>
        public void ExecuteErase()
        {
            ProgrammerEraser.ExecuteErase();

            ProgrammerEraser.TearDown();
        }

        public void ExecuteBootProtection()
        {
            ProgrammerEraser.ExecuteBootProtection();

            ProgrammerEraser.TearDown();
        }

        /// <summary>
        /// The read result is returned only after TearDown completes, so an exception from TearDown
        /// discards it.
        /// </summary>
        public ContentAndType[] ExecuteRead()
        {
            ContentAndType[] retrievedContents = ProgrammerEraser.ExecuteRead();

            ProgrammerEraser.TearDown();

            return retrievedContents;
        }

        /// <summary>
        /// Forwards directly, which gives a teardown path when an Execute method has thrown before
        /// reaching its own TearDown call.
        /// </summary>
        public void TearDown()
        {
            ProgrammerEraser.TearDown();
        }

        /// <summary>
        /// Raised only from ProgrammingEventNotifier, which passes on ProgrammerEraser's events
        /// with their original sender and arguments.
        /// </summary>
        public event ProgrammingAlgorithmEventHandler ProgrammingEvent;

        #endregion

        #region Collaborators setup

        /// <summary>
        /// The order of construction matters because each constructor receives objects built above
        /// it. RamWriter needs Divider, DaasLib and TimeService, Activator needs RamWriter,
        /// Uploader needs RamWriter and Activator, and Appliance and the commands need Uploader.
        /// Moving a line above its dependencies would pass null on the first call, or an instance
        /// from the previous call on later ones.
        /// </summary>
        public void SetupCollaborators()
        {
            // This preparer goes only to the internal-flash SectorContentsProgrammer; the erasing
            // executor gets a separate instance built from the same two settings.
            var erasePreparer = new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea,
                                                                      Settings.Mcu_SectorSize, Logger);
            TimeService = new TimeService();
            SrecFactory = new SRecordFactory();
            RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);
            SectorSplitter = new SRecordSectorSplitter(
                SrecFactory, new SectorIntersectionChecker(),
                new SectorIntersectionExtractor(), RelAddrComputer);
            AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(RelAddrComputer));
            // A single adapter, built with the default COM port and the startup baud rate, is
            // shared by RamWriter, Appliance, PortChecker, every command and GatewayActivator.
            DaasLib = new DaasLibAdapter(Settings.General_DefaultComPort, Settings.General_StartupBaudRate, Logger);
            Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);
            RamWriter = new RamWriter(Divider, DaasLib, Settings, TimeService, Logger);
            Activator = new PluginActivator(RamWriter, Settings, Logger);
            Uploader = new PluginUploader(RamWriter, Settings, Activator, Divider, Logger);
            Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);
            Splitter = new SRecordSplitter();
            Notifier = new ProcedureProgressNotifier();
            SizeComputer = new ContentSizeComputer();
            AreaSizeComputer = new AreaSizeComputer();
            Merger = new SRecordChunkMerger(SrecFactory);
            Completer = new SRecordRowCompleter(Settings, Splitter, new SRecordAreaFiller(Settings, Logger), Merger, Logger);
            PortChecker = new SerialPortChecker(DaasLib);

            /*normal setup*/
            SelectSector = new SelectSector(Settings, DaasLib, Logger, Uploader);
            Move = new MoveStack(DaasLib, Uploader, Logger);
            BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);

            // Internal and external flash get separate instances that differ only in their
            // MemoryType argument, and the same pairing repeats for RetrieveContents and Erase.
            NormalProgram = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashInternal);
            NormalProgramExtflash = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashExternal);

            RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier);
            RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier);

            Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
            EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);

            BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);

            // RetrieveInfo is built on the internal-flash RetrieveContents only.
            RetrieveInfo = new RetrieveInfo(RetrieveContents, Logger, DaasLib, Uploader);

            Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
            // Each command is passed twice, the second time through an as-cast to
            // IDependOnSelectSector; if the command does not implement that interface, null is
            // passed instead of an exception being thrown.
            ReadExecutor = new ReadingExecutor(AreaSplittergrouper, new SectorContentsRetriever(SelectSector, RetrieveContents, RetrieveContents as IDependOnSelectSector), new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, RetrieveContentsExtflash as IDependOnSelectSector), Shifter, Merger, Logger);
            // The external-flash programmer receives null where the internal-flash one receives
            // erasePreparer.
            ProgramExecutor = new NormalProgrammingExecutor(Logger, Settings, new SectorContentsProgrammer(Logger, SelectSector, NormalProgram, NormalProgram as IDependOnSelectSector, erasePreparer), new SectorContentsProgrammer(Logger, SelectSector, NormalProgramExtflash, NormalProgramExtflash as IDependOnSelectSector, null), SectorSplitter, new SRecordFileFilter());
            RestartExecutor = new DirectExecutor(Appliance, Logger, Settings.General_SleepTimeBeforeReconnecting);
            EraseExecutor = new ErasingExecutor(new SectorContentsEraser(Erase, SelectSector, Erase as IDependOnSelectSector, Logger), new SectorContentsEraser(EraseExtflash, SelectSector, EraseExtflash as IDependOnSelectSector, Logger), AreaSplittergrouper, new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger), new MemoryAreaFilter(), Logger);
            // ProgrammerEraser receives nearly every collaborator above, together with the
            // operating baud rate and the erase-maps-before-programming and
            // reconnect-after-programming settings read at this moment.
            ProgrammerEraser = new ProgrammerEraser(Settings, Logger, ProgramExecutor, ReadExecutor,
                                            EraseExecutor, RestartExecutor, DaasLib, Uploader, Activator,
                                            Appliance, SectorSplitter, AreaSplittergrouper, SrecFactory,
                                            RelAddrComputer, Notifier, SizeComputer, AreaSizeComputer,
                                            Move, BaudChange, Erase, BootProtector, RetrieveInfo, SelectSector,
                                            Completer, PortChecker, Settings.General_OperatingBaudRate,
                                            Settings.General_EraseMapsBeforeProgramming, Settings.General_ReconnectAfterProgramming);

            // The subscription is made on the newly created instance, once per SetupCollaborators
            // call.
            ProgrammerEraser.ProgrammingEvent += ProgrammingEventNotifier;

            // Built last and reachable only through its property.
            GatewayActivator = new GatewayActivator(Settings, Uploader, DaasLib);
        }

        #endregion

        /// <summary>
        /// The null check avoids a NullReferenceException when nobody has subscribed.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, Interfaces.Utilities.ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }

        public ISettings Settings { get; private set; }
        public ILogger Logger { get; private set; }

        public IDaasLibAdapter DaasLib { get; private set; }
        public ISRecordChunkDivider Divider { get; private set; }
        public IPluginUploader Uploader { get; private set; }
        public IApplianceProxy Appliance { get; private set; }
        public IRamWriter RamWriter { get; private set; }
        public IPluginActivator Activator { get; private set; }
        public IProgrammingExecutor ProgramExecutor { get; private set; }
        public IRestartingExecutor RestartExecutor { get; private set; }
        public IErasingExecutor EraseExecutor { get; private set; }
        public ISRecordSplitter Splitter { get; private set; }
        public ISRecordFactory SrecFactory { get; private set; }
        public ISRecordSectorSplitter SectorSplitter { get; private set; }
        public IAreaSectorSplitterGrouper AreaSplittergrouper { get; private set; }
        public IRelativeAddressComputer RelAddrComputer { get; private set; }
        public ITimeService TimeService { get; private set; }
        public Interfaces.Advanced.IProcedureProgressNotifier Notifier { get; private set; }
        public IContentSizeComputer SizeComputer { get; private set; }
        public IAreaSizeComputer AreaSizeComputer { get; private set; }
        public ISRecordRowCompleter Completer { get; private set; }
        public IRetrieveContents RetrieveContents { get; private set; }
        public IRetrieveContents RetrieveContentsExtflash { get; private set; }
        public ISRecordChunkAddressShifter Shifter { get; private set; }
        public ISRecordChunkMerger Merger { get; private set; }
        public IReadingExecutor ReadExecutor { get; private set; }
        public IMoveStack Move { get; private set; }
        public IChangeBaudRate BaudChange { get; private set; }
        public IRetrieveInfo RetrieveInfo { get; private set; }
        public IErase Erase { get; private set; }
        public IBootProtection BootProtector { get; private set; }
        public IErase EraseExtflash { get; private set; }
        public ISelectSector SelectSector { get; private set; }
        public INormalProgram NormalProgram { get; private set; }
        public INormalProgram NormalProgramExtflash { get; private set; }
        public IGatewayActivator GatewayActivator { get; private set; }
        /// <summary>
        /// The setter is public, but a replacement made after setup does not reach ProgrammerEraser
        /// or the reading and programming objects, which keep the instance passed to them.
        /// </summary>
        public ISerialPortChecker PortChecker { get; set; }
        /// <summary>
        /// No burst collaborators are built here, so reading either burst property throws
        /// NotSupportedException.
        /// </summary>
        public IBurstPreparer Preparer
        {
            get { throw new System.NotSupportedException(); }
        }

        public IBurstProgram BurstProgram
        {
            get { throw new System.NotSupportedException(); }
        }

        /// <summary>
        /// Created in SetupCollaborators and used by every Execute method and by TearDown.
        /// </summary>
        private ProgrammerEraser ProgrammerEraser { get; set; }
    }
}
