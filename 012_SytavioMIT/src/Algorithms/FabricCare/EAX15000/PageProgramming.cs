using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Daas;
using System.Security.Cryptography;

namespace Sytavio.MIT.Algorithms.FabricCare.EAX15000
{
	/// <summary>
	/// This class contains the complete algorithm for programming 
	/// the EAX15000 board.
	/// </summary>
	[AlgorithmInfo(ProgrammingMode.Page)]
	[DefaultProgrammingAlgorithm]
	[Platform("EAX15000")]
	class PageProgramming : EDR14N20.PageProgramming
	{
		/// <summary>
		/// Adds nothing of its own; the EAX15000 platform is programmed exactly as the EDR14N20
		/// page algorithm, with the settings and logger passed straight through.
		/// </summary>
		public PageProgramming(ISettings settings, ILogger logger)
			: base(settings, logger)
		{ }
	}
}
