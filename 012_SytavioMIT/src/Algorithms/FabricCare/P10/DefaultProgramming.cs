/*
 * Burst-mode default programming algorithm for the P10 platform, a thin wrapper around a
 * BurstProgramming collaborator. Setup creates that collaborator from the stored settings and
 * logger, hooks its ProgrammingEvent and returns its SetupInfo. For that reason Setup has to come
 * before any Execute call or TearDown, because they all go through AlgorithmAdvanced. Program,
 * erase and read refuse configurations that touch external flash before forwarding. Collaborator
 * events reach this class's subscribers unchanged.
 */
using System.Diagnostics;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Arguments;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.P10
{
    [AlgorithmInfo(ProgrammingMode.Burst)]
    [DefaultProgrammingAlgorithm]
    [Platform("P10")]
    public class DefaultProgramming : IProgrammingAlgorithm
    {
        private readonly ISettings settings;
        private readonly ILogger logger;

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
            // Replaces any earlier collaborator; the handler is attached to the new instance only.
            AlgorithmAdvanced = new BurstProgramming(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            // The program contents are checked for external flash as well as the memory maps, and
            // the assert below expects a single content item.
            new NoExternalFlashChecker().Check(contentsToProgram);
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
            // Boot protection skips the external-flash check applied to the other operations.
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
        /// Forwards each collaborator event with the original sender and arguments; nothing happens
        /// when there are no subscribers.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            // The local copy keeps the null check and the invocation on the same delegate
            // instance.
            var tempCopy = ProgrammingEvent;
            if (tempCopy != null)
                tempCopy(sender, e);
        }
    }
}
