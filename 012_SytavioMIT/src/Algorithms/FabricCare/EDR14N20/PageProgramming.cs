/*
 * Registers the STM32 page-programming algorithm, unchanged, as the default page-mode algorithm
 * for the EDR14N20 platform. The constructor only forwards settings and logger to the base class.
 */
using Sytavio.MIT.Algorithms.FabricCare.STM32;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.EDR14N20
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("EDR14N20")]
    [DefaultProgrammingAlgorithm]
    internal class PageProgramming : STM32.PageProgramming
    {
        public PageProgramming (ISettings settings, ILogger logger) : base (settings, logger) { }
    }
}
