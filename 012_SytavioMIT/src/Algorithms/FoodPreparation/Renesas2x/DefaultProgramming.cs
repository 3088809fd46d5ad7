namespace Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x
{
	/// <summary>
	/// This algorithm does the same as "RenNewBletchley to be used only for CT plus; it uses read-modify-write
	/// for programming; erasing and booting protection are also available."
	/// </summary>
	[Sytavio.MIT.Interfaces.Utilities.DefaultProgrammingAlgorithm]
	[Sytavio.MIT.Utilities.AlgorithmInfo(Sytavio.MIT.Interfaces.Utilities.ProgrammingMode.Page)]
	[Sytavio.MIT.Interfaces.Utilities.Platform("Renesas2x")]
	public class DefaultProgramming : Sytavio.MIT.Interfaces.IProgrammingAlgorithm
	{
		private readonly Sytavio.MIT.Interfaces.ILogger logger;
		private readonly Sytavio.MIT.Interfaces.ISettings settings;

		public DefaultProgramming(Sytavio.MIT.Interfaces.ISettings settings, Sytavio.MIT.Interfaces.ILogger logger)
		{
			this.settings = settings;
			this.logger = logger;
		}

		#region IProgrammingAlgorithm Members

		/// <summary>
		/// Executes the setup of the connection and the uploading of initial plug-ins
		/// </summary>
		public Sytavio.MIT.Interfaces.Utilities.SetupInfo Setup()
		{
			this.SetupCollaborators();
			// Only hardware id and board id are passed on; the third field of the wrapped setup
			// info is replaced by an empty string.
			Sytavio.MIT.Interfaces.Utilities.SetupInfo superInfo = this.AlgorithmAdvanced.Setup();
			return new Sytavio.MIT.Interfaces.Utilities.SetupInfo(superInfo.HardwareId, superInfo.BoardId, string.Empty);
		}

		/// <summary>
		/// Setup of the collaborators (connector, programmer,...)
		/// </summary>
		public void SetupCollaborators()
		{
			// Every call below goes to AlgorithmAdvanced, so calling any of them before Setup or
			// SetupCollaborators fails on a null reference.
			this.AlgorithmAdvanced = new Sytavio.MIT.Algorithms.Base.NormalProgrammingMacs(this.settings, this.logger);
			// The handler is attached before the wrapped collaborators are set up, so events
			// raised during their setup and Setup already reach this class's subscribers.
			this.AlgorithmAdvanced.ProgrammingEvent += new Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(this.ProgrammingEventNotifier);
			// Unlike the Prometeo and DSP8025SB algorithms, this one also makes the wrapped
			// algorithm build its own collaborators here.
			this.AlgorithmAdvanced.SetupCollaborators();
		}

		/// <summary>
		/// Executes the actual programming
		/// </summary>
		public void ExecuteProgram(Interfaces.Utilities.ContentAndType[] contentsToProgram)
		{
			this.AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
		}

		/// <summary>
		/// Executes the erase before programming
		/// </summary>
		public void ExecuteErase()
		{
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
		private void ProgrammingEventNotifier(object sender, Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEventArgs e)
		{
			// The event is null when nobody has subscribed; events from the wrapped algorithm are
			// then dropped.
			if (this.ProgrammingEvent != null)
				this.ProgrammingEvent(sender, e);
		}
	}
}
