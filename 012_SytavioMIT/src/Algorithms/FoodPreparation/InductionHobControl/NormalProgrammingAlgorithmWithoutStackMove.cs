/*
 * Programming algorithm for induction hob controls that builds its collaborator graph by hand and
 * delegates every operation to one ProgrammerEraser. Setup must run before any Execute method,
 * because programmer_eraser is only assigned inside SetupCollaborators. That method creates the
 * adapters, plugin handling, sector and area splitters, internal and external flash commands, and
 * the read, program, erase and restart executors, then wires them together. Each Execute method
 * tears the ProgrammerEraser down after its operation, and ExecuteProgram also reconnects. Stack
 * moving goes to MoveStackNull, and ProgrammerEraser events are re-raised through this class's
 * ProgrammingEvent.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Executors.Erasing;
using Sytavio.MIT.Algorithms.Executors.Programming;
using Sytavio.MIT.Algorithms.Executors.Reading;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components.Executors;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl
{
    /// <summary>
    /// Normal Programmer profiled for Induction Hob Control products.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    class NormalProgrammingAlgorithmWithoutStackMove : IProgrammingAlgorithmAdvanced
    {
        /// <summary>
        /// Only stores settings and logger; no collaborator exists until Setup runs.
        /// </summary>
        public NormalProgrammingAlgorithmWithoutStackMove(ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }

        /// <summary>
        /// Builds the collaborators, runs ProgrammerEraser.Setup and returns its setup info.
        /// Calling it again replaces every collaborator and subscribes to a new ProgrammerEraser.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();
            programmer_eraser.Setup();
            return programmer_eraser.RetrieveSetupInfo();
        }

        /// <summary>
        /// The order is program, then TearDown, then Reconnect. The other Execute methods tear down
        /// without reconnecting.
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
        /// The contents are captured before TearDown runs and returned afterwards.
        /// </summary>
        public ContentAndType[] ExecuteRead()
        {
            ContentAndType[] read = programmer_eraser.ExecuteRead();
            programmer_eraser.TearDown();
            return read;
        }

        /// <summary>
        /// Exposed separately even though each Execute method already calls
        /// ProgrammerEraser.TearDown itself.
        /// </summary>
        public void TearDown()
        {
            programmer_eraser.TearDown();
        }

        /// <summary>
        /// Raised only from ProgrammingEventNotifier, which forwards events coming from
        /// programmer_eraser.
        /// </summary>
        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        public void SetupCollaborators()
        {
            // Created before the numbered block and used only by the internal-flash
            // SectorContentsProgrammer at the ProgramExecutor step.
            FirstEraseLastWriteMemoryPreparer prep = new FirstEraseLastWriteMemoryPreparer(
                        Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger);

            //+ Number the statements above and below (use the same number); to have exactly
            //+ same behavior as sytavio_MIT-1.0

            {
                // The markers give creation order. Each object receives only collaborators created
                // on earlier lines, so moving a line above one it depends on would pass a null
                // property value.
                SrecFactory = new SRecordFactory();                          //#1
                TimeService = new TimeService();                             //#1
                // The sector size from settings drives relative addressing, shared by the sector
                // splitter, the area splitter grouper and the chunk address shifter.
                RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);                                //#2
                SectorSplitter = new SRecordSectorSplitter(SrecFactory, new SectorIntersectionChecker(), new SectorIntersectionExtractor(), RelAddrComputer);//#2
                AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(RelAddrComputer));            //#2
                // The adapter is built with the default COM port and the startup baud rate. The
                // operating baud rate is handed separately to ProgrammerEraser below.
                DaasLib = new DaasLibAdapter(Settings.General_DefaultComPort, Settings.General_StartupBaudRate, Logger); //#3
                // Chunks are capped at Mcu_BootWriteMaxSize. The same divider is shared by
                // RamWriter, the uploader and both NormalProgram instances.
                Divider = new SRecordChunkDivider(Settings.Mcu_BootWriteMaxSize);            //#3
                RamWriter = new RamWriter(Divider, DaasLib, Settings, TimeService, Logger);                            //#3 
                Activator = new PluginActivator(RamWriter, Settings, Logger);                //#4
                Uploader = new PluginUploader(RamWriter, Settings, Activator, Divider, Logger);          //#6
                Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);                     //#7
                Splitter = new SRecordSplitter();                                                   //#8
                Notifier = new ProcedureProgressNotifier();                                         //#8
                SizeComputer = new ContentSizeComputer();                                           //#8
                AreaSizeComputer = new AreaSizeComputer();                                          //#8
                Merger = new SRecordChunkMerger(SrecFactory);                                       //#9
                Completer = new SRecordRowCompleter(Settings, Splitter, new SRecordAreaFiller(Settings, Logger), Merger, Logger);//#10
                PortChecker = new SerialPortChecker(DaasLib);
                // Stack moving goes to MoveStackNull, which is given only the logger, not DaasLib
                // or the uploader.
                Move = new MoveStackNull(Logger);                            //#11
                SelectSector = new SelectSector(Settings, DaasLib, Logger, Uploader);                //#12
                BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);                //#13
                // Internal and external flash get separate NormalProgram, RetrieveContents and
                // Erase instances that differ only in MemoryType. For Erase, that value decides
                // whether Plugin_Erase or Plugin_FlashExternalErase is uploaded.
                NormalProgram = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashInternal);//#14
                NormalProgramExtflash = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService,
                    Notifier, Logger, MemoryType.FlashExternal);                                    //#14
                RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier); //#15
                RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService,
                    MemoryType.FlashExternal, Notifier);                                //#15
                Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);                                    //#16
                EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);                            //#16
                BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);        //#17
                RetrieveInfo = new RetrieveInfo(RetrieveContents, Logger, DaasLib, Uploader);       //#18
                Shifter = new SRecordChunkAddressShifter(RelAddrComputer);                                                  //#19
                // Each SectorContentsRetriever gets its retrieval command twice, once through an
                // as-cast to IDependOnSelectSector. The cast yields null if the command does not
                // implement that interface.
                ReadExecutor = new ReadingExecutor(AreaSplittergrouper,
                    new SectorContentsRetriever(SelectSector, RetrieveContents, RetrieveContents as IDependOnSelectSector),
                    new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, RetrieveContentsExtflash as IDependOnSelectSector),
                    Shifter,
                    Merger,
                    Logger);
                // The internal-flash programmer carries prep, while the external-flash one gets
                // null, so only internal flash uses the first-erase-last-write preparation.
                ProgramExecutor = new NormalProgrammingExecutor(Logger,
                    Settings,
                    new SectorContentsProgrammer(Logger, SelectSector, NormalProgram, NormalProgram as IDependOnSelectSector, prep),
                    new SectorContentsProgrammer(Logger, SelectSector, NormalProgramExtflash, NormalProgramExtflash as IDependOnSelectSector, null),
                    SectorSplitter,
                    new SRecordFileFilter());                             //#20
                // InductionRestartingExecutor receives Appliance, which was itself built from
                // DaasLib and the uploader.
                RestartExecutor = new InductionRestartingExecutor(Settings, Appliance, DaasLib, Logger);                   //#21
                // The erasing executor gets its own FirstEraseLastWriteMemoryPreparer, built from
                // the same settings as prep, plus a MemoryAreaFilter.
                EraseExecutor = new ErasingExecutor(
                new SectorContentsEraser(Erase, SelectSector, Erase as IDependOnSelectSector, Logger),
                new SectorContentsEraser(EraseExtflash, SelectSector, EraseExtflash as IDependOnSelectSector, Logger),
                AreaSplittergrouper,
                new FirstEraseLastWriteMemoryPreparer(Settings.General_FirstEraseLastWriteMemoryArea, Settings.Mcu_SectorSize, Logger),
                new MemoryAreaFilter(),
                Logger);

                // Besides the executors, commands and helpers built above, ProgrammerEraser
                // receives three settings values: the operating baud rate,
                // EraseMapsBeforeProgramming and ReconnectAfterProgramming.
                programmer_eraser =             //#22
                    new ProgrammerEraser(Settings,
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
                                            Settings.General_OperatingBaudRate,// : element of a normal programming execution
                                            Settings.General_EraseMapsBeforeProgramming,// : element of a normal programming execution
                                            Settings.General_ReconnectAfterProgramming);

                // Subscribes once per SetupCollaborators call so that ProgrammerEraser events
                // reach this class's subscribers.
                programmer_eraser.ProgrammingEvent += new ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(ProgrammingEventNotifier);
            }
        }

        //*
        //* Collaborators
        //*

        public ISettings Settings { get; private set; } //# 0

        public ILogger Logger { get; private set; } //#1

        /// <summary>
        /// Set by SetupCollaborators, like most properties that follow; all of these are null until
        /// Setup runs.
        /// </summary>
        public IDaasLibAdapter DaasLib { get; private set; }//#2+

        public ISRecordChunkDivider Divider { get; private set; } //#3

        public IPluginUploader Uploader { get; private set; } //#4

        public IApplianceProxy Appliance { get; private set; } //#5

        public IRamWriter RamWriter { get; private set; } //#6

        public IPluginActivator Activator { get; private set; } //#7

        public IProgrammingExecutor ProgramExecutor { get; private set; } //#8

        public IRestartingExecutor RestartExecutor { get; private set; } //#9

        public IErasingExecutor EraseExecutor { get; private set; } //#10

        public ISRecordSplitter Splitter { get; private set; } //#11

        public ISRecordFactory SrecFactory { get; private set; } //#12

        public ISRecordSectorSplitter SectorSplitter { get; private set; } //#13

        public IAreaSectorSplitterGrouper AreaSplittergrouper { get; private set; } //#14

        public IRelativeAddressComputer RelAddrComputer { get; private set; } //#15

        public ITimeService TimeService { get; private set; } //#16

        public IProcedureProgressNotifier Notifier { get; private set; } //#17

        public IContentSizeComputer SizeComputer { get; private set; } //#18

        public IAreaSizeComputer AreaSizeComputer { get; private set; } //#19

        public IRetrieveContents RetrieveContents { get; private set; } //#20

        public IRetrieveContents RetrieveContentsExtflash { get; private set; } //#20b

        public ISRecordChunkAddressShifter Shifter { get; private set; } //#21

        public ISRecordChunkMerger Merger { get; private set; } //#22

        public IReadingExecutor ReadExecutor { get; private set; } //#23

        public IMoveStack Move { get; private set; } //#24

        public IChangeBaudRate BaudChange { get; private set; } //#25

        public IRetrieveInfo RetrieveInfo { get; private set; } //#26

        public IErase Erase { get; private set; } //#27

        public IBootProtection BootProtector { get; private set; } //#28

        public IErase EraseExtflash { get; private set; }

        public ISelectSector SelectSector { get; private set; } //#29

        public INormalProgram NormalProgram { get; private set; } //#30

        public INormalProgram NormalProgramExtflash { get; private set; }

        public ISRecordRowCompleter Completer { get; private set; } //#31

        public IGatewayActivator GatewayActivator { get; private set; } //#32

        /// <summary>
        /// Unlike the others, this property has a public setter. Assigning it after
        /// SetupCollaborators does not change the instance already passed to ProgrammerEraser.
        /// </summary>
        public ISerialPortChecker PortChecker { get; set; } //#33

        //*
        //* Not Implemented Collaborators
        //*

        public IBurstPreparer Preparer
        {
            // Burst programming is not provided here: reading Preparer or BurstProgram always
            // throws NotImplementedException.
            get
            {
                throw new NotImplementedException();
            }
        }

        public IBurstProgram BurstProgram
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The null check skips forwarding when nobody has subscribed. The sender is passed through
        /// exactly as ProgrammerEraser supplied it.
        /// </summary>
        void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }

        /// <summary>
        /// Assigned in SetupCollaborators; every Execute method and TearDown go through it.
        /// </summary>
        ProgrammerEraser programmer_eraser;
    }
}
