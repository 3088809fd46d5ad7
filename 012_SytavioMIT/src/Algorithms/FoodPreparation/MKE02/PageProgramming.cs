/*
 * Page-programming algorithm for the MKE02@FPP platform; it inherits all behaviour from the
 * FabricCare MKE02 page programming and adds only its platform attributes.
 */
using Sytavio.MIT.Algorithms.FabricCare.MKE02;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.MKE02
{
    [Platform("MKE02@FPP")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class PageProgramming : FabricCare.MKE02.PageProgramming
    {
        public PageProgramming(ISettings settings, ILogger logger) : base(settings, logger)
        {
        }
    }
}
