/*
 * Registers the STM32F1xx burst algorithm, unchanged, in burst mode for the P-One platform. Unlike
 * the page algorithms here, it carries no DefaultProgrammingAlgorithm attribute.
 */
using System.Security.Cryptography;

using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Daas;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.ProjectOne
{
	[AlgorithmInfo(ProgrammingMode.Burst)] // It marks the algorithm as Burst Programming Mode
	[Platform("P-One")]
  class BurstProgramming : STM32F1xx.BurstProgramming
	{
    public BurstProgramming(ISettings settings, ILogger logger) : base(settings, logger)
		{
		}
    
  }
}
