/*
 * Registers the default page-mode programming algorithm for the MKE02 platform. It adds no
 * behavior of its own: the constructor forwards settings and logger to the STM32 page programming,
 * which does all the work.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE02
{
    [DefaultProgrammingAlgorithm()]
    [Platform("MKE02")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class PageProgramming : AlgFc.STM32.PageProgramming
    {
          public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
            {
                
            }
    }
}
