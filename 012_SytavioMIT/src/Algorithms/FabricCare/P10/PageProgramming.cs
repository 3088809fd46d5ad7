/*
 * Adapts the NormalProgrammingDaas advanced algorithm to the IProgrammingAlgorithm interface for
 * the P10 platform in page mode. Setup must run first. It creates the advanced algorithm,
 * subscribes to its event and returns that algorithm's setup info. Every later call is passed to
 * that instance. Program, erase and read first refuse any configuration or content that includes
 * external flash. Events raised by the advanced algorithm are re-raised to this object's
 * subscribers with the original sender.
 */
namespace Sytavio.MIT.Algorithms.FabricCare.P10
{
    using Interfaces;
    using Interfaces.Advanced;
    using Interfaces.Utilities;
    using Algorithms.Base;
    using Algorithms.Utilities;
    using MIT.Utilities;

    [Platform("P10")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    internal class PageProgramming : IProgrammingAlgorithm
    {
        private readonly ILogger logger;
        private readonly ISettings settings;

        public PageProgramming(ISettings settings,
            ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
        }

        public SetupInfo Setup()
        {
            SetupCollaborators();
            return AlgorithmAdvanced.Setup();
        }

        /// <summary>
        /// Each call puts a newly built instance into AlgorithmAdvanced.
        /// </summary>
        public void SetupCollaborators()
        {
            AlgorithmAdvanced = new NormalProgrammingDaas(this.settings, this.logger);

            AlgorithmAdvanced.ProgrammingEvent += new ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler(ProgrammingEventNotifier);
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // enforce external flash component check
            NoExternalFlashChecker checker = new NoExternalFlashChecker();
            // The memory map is checked before the contents. A configured external flash bank
            // therefore fails even when the contents do not touch it.
            checker.Check(this.settings.Firmware_MemoryMaps);
            checker.Check(contentsToProgram);

            // Only a single content item is expected. Any other count makes Trace.Assert report a
            // failure through the trace listeners before programming is passed on.
            System.Diagnostics.Trace.Assert(contentsToProgram.Length == 1);
            AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            // enforce external flash component check
            new NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);

            AlgorithmAdvanced.ExecuteErase();
        }

        public void ExecuteBootProtection()
        {
            // Boot protection is passed on without the external flash check.
            AlgorithmAdvanced.ExecuteBootProtection();
        }

        public ContentAndType[] ExecuteRead()
        {
            // enforce external flash component check
            new NoExternalFlashChecker().Check(this.settings.Firmware_MemoryMaps);
            return AlgorithmAdvanced.ExecuteRead();
        }

        public void TearDown()
        {
            AlgorithmAdvanced.TearDown();
        }

        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

        /// <summary>
        /// Passes events on with the original sender. The null check skips raising the event when
        /// there are no subscribers.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (this.ProgrammingEvent != null) this.ProgrammingEvent(sender, e);
        }
    }
}
