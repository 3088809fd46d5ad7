using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Daas;
using System.Security.Cryptography;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP82736
{
	/// <summary>
	/// This class contains the complete algorithm for programming 
	/// the DSP82736 board.
	/// </summary>
	[AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
  [Platform("DSP82736")]
  public class PageProgramming : DSP8035.DefaultProgramming
	{
    public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
		{ }
	}
}
