/*
 * Builds a complete programming stack for one device and runs each operation through it.
 * SetupCollaborators wires the serial adapter, plugin upload, S-record handling, low-level
 * commands and executors into a single ProgrammerEraser, and each public operation delegates to
 * that object. Setup must run first, because every other top method dereferences
 * programmer_eraser, which stays null until SetupCollaborators assigns it. Internal and external
 * flash get separate command, retriever, programmer and eraser instances built from the same
 * adapter, settings and uploader. Events raised by the ProgrammerEraser are re-raised to this
 * class's subscribers. Programming ends with a teardown and then a reconnect; erase, boot
 * protection and read end with a teardown only.
 */
using System;

namespace Sytavio.MIT.Algorithms.Base
{
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Advanced;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;
    using Sytavio.MIT.Components.Commands;
    using Sytavio.MIT.Components.Executors;
    using Sytavio.MIT.Algorithms.Executors.Erasing;
    using Sytavio.MIT.Algorithms.Executors.Programming;
    using Sytavio.MIT.Algorithms.Executors.Reading;
    using Sytavio.MIT.Algorithms.Executors.Restarting;
    using Sytavio.RENBETIX.SRec;
    using Sytavio.MIT.Components;
    using Sytavio.MIT.Components.SRecordManagement;
    using Sytavio.MIT.Components.Plugins;

    /// <summary>
    /// Exposes every collaborator as a property with a private setter. All of them except Settings
    /// and Logger stay null until SetupCollaborators runs.
    /// </summary>
    internal class NormalProgrammingMacsCustomReconnect : IProgrammingAlgorithmAdvanced
    {
        #region Aggregations
        #region Executors
        /// <summary>
        /// The executors coordinate work across sectors, while the commands below talk to the
        /// device directly.
        /// </summary>
        public IProgrammingExecutor ProgramExecutor { get; private set; }
        public IRestartingExecutor RestartExecutor { get; private set; }
        public IErasingExecutor EraseExecutor { get; private set; }
        #endregion
        #region Primitives
        public ISettings Settings {get; private set;}
        public ILogger Logger { get; private set; }
        public IDaasLibAdapter DaasLib { get; private set; }
        public ISRecordChunkDivider Divider { get; private set; }
        public IPluginUploader Uploader { get; private set; }
        public IApplianceProxy Appliance { get; private set; }
        public IRamWriter RamWriter { get; private set; }
        public IPluginActivator Activator { get; private set; }
        #endregion
        #region SRecordHandling
        public  ISRecordSplitter Splitter { get; private set; }
        public  ISRecordFactory SrecFactory { get; private set; }
        public  ISRecordSectorSplitter SectorSplitter { get; private set; }
        public  IAreaSectorSplitterGrouper AreaSplittergrouper { get; private set; }
        public  IRelativeAddressComputer RelAddrComputer { get; private set; }
        #endregion
        #region Operational Components
        public ITimeService TimeService { get; private set; }
        public IProcedureProgressNotifier Notifier { get; private set; }
        public IContentSizeComputer SizeComputer { get; private set; }
        public IAreaSizeComputer AreaSizeComputer { get; private set; }
        public ISRecordRowCompleter Completer { get; private set; }
        public IRetrieveContents RetrieveContents { get; private set; }
        /// <summary>
        /// External-flash counterpart of RetrieveContents, built with the same arguments apart from
        /// the MemoryType.
        /// </summary>
        public IRetrieveContents RetrieveContentsExtflash { get; private set; }
        public ISRecordChunkAddressShifter Shifter { get; private set; }
        public IReadingExecutor ReadExecutor { get; private set; }
        public ISRecordChunkMerger Merger { get; private set; }
        #endregion
        #region Commands
        public IMoveStack Move { get; private set; }
        public IChangeBaudRate BaudChange { get; private set; }
        public IRetrieveInfo RetrieveInfo { get; private set; }
        public IErase Erase { get; private set; }
        public IBootProtection BootProtector { get; private set; }
        /// <summary>
        /// External-flash counterpart of Erase, differing only in the MemoryType it is built with.
        /// </summary>
        public IErase EraseExtflash { get; private set; }
        public ISelectSector SelectSector { get; private set; }
        public INormalProgram NormalProgram { get; private set; }
        public INormalProgram NormalProgramExtflash { get; private set; }
        public IGatewayActivator GatewayActivator { get; private set; }
        #endregion
#endregion
#region attributs non existant dans la version 3/6
        /// <summary>
        /// Has a public setter, but SetupCollaborators replaces any value set here with a
        /// SerialPortChecker over DaasLib.
        /// </summary>
        public ISerialPortChecker PortChecker {get; set;}
#endregion
#region construction
        /// <summary>
        /// Only stores settings and logger; no collaborator exists until Setup or
        /// SetupCollaborators is called.
        /// </summary>
        public NormalProgrammingMacsCustomReconnect (ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }
#endregion
#region top methods
        /// <summary>
        /// Wires all collaborators, lets the ProgrammerEraser run its own setup, then returns the
        /// setup info it reports. Calling it again rebuilds every collaborator and replaces
        /// programmer_eraser.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();
            programmer_eraser.Setup();
            return programmer_eraser.RetrieveSetupInfo();
        }

