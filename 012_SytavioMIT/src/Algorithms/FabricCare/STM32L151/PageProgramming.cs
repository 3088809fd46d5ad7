/*
 * Makes the STM32F1xx page algorithm the default page-mode algorithm for the STM32L151 platform.
 * The class adds no behaviour and its constructor only passes settings and logger to the base
 * class, so any change to STM32F1xx.PageProgramming applies here too.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Daas;
using System.Security.Cryptography;

namespace Sytavio.MIT.Algorithms.FabricCare.STM32L151
{
  using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;

	/// <summary>
	/// This class contains the complete algorithm for programming 
	/// the STM32L151.
	/// </summary>
	[AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
  [Platform("STM32L151")]
	class PageProgramming : STM32F1xx.PageProgramming
  {
    public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
    {

    }
	}
}
