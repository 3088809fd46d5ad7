/*
 * Page-mode programming algorithm for the P10WD platform that passes every operation on to a
 * NormalProgrammingDaas instance. Before programming, erasing or reading, it checks that no
 * external flash is involved. AlgorithmAdvanced is null until SetupCollaborators runs, so that
 * call must come before any Execute or TearDown call; Setup makes it itself. Events from the
 * advanced algorithm are re-raised through this class's ProgrammingEvent.
 */
using System.Diagnostics;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.P10WD
{
	[AlgorithmInfo(ProgrammingMode.Page)]
	[Platform("P10WD")]
	public class PageProgramming : IProgrammingAlgorithm
	{
		private readonly ILogger logger;
		private readonly ISettings settings;
		
		public PageProgramming (ISettings settings, ILogger logger)
		{
			this.settings = settings;
			this.logger = logger;
		}
		
		public SetupInfo Setup()
		{
			SetupCollaborators();
			
			return AlgorithmAdvanced.Setup();
		}
		
		public void SetupCollaborators()
		{
			//All specific setup process from this algorithm needs to be done here:
			// eg: Setup of Sub-Components that need the settings
			AlgorithmAdvanced = new NormalProgrammingDaas(settings, logger);
			// Subscribing here lets listeners attached to this class receive the advanced
			// algorithm's events.
			AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
		}
		
		public void ExecuteProgram(ContentAndType[] contentsToProgram)
		{
			// Checks both the configured memory maps and the supplied contents, so external flash
			// stops the call before the advanced algorithm starts.
			new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
			new NoExternalFlashChecker().Check(contentsToProgram);
			
			//--
			Trace.Assert(contentsToProgram.Length == 1);
			AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
		}
		
		public void ExecuteErase()
		{
			new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
			
			AlgorithmAdvanced.ExecuteErase();
		}
		
		public void ExecuteBootProtection()
		{
			// Unlike the other operations, boot protection is passed on without an external flash
			// check.
			AlgorithmAdvanced.ExecuteBootProtection();
		}
		
		public ContentAndType[] ExecuteRead()
		{
			new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
			
			return AlgorithmAdvanced.ExecuteRead();
		}
		
		public void TearDown()
		{
			AlgorithmAdvanced.TearDown();
		}
		
		public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
		
		public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

		private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
		{
			// The event is null when nothing has subscribed, so invoking it without this check
			// would throw.
			if (ProgrammingEvent != null) ProgrammingEvent(sender, e);
		}
	}
}
