/*
 * Provides the default page-mode programming algorithm for the EDR10221 platform. Every operation
 * is forwarded to a NormalProgrammingDaas instance created in SetupCollaborators. Setup, or
 * SetupCollaborators, must therefore run before any other member, because AlgorithmAdvanced is
 * null until then. Program, erase and read first pass the configured memory maps through
 * NoExternalFlashChecker. Events raised by the low-level algorithm are re-raised through this
 * class's own ProgrammingEvent.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using System.Diagnostics;

namespace Sytavio.MIT.Algorithms.FabricCare.EDR10221
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    [Platform("EDR10221")]
    public class DefaultProgramming : IProgrammingAlgorithm
    {
        readonly ILogger logger;
        readonly ISettings settings;

        public DefaultProgramming(ISettings settings, ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
        }

        #region IProgrammingAlgorithm members

        /// <summary>
        /// Creates the collaborators first, so the low-level Setup runs on a freshly subscribed
        /// instance and its SetupInfo is returned as-is.
        /// </summary>
        public SetupInfo Setup()
        {
            SetupCollaborators();
            return AlgorithmAdvanced.Setup();
        }

        /// <summary>
        /// Gets the low-level algorithm
        /// </summary>
        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }
        
        /// <summary>
        /// Each call builds a new low-level instance and subscribes to it. A repeated call replaces
        /// the instance, but the earlier instance keeps its subscription.
        /// </summary>
        public void SetupCollaborators()
        {
            AlgorithmAdvanced = new NormalProgrammingDaas(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier; 
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // The memory maps are checked, and so is the content itself, so a content entry for
            // external memory is caught even when the maps pass.
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);
            
            // Exactly one content entry is expected, and this is checked with Trace.Assert rather
            // than by throwing an exception.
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

        #endregion

        /// <summary>
        /// The null check covers the case where nobody has subscribed. The original sender is
        /// passed through, so listeners see the low-level algorithm as the sender, not this
        /// wrapper.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
    }
}
