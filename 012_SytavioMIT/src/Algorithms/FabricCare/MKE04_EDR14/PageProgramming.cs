/*
 * Exposes the STM32 page programming algorithm unchanged as the default page algorithm for the
 * MKE04@EDR14 platform; only the attributes differ from the base.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE04_EDR14
{    
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    [Platform ("MKE04@EDR14")]
    public class PageProgramming : Algorithms.FabricCare.STM32.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger) { }
    }
}
