/*
 * Page-mode default programming algorithm for the DSP8025 platform that hands every operation to a
 * NormalProgrammingMacs instance built from the injected settings and logger. Setup must run
 * first: it creates that collaborator, subscribes to its ProgrammingEvent and returns its
 * SetupInfo. Every Execute method and TearDown dereference AlgorithmAdvanced, which is null before
 * Setup. Program, erase and read first run NoExternalFlashChecker over the configured memory maps.
 * Program also checks the contents themselves.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Diagnostics;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP8025
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    [Platform("DSP8025")]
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
            // Each call builds a fresh collaborator, so AlgorithmAdvanced always points at the
            // most recent one.
            AlgorithmAdvanced = new NormalProgrammingMacs(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);
            // Exactly one content item is expected; Trace.Assert reports a mismatch through the
            // trace listeners rather than throwing on its own.
            Trace.Assert(contentsToProgram.Length == 1);

            AlgorithmAdvanced.ExecuteProgram( contentsToProgram);
        }

        public void ExecuteErase()
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            AlgorithmAdvanced.ExecuteErase();
        }

        public void ExecuteBootProtection()
        {
            // Unlike program, erase and read, boot protection is forwarded without an
            // external-flash check.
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
        /// Re-raises the collaborator's events to this class's subscribers, passing the
        /// collaborator as sender.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            // Reading the delegate into a local first means an unsubscribe on another thread can't
            // null it between the check and the call.
            ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler tempCopy = ProgrammingEvent;
            if (tempCopy != null)
                tempCopy(sender, e);
        }
    }
}
