/*
 * Registers the MKE02 PageProgramming algorithm as the default page programming algorithm for the
 * MKE02_ERF300 platform, reusing all of its behavior by passing the settings and logger to the
 * base constructor.
 */
using Sytavio.MIT.Algorithms.FabricCare.MKE02;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.Erf300
{
    /// <summary>
    /// Implements the most common programming paging programming.
    /// </summary>
    [Platform("MKE02_ERF300")]
    [DefaultProgrammingAlgorithm]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class Erf300Programming : PageProgramming
    {
        public Erf300Programming(ISettings settings, ILogger logger)
            : base(settings, logger)
        {
        }
    }
}
