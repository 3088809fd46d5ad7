/*
 * Registers the default page-mode programming algorithm for the MKE04 platform. Like the MKE02
 * variant, it adds no behavior: its constructor hands settings and logger to the STM32 page
 * programming, which performs every operation.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;
using Sytavio.MIT.Algorithms.FabricCare.STM32;
namespace Sytavio.MIT.Algorithms.FabricCare.MKE04
{    
    [DefaultProgrammingAlgorithm()]
    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("MKE04")]
    public class PageProgramming : AlgFc.STM32.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
            {
                
            }
    }
}
