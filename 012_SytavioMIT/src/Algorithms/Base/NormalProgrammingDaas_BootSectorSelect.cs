/*
 * Builds a programming algorithm that connects a set of collaborators around a serial DAAS library
 * adapter and hands each operation to one ProgrammerEraser. Setup must run first. It builds every
 * collaborator from Settings and Logger, then sets up the ProgrammerEraser and returns that
 * object's setup info. Program, erase, boot-protection and read calls each forward to the
 * ProgrammerEraser and then call its TearDown; programming also reconnects afterwards. Events the
 * ProgrammerEraser raises are passed on through this class's own ProgrammingEvent, while burst
 * preparation and burst programming throw NotSupportedException.
 */
using System;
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

namespace Sytavio.MIT.Algorithms.Base
{
    /// <summary>
    /// Sector selection here goes through SelectSectorWithoutPlugin. Wherever a plugin dependency
    /// is expected, the same DependOnSelectSectorNotNeeded instance is passed instead.
    /// </summary>
    class NormalProgrammingDaas_BootSectorSelect : IProgrammingAlgorithmAdvanced
    {
        /// <summary>
        /// Only stores settings and logger; no collaborator exists yet. Calling any Execute method
        /// or TearDown before Setup dereferences a null programmer_eraser and throws
        /// NullReferenceException.
        /// </summary>
        public NormalProgrammingDaas_BootSectorSelect(ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }

        /// <summary>
        /// Holds the sector-selecting wrapper, not the inner RamWriter. PluginActivator and
        /// PluginUploader are both built with this wrapper, so their RAM writes go through sector
        /// selection.
        /// </summary>
        public IRamWriter RamWriter { get; private set; }
        private IDependOnSelectSector NotNeededPluginProvider { get; set; }
        private RetrieveContentsWithSectorSelection RetrieveWithSelectSector { get; set; }
        /// <summary>
        /// The single object every public operation delegates to. It stays null until
        /// SetupCollaborators assigns it.
        /// </summary>
        private ProgrammerEraser programmer_eraser;

        /// <summary>
        /// SetupCollaborators must come before programmer_eraser.Setup because it is what creates
        /// programmer_eraser.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();
            programmer_eraser.Setup();
            return programmer_eraser.RetrieveSetupInfo();
        }

