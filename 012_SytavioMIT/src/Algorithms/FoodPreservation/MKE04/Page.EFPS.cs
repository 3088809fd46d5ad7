/*
 * Exposes the FabricCare MKE04 page-programming algorithm under the MKE04@FPS platform key,
 * passing settings and logger through unchanged, so all behaviour is inherited.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MKE04
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    [Platform("MKE04@FPS")]
    public class PageProgramming : FabricCare.MKE04.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
