/*
 * Provides the default page-mode programming algorithm for the DSP8035 platform by handing every
 * operation to a NormalProgrammingMacs instance. Setup builds that collaborator, subscribes to its
 * ProgrammingEvent, and returns its SetupInfo. Program, erase and read first run
 * NoExternalFlashChecker on the configured memory maps; programming also runs it on the supplied
 * contents. Events raised by the collaborator are re-raised through this class's own
 * ProgrammingEvent.
 */
using System.Diagnostics;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components.Plugins;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP8035
{
    [Platform("DSP8035")]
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

        /// <summary>
        /// Call Setup before any Execute or TearDown method. AlgorithmAdvanced stays null until
        /// SetupCollaborators runs, so an earlier call would throw a NullReferenceException.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();

            return AlgorithmAdvanced.Setup();
        }

        public void SetupCollaborators()
        {
            AlgorithmAdvanced = new NormalProgrammingMacs(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        /// <summary>
        /// Both checks run before the length assertion. The assertion then requires exactly one
        /// ContentAndType entry, so a two-entry array fails here before anything is sent to the
        /// collaborator.
        /// </summary>
        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);

            Trace.Assert(contentsToProgram.Length == 1);

            AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);

            AlgorithmAdvanced.ExecuteErase();
        }

        /// <summary>
        /// Boot protection and TearDown skip the external-flash checks and delegate directly.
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
        /// Forwards the collaborator's sender and arguments unchanged. The null test avoids
        /// invoking the event when nobody has subscribed.
        /// </summary>
        private void ProgrammingEventNotifier(object sender,
            ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
    }
}
