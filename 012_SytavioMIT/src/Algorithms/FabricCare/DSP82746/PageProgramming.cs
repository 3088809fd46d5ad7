using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Daas;
using System.Security.Cryptography;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP82746
{
	/// <summary>
	/// This class contains the complete algorithm for programming 
	/// the DSP82746 board.
	/// </summary>
	[AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
	[Platform("DSP82746")]
  public class PageProgramming : DSP8035.DefaultProgramming
	{
    /// <summary>
    /// Adds nothing of its own; the DSP82746 platform reuses the DSP8035 default algorithm
    /// unchanged, so any change there also changes this board.
    /// </summary>
    public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
		{ }
	}
}
