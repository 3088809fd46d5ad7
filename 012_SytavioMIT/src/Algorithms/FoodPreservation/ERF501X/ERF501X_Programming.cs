/*
 * Registers the inherited DefaultProgramming algorithm, without changes, as the default page-mode
 * algorithm for the ERF501X platform. Only settings and logger are passed on.
 */
namespace Sytavio.MIT.Algorithms.FoodPreservation.ERF501X
{
    using Interfaces;
    using FoodPreparation.FalconEd6;
    using Interfaces.Utilities;
    using MIT.Utilities;

    [Platform("ERF501X")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    [DefaultProgrammingAlgorithm]
    public class ERF501X_Programming : DefaultProgramming
    {
        public ERF501X_Programming(ISettings settings, ILogger logger) : base(settings, logger)
        {
        }
    }
}
