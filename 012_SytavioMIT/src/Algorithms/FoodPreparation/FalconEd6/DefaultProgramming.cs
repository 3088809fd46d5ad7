#region Using

using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces;

#endregion


namespace Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6
{
    // CONSIDERATIONS: for the moment it's just a subclass of 
    //                 pelican.
    //

    [DefaultProgrammingAlgorithm] // marks this algorithm as the default
    [Platform("FalconEd6")]
    [AlgorithmInfo(ProgrammingMode.Page)]
    public class DefaultProgramming : Pelican.DefaultProgramming
    {
        /// <summary>
        /// Inherits all Pelican behaviour; only the platform attribute differs.
        /// </summary>
        public DefaultProgramming(ISettings settings, ILogger logger) : base(settings, logger) { ; }
    }

 }
