/*
 * Reuses MKE02 page programming as the default algorithm for the MKE15Z128 platform.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.MKE02;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.DishCare.MKE15Z
{
	[DefaultProgrammingAlgorithm]
	[AlgorithmInfo(ProgrammingMode.Page)]
	[Platform("MKE15Z128 - EDW1953 4G")]
	public class PageProgramming : FabricCare.MKE02.PageProgramming
	{
		public PageProgramming(ISettings settings, ILogger logger)
			: base(settings, logger)
		{
            // This changes the settings object passed in, so every holder of that object sees the
            // flag set.
            settings.General_DisableStackMoveOperation = true;
		}
	}
}
