/*
 * Registers the STM32F1xx page-programming algorithm, without changes, as the default page-mode
 * algorithm for the RelayTestSystem platform. All behaviour comes from the base class.
 */
namespace Sytavio.MIT.Algorithms.AllProductLines.RelayTestSystem
{
    using FabricCare.STM32F1xx;
    using Interfaces;
    using Interfaces.Utilities;
    using MIT.Utilities;

    [Platform("RelayTestSystem")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    class PageProgramming : FabricCare.STM32F1xx.PageProgramming
    {
        public PageProgramming(ISettings settings,
            ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
