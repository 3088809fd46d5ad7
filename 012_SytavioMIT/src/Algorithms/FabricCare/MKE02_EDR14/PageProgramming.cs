/*
 * Registers the STM32 page-programming algorithm, without changes, as the default page-mode
 * algorithm for the MKE02@EDR14 platform. The constructor only passes settings and logger on.
 */
namespace Sytavio.MIT.Algorithms.FabricCare.MKE02_EDR14
{
    using STM32;
    using Interfaces;
    using Interfaces.Utilities;
    using MIT.Utilities;

    [Platform("MKE02@EDR14")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class PageProgramming : STM32.PageProgramming
    {
        public PageProgramming(ISettings settings,
            ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
