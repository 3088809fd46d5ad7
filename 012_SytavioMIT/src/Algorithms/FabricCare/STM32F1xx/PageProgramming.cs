/*
 * Registers the default page-mode programming algorithm for the STM32F1xx platform. The class is
 * internal and only forwards settings and logger to the STM32 page programming; the STM32F20x
 * algorithm derives from it.
 */
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;


namespace Sytavio.MIT.Algorithms.FabricCare.STM32F1xx
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm()]
    [Platform("STM32F1xx")]
    class PageProgramming : AlgFc.STM32.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
            {
                
            }
    }
}
