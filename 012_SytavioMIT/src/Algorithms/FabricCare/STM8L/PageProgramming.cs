/*
 * Implements STM8L page programming by handing each operation to a NormalProgrammingDaas delegate.
 * Program, erase and read run an external flash check first. The delegate exists only after Setup,
 * which calls SetupCollaborators to create and subscribe to it and then returns the delegate's
 * setup result. Before Setup, the Execute methods and TearDown hit a null AlgorithmAdvanced.
 * Delegate events are raised again on ProgrammingEvent with their original sender.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Algorithms.Utilities;
namespace Sytavio.MIT.Algorithms.FabricCare.STM8L
{
    /// <summary>
    /// Implements the most common programming paging programming.
    /// </summary>
    [Platform("STM8L")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class PageProgramming : IProgrammingAlgorithm
    {
        private readonly ILogger logger;
        private readonly ISettings settings;
        public PageProgramming(ISettings settings, ILogger logger)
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
            // A fresh delegate is built on every call, overwriting AlgorithmAdvanced.
            AlgorithmAdvanced = new NormalProgrammingDaas(settings, logger); // If this is a NormalProgrammingDaas then all the platform uses the same protocol as the default one.
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // Rejects external flash in both the configured memory map and the contents before
            // anything reaches the delegate.
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);
            // Only a single content block is expected here.
            System.Diagnostics.Trace.Assert(contentsToProgram.Length == 1);
            AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            AlgorithmAdvanced.ExecuteErase();
        }

        public void ExecuteBootProtection()
        {
            // Unlike program, erase and read, no flash check precedes this call.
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

        /// <summary>
        /// Handlers receive the delegate as sender, because the sender is forwarded as is.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            // The event is null when nobody has subscribed, and then nothing is raised.
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
    }
}
