using System;
using Sytavio.MIT.Algorithms.Executors.Erasing;
using Sytavio.MIT.Algorithms.Executors.Programming;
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
	/// Provides the implementation of the whole process of programming, erasing, and restoring an MCU based on the response to commands.
	/// </summary>
	class NormalProgrammingMacs_BootSectorSelect : IProgrammingAlgorithmAdvanced
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NormalProgrammingMacs_BootSectorSelect"/> class.
		/// </summary>
		/// <param name="settings">A class which contains the program settings.</param>
		/// <param name="logger">A class which provides the logging mechanism.</param>
		public NormalProgrammingMacs_BootSectorSelect(ISettings settings, ILogger logger)
		{
			this.Settings = settings;
			this.Logger = logger;
		}

		/// <summary>
		/// Returns the assembled instance of the RAM writer.
		/// </summary>
		/// <value>The RAM writer object.</value>
		public IRamWriter RamWriter { get; private set; }

		/// <summary>
		/// Returns the container which holds the components which does not depend on plugins.
		/// </summary>
		/// <value>Null plugin values.</value>
		private IDependOnSelectSector NotNeededPluginProvider { get; set; }
		
		/// <summary>
		/// Gets or sets the component which can retrieve the boot sector contents for each sectors.
		/// </summary>
		/// <value>The retrieve with select sector instance.</value>
		private RetrieveContentsWithSectorSelection RetrieveWithSelectSector{ get; set; }

		/// <summary>
		/// Prepares the microcontroller for further burst mode operation
		/// </summary>
		/// <returns>The relevant setup informations.</returns>
		/// <seealso cref="SetupInfo"/>
		public SetupInfo Setup()
		{
			// Every operation calls programmer_eraser, which only exists once this has run, so
			// Setup must come before ExecuteProgram, ExecuteErase, ExecuteBootProtection,
			// ExecuteRead or TearDown. Calling Setup again builds a fresh set of collaborators and
			// opens a new adapter on the default port.
			SetupCollaborators();	
			programmer_eraser.Setup();
			return programmer_eraser.RetrieveSetupInfo();
		}
		
		/// <summary>
		/// Executes the calculated communication according the incoming parameters.
		/// </summary>
		/// <param name="contentsToProgram">The collection of the contents which has to be programmed.</param>
		public void ExecuteProgram(ContentAndType[] contentsToProgram)
		{
			// TearDown runs only if programming returns without throwing. Reconnect always follows
			// TearDown here, and it is not called after erase, read or boot protection.
			programmer_eraser.ExecuteProgram(contentsToProgram);
			programmer_eraser.TearDown();
            programmer_eraser.Reconnect();
		}
		
		/// <summary>
		/// Executes the erase.
		/// </summary>
		public void ExecuteErase()
		{
			programmer_eraser.ExecuteErase();
			programmer_eraser.TearDown();
		}

		/// <summary>
		/// Boot protection seals the boot area, and TearDown then closes the session the same way
		/// an erase does.
		/// </summary>
		public void ExecuteBootProtection()
		{
			programmer_eraser.ExecuteBootProtection();
			programmer_eraser.TearDown();
		}
		
		/// <summary>
		/// Executes the reading.
		/// </summary>
		/// <returns>The different flash contents.</returns>
		/// <remarks>Calls the TearDown after executes its read operation.</remarks>
		public ContentAndType[] ExecuteRead()
		{
			// The result is saved before TearDown runs, so the contents are still returned once
			// the session has been closed.
			var result = programmer_eraser.ExecuteRead();
			programmer_eraser.TearDown();
			
			return result;
		}
		
		public void TearDown()
		{
			programmer_eraser.TearDown();
		}
		
		private ProgrammerEraser programmer_eraser;

		public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
		/// <summary>
		/// Initializes the collaborator classes used in the algorithm.
		/// </summary>
		public void SetupCollaborators()
		{
			// This preparer is handed only to the internal flash programmer; the external flash
			// programmer gets null. The erasing executor builds its own instance from the same two
			// settings, so a change to one must be matched in the other.
			var firstEraseLast =
				new FirstEraseLastWriteMemoryPreparer(this.Settings.General_FirstEraseLastWriteMemoryArea,
				                                      this.Settings.Mcu_SectorSize, this.Logger);
			
			this.TimeService = new TimeService();
			this.SrecFactory = new SRecordFactory();
			this.RelAddrComputer = new RelativeAddressComputer(Settings.Mcu_SectorSize);
			this.SectorSplitter =
				new SRecordSectorSplitter(this.SrecFactory, new SectorIntersectionChecker(),
				                          new SectorIntersectionExtractor(), this.RelAddrComputer);
			this.AreaSplittergrouper = new AreaSectorSplitterGrouper(new AreaSectorSplitter(this.RelAddrComputer));

			// The adapter starts on the default port at the startup baud rate. The operating baud
			// rate is passed separately to the programmer-eraser, which switches to it through
			// BaudChange after connecting.
			this.DaasLib = new DaasLibAdapter(this.Settings.General_DefaultComPort, this.Settings.General_StartupBaudRate,
			                                  this.Logger);
			// Writes are cut into chunks no larger than Mcu_BootWriteMaxSize, so this setting must
			// match what the boot loader accepts in a single write.
			this.Divider = new SRecordChunkDivider(this.Settings.Mcu_BootWriteMaxSize);
			this.Splitter = new SRecordSplitter();
			this.Notifier = new ProcedureProgressNotifier();
			this.SizeComputer = new ContentSizeComputer();
			this.AreaSizeComputer = new AreaSizeComputer();
			this.Merger = new SRecordChunkMerger(this.SrecFactory);

			this.Completer = new SRecordRowCompleter(Settings, Splitter, new SRecordAreaFiller(Settings, Logger), Merger, Logger);
			PortChecker = new SerialPortChecker(DaasLib);
			// Sector selection is sent as a plain command, with no plugin code loaded, and this
			// one instance is shared by every programmer, eraser and reader built below. That way
			// all of them act on the same selected sector.
			SelectSector = new Components.Commands.SelectSectorWithoutPlugin(this.Settings, DaasLib, this.Logger);
			// This provider stands in wherever a component expects plugin-dependent parts. Because
			// selection needs no plugin, it reports that none are required.
			this.NotNeededPluginProvider = new DependOnSelectSectorNotNeeded();	
			// The sector-selecting writer wraps the plain RAM writer, so each chunk is written
			// after its sector has been selected. The activator and the uploader below are built
			// on top of this wrapper, not on the plain writer.
			this.RamWriter = new RamWriterWithSectorSelection(SelectSector, NotNeededPluginProvider,
			                                              new RamWriter(Divider, DaasLib, Settings, TimeService, Logger),
			                                              Settings, new BufferSectorSplitter(SectorSplitter, SrecFactory),
			                                              SectorSplitter, Logger);
			this.Activator = new PluginActivator(RamWriter, Settings, Logger);
			// The uploader restores the selected sector around uploads. Every executor built after
			// this line takes this uploader, so it must already exist by the time they are
			// constructed.
			this.Uploader =
				new PluginUploaderWithSectorRestoring(new PluginUploader(RamWriter, Settings, Activator, Divider, Logger), SelectSector,
				                      NotNeededPluginProvider, Logger);
			this.Appliance = new ApplianceProxy(DaasLib, Settings, Logger, Uploader);


			// With stack moving turned off, a no-op implementation is used, so the
			// programmer-eraser can always call Move without checking for null.
			if (this.Settings.General_DisableStackMoveOperation) {
				this.Move = new MoveStackNull(this.Logger);
			} else {
				this.Move = new MoveStack(DaasLib, Uploader, this.Logger);
			}
			
			this.BaudChange = new ChangeBaudRate(DaasLib, Uploader, Settings, Logger);
			// Internal and external flash each get their own program, read and erase component,
			// told apart only by the MemoryType argument. Keep each pair in step when changing
			// their arguments.
			this.NormalProgram = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashInternal);
			this.NormalProgramExtflash = new NormalProgram(DaasLib, Settings, Uploader, Divider, TimeService, Notifier, Logger, MemoryType.FlashExternal);
			this.RetrieveContents = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashInternal, Notifier);
			this.RetrieveContentsExtflash = new RetrieveContents(Settings, Logger, DaasLib, Uploader, TimeService, MemoryType.FlashExternal, Notifier);
			this.Erase = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashInternal);
			this.EraseExtflash = new Erase(DaasLib, Uploader, Settings, Logger, TimeService, MemoryType.FlashExternal);
			this.BootProtector = new SealBootProtection(DaasLib, Uploader, Settings, Logger);
			
			this.Shifter = new SRecordChunkAddressShifter(RelAddrComputer);
			// The reader gets two retrievers in the order internal flash, then external flash. It
			// splits areas into sectors and shifts addresses back from relative to absolute before
			// merging the chunks.
			this.ReadExecutor =
				new Sytavio.MIT.Algorithms.Executors.Reading.ReadingExecutor(AreaSplittergrouper,
				                                                                new SectorContentsRetriever(SelectSector, RetrieveContents, NotNeededPluginProvider),
				                                                                new SectorContentsRetriever(SelectSector, RetrieveContentsExtflash, NotNeededPluginProvider),
				                                                                Shifter, Merger, Logger);
			this.RetrieveWithSelectSector = new RetrieveContentsWithSectorSelection(ReadExecutor, Logger);
			this.RetrieveInfo = new RetrieveInfo(RetrieveWithSelectSector, Logger, DaasLib, Uploader);
			this.ProgramExecutor =
				new NormalProgrammingExecutor(Logger, Settings, new SectorContentsProgrammer(Logger, SelectSector, NormalProgram, NotNeededPluginProvider, firstEraseLast),
				                              new SectorContentsProgrammer(Logger, SelectSector, NormalProgramExtflash, NotNeededPluginProvider, null),
				                              SectorSplitter, new SRecordFileFilter());
			this.RestartExecutor = new IndirectExecutor(this.Settings, Appliance, this.Logger);
			
			// The erasers are passed in the same order as the reader's retrievers: internal flash
			// first, then external flash.
			this.EraseExecutor =
				new Sytavio.MIT.Algorithms.Executors.Erasing.ErasingExecutor(new SectorContentsEraser(Erase, SelectSector, NotNeededPluginProvider, Logger), 
				                                                                new SectorContentsEraser(EraseExtflash, SelectSector, NotNeededPluginProvider, Logger),
				                                                                AreaSplittergrouper, 
				                                                                new FirstEraseLastWriteMemoryPreparer(this.Settings.General_FirstEraseLastWriteMemoryArea,
				                                                                                                      this.Settings.Mcu_SectorSize, this.Logger), new MemoryAreaFilter(),
				                                                                 Logger);

			// This object is built last because it needs nearly every collaborator created above.
			// The three trailing settings decide the operating baud rate, whether maps are erased
			// before programming, and whether to reconnect after programming.
			this.programmer_eraser =
				new ProgrammerEraser(Settings, Logger, ProgramExecutor, ReadExecutor, EraseExecutor,
			                                     RestartExecutor, DaasLib, Uploader,
			                                     Activator, Appliance, SectorSplitter, AreaSplittergrouper, SrecFactory,
			                                     RelAddrComputer, Notifier, SizeComputer, AreaSizeComputer,
			                                     Move, 
			                                     BaudChange, Erase, BootProtector,
			                                     RetrieveInfo, SelectSector,
			                                     Completer, PortChecker, Settings.General_OperatingBaudRate,
			                                     Settings.General_EraseMapsBeforeProgramming,
			                                     Settings.General_ReconnectAfterProgramming);

			// Events are forwarded to this class's own ProgrammingEvent, so subscribers attached
			// to this object receive progress from the programmer-eraser.
			programmer_eraser.ProgrammingEvent += ProgrammingEventNotifier;
			this.GatewayActivator = new GatewayActivator(Settings, Uploader, DaasLib);
		}

		/// <summary>
		/// Gets the settings accessor.
		/// </summary>
		/// <value>The settings.</value>
		public ISettings Settings { get; private set; }
		
		/// <summary>
		/// Gets the logging provider.
		/// </summary>
		/// <value>The logger.</value>
		public ILogger Logger { get; private set; }
		
		/// <summary>
		/// Gets the DaaS DLL wrapper object.
		/// </summary>
		/// <value>The daas library.</value>
		public IDaasLibAdapter DaasLib { get; private set; }
		
		/// <summary>
		/// Gets the record chunk divider component.
		/// </summary>
		/// <value>The divider.</value>
		public ISRecordChunkDivider Divider { get; private set; }
		
		/// <summary>
		/// Gets the plugin uploader.
		/// </summary>
		/// <value>The uploader.</value>
		public IPluginUploader Uploader { get; private set; }
		
		/// <summary>
		/// Gets the appliance proxy object which provides the reset capabilities for the target MCU.
		/// </summary>
		/// <value>The appliance instance.</value>
		public IApplianceProxy Appliance { get; private set; }
		
		/// <summary>
		/// Gets the activator component.
		/// </summary>
		/// <value>The activator.</value>
		public IPluginActivator Activator { get; private set; }
		
		/// <summary>
		/// Gets the programming executor component.
		/// </summary>
		/// <value>The program executor.</value>
		public IProgrammingExecutor ProgramExecutor { get; private set; }
		
		/// <summary>
		/// Gets the restarting executor object.
		/// </summary>
		/// <value>The restart executor.</value>
		public IRestartingExecutor RestartExecutor { get; private set; }
		
		/// <summary>
		/// The erasing executor instance.
		/// </summary>
		/// <value>The erasing executor.</value>
		public IErasingExecutor EraseExecutor { get; private set; }
		
		/// <summary>
		/// The record splitter component.
		/// </summary>
		/// <value>The splitter.</value>
		public Interfaces.Advanced.ISRecordSplitter Splitter { get; private set; }
		
		/// <summary>
		/// The record creation component.
		/// </summary>
		/// <value>The record factory.</value>
		public ISRecordFactory SrecFactory { get; private set; }
		
		/// <summary>
		/// The sector splitter component.
		/// </summary>
		/// <value>The sector splitter.</value>
		public ISRecordSectorSplitter SectorSplitter { get; private set; }
		
		/// <summary>
		/// Gets the area sector splitter group component.
		/// </summary>
		/// <value>The area splittergrouper.</value>
		public IAreaSectorSplitterGrouper AreaSplittergrouper { get; private set; }
		
		/// <summary>
		/// Gets the relative address compute component.
		/// </summary>
		/// <value>The rel addr computer.</value>
		public IRelativeAddressComputer RelAddrComputer { get; private set; }
		
		/// <summary>
		/// Gets the time service object.
		/// </summary>
		/// <value>The time service.</value>
		public ITimeService TimeService { get; private set; }
		
		/// <summary>
		/// Gets the procedure progress notifier component.
		/// </summary>
		/// <value>The notifier.</value>
		public IProcedureProgressNotifier Notifier { get; private set; }
		
		/// <summary>
		/// Gets the compute procedure based content size component.
		/// </summary>
		/// <value>The size computer.</value>
		public IContentSizeComputer SizeComputer { get; private set; }
		
		public IAreaSizeComputer AreaSizeComputer { get; private set; }
		
		/// <summary>
		/// Gets the row completer component.
		/// </summary>
		/// <value>The completer.</value>
		public ISRecordRowCompleter Completer { get; private set; }
		
		/// <summary>
		/// Gets the execution component which can retrieve the MCU contents.
		/// </summary>
		/// <value>The retrieve contents.</value>
		public IRetrieveContents RetrieveContents { get; private set; }
		
		/// <summary>
		/// Gets the execution component which can retrieve the external flash contents.
		/// </summary>
		/// <value>The retrieve contents for the external flash.</value>
		public IRetrieveContents RetrieveContentsExtflash { get; private set; }
		
		/// <summary>
		/// Gets the address shifter component.
		/// </summary>
		/// <value>The shifter.</value>
		public ISRecordChunkAddressShifter Shifter { get; private set; }
		/// <summary>
		/// Gets the merge component.
		/// </summary>
		/// <value>The merger.</value>
		public ISRecordChunkMerger Merger { get; private set; }
		
		/// <summary>
		/// Gets the reading executor object.
		/// </summary>
		/// <value>The read executor.</value>
		public IReadingExecutor ReadExecutor { get; private set; }
		
		/// <summary>
		/// Gets the move stack execution component.
		/// </summary>
		/// <value>The move.</value>
		public IMoveStack Move { get; private set; }
		
		/// <summary>
		/// Gets the communication line baud change object.
		/// </summary>
		/// <value>The baud change.</value>
		public IChangeBaudRate BaudChange { get; private set; }
		
		/// <summary>
		/// Gets the memory information retrieving execution component.
		/// </summary>
		/// <value>The retrieve info.</value>
		public IRetrieveInfo RetrieveInfo { get; private set; }
		
		/// <summary>
		/// Gets the erase execution component.
		/// </summary>
		/// <value>The erase.</value>
		public IErase Erase { get; private set; }
		
		/// <summary>
		/// Gets the boot protection object.
		/// </summary>
		/// <value>The boot protector.</value>
		public IBootProtection BootProtector { get; private set; }
		
		/// <summary>
		/// Gets the erase command executor instance when the type is external flash.
		/// </summary>
		/// <value>The erase extflash.</value>
		public IErase EraseExtflash { get; private set; }
		
		/// <summary>
		/// Gets the sector selection capable component.
		/// </summary>
		/// <value>The select sector.</value>
		public ISelectSector SelectSector { get; private set; }
		
		/// <summary>
		/// Gets the programming execution component.
		/// </summary>
		/// <value>The normal program.</value>
		public INormalProgram NormalProgram { get; private set; }
		
		/// <summary>
		/// Gets the programming execution component when the type is external flash.
		/// </summary>
		/// <value>The normal program extflash.</value>
		public INormalProgram NormalProgramExtflash { get; private set; }
		
		/// <summary>
		/// Gets the gateway activator component.
		/// </summary>
		/// <value>The gateway activator.</value>
		public IGatewayActivator GatewayActivator { get; private set; }

		/// <summary>
		/// Gets the serial port checker component.
		/// </summary>
		/// <value>The port checker.</value>
		public ISerialPortChecker PortChecker { get; set; }

	    /// <summary>
	    /// Burst mode is not available in this algorithm; reading either property always throws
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
		/// A null check guards against raising the event when nobody is subscribed. Under .NET 2.0
		/// a subscriber removed between the check and the call could still lead to a null delegate
		/// being invoked.
		/// </summary>
		private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
		{
			if (ProgrammingEvent != null) {
				ProgrammingEvent(sender, e);
			}
		}
	}
}
