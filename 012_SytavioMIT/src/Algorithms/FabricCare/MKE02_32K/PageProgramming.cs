/*
 * Registers a page-mode programming algorithm for the MKE02_32K platform and marks it as that
 * platform's default. All of its behaviour comes from the MKE02 PageProgramming base class, which
 * receives the settings and logger unchanged.
 */
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.SRecord;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Algorithms.Executors.Programming;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE02_32K
{
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    [Platform("MKE02_32K")]
    public class PageProgramming : Sytavio.MIT.Algorithms.FabricCare.MKE02.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
