/*
 * Returns the platform name straight from the supplied test settings object.
 */
namespace Sytavio.Sidekick.Compliance
{
    public class PlatformRetriever : IPlatformRetriever
    {
        public string RetrievePlatformName(ITestSettings settings)
        {
            return settings.Platform;
        }
    }
}