        /// <summary>
        /// TearDown runs before Reconnect, so reconnecting starts from a torn-down session. If
        /// ExecuteProgram throws, neither TearDown nor Reconnect runs.
        /// </summary>
        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            programmer_eraser.ExecuteProgram(contentsToProgram);
            programmer_eraser.TearDown();
            programmer_eraser.Reconnect();
        }
        
        /// <summary>
        /// Unlike programming, erasing does not reconnect afterwards. An exception from
        /// ExecuteErase skips TearDown.
        /// </summary>
        public void ExecuteErase()
        {
            programmer_eraser.ExecuteErase();
            programmer_eraser.TearDown();
        }

        /// <summary>
        /// Follows the same pattern as erase: no reconnect, and TearDown is skipped if the call
        /// throws.
        /// </summary>
        public void ExecuteBootProtection()
        {
            programmer_eraser.ExecuteBootProtection();
            programmer_eraser.TearDown();
        }

        /// <summary>
        /// The contents are captured before TearDown, so the returned array is what was read during
        /// the open session.
        /// </summary>
        public ContentAndType[] ExecuteRead()
        {
            ContentAndType[] contentsCollected = programmer_eraser.ExecuteRead();
            programmer_eraser.TearDown();
            return contentsCollected;
        }

        /// <summary>
        /// Lets a caller end a session without running an operation. It still needs Setup to have
        /// run first.
        /// </summary>
        public void TearDown()
        {
            programmer_eraser.TearDown();
        }

        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        /// <summary>
        /// Builds the collaborators in dependency order, and later constructors take objects
        /// assigned earlier. Moving an assignment below its first use would pass null. Calling this
        /// again replaces every collaborator and creates a new ProgrammerEraser with its own event
        /// subscription.
        /// </summary>
        public void SetupCollaborators()
        {
            // This preparer goes only to the internal-flash SectorContentsProgrammer. The erase
            // executor gets a separate instance built from the same two settings.
            var firstEraseProcedure = new FirstEraseLastWriteMemoryPreparer(
                Settings.General_FirstEraseLastWriteMemoryArea,
                Settings.Mcu_SectorSize,
                Logger);
            TimeService = new TimeService();
            SrecFactory = new SRecordFactory();
            RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);
            SectorSplitter = new SRecordSectorSplitter(
                SrecFactory,
                new SectorIntersectionChecker(),
                new SectorIntersectionExtractor(),
                RelAddrComputer);
            AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(RelAddrComputer));
            DaasLib = new DaasLibAdapter(
                Settings.General_DefaultComPort,
                Settings.General_StartupBaudRate,
                Logger);
            // Chunk size comes from Mcu_BootWriteMaxSize. The same divider is shared by the inner
            // RamWriter, PluginUploader and both NormalProgram instances.
            Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);
            Splitter = new SRecordSplitter();
            Notifier = new ProcedureProgressNotifier();
            SizeComputer = new ContentSizeComputer();
            AreaSizeComputer = new AreaSizeComputer();
            Merger = new SRecordChunkMerger(SrecFactory);
            Completer = new SRecordRowCompleter(Settings, Splitter, new SRecordAreaFiller(Settings, Logger), Merger, Logger);
            PortChecker = new SerialPortChecker(DaasLib);
            SelectSector = new SelectSectorWithoutPlugin(Settings, DaasLib, Logger);
            // One instance is shared by the RamWriter wrapper, the uploader wrapper and the sector
            // retrievers, programmers and erasers built below.
            NotNeededPluginProvider = new DependOnSelectSectorNotNeeded();

            RamWriter = new RamWriterWithSectorSelection(
                SelectSector,
                NotNeededPluginProvider,
                new RamWriter(Divider, DaasLib, Settings, TimeService, Logger),
                Settings,
                new BufferSectorSplitter(SectorSplitter, SrecFactory),
                SectorSplitter,
                Logger);
            Activator = new PluginActivator(
                RamWriter,
                Settings,
                Logger);

            // Wraps a plain PluginUploader in sector restoring. Every executor built after this
            // point receives the wrapper.
            Uploader = new PluginUploaderWithSectorRestoring(
                    new PluginUploader(RamWriter, Settings, Activator, Divider, Logger),
                    SelectSector,
                    NotNeededPluginProvider,
                    Logger);
            Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);
            if (Settings.General_DisableStackMoveOperation)
            {
                Move = new MoveStackNull(Logger);
            }
            else
            {
                Move = new MoveStack(DaasLib, Uploader, Logger);
            }
            BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);
            // Each of the following pairs differs only in MemoryType: the first targets internal
            // flash, the second external flash.
            NormalProgram = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashInternal);
            NormalProgramExtflash = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashExternal);
            RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier);
            RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier);
            Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
            EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);
            BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);
            Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
            // Internal-flash retrieval is passed before external-flash retrieval. The programming
            // and erasing executors below take their internal and external objects in the same
            // order.
            ReadExecutor = new ReadingExecutor(
                AreaSplittergrouper,
                new SectorContentsRetriever(SelectSector, RetrieveContents, NotNeededPluginProvider),
                new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, NotNeededPluginProvider),
                Shifter,
                Merger,
                Logger);
            RetrieveWithSelectSector = new RetrieveContentsWithSectorSelection(ReadExecutor, Logger);
            RetrieveInfo = new RetrieveInfo(RetrieveWithSelectSector, Logger, DaasLib, Uploader);

            // Only the internal-flash programmer gets a first-erase preparer; the external one
            // receives null in that position.
            ProgramExecutor = new NormalProgrammingExecutor(
                Logger,
                Settings,
                new SectorContentsProgrammer(
                    Logger,
                    SelectSector,
                    NormalProgram,
                    NotNeededPluginProvider,
                    firstEraseProcedure),
                new SectorContentsProgrammer(
                    Logger,
                    SelectSector,
                    NormalProgramExtflash,
                    NotNeededPluginProvider,
                    null),
                SectorSplitter,
                new SRecordFileFilter());
            // Built with the appliance proxy and the configured sleep time before reconnecting.
            RestartExecutor = new DirectExecutor(
                Appliance,
                Logger,
                Settings.General_SleepTimeBeforeReconnecting);

            EraseExecutor = new ErasingExecutor(
                new SectorContentsEraser(
                    Erase,
                    SelectSector,
                    NotNeededPluginProvider,
                    Logger),
                new SectorContentsEraser(
                    EraseExtflash,
                    SelectSector,
                    NotNeededPluginProvider,
                    Logger),
                AreaSplittergrouper,
                new FirstEraseLastWriteMemoryPreparer(
                    Settings.General_FirstEraseLastWriteMemoryArea,
                    Settings.Mcu_SectorSize,
                    Logger),
                new MemoryAreaFilter(),
                Logger);

            // The operating baud rate, erase-maps flag and reconnect flag are read from Settings
            // once here and passed as values. A later settings change needs SetupCollaborators to
            // run again.
            programmer_eraser = new ProgrammerEraser(
                Settings,
                Logger,
                ProgramExecutor,
                ReadExecutor,
                EraseExecutor,
                RestartExecutor,
                DaasLib,
                Uploader,
                Activator,
                Appliance,
                SectorSplitter,
                AreaSplittergrouper,
                SrecFactory,
                RelAddrComputer,
                Notifier,
                SizeComputer,
                AreaSizeComputer,
                Move,
                BaudChange,
                Erase,
                BootProtector,
                RetrieveInfo,
                SelectSector,
                Completer,
                PortChecker,
                Settings.General_OperatingBaudRate,
                Settings.General_EraseMapsBeforeProgramming,
                Settings.General_ReconnectAfterProgramming);
            // Subscribes before any operation can run, so events from the first call are already
            // forwarded.
            programmer_eraser.ProgrammingEvent += ProgrammingEventNotifier;
            // Built after the ProgrammerEraser and not passed to it. It is reachable only through
            // the GatewayActivator property.
            GatewayActivator = new GatewayActivator(Settings, Uploader, DaasLib);
        }

        public ISettings Settings { get; private set; }
        public ILogger Logger { get; private set; }
        public IDaasLibAdapter DaasLib { get; private set; }
        public ISRecordChunkDivider Divider { get; private set; }
        public IPluginUploader Uploader { get; private set; }
        public IApplianceProxy Appliance { get; private set; }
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
        public IProcedureProgressNotifier Notifier { get; private set; }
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
        /// This is the only collaborator with a public setter. Replacing it after setup does not
        /// affect programmer_eraser, which keeps the reference it was constructed with.
        /// </summary>
        public ISerialPortChecker PortChecker { get; set; }

        /// <summary>
        /// Any read of this property throws NotSupportedException; the same holds for BurstProgram.
        /// </summary>
        public IBurstPreparer Preparer
        {
            get { throw new NotSupportedException(); }
        }

        public IBurstProgram BurstProgram
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The null check avoids invoking a delegate with no subscribers. The original sender and
        /// arguments are passed on unchanged.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
            {
                ProgrammingEvent(sender, e);
            }
        }
    }
}
