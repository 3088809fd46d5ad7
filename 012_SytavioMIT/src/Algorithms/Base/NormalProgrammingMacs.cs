/*
 * Normal (non-burst) programming algorithm that builds a full graph of collaborators from Settings
 * and hands every public operation to one ProgrammerEraser. Setup must run first: it calls
 * SetupCollaborators, which wires the DaasLib serial link, the RAM writer and plugin upload chain,
 * the low-level commands (one instance per memory type for internal and external flash) and the
 * reading, programming, erasing and restarting executors, then calls ProgrammerEraser.Setup. Each
 * Execute method runs its operation and then calls TearDown, and ExecuteProgram also calls
 * Reconnect. Events raised by ProgrammerEraser are forwarded to subscribers of ProgrammingEvent.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Executors;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.Base
{
    internal class NormalProgrammingMacs : IProgrammingAlgorithmAdvanced
    {
        #region Properties
        /// <summary>
        /// Only Settings and Logger are set by the constructor; every other property stays null
        /// until SetupCollaborators assigns it.
        /// </summary>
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
        /// Has a public setter, but SetupCollaborators overwrites it with a SerialPortChecker over
        /// DaasLib, so a value set before Setup does not survive Setup.
        /// </summary>
        public ISerialPortChecker PortChecker { get; set; }
        #endregion
        
        #region api
        /// <summary>
        /// Receives every api call and is assigned only in SetupCollaborators, so calling any
        /// Execute method or TearDown before Setup fails on a null reference.
        /// </summary>
        ProgrammerEraser programmer_eraser;

        public NormalProgrammingMacs(ISettings settings, ILogger logger){
            Settings = settings;
            Logger = logger;
        }
        
        /// <summary>
        /// Order matters: collaborators are built first, then ProgrammerEraser prepares itself, and
        /// only then is its setup info returned.
        /// </summary>
        public SetupInfo Setup(){
            SetupCollaborators();
            
            programmer_eraser.Setup();
            
            return programmer_eraser.RetrieveSetupInfo();
        }
        
        /// <summary>
        /// Programming is followed by TearDown and then Reconnect; the
        /// General_ReconnectAfterProgramming setting is handed to ProgrammerEraser when it is
        /// constructed.
        /// </summary>
        public void ExecuteProgram(ContentAndType[] contentsToProgram){
            programmer_eraser.ExecuteProgram(contentsToProgram);
            programmer_eraser.TearDown();
            programmer_eraser.Reconnect();
        }

        /// <summary>
        /// Erase, boot protection and read end with TearDown but, unlike programming, do not call
        /// Reconnect; if the operation throws, the TearDown call here is skipped and the public
        /// TearDown can be called separately.
        /// </summary>
        public void ExecuteErase(){
            programmer_eraser.ExecuteErase();
            programmer_eraser.TearDown();
        }
        
        public void ExecuteBootProtection(){
            programmer_eraser.ExecuteBootProtection();
            programmer_eraser.TearDown();
        }
        
        public ContentAndType[] ExecuteRead(){
            // The read result is kept in a local so it can still be returned after TearDown has
            // run.
            var result = programmer_eraser.ExecuteRead();
            programmer_eraser.TearDown();
            return result;
        }
        
        public void TearDown(){
            programmer_eraser.TearDown();
        }
        #endregion

        #region implementation
        public event ProgrammingAlgorithmEventHandler ProgrammingEvent;
        /// <summary>
        /// Re-raises ProgrammerEraser events unchanged, keeping its sender; the null check skips
        /// raising when nothing is subscribed.
        /// </summary>
        void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e){
            if (ProgrammingEvent != null){
                ProgrammingEvent(sender, e);
            }
        }
        
        public void SetupCollaborators(){
            // This preparer is given only to the internal-flash programmer; the erasing executor
            // receives its own instance built from the same area and sector size.
            var first_eraser = new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger);

            TimeService = new TimeService();
            
            SrecFactory = new SRecordFactory();
            // Mcu_SectorSize is shared by the address computer and both first-erase-last-write
            // preparers, so sector arithmetic agrees across reading, programming and erasing.
            RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);
            SectorSplitter = new SRecordSectorSplitter(SrecFactory, 
                                                       new SectorIntersectionChecker(), 
                                                       new SectorIntersectionExtractor(),
                                                       RelAddrComputer);
            
            AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(RelAddrComputer));

            // The link opens on the default port at the startup baud rate; the operating baud rate
            // is only handed later to ProgrammerEraser together with the ChangeBaudRate command.
            DaasLib = new DaasLibAdapter(Settings.General_DefaultComPort, Settings.General_StartupBaudRate, Logger);
            // Chunks are capped at Mcu_BootWriteMaxSize, and this one divider is shared by
            // RamWriter, the uploader and both NormalProgram instances.
            Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);
            // Construction order is a dependency chain: RamWriter needs DaasLib, Activator needs
            // RamWriter, Uploader needs RamWriter and Activator, and Appliance needs Uploader.
            RamWriter = new RamWriter(Divider, DaasLib, Settings, TimeService, Logger);
            Activator = new PluginActivator(RamWriter, Settings, Logger);
            Uploader = new PluginUploader(RamWriter, Settings, Activator, Divider, Logger);
            Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);

            //Low level commands
            Splitter = new SRecordSplitter();
            Notifier = new ProcedureProgressNotifier();
            SizeComputer = new ContentSizeComputer();
            AreaSizeComputer = new AreaSizeComputer();
            Merger = new SRecordChunkMerger(SrecFactory);
            Completer = new SRecordRowCompleter(Settings,
                                                Splitter,
                                                new SRecordAreaFiller(Settings, Logger),
                                                Merger,
                                                Logger);
            PortChecker = new SerialPortChecker(DaasLib);

            SelectSector = new SelectSector(Settings, DaasLib, Logger, Uploader); // needs Plugin Uploader
            Move = new MoveStack(DaasLib, Uploader, Logger); // needs Plugin Uploader
            BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger); // needs Plugin Uploader
            // The internal and external flash variants are separate instances that differ only in
            // MemoryType; the same split is used for RetrieveContents and Erase below.
            NormalProgram = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashInternal); // needs Plugin Uploader
            NormalProgramExtflash = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashExternal); // needs Plugin Uploader
            RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier); // needs Plugin Uploader
            RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier); // needs Plugin Uploader
            Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
            EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);
            BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);
            RetrieveInfo = new RetrieveInfo(RetrieveContents, Logger, DaasLib, Uploader); // needs Plugin Uploader
            Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
            
            // One SectorContentsRetriever is built per memory type; the `as IDependOnSelectSector`
            // cast yields null when a command does not implement that interface.
            ReadExecutor = new Executors.Reading.ReadingExecutor(AreaSplittergrouper,
                                                        new SectorContentsRetriever(SelectSector, RetrieveContents, RetrieveContents as IDependOnSelectSector),
                                                        new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, RetrieveContentsExtflash as IDependOnSelectSector),
                                                        Shifter,
                                                        Merger,
                                                        Logger);
            ProgramExecutor = new Executors.Programming.NormalProgrammingExecutor(
                Logger,
                Settings,
                new SectorContentsProgrammer(Logger, SelectSector, NormalProgram, NormalProgram as IDependOnSelectSector, first_eraser),
                new SectorContentsProgrammer(Logger, SelectSector, NormalProgramExtflash, NormalProgramExtflash as IDependOnSelectSector, null),
                SectorSplitter,
                new SRecordFileFilter());
            RestartExecutor = new Executors.Restarting.IndirectExecutor(Settings, Appliance, Logger);
            // Erasing is split by memory type in the same way, with the area grouper and a
            // MemoryAreaFilter used to choose what gets erased.
            EraseExecutor = new Executors.Erasing.ErasingExecutor(
                new SectorContentsEraser(Erase, SelectSector, Erase as IDependOnSelectSector, Logger),
                new SectorContentsEraser(EraseExtflash, SelectSector, EraseExtflash as IDependOnSelectSector, Logger),
                AreaSplittergrouper,
                new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger),
                new MemoryAreaFilter(),
                Logger
                );
            
            // Only the internal Erase command is passed directly; EraseExtflash is reached only
            // through the erasing executor built above.
            programmer_eraser = new ProgrammerEraser(Settings,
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
            
            // The subscription is made right after ProgrammerEraser is created, so events raised
            // during its Setup are already forwarded.
            programmer_eraser.ProgrammingEvent += new ProgrammingAlgorithmEventHandler(ProgrammingEventNotifier);
            // Built after programmer_eraser and not given to it; it is reachable only through the
            // GatewayActivator property.
            GatewayActivator = new GatewayActivator(Settings, Uploader, DaasLib);
        }
        
        /// <summary>
        /// Burst programming is not offered by this algorithm, so both burst-related getters throw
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
        #endregion


    }
}
