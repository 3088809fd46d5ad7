/*
 * Builds a burst-programming algorithm whose flash accesses go through sector selection, and
 * passes each public operation on to one ProgrammerEraser. Setup must run first: it builds every
 * collaborator from Settings and Logger in SetupCollaborators, sets up the ProgrammerEraser and
 * returns its setup info. Until then programmer_eraser is null, so any Execute or TearDown call
 * fails. Most collaborators share one DaasLib adapter, one plugin uploader, one sector selector
 * and one time service. Events from the ProgrammerEraser are raised again through ProgrammingEvent
 * with their original sender.
 */
using System;

using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components.Executors;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.Executors.Reading;
using Sytavio.MIT.Algorithms.Executors.Programming;
using Sytavio.MIT.Algorithms.Executors.Restarting;
using Sytavio.MIT.Algorithms.Executors.Erasing;
using Sytavio.MIT.Utilities;

using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Algorithms.Base
{
    internal class BurstProgramming_BootSectorSelect : IProgrammingAlgorithmAdvanced
    {
        /// <summary>
        /// Assigned only at the end of SetupCollaborators; every operation below calls it directly.
        /// </summary>
        private ProgrammerEraser programmer_eraser;

        /// <summary>
        /// Stores only settings and logger; no connection or collaborator exists until Setup.
        /// </summary>
        public BurstProgramming_BootSectorSelect(ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }

        /// <summary>
        /// Holds the sector-selecting wrapper built in SetupCollaborators, which wraps a plain
        /// RamWriter; the activator and the inner plugin uploader write through it.
        /// </summary>
        public IRamWriter RamWriter
        {
            get;
            private set;
        }

        /// <summary>
        /// The same instance goes to the RAM writer, the uploader wrapper, BurstProgram, both
        /// content retrievers and both erasers.
        /// </summary>
        private IDependOnSelectSector NotNeededPluginProvider
        {
            get;
            set;
        }

        /// <summary>
        /// Wraps ReadExecutor and is handed to RetrieveInfo, so info reads go through the same
        /// sector-aware read path as ExecuteRead.
        /// </summary>
        private RetrieveContentsWithSectorSelection RetrieveWithSelectSector
        {
            get;
            set;
        }

        /// <summary>
        /// The order matters: collaborators must exist before the ProgrammerEraser can set up, and
        /// the setup info comes from that ProgrammerEraser.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();

            programmer_eraser.Setup();

            return programmer_eraser.RetrieveSetupInfo();
        }

        /// <summary>
        /// Tears down before reconnecting; if programming throws, neither TearDown nor Reconnect
        /// runs.
        /// </summary>
        public void ExecuteProgram( ContentAndType[] contentsToProgram )
        {
            programmer_eraser.ExecuteProgram( contentsToProgram );

            programmer_eraser.TearDown();
            programmer_eraser.Reconnect();
        }

        /// <summary>
        /// If the erase throws, TearDown is skipped.
        /// </summary>
        public void ExecuteErase()
        {
            programmer_eraser.ExecuteErase();

            programmer_eraser.TearDown();
        }

        public void ExecuteBootProtection()
        {
            programmer_eraser.ExecuteBootProtection();

            programmer_eraser.TearDown();
        }

        /// <summary>
        /// The contents are captured before TearDown so they can be returned after the teardown.
        /// </summary>
        public ContentAndType[] ExecuteRead()
        {
            ContentAndType[] ret = programmer_eraser.ExecuteRead();

            programmer_eraser.TearDown();

            return ret;
        }

        public void TearDown()
        {
            programmer_eraser.TearDown();
        }

        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        /// <summary>
        /// Construction order follows the dependencies: SelectSector exists before the RAM writer,
        /// the RAM writer before the activator and uploader, and the wrapped uploader before every
        /// command object. Calling this again replaces all collaborators and subscribes to a new
        /// ProgrammerEraser.
        /// </summary>
        public void SetupCollaborators()
        {
            // Shared by BurstProgram and the ErasingExecutor, so programming and erasing treat the
            // first-erase, last-write area the same way.
            FirstEraseLastWriteMemoryPreparer memoryPreparer = new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger);

            TimeService = new TimeService();
            SrecFactory = new SRecordFactory();

            // Sector size from settings drives relative addresses for the sector splitter, the
            // area splitter and the chunk shifter.
            RelAddrComputer = new RelativeAddressComputer( Settings.Mcu_SectorSize );
            SectorSplitter = new SRecordSectorSplitter(SrecFactory, new SectorIntersectionChecker(), new SectorIntersectionExtractor(), RelAddrComputer);
            AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(RelAddrComputer));

            // Opens on the default port at the startup baud rate; the burst baud rate is passed to
            // the ProgrammerEraser on its own.
            DaasLib = new DaasLibAdapter(Settings.General_DefaultComPort, Settings.General_StartupBaudRate, Logger);
            Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);
            Splitter = new SRecordSplitter();
            Preparer = new BurstPreparer(Logger, Settings.Mcu_MemoryBytesPerRow, Settings.Mcu_MemoryFirstAddress, Settings.BurstProgramming_DefaultPacketAndPaddingSize, Settings.BurstProgramming_PaddingCharacter, Settings.BurstProgramming_DegeneratePacketCharacter, Settings.BurstProgramming_EndOfStreamCharacter, Settings.BurstProgramming_EndOfBurstCharacter);
            Notifier = new ProcedureProgressNotifier();
            SizeComputer = new ContentSizeComputer();
            AreaSizeComputer = new AreaSizeComputer();
            Merger = new SRecordChunkMerger(SrecFactory);
            Completer = new SRecordRowCompleter(Settings, Splitter, new SRecordAreaFiller(Settings, Logger), Merger, Logger);
            PortChecker = new SerialPortChecker(DaasLib);

            // select sector command setup ---
            SelectSector = new SelectSectorWithoutPlugin(Settings, DaasLib, Logger);

            NotNeededPluginProvider = new DependOnSelectSectorNotNeeded();

            // Sector selection wraps a plain RamWriter that writes chunks no larger than
            // Mcu_BootWriteMaxSize via Divider.
            RamWriter = new RamWriterWithSectorSelection(SelectSector, NotNeededPluginProvider, new RamWriter(Divider, DaasLib, Settings, TimeService, Logger), Settings, new BufferSectorSplitter(SectorSplitter, SrecFactory), SectorSplitter, Logger);

            Activator = new PluginActivator(RamWriter, Settings, Logger);
            // Every command built below uses this wrapper rather than the inner PluginUploader.
            Uploader = new PluginUploaderWithSectorRestoring(new PluginUploader(RamWriter, Settings, Activator, Divider, Logger), SelectSector, NotNeededPluginProvider, Logger);

            Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);
            Move = new MoveStack(DaasLib, Uploader, Logger);
            BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);
            BurstProgram = new BurstProgram(DaasLib, Preparer, Uploader, memoryPreparer, Logger, Splitter, SelectSector, NotNeededPluginProvider, Notifier);
            // Internal and external flash readers differ only by MemoryType; the same holds for
            // the two Erase objects.
            RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier);
            RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier);
            Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
            EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);
            BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);

            Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
            // The internal-flash retriever is passed before the external-flash one; both share the
            // sector selector.
            ReadExecutor = new ReadingExecutor(AreaSplittergrouper, new SectorContentsRetriever(SelectSector, RetrieveContents, NotNeededPluginProvider), new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, NotNeededPluginProvider), Shifter, Merger, Logger);

            RetrieveWithSelectSector = new RetrieveContentsWithSectorSelection(ReadExecutor, Logger);
            RetrieveInfo = new RetrieveInfo(RetrieveWithSelectSector, Logger, DaasLib, Uploader);

            ProgramExecutor = new BurstProgrammingExecutor(Logger, Settings, SelectSector, Preparer, BurstProgram, SectorSplitter);
            // Restarts wait Settings.General_SleepTimeBeforeReconnecting before reconnecting.
            RestartExecutor = new DirectExecutor(Appliance, Logger, Settings.General_SleepTimeBeforeReconnecting);
            EraseExecutor = new ErasingExecutor(new SectorContentsEraser(Erase, SelectSector, NotNeededPluginProvider, Logger), new SectorContentsEraser(EraseExtflash, SelectSector, NotNeededPluginProvider, Logger), AreaSplittergrouper, memoryPreparer, new MemoryAreaFilter(), Logger);
            programmer_eraser = new ProgrammerEraser(Settings, Logger, ProgramExecutor, ReadExecutor, EraseExecutor, RestartExecutor, DaasLib, Uploader, Activator, Appliance, SectorSplitter, AreaSplittergrouper, SrecFactory, RelAddrComputer, Notifier, SizeComputer, AreaSizeComputer, Move, BaudChange, Erase, BootProtector, RetrieveInfo, SelectSector, Completer, PortChecker, Settings.BurstProgramming_BaudRate, Settings.General_EraseMapsBeforeProgramming, Settings.General_ReconnectAfterProgramming);

            // Relays events through ProgrammingEventNotifier so subscribers to this class receive
            // them.
            programmer_eraser.ProgrammingEvent += new ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(ProgrammingEventNotifier);
            // Built after the ProgrammerEraser and not passed to it.
            GatewayActivator = new GatewayActivator( Settings, Uploader, DaasLib );
        }

        public ISettings Settings
        {
            get;
            private set;
        }

        public ILogger Logger
        {
            get;
            private set;
        }

        public IDaasLibAdapter DaasLib
        {
            get;
            private set;
        }

        public IBurstPreparer Preparer
        {
            get;
            private set;
        }

        public ISRecordChunkDivider Divider
        {
            get;
            private set;
        }

        public IPluginUploader Uploader
        {
            get;
            private set;
        }

        public IApplianceProxy Appliance
        {
            get;
            private set;
        }

        public IPluginActivator Activator
        {
            get;
            private set;
        }

        public IProgrammingExecutor ProgramExecutor
        {
            get;
            private set;
        }

        public IRestartingExecutor RestartExecutor
        {
            get;
            private set;
        }
        
        public IErasingExecutor EraseExecutor
        {
            get;
            private set;
        }

        public ISRecordSplitter Splitter
        {
            get;
            private set;
        }

        public ISRecordFactory SrecFactory
        {
            get;
            private set;
        }

        public ISRecordSectorSplitter SectorSplitter
        {
            get;
            private set;
        }

        public IAreaSectorSplitterGrouper AreaSplittergrouper
        {
            get;
            private set;
        }

        public IRelativeAddressComputer RelAddrComputer
        {
            get;
            private set;
        }

        public ITimeService TimeService
        {
            get;
            private set;
        }

        public IProcedureProgressNotifier Notifier
        {
            get;
            private set;
        }

        public IContentSizeComputer SizeComputer
        {
            get;
            private set;
        }

        public IAreaSizeComputer AreaSizeComputer
        {
            get;
            private set;
        }

        public IRetrieveContents RetrieveContents
        {
            get;
            private set;
        }

        public IRetrieveContents RetrieveContentsExtflash
        {
            get;
            private set;
        }

        public ISRecordChunkAddressShifter Shifter
        {
            get;
            private set;
        }

        public ISRecordChunkMerger Merger
        {
            get;
            private set;
        }

        public IReadingExecutor ReadExecutor
        {
            get;
            private set;
        }

        public ISRecordRowCompleter Completer
        {
            get;
            private set;
        }

        public IMoveStack Move
        {
            get;
            private set;
        }

        public IChangeBaudRate BaudChange
        {
            get;
            private set;
        }

        public IRetrieveInfo RetrieveInfo
        {
            get;
            private set;
        }

        public IErase Erase
        {
            get;
            private set;
        }

        public IBootProtection BootProtector
        {
            get;
            private set;
        }

        public IErase EraseExtflash
        {
            get;
            private set;
        }

        public ISelectSector SelectSector
        {
            get;
            private set;
        }

        public IBurstProgram BurstProgram
        {
            get;
            private set;
        }

        public IGatewayActivator GatewayActivator
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike the others this setter is public, but the ProgrammerEraser keeps the instance it
        /// received in SetupCollaborators, and a later SetupCollaborators overwrites any assigned
        /// value.
        /// </summary>
        public ISerialPortChecker PortChecker
        {
            get;
            set;
        }

        /// <summary>
        /// This algorithm offers no normal programming; reading either property throws.
        /// </summary>
        public INormalProgram NormalProgram
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public INormalProgram NormalProgramExtflash
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The null check skips raising when nobody has subscribed to ProgrammingEvent.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if( ProgrammingEvent != null )
                ProgrammingEvent( sender, e );
        }
    }
}
