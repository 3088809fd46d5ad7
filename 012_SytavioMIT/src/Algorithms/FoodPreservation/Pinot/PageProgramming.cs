/*
 * Reuses the Prometeo page programming unchanged for the Pinot platform, inheriting its wrapper
 * around NormalProgrammingDaas and its required call order.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Algorithms.FabricCare.Prometeo;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.Pinot
{
    [AlgorithmInfo(ProgrammingMode.Page)] 
    [Platform ("Pinot")]
    public class PageProgramming : Algorithms.FabricCare.Prometeo.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger) { }
    }
}
