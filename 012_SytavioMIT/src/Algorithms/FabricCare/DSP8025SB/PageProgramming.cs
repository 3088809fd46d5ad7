using System.Diagnostics;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP8025SB
{
	/// <summary>
	/// Algorithm to program DSP8025SB MCU
	/// </summary>
	[Sytavio.MIT.Interfaces.Utilities.DefaultProgrammingAlgorithm]
	[Platform("DSP8025SB")]
	[Sytavio.MIT.Utilities.AlgorithmInfo(ProgrammingMode.Page)]
	class PageProgramming : Interfaces.IProgrammingAlgorithm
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
		public PageProgramming(Interfaces.ISettings settings, Interfaces.ILogger logger)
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
			this.SetupCollaborators();

			return this.AlgorithmAdvanced.Setup();
		}

		/// <summary>
		/// Setup of the collaborators (connector, programmer,...)
		/// </summary>
		public void SetupCollaborators()
		{
			this.AlgorithmAdvanced = new Sytavio.MIT.Algorithms.Base.NormalProgrammingMacsCustomReconnect(this.settings, this.logger);
			this.AlgorithmAdvanced.ProgrammingEvent += new Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(this.ProgrammingEventNotifier);
		}

		/// <summary>
		/// Executes the actual programming
		/// </summary>
		public void ExecuteProgram(Interfaces.Utilities.ContentAndType[] contentsToProgram)
		{
			new Algorithms.Utilities.NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
			new Algorithms.Utilities.NoExternalFlashChecker().Check(contentsToProgram);
			// Exactly one content is expected; a failed Trace.Assert does not throw by itself.
			Trace.Assert(contentsToProgram.Length == 1);
			this.AlgorithmAdvanced.ExecuteProgram(contentsToProgram);

			// call custom version of reconnect
			this.ExecuteCustomReconnect();
		}

		/// <summary>
		/// Custom reconnect
		/// Applies the restarting procedure even if the last program sector of the MCU is read-protected.
		/// This product requires for the restarting procedure after programming that the last sector is not read-protected.
		/// </summary>
		private void ExecuteCustomReconnect()
		{
			// Nothing happens unless reconnect after programming is enabled in the settings.
			if (this.settings.General_ReconnectAfterProgramming)
			{
				this.logger.Log(LogLevel.Concise, "Sleeping...");
				// The setting is passed to Thread.Sleep as milliseconds.
				System.Threading.Thread.Sleep(settings.General_SleepTimeBeforeReconnecting);

				this.logger.Log(LogLevel.Concise, "Re-activating boot...");
				// The order matters: boot is re-activated, the connection is tested, the plug-in
				// is uploaded, and only then is the board restarted.
				AlgorithmAdvanced.Appliance.ReactivateBoard();

				this.logger.Log(LogLevel.Concise, "Re-connecting...");
				string st = AlgorithmAdvanced.Appliance.TestConnectionAndGetStringId();
				this.logger.Log("Retrieved string-id: {0}", st);

				this.logger.Log(LogLevel.Concise, "WARNING: In order to reset the board, a plugin for programming must be uploaded; restart functionality is implemented in the plugins for programming.");
				// Restart is implemented inside the programming plug-in, so it has to be uploaded
				// again before Restart can work.
				AlgorithmAdvanced.Uploader.Upload(this.settings.Plugin_NormalProgramming);

				this.logger.Log(LogLevel.Concise, "WARNING: Re-starting only the specific board because ...");
				AlgorithmAdvanced.Appliance.Restart();
			}
		}

		/// <summary>
		/// Executes the erase before programming
		/// </summary>
		public void ExecuteErase()
		{
			// Erase and read check for external flash; boot protection does not.
			new Algorithms.Utilities.NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
			this.AlgorithmAdvanced.ExecuteErase();
		}

		/// <summary>
		/// Execute the boot protection
		/// </summary>
		public void ExecuteBootProtection()
		{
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
