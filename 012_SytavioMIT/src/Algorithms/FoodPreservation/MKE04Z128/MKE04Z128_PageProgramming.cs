/*
 * Inside this namespace MKE04 resolves to FoodPreservation.MKE04, so this class inherits through
 * that class down to FabricCare page programming and adds only attributes.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MKE04Z128
{
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    [Platform("MKE04_Z128")]
    public class MKE04Z128_PageProgramming : MKE04.PageProgramming
    {
        public MKE04Z128_PageProgramming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
