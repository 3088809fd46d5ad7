/*
 * Registers the STM32F1xx page programming algorithm as the default page-mode algorithm for the
 * P-One platform. It only forwards settings and logger to the base constructor.
 */
using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.ProjectOne
{
    [Platform("P-One")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    class PageProgramming : STM32F1xx.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
