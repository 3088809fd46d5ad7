using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components.Executors;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Executors.Programming;
using Sytavio.MIT.Algorithms.Executors.Reading;
using Sytavio.MIT.Algorithms.Executors.Erasing;
using Sytavio.MIT.Algorithms.Executors.Restarting;
using Sytavio.MIT.Utilities;
using System;

namespace Sytavio.MIT.Algorithms.Base
{
    /// <summary>
    /// Uses the Burst Programming feature of
    /// an appliance to get firmware contents onto a Microcontroller Unit.
    /// </summary>
    internal class BurstProgramming : IProgrammingAlgorithmAdvanced
    {
        /// <summary>
        /// The special constructor meant to be called only by PluginFactory
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="logger">Logger</param>
        /// <seealso cref="PluginFactory"/>
        public BurstProgramming(ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }

        private ProgrammerEraser programmer_eraser;

        /// <summary>
        /// Gets the RamWriter component instance used by the object to prepare the
        /// Burst packets.
        /// </summary>
        public IRamWriter RamWriter { get; private set; }

        /// <summary>
        /// Retrieves the components composing the object graph used to apply Burst Programming.
        /// </summary>
        public void SetupCollaborators()
        {
            // The same reducer instance is shared by the programming and erasing paths, so both
            // apply one first-erase/last-write rule for the configured area.
            var burstLimitReducer = new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea,
                                                                          Settings.Mcu_SectorSize, Logger);
            TimeService = new TimeService();
            SrecFactory = new SRecordFactory();
            RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);
            SectorSplitter = new SRecordSectorSplitter(SrecFactory, new SectorIntersectionChecker(), new SectorIntersectionExtractor(), RelAddrComputer);
            AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(RelAddrComputer));
            // One DaasLib adapter is created here and handed to every command and executor below;
            // they all share one serial connection, opened at the startup baud rate.
            DaasLib = new DaasLibAdapter(Settings.General_DefaultComPort,
                                         Settings.General_StartupBaudRate,
                                         Logger);
            Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);
            // RamWriter needs the Divider, so the Divider must be built first; each RAM write is
            // cut to at most Mcu_BootWriteMaxSize bytes.
            RamWriter = new RamWriter(Divider, DaasLib, Settings, TimeService, Logger);
            // Activator and Uploader wrap the RamWriter, and almost every command below takes the
            // Uploader, so these must exist before the commands are built.
            Activator = new PluginActivator(RamWriter, Settings, Logger);
            Uploader = new PluginUploader(RamWriter, Settings, Activator, Divider, Logger);
            Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);
            Splitter = new SRecordSplitter();
            // The padding, degenerate-packet, end-of-stream and end-of-burst characters all come
            // from settings, so the packet framing follows the platform configuration.
            Preparer = new BurstPreparer(
                Logger,
                Settings.Mcu_MemoryBytesPerRow,
                Settings.Mcu_MemoryFirstAddress,
                Settings.BurstProgramming_DefaultPacketAndPaddingSize,
                Settings.BurstProgramming_PaddingCharacter,
                Settings.BurstProgramming_DegeneratePacketCharacter,
                Settings.BurstProgramming_EndOfStreamCharacter,
                Settings.BurstProgramming_EndOfBurstCharacter);
            Notifier = new ProcedureProgressNotifier();
            SizeComputer = new ContentSizeComputer();
            AreaSizeComputer = new AreaSizeComputer();
            Merger = new SRecordChunkMerger(SrecFactory);
            Completer = new SRecordRowCompleter(Settings, Splitter,
                new SRecordAreaFiller(Settings,Logger),
                Merger, Logger);
            PortChecker = new SerialPortChecker(DaasLib);
            // SelectSector is built before every command that may need to switch sector, since
            // they all receive it.
            SelectSector = new SelectSector(Settings, DaasLib, Logger, Uploader);
            SelectSectorPluginProvider = new PluginProvider(Settings.Plugin_BurstProgramming);
            Move = new MoveStack(DaasLib, Uploader, Logger);
            BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);
            // BurstProgram takes the shared reducer together with SelectSector and its plugin
            // provider, so sector switching during the burst uses Plugin_BurstProgramming.
            BurstProgram = new BurstProgram(DaasLib, Preparer, Uploader, burstLimitReducer, Logger, Splitter, SelectSector, SelectSectorPluginProvider, Notifier);
            // Internal and external flash use two reader instances that differ only in MemoryType;
            // the reading executor gets one retriever for each.
            RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier);
            RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier);
            // The erase commands are split the same way, by MemoryType.
            Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
            EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);
            BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);
            // RetrieveInfo reads through the internal-flash RetrieveContents instance, so that
            // instance must be built first.
            RetrieveInfo = new RetrieveInfo(RetrieveContents, Logger, DaasLib, Uploader);
            Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
            // The "as IDependOnSelectSector" casts give null when the reader does not implement
            // that interface; the retriever then gets no sector-selection dependency.
            ReadExecutor = new ReadingExecutor(AreaSplittergrouper, new SectorContentsRetriever(SelectSector, RetrieveContents, RetrieveContents as IDependOnSelectSector),
                new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, RetrieveContentsExtflash as IDependOnSelectSector), Shifter, Merger, Logger);
            ProgramExecutor = new BurstProgrammingExecutor(Logger, Settings, SelectSector, Preparer, BurstProgram, SectorSplitter);
            // Restarting reconnects directly, after waiting General_SleepTimeBeforeReconnecting.
            RestartExecutor = new DirectExecutor(Appliance, Logger, Settings.General_SleepTimeBeforeReconnecting);
            EraseExecutor = new ErasingExecutor(new SectorContentsEraser(Erase, SelectSector, Erase as IDependOnSelectSector, Logger),
                new SectorContentsEraser(EraseExtflash, SelectSector, EraseExtflash as IDependOnSelectSector, Logger), AreaSplittergrouper, burstLimitReducer, new MemoryAreaFilter(), Logger);
            // ProgrammerEraser takes everything built above plus the burst baud rate and two
            // flags, so it has to be the last component built.
            programmer_eraser = new ProgrammerEraser(Settings, Logger, ProgramExecutor, ReadExecutor, EraseExecutor,
                                                 RestartExecutor, DaasLib, Uploader, Activator, Appliance,
                SectorSplitter, AreaSplittergrouper, SrecFactory, RelAddrComputer, Notifier, SizeComputer, AreaSizeComputer, Move, BaudChange, Erase, BootProtector, RetrieveInfo, SelectSector, Completer, PortChecker, Settings.BurstProgramming_BaudRate, Settings.General_EraseMapsBeforeProgramming, Settings.General_ReconnectAfterProgramming);
            // Events raised by ProgrammerEraser are forwarded as this object's ProgrammingEvent,
            // with the original sender kept.
            programmer_eraser.ProgrammingEvent += new Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(ProgrammingEventNotifier);
            GatewayActivator = new GatewayActivator(Settings, Uploader, DaasLib);
        }

        #region IProgrammingAlgorithmAdvanced Members

        /// <summary>
        /// The Settings object used to configure the current Algorithm
        /// </summary>
        /// <see cref="ISettings"/>
        public ISettings Settings { get; private set; }

        /// <summary>
        /// The Logger object to be used to produce diagnostic messages
        /// </summary>
        /// <see cref="ILogger"/>
        public ILogger Logger { get; private set; }

        /// <summary>
        /// A component used to handle the DaasLib; used by all procedures, it is a singleton.
        /// </summary>
        /// <see cref="IDaasLibAdapter"/>
        public IDaasLibAdapter DaasLib { get; private set; }

        /// <summary>
        /// Exposes properties of the Preparer component instance; the Preparer
        /// is used by the program procedure
        /// </summary>
        /// <see cref="IBurstPreparer"/>
        public IBurstPreparer Preparer { get; private set; }

        /// <summary>
        /// Delegate to divide a chunk size according to MCU limits for writing flash or eeprom.
        /// </summary>
        public ISRecordChunkDivider Divider { get; private set; }

        /// <summary>
        /// Component in charge of the upload process of a plugin in memory.
        /// </summary>
        public IPluginUploader Uploader { get; private set; }

        /// <summary>
        /// An object used to check if the MCU that's being programmed / read
        /// is currently running in a certain operating mode
        /// </summary>
        /// <see cref="IApplianceProxy"/>
        public IApplianceProxy Appliance { get; private set; }

        /// <summary>
        /// An object used to write and activate a plugin in Ram
        /// </summary>
        public IPluginActivator Activator { get; private set; }

        /// <summary>
        /// The executor that controls the Burst Programming Algorithm. Two phases are to consider:
        /// "session" plugin installer, then the real burst programming.
        /// This was introduced to handle both regular and extended flash (handled with different session plugins).
        /// </summary>
        public IProgrammingExecutor ProgramExecutor { get; private set; }

        /// <summary>
        /// The executor that handles the restarting boot procedure. This was typically done directly by the appliance
        /// after programming; procedure got torn down to avoid thread worker issues in the bootloader.
        /// </summary>
        public IRestartingExecutor RestartExecutor { get; private set; }

        /// <summary>
        /// The executor that handles the erasing boot procedure. Used just to erase maps.
        /// </summary>
        public IErasingExecutor EraseExecutor { get; private set; }

        /// <summary>
        /// Exposes properties of the <see cref="SRecordSplitter"/> used
        /// by the object to split strings into SRecords.
        /// </summary>
        public ISRecordSplitter Splitter { get; private set; }

        /// <summary>
        /// Provides methods for creating SRecord instances.
        /// </summary>
        public ISRecordFactory SrecFactory { get; private set; }

        /// <summary>
        /// Properties of the SRecordSectorSplitter component instance used by the object
        /// to split an SRecord in a list of SRecords belonging to different sectors
        /// </summary>
        public ISRecordSectorSplitter SectorSplitter { get; private set; }

        /// <summary>
        /// Component that merges memory areas intersecting with sector areas
        /// by means of SectorSplitter; it removes outliers and returns contents that only belongs
        /// to a designated sector.
        /// </summary>
        public IAreaSectorSplitterGrouper AreaSplittergrouper { get; private set; }

        /// <summary>
        /// Exposes an API for transforming an address into a relative address,
        /// depending on the sector in which the address resides; it acts like a façade
        /// for the conversion of an absolute address into a 0-based address.
        /// </summary>
        /// <see cref="IRelativeAddressComputer"/>
        public IRelativeAddressComputer RelAddrComputer { get; private set; }

        /// <summary>
        /// Component used to launch expensive tasks asynchronously.
        /// </summary>
        public ITimeService TimeService { get; private set; }

        /// <summary>
        /// A component capable of reporting progress of ongoing procedures, its use is
        /// internal to IProgrammingAlgorithmAdvanced implementers.
        /// </summary>
        public IProcedureProgressNotifier Notifier { get; private set; }

        /// <summary>
        /// Delegate meant to compute the size of the contents
        /// </summary>
        public IContentSizeComputer SizeComputer { get; private set; }

        /// <summary>
        /// Component used (by external entities) to compute the size in bytes of an area. Helps
        /// determining the size of areas stored in an extended flash as well.
        /// </summary>
        public IAreaSizeComputer AreaSizeComputer { get; private set; }

        /// <summary>
        /// The executor instance used to retrieve the contents stored
        /// in the internal memory (program flash or eeprom)
        /// </summary>
        public IRetrieveContents RetrieveContents { get; private set; }

        /// <summary>
        /// The executor instance used to retrieve the contents stored
        /// in extended flash.
        /// </summary>
        public IRetrieveContents RetrieveContentsExtflash { get; private set; }

        /// <summary>
        /// Component used to shift down SRecord chunk starting addresses for external flash contents reading.
        /// </summary>
        public ISRecordChunkAddressShifter Shifter { get; private set; }

        /// <summary>
        /// The component that must merge sr records belonging to the same sector:
        /// this is a must, given that the Read command gets the memory area row by row.
        /// </summary>
        public ISRecordChunkMerger Merger { get; private set; }

        /// <summary>
        /// The component that reads contents split by different areas.
        /// </summary>
        public IReadingExecutor ReadExecutor { get; private set; }

        /// <summary>
        /// A component used to split srec contents by area, checking if each content's srecord
        /// reside on the a different sector, splitting if they do and filling empty space.
        /// </summary>
        public ISRecordRowCompleter Completer { get; private set; }

        /// <summary>
        /// The executor that handles the Move Stack Command
        /// </summary>
        public IMoveStack Move { get; private set; }

        /// <summary>
        /// The executor that handles the Change Baud Rate Command
        /// </summary>
        public IChangeBaudRate BaudChange { get; private set; }

        /// <summary>
        /// The executor that handles the Retrieve Info Command
        /// </summary>
        public IRetrieveInfo RetrieveInfo { get; private set; }

        /// <summary>
        /// The executor that handles the Erase Command
        /// </summary>
        public IErase Erase { get; private set; }

        /// <summary>
        /// The executor that handles the Boot Protection Sealing Command
        /// </summary>
        public IBootProtection BootProtector { get; private set; }

        /// <summary>
        /// The executor that handles the Erase command to be carried
        /// out on External Flash content.
        /// </summary>
        public IErase EraseExtflash { get; private set; }

        /// <summary>
        /// The executor that handles the Selectsector Command
        /// </summary>
        public ISelectSector SelectSector { get; private set; }

        /// <summary>
        /// API used to check if a Serial Port is connected
        /// </summary>
        public ISerialPortChecker PortChecker { get; set; }

        /// <summary>
        /// The executor that handles the Burst Program Command
        /// </summary>
        public IBurstProgram BurstProgram { get; private set; }

        /// <summary>
        /// Handles the process of forcing the mcu to read back its gateway (frame <i>command reading</i>)
        /// </summary>
        public IGatewayActivator GatewayActivator { get; private set; }

        /// <summary>
        /// Throws; this algorithm does not have a programming with plugin feature.
        /// </summary>
        public INormalProgram NormalProgram
        {
            // Callers must not read this property on this algorithm; the getter always throws.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Throws; this algorithm does not have a programming with plugin feature.
        /// </summary>
        public INormalProgram NormalProgramExtflash
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Sets up the current instance of IProgrammingAlgorithm.
        /// </summary>
        /// <returns>SetupInfo object for this algorithm setup process.</returns>
        public SetupInfo Setup()
        {
            // Setup rebuilds every collaborator, so each call starts with fresh components and a
            // fresh connection adapter.
            SetupCollaborators();
            // programmer_eraser is only assigned in SetupCollaborators; any Execute or TearDown
            // call before Setup throws NullReferenceException.
            programmer_eraser.Setup();
            return programmer_eraser.RetrieveSetupInfo();
        }

        /// <summary>
        /// Executes the burst programming process.
        /// </summary>
        /// <param name="contentsToProgram">The set of contents (and associated types)
        /// that represents the programming file to be burst programmed.</param>
        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // The order is program, then release resources, then reconnect. Reconnect runs after
            // TearDown, and if programming throws, neither TearDown nor Reconnect runs.
            programmer_eraser.ExecuteProgram(contentsToProgram);
            programmer_eraser.TearDown();
            programmer_eraser.Reconnect();
        }

        /// <summary>
        /// Executes the erase process.
        /// </summary>
        public void ExecuteErase()
        {
            // Nothing here catches exceptions, so a failing erase skips TearDown; the same holds
            // for the other Execute methods.
            programmer_eraser.ExecuteErase();
            programmer_eraser.TearDown();
        }

        /// <summary>
        /// Executes the process to seal boot protection.
        /// </summary>
        public void ExecuteBootProtection()
        {
            programmer_eraser.ExecuteBootProtection();
            programmer_eraser.TearDown();
        }

        /// <summary>
        /// Executes the read process for owned device.
        /// </summary>
        /// <returns>The contents read from the device, each with its type.</returns>
        public ContentAndType[] ExecuteRead()
        {
            // The result is kept in a local so TearDown can run before it is returned.
            var retval = programmer_eraser.ExecuteRead();
            programmer_eraser.TearDown();
            return retval;
        }

        /// <summary>
        /// Releases resources (such as DaasLibAdapter).
        /// </summary>
        public void TearDown()
        {
            programmer_eraser.TearDown();
        }

        /// <summary>
        /// The Programming algorithm notifies progress through this event.
        /// </summary>
        /// <see cref="IProgrammingAlgorithmAdvanced.ProgrammingEvent"/>
        public event Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        /// <summary>
        /// Provides the plugin that the Commands classes use when a sector must be selected.
        /// </summary>
        private IDependOnSelectSector SelectSectorPluginProvider { get; set; }
        #endregion

        /// <summary>
        /// Fires the programming event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <see cref="Interfaces.Utilities.ProgrammingAlgorithmEvents"/>
        private void ProgrammingEventNotifier(object sender, Interfaces.Utilities.ProgrammingAlgorithmEventArgs e)
        {
            // The event is null when nobody is subscribed, so this check avoids a
            // NullReferenceException.
            if (this.ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
    }
}
