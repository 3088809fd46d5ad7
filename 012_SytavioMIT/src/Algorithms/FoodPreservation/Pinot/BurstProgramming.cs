/*
 * Registers the Pinot platform's burst-mode programming algorithm and marks it as that platform's
 * default. It reuses the inherited DefaultProgramming behaviour unchanged; the constructor just
 * forwards settings and logger.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Algorithms.FabricCare.Prometeo;


namespace Sytavio.MIT.Algorithms.FoodPreservation.Pinot
{
    [AlgorithmInfo(ProgrammingMode.Burst)]
    [Platform("Pinot")]
    [DefaultProgrammingAlgorithm]
    public class BurstProgramming : DefaultProgramming
    {
        public BurstProgramming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }       
    }
}
