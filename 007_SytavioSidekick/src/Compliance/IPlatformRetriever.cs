/*
 * Derives the platform name from test settings; AlgorithmFactory switches on that name.
 */
using System;

using Sytavio.MIT.Interfaces;

namespace Sytavio.Sidekick.Compliance
{
    public interface IPlatformRetriever
    {
        String RetrievePlatformName(ITestSettings settings);
    }
}
