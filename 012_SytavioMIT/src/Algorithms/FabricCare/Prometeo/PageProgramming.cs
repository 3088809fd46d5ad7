/*
 * Implements Prometeo page programming as a thin wrapper. Setup creates a NormalProgrammingDaas
 * instance, subscribes to its events and returns that instance's setup info, and every later
 * operation delegates to it. Setup must come first, because AlgorithmAdvanced is null before it
 * and the Execute methods and TearDown would throw. Program, erase and read first pass the memory
 * maps to NoExternalFlashChecker; boot protection and teardown do not.
 */
using System.Diagnostics;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.Prometeo
{
    [Sytavio.MIT.Interfaces.Utilities.Platform("Prometeo")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class PageProgramming : IProgrammingAlgorithm
    {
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

        /// <summary>
        /// Each call makes a fresh instance and subscribes to it; an instance made by an earlier
        /// call keeps its subscription to this object.
        /// </summary>
        public void SetupCollaborators()
        {
            AlgorithmAdvanced = new NormalProgrammingDaas(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);

            // The contents themselves are also passed to the checker, and only a single entry is
            // accepted.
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

        public event ProgrammingAlgorithmEventHandler ProgrammingEvent;
        /// <summary>
        /// Forwards the wrapped instance's events with the original sender; with no subscribers the
        /// event is dropped.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
                this.ProgrammingEvent(sender, e);
        }

        private readonly ILogger logger;
        private readonly ISettings settings;
        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }
    }
}
