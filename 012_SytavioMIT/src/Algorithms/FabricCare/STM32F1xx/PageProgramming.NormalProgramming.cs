using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.STM32F1xx
{
    /// <summary>
    /// Page Programming, configured for all Fabric Care STM32F1xx line products (P-One).
    /// </summary>
    [Platform("STM32F1xx")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    class PageProgramming : NormalProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }

    }
}