        /// <summary>
        /// Tears down after programming and only then asks the ProgrammerEraser to reconnect. This
        /// is the only top method that ends with Reconnect.
        /// </summary>
        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            programmer_eraser.ExecuteProgram(contentsToProgram);
            programmer_eraser.TearDown();
            programmer_eraser.Reconnect();
        }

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
        /// The read result is captured before TearDown so it can still be returned after the
        /// session is closed.
        /// </summary>
        public ContentAndType[] ExecuteRead()
        {
            ContentAndType [] ret  = programmer_eraser.ExecuteRead();
            programmer_eraser.TearDown();
            return ret;
        }

        /// <summary>
        /// Lets a caller tear down without running an operation; each Execute method already calls
        /// TearDown itself.
        /// </summary>
        public void TearDown()
        {
            programmer_eraser.TearDown();
        }
#endregion
#region events
        /// <summary>
        /// Raised only through ProgrammingEventNotifier, with the sender and arguments the
        /// ProgrammerEraser supplied.
        /// </summary>
        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
        #endregion
#region Aggregations setup
        /// <summary>
        /// Order matters because each component is built after the ones it takes as constructor
        /// arguments. DaasLib precedes RamWriter and Appliance, RamWriter precedes the activator
        /// and uploader, and the ProgrammerEraser is built last from nearly everything above.
        /// </summary>
        public void SetupCollaborators()
        {
            #region primitives
            #region ProgrammerEraser
            // This preparer goes only to the internal-flash SectorContentsProgrammer; the erasing
            // executor gets its own instance built from the same two settings.
            FirstEraseLastWriteMemoryPreparer memory_preparer = new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger);
            TimeService = new TimeService();
            #endregion
            #region SRecordManagement
            SrecFactory = new Sytavio.MIT.Components.SRecordManagement.SRecordFactory();
            // The sector size from settings reaches the sector splitter, the area splitter, the
            // address shifter and the ProgrammerEraser through this one computer.
            RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);
            SectorSplitter = new SRecordSectorSplitter(SrecFactory, new SectorIntersectionChecker(), new SectorIntersectionExtractor(), RelAddrComputer);
            AreaSplittergrouper = new AreaSectorSplitterGrouper
            (
                new AreaSectorSplitter(RelAddrComputer)
            );
            // Opens with the default port and the startup baud rate; the operating baud rate is
            // passed separately to the ProgrammerEraser.
            DaasLib = new DaasLibAdapter(Settings.General_DefaultComPort, Settings.General_StartupBaudRate, Logger);
            #endregion
            #region Appliance communication
            // Chunks are capped at Mcu_BootWriteMaxSize bytes. The same divider instance is used
            // by the RAM writer, the uploader and both NormalProgram commands.
            Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);
            RamWriter = new RamWriter(Divider, DaasLib, Settings, TimeService, Logger);
            Activator = new PluginActivator(RamWriter, Settings, Logger);
            Uploader = new PluginUploader(RamWriter, Settings, Activator, Divider, Logger);
            Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);
             #endregion
             #region SRecord handling
            Splitter = new SRecordSplitter();
            Notifier = new ProcedureProgressNotifier();
            SizeComputer = new ContentSizeComputer();
            AreaSizeComputer = new AreaSizeComputer();
            Merger = new SRecordChunkMerger(SrecFactory);
            Completer = new SRecordRowCompleter(Settings, Splitter, new SRecordAreaFiller(Settings, Logger), Merger, Logger);
            #endregion
            #region Controllers
            PortChecker = new SerialPortChecker(DaasLib);
            #endregion
            #region Low-level commmands
            SelectSector = new SelectSector(Settings, DaasLib, Logger, Uploader);
            Move = new MoveStack(DaasLib, Uploader, Logger);
            BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);
            #endregion
            #region Command execution
            // The internal- and external-flash commands differ only in the MemoryType passed last.
            NormalProgram = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashInternal);
            NormalProgramExtflash = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashExternal);
            RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier);
            RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier);
            Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
            EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);
            BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);
            // Built over the internal-flash retriever only.
            RetrieveInfo = new RetrieveInfo(RetrieveContents, Logger, DaasLib, Uploader);
            Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
            #endregion
            #endregion
            #region Command execution coordination
            // Each `as` cast yields null when the command does not implement
            // IDependOnSelectSector; the retriever then hands that null to SelectSector.
            ReadExecutor = new ReadingExecutor(
                    AreaSplittergrouper,
                    new SectorContentsRetriever(SelectSector, RetrieveContents, RetrieveContents as IDependOnSelectSector),
                    new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, RetrieveContentsExtflash as IDependOnSelectSector),
                    Shifter,
                    Merger,
                    Logger);
            // The external-flash programmer receives null instead of a memory preparer, so only
            // internal flash goes through FirstEraseLastWriteMemoryPreparer.
            ProgramExecutor = new NormalProgrammingExecutor
                            (
                                Logger,
                                Settings,
                                new SectorContentsProgrammer(Logger, SelectSector, NormalProgram, NormalProgram as IDependOnSelectSector, memory_preparer),
                                new SectorContentsProgrammer(Logger, SelectSector, NormalProgramExtflash, NormalProgramExtflash as IDependOnSelectSector, null),
                                SectorSplitter,
                                new SRecordFileFilter()
                            );
            // The restart executor is NoReconnectExecutor over the appliance proxy. ExecuteProgram
            // still calls Reconnect on the ProgrammerEraser afterward.
            RestartExecutor = new NoReconnectExecutor(Appliance,Logger);
            EraseExecutor = new ErasingExecutor(new SectorContentsEraser(Erase, SelectSector, Erase as IDependOnSelectSector, Logger),
                                        new SectorContentsEraser(EraseExtflash, SelectSector, EraseExtflash as IDependOnSelectSector, Logger),
                                        AreaSplittergrouper,
                                        new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger),
                                        new MemoryAreaFilter(),
                                        Logger);
            #endregion
            #region Global high-level operations
            // Only the internal-flash Erase is passed in directly; EraseExtflash reaches the
            // ProgrammerEraser only through the erasing executor.
            programmer_eraser = new ProgrammerEraser
            (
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
                Settings.General_ReconnectAfterProgramming
            );
            #endregion
            #region inner events
            // Forwarding is hooked onto each newly built ProgrammerEraser, so ProgrammingEvent
            // fires only after SetupCollaborators.
            programmer_eraser.ProgrammingEvent += ProgrammingEventNotifier;
            #endregion
            #region gateway handling
            GatewayActivator = new GatewayActivator(Settings, Uploader, DaasLib);
            #endregion
        }
        #endregion
#region Private operations
        /// <summary>
        /// The null check skips the call when no handler is subscribed, since invoking a null
        /// delegate would throw.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
        if (ProgrammingEvent != null)
            ProgrammingEvent(sender, e);
        }
    #endregion
#region aggregation setup
/// <summary>
/// Assigned only by SetupCollaborators, so it is null until then.
/// </summary>
private ProgrammerEraser programmer_eraser;
#endregion
        /// <summary>
        /// Burst programming is not part of this algorithm: reading Preparer or BurstProgram throws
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
}
}
