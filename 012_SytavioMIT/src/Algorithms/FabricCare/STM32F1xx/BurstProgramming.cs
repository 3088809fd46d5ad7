/*
 * STM32F1xx burst programming that reuses the STM32 burst implementation unchanged, passing
 * settings and logger to it.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.STM32F1xx
{
  [AlgorithmInfo(ProgrammingMode.Burst)]
  [Platform("STM32F1xx")]
  internal class BurstProgramming : STM32.BurstProgramming
  {
    public BurstProgramming(ISettings settings, ILogger logger) : base(settings, logger)
    {
    }
  }
}
