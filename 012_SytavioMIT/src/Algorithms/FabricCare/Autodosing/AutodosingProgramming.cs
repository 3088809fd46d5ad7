/*
 * Registers the default page-mode programming algorithm for the Autodosing platform; all behavior
 * comes from the MKE02 page programming, which itself adds nothing to the STM32 one.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.Autodosing
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm()]
    [Platform("Autodosing")]
    public class AutodosingProgramming : Sytavio.MIT.Algorithms.FabricCare.MKE02.PageProgramming
    {
        public AutodosingProgramming(ISettings settings, ILogger logger) : base(settings, logger)
            {
                
            }
    }
}
