/*
 * Creates the programming algorithm that matches the given test settings.
 */
using Sytavio.MIT.Interfaces;

namespace Sytavio.Sidekick.Compliance
{
    interface IAlgorithmFactory
    {
        IProgrammingAlgorithm Instantiate(ITestSettings mitSettings);
    }
}
