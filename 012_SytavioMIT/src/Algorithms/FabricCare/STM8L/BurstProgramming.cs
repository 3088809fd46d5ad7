/*
 * Adapts the shared Base.BurstProgramming implementation to IProgrammingAlgorithm for the STM8L
 * platform, where it is the default. Setup must be called before any other member, because it
 * creates the advanced algorithm that every later operation is passed to and subscribes to its
 * progress event. Program, erase and read refuse any memory map or content that includes external
 * flash before passing the call on. Progress events are relayed to this object's own subscribers.
 */
namespace Sytavio.MIT.Algorithms.FabricCare.STM8L
{
    using Algorithms.Utilities;
    using Base;
    using Interfaces;
    using Interfaces.Advanced;
    using Interfaces.Utilities;
    using MIT.Utilities;

    /// <summary>
    /// Burst firmware programming algorithm for the STM8L platform.
    /// </summary>
    [Platform("STM8L")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Burst)]
    public class BurstProgramming : IProgrammingAlgorithm
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The setting object
        /// </summary>
        private readonly ISettings settings;

        public BurstProgramming(ISettings settings,
            ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
        }

        public SetupInfo Setup()
        {
            SetupCollaborators();
            return this.AlgorithmAdvanced.Setup();
        }

        public void SetupCollaborators()
        {
            // Base.BurstProgramming is written fully qualified because this class has the same
            // name. Inside this class an unqualified BurstProgramming resolves to the class
            // itself.
            this.AlgorithmAdvanced = new Base.BurstProgramming(this.settings, this.logger);

            this.AlgorithmAdvanced.ProgrammingEvent += new ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(ProgrammingEventNotifier);
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // enforce external flash component check
            NoExternalFlashChecker checker = new NoExternalFlashChecker();
            // The configured memory map is checked before the contents. An external flash bank in
            // the settings therefore fails even when the contents do not touch it.
            checker.Check(this.settings.Firmware_MemoryMaps);
            checker.Check(contentsToProgram);

            // Exactly one content item is expected. Trace.Assert reports any other count through
            // the trace listeners before the call is passed on.
            System.Diagnostics.Trace.Assert(contentsToProgram.Length == 1);
            this.AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            // enforce external flash component check
            new NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);

            this.AlgorithmAdvanced.ExecuteErase();
        }

        public void ExecuteBootProtection()
        {
            this.AlgorithmAdvanced.ExecuteBootProtection();
        }

        public ContentAndType[] ExecuteRead()
        {
            // enforce external flash component check
            new NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
            return this.AlgorithmAdvanced.ExecuteRead();
        }

        public void TearDown()
        {
            this.AlgorithmAdvanced.TearDown();
        }

        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
        /// <summary>
        /// Only SetupCollaborators sets this property. It stays null until Setup runs, so calling
        /// an Execute method or TearDown first ends in a NullReferenceException.
        /// </summary>
        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

        /// <summary>
        /// Relays events without changes. With no subscribers the event is null and the call is
        /// skipped.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (this.ProgrammingEvent != null) this.ProgrammingEvent(sender, e);
        }
    }
}
