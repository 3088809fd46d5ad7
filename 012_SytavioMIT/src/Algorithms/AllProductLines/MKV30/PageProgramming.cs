/*
 * Declares the MKV30 page-programming algorithm, which reuses the EDR14N20 page-programming logic
 * unchanged and only adds the platform, default and page-mode attributes.
 */
using Sytavio.MIT.Algorithms.FabricCare.EDR14N20;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.AllProductLines.MKV30
{
    [Platform("MKV30")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    class PageProgramming : FabricCare.EDR14N20.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
        {
        }
    }
}
