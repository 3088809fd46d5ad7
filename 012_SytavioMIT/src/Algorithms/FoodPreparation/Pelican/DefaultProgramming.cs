/*
 * Implements the Pelican programming algorithm as a thin layer over
 * NormalProgrammingMacs_BootSectorSelect, which it creates in SetupCollaborators and whose
 * ProgrammingEvent it re-raises. Before programming, erasing or reading, it runs
 * NoExternalFlashChecker over the firmware memory maps from the settings. Before programming it
 * also runs the checker over the contents, so these checks happen before the inner algorithm is
 * reached. Setup must be called first, because the delegating methods dereference
 * AlgorithmAdvanced, which is null until then.
 */
#region Using

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Utilities;

using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.Base;

#endregion

namespace Sytavio.MIT.Algorithms.FoodPreparation.Pelican
{
    //
    // DEFAULT PROGRAMMING ALGORITHM "PELICAN"
    //
    //    (alg. base class implementation)

    [DefaultProgrammingAlgorithm] // marks this algorithm as the default
    [Platform("Pelican")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class DefaultProgramming : IProgrammingAlgorithm
    {
        #region Ctors

        public DefaultProgramming(ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
        }

        private Sytavio.MIT.Interfaces.ILogger Logger
        {
            get;
            set;
        }

        private Sytavio.MIT.Interfaces.ISettings Settings
        {
            get;
            set;
        }

        #endregion

        #region IProgrammingAlgorithm Members

        public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
        public SetupInfo Setup()
        {
            SetupCollaborators();
            return AlgorithmAdvanced.Setup();
        }

        public void SetupCollaborators()
        {
            // The collaborator's SetupCollaborators is not called here, so Setup goes straight to
            // the collaborator's Setup.
            AlgorithmAdvanced = new NormalProgrammingMacs_BootSectorSelect(Settings, Logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            new NoExternalFlashChecker().Check(Settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);
            
            // Exactly one content block is expected. Trace.Assert reports any other count through
            // the trace listeners, and the call then goes on to the inner algorithm.
            System.Diagnostics.Trace.Assert(contentsToProgram.Length == 1); 
            AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            new NoExternalFlashChecker().Check(Settings.Firmware_MemoryMaps);
            AlgorithmAdvanced.ExecuteErase();
        }

        public void ExecuteBootProtection()
        {
            // Boot protection skips the external-flash checks that programming, erasing and
            // reading run.
            AlgorithmAdvanced.ExecuteBootProtection();
        }

        public ContentAndType[] ExecuteRead()
        {
            new NoExternalFlashChecker().Check(Settings.Firmware_MemoryMaps);
            return AlgorithmAdvanced.ExecuteRead();
        }

        public void TearDown()
        {
            AlgorithmAdvanced.TearDown();
        }

        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced
        {
            get;
            private set;
        }

        #endregion

        #region Programming events

        /// <summary>
        /// Re-raises the inner algorithm's events with their original sender. The event is dropped
        /// when nobody has subscribed.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
            {
                ProgrammingEvent(sender, e);
            }
        }

        #endregion
    }
}
