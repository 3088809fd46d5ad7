using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.AllProductLines.MINOTIAGen2_MACS
{
	[AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
	[Platform("MINOTIAGen2_MACS")]
	class PageProgramming : FabricCare.STM32F1xx.PageProgramming
  {
    /// <summary>
    /// MINOTIAGen2_MACS is programmed exactly as the STM32F1xx page algorithm, with no overrides.
    /// </summary>
    public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
    {
    }
  }
}
