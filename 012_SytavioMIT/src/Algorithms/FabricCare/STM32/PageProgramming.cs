/*
 * Implements page-mode programming for the STM32 platform as a thin front over
 * NormalProgrammingDaas_BootSectorSelect, which does the actual setup, programming, erase, read,
 * boot-protection and teardown work. SetupCollaborators, called by Setup, must run before any
 * Execute method or TearDown, since those dereference AlgorithmAdvanced, which stays null until
 * then. Before programming, erase and read, the memory maps are checked with
 * NoExternalFlashChecker, and programming also checks the contents and asserts that exactly one
 * content item was given. Events raised by the advanced algorithm are re-raised through this
 * object's ProgrammingEvent.
 */
using System.Diagnostics;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.FabricCare.MKE02;
using Sytavio.MIT.Algorithms.FabricCare.MKE04;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;
using AlgFcMKE02 = Sytavio.MIT.Algorithms.FabricCare.MKE02;

namespace Sytavio.MIT.Algorithms.FabricCare.STM32
{
    [Platform("STM32")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm()]
    public class PageProgramming : IProgrammingAlgorithm
    {
        private readonly ILogger logger;
        private readonly ISettings settings;

        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        public PageProgramming(ISettings settings, ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
        }

        #region IProgrammingAlgorithm Members

        public SetupInfo Setup()
        {
           // Each Setup call builds a new advanced algorithm and attaches a new event subscription
           // to it.
           SetupCollaborators();

           return AlgorithmAdvanced.Setup();
        }

        public void SetupCollaborators()
        {         
            AlgorithmAdvanced = new NormalProgrammingDaas_BootSectorSelect(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        } 

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);

            // Runs after both external-flash checks, so a multi-item request with external flash
            // fails on the checker first.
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

        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

        #endregion

        /// <summary>
        /// The original sender is forwarded, so subscribers see the advanced algorithm, not this
        /// object, as the event source.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if(this.ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
    }
}
