/*
 * Marks the MKE04 page-programming algorithm with the MKE04@EUI_128K platform key. The constructor
 * only forwards settings and logger, so all behaviour is inherited.
 */
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE04_EUI_128K
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("MKE04@EUI_128K")]
    [DefaultProgrammingAlgorithm]
    public class PageProgramming : MKE04.PageProgramming
    {
        public PageProgramming(Interfaces.ISettings settings, Interfaces.ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
