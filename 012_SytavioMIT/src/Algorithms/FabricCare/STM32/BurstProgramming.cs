/*
 * Burst-mode programming algorithm for the STM32 platform. It passes each operation to a
 * BurstProgramming_BootSectorSelect instance and adds external flash checks in front of
 * programming, erasing and reading. SetupCollaborators creates that instance, so it has to run
 * before anything else uses AlgorithmAdvanced; Setup calls it first. Events raised by the advanced
 * algorithm reach this class's subscribers through ProgrammingNotifier.
 */
using System.Linq;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using System.Diagnostics;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Algorithms.FabricCare.STM32
{
	[AlgorithmInfo(ProgrammingMode.Burst)]
	[Platform("STM32")]
	public class BurstProgramming : IProgrammingAlgorithm
	{
		private readonly ILogger logger;
		private readonly ISettings settings;
		
		public BurstProgramming (ISettings settings, ILogger logger)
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
			AlgorithmAdvanced = new BurstProgramming_BootSectorSelect(settings, logger);
			// Without this subscription, the advanced algorithm's events would never reach
			// listeners of this class.
			AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
		}
		
		public void ExecuteProgram(ContentAndType[] contentsToProgram)
		{
			// Memory maps and contents are both checked before delegating, so programming stops
			// early if either involves external flash.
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
			// No external flash check is made before boot protection.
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
			// Invoking only when subscribed avoids a NullReferenceException on an empty event.
			if (ProgrammingEvent != null) ProgrammingEvent(sender, e);
		}
	}
}
