using Sytavio.MIT.Interfaces.Advanced;
using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.WeightSensor
{
    /// <summary>
    /// Programing algorithm for FabricCare platform. This class needs no
    /// particularization. Default.
    /// </summary>
    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("WeightSensor")]
    [DefaultProgrammingAlgorithm]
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
        /// Performs basic (necessary) configuration tasks required by the programming algorithm; for example
        /// setting up encryption parameters.
        /// </summary>
        /// <returns>Information describing the core setup configuration for the algorithm</returns>
        public SetupInfo Setup()
        {
            // Collaborators are built here, not in the constructor, and must be built before Setup
            // is forwarded.
            SetupCollaborators();
            return AlgorithmAdvanced.Setup();
        }

        /// <summary>
        /// Orders the building of composite components.
        /// A specific component is built by an aditional-level inheritance,
        /// according to the Adapter pattern, the specific algorithm is combined over the basic one,
        /// then it is encapsulated/served/adapted to fit into the infrastructure as a programming
        /// algorithm (but remaining fully capable of behaving as any other algorithm if necessary).
        /// A component (i.e. 'AlgorithmAdvanced') so built, is really employed at the level of the actually overriden
        /// abstract class (i.e 'ExternalFlash') just because the second has referralls to the first.
        /// Although composite association should be completely build by constructors calls.
        /// </summary>
        public void SetupCollaborators()
        {
            // Para algoritmos de flasheo básicos para plataformas como ADP, la construcción por el método SetupCollaborators
            // cobra importancia. NO trasladar a Constructor. En otra parte (i.e.ExternalFlash por Adapter)
            // se usan referencias de la instancia importantes a la hora de componer/encapsular/adaptar. NO olvidar que
            // el algoritmo std es capaz de trotar FabricCare igual que cualquier otro algoritmo si hiciera falta.

            // This instance is employed overriding ExternalFlash object behaviour because the class that derives
            // this class is just returning 'this' as the algorithm object that should be employed
            AlgorithmAdvanced = new Base.NormalProgrammingMacs(settings, logger);
            // Forwards events from the inner algorithm so listeners on this class receive them.
            AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
        }


        public void ExecuteProgram(ContentAndType[] contentsToProgram)
        {
            // Both the memory maps and the contents are checked for external flash before anything
            // is written.
            new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
            new NoExternalFlashChecker().Check(contentsToProgram);

            // Only one content block is expected for this board.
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

        /// <summary>
        /// Raised only through ProgrammingEventNotifier, with the inner algorithm as sender.
        /// </summary>
        public event ProgrammingAlgorithmEventHandler ProgrammingEvent;

        #region SETTERS_GETTERS
        /// <summary>
        /// Null until SetupCollaborators runs; every Execute method throws if Setup was not called
        /// first.
        /// </summary>
        public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }
        #endregion SETTERS_GETTERS

        #region METHODS
        private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
        {
            if (ProgrammingEvent != null)
                ProgrammingEvent(sender, e);
        }
        #endregion METHODS
    }
}
