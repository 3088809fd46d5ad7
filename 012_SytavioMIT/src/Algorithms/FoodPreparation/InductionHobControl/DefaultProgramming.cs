/*
 * Implements the InductionHobControl programming algorithm by handing each operation to an inner
 * NormalProgrammingAlgorithmWithoutStackMove built from the same settings and logger. Setup must
 * run first. It creates that collaborator through SetupCollaborators, hooks its ProgrammingEvent
 * so the event is re-raised from this object, and returns the collaborator's SetupInfo. Until then
 * AlgorithmAdvanced is null, and the Execute methods and TearDown would throw
 * NullReferenceException.
 */
#region Using


using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

#endregion


namespace Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl
{
    //
    // DEFAULT PROGRAMMING ALGORITHM
    //
    //    (alg. base class implementation)

    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("InductionHobControl")]
    [DefaultProgrammingAlgorithm] // marks this algorithm as the default
    public class DefaultProgramming : IProgrammingAlgorithm
    {
        #region Ctors

        private readonly ILogger logger;
        
        private readonly ISettings settings;
        
        public DefaultProgramming(ISettings settings, ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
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
            AlgorithmAdvanced = new NormalProgrammingAlgorithmWithoutStackMove(settings, logger);
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
            // The collaborator's own SetupCollaborators runs here, before Setup calls the
            // collaborator's Setup.
            AlgorithmAdvanced.SetupCollaborators(); 
        }

        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
        }

        public void ExecuteErase()
        {
            AlgorithmAdvanced.ExecuteErase();
        }

        public void ExecuteBootProtection()
        {
            AlgorithmAdvanced.ExecuteBootProtection();
        }

        public ContentAndType[] ExecuteRead()
        {
            return AlgorithmAdvanced.ExecuteRead();
        }

        public void TearDown()
        {
            AlgorithmAdvanced.TearDown();
        }

        public Sytavio.MIT.Interfaces.Advanced.IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

        #endregion

        #region Programming events

        /// <summary>
        /// Forwards the inner algorithm's events unchanged, with the original sender, so
        /// subscribers see the inner algorithm as the source rather than this wrapper.
        /// </summary>
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            // With no subscribers the event field is null, and the event is dropped.
            if (ProgrammingEvent != null)
            {
                ProgrammingEvent(sender, e); 
            }
        }

        #endregion
    }
}
