/*
 * Serves as the default page programming algorithm for SH32 by forwarding every operation to a
 * NormalProgrammingDaas instance. Program, erase and read first check for external flash. Setup
 * must run first: through SetupCollaborators it creates the delegate, subscribes to its events and
 * returns the delegate's own setup result. Calling any Execute method or TearDown before Setup
 * dereferences a null AlgorithmAdvanced. Events from the delegate are raised again through
 * ProgrammingEvent.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Algorithms.Utilities;
namespace Sytavio.MIT.Algorithms.FabricCare.SH32
{
    /// <summary>
    /// Implements the most common programming paging programming.
    /// </summary>
    [Platform("SH32")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class DefaultProgramming : IProgrammingAlgorithm
    {
        private readonly ILogger logger;
        private readonly ISettings settings;
        public DefaultProgramming(ISettings settings, ILogger logger)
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
            // Each call creates a new delegate and replaces any earlier one in AlgorithmAdvanced.
            AlgorithmAdvanced = new NormalProgrammingDaas(settings, logger); // If this is a NormalProgrammingDaas then all the platform uses the same protocol as the default one.
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // Both the platform memory map and the supplied contents go through
            // NoExternalFlashChecker before the delegate is called.
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);
            // Expects exactly one content block to program.
            System.Diagnostics.Trace.Assert(contentsToProgram.Length == 1);
            AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            AlgorithmAdvanced.ExecuteErase();
        }

        /// <summary>
        /// Boot protection is forwarded without the external flash check used by the other
        /// operations.
        /// </summary>
        public void ExecuteBootProtection()
        {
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
        /// Passes the delegate's sender through unchanged, so handlers see the delegate rather than
        /// this object as sender.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            // With no subscribers the event is null and the notification is dropped.
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
    }
}
