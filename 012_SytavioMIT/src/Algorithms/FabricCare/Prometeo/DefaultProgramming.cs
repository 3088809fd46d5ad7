using System.Diagnostics;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.Prometeo
{
	/// <summary>
	/// Algorithm to program PROMETEO MCU
	/// </summary>
	[Sytavio.MIT.Interfaces.Utilities.DefaultProgrammingAlgorithm]
	[Sytavio.MIT.Utilities.AlgorithmInfo(ProgrammingMode.Burst)]
	[Platform("Prometeo")]
	public class DefaultProgramming : Interfaces.IProgrammingAlgorithm
	{
		#region Fields

		private readonly Interfaces.ILogger logger;
		private readonly Interfaces.ISettings settings;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="logger"></param>
		public DefaultProgramming(Interfaces.ISettings settings, Interfaces.ILogger logger)
		{
			this.settings = settings;
			this.logger = logger;
		}

		#endregion

		#region IProgrammingAlgorithm Members

		/// <summary>
		/// Executes the setup of the connection and the uploading of initial plug-ins
		/// </summary>
		public Sytavio.MIT.Interfaces.Utilities.SetupInfo Setup()
		{
			// AlgorithmAdvanced stays null until this runs, so every other member depends on Setup
			// or SetupCollaborators being called first.
			this.SetupCollaborators();
			return this.AlgorithmAdvanced.Setup();
		}

		/// <summary>
		/// Setup of the collaborators (connector, programmer,...)
		/// </summary>
		public void SetupCollaborators()
		{
			// BurstProgramming is not asked to set up its own collaborators here; its Setup is
			// expected to do that.
			this.AlgorithmAdvanced = new Sytavio.MIT.Algorithms.Base.BurstProgramming(this.settings, this.logger);
			this.AlgorithmAdvanced.ProgrammingEvent += new Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(this.ProgrammingEventNotifier);
		}

		/// <summary>
		/// Executes the actual programming
		/// </summary>
		public void ExecuteProgram(Interfaces.Utilities.ContentAndType[] contentsToProgram)
		{
			// Both the configured memory maps and the contents themselves are checked for external
			// flash before anything reaches the board.
			new Algorithms.Utilities.NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
			new Algorithms.Utilities.NoExternalFlashChecker().Check(contentsToProgram);
			// Exactly one content is expected. Trace.Assert reports through trace listeners and
			// does not throw by itself, so execution may continue past a failed check.
			Trace.Assert(contentsToProgram.Length == 1);
			this.AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
		}

		/// <summary>
		/// Executes the erase before programming
		/// </summary>
		public void ExecuteErase()
		{
			new Algorithms.Utilities.NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
			this.AlgorithmAdvanced.ExecuteErase();
		}

		/// <summary>
		/// Execute the boot protection
		/// </summary>
		public void ExecuteBootProtection()
		{
			// Boot protection runs without the external-flash check applied by program, erase and
			// read.
			this.AlgorithmAdvanced.ExecuteBootProtection();
		}

		/// <summary>
		/// Execute the memory reading
		/// </summary>
		public Interfaces.Utilities.ContentAndType[] ExecuteRead()
		{
			new Algorithms.Utilities.NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
			return this.AlgorithmAdvanced.ExecuteRead();
		}

		/// <summary>
		/// Does the tear down of the algorithm
		/// </summary>
		public void TearDown()
		{
			this.AlgorithmAdvanced.TearDown();
		}

		/// <summary>
		/// Event for notifying a programming algorithm event
		/// </summary>
		public event Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

		public Interfaces.Advanced.IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

		#endregion

		/// <summary>
		/// Notifies that a Programming event has occurred
		/// </summary>
		/// <param name="sender">The sender of the event notification</param>
		/// <param name="e">The programming event details</param>
		private void ProgrammingEventNotifier(object sender, Interfaces.Utilities.ProgrammingAlgorithmEventArgs e)
		{
			if (this.ProgrammingEvent != null)
				this.ProgrammingEvent(sender, e);
		}
	}
}
