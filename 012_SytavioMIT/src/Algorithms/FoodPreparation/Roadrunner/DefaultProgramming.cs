/*
 * Registers Pelican.DefaultProgramming, unchanged, as the default page-mode algorithm for the
 * Roadrunner platform. The constructor just passes settings and logger to the base.
 */
using Sytavio.MIT.Algorithms.FoodPreparation.Pelican;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.Roadrunner
{
	[AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
  [Platform("Roadrunner")]
	class DefaultProgramming : Pelican.DefaultProgramming
  {
    public DefaultProgramming(ISettings settings, ILogger logger) : base(settings, logger)
    {

    }
  }
}
