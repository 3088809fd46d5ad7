/*
 * Registers the default page-mode programming algorithm for the STM32F20x platform, which reuses
 * the STM32F1xx page programming unchanged and only forwards settings and logger to it.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;

namespace Sytavio.MIT.Algorithms.AllProductLines.STM32F20x
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm()]
    [Platform("STM32F20x")]
    class PageProgramming : AlgFc.STM32F1xx.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
            {
                
            }
    }
}
