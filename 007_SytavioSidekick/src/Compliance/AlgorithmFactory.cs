/*
 * Chooses the programming algorithm for a test run. Instantiate asks the injected
 * PlatformRetriever for the platform name and maps each of three known names to its own
 * DefaultProgramming class, built from the settings and the Logger. Unity fills both properties,
 * so the factory must come from the container.
 */
using Sytavio.MIT.Interfaces;

namespace Sytavio.Sidekick.Compliance
{
    public class AlgorithmFactory : IAlgorithmFactory
    {
        [Unity.Dependency]
        public Sytavio.MIT.Interfaces.ILogger Logger { get; set; }

        [Unity.Dependency]
        public IPlatformRetriever PlatformRetriever { get; set; }

        public Sytavio.MIT.Interfaces.IProgrammingAlgorithm Instantiate(ITestSettings mitSettings)
        {
            IProgrammingAlgorithm algo = null;

            var platform = PlatformRetriever.RetrievePlatformName(mitSettings);

            switch (platform)
            {
                case "Renesas2x": algo = new Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x.DefaultProgramming(mitSettings, Logger); break;
                case "Renesas3x": algo = new Sytavio.MIT.Algorithms.FoodPreparation.Renesas3x.DefaultProgramming(mitSettings, Logger); break;
                case "InductionHobControl": algo = new Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl.DefaultProgramming(mitSettings, Logger); break;
                // An unknown name, null included, falls here and returns null rather than
                // throwing, so callers must check the result.
                default: return null; 
            }

            return algo;
        }
    }
}
