/*
 * Turns command-line arguments, together with existing settings, into a TestInput.
 */
using System;

namespace Sytavio.Sidekick.Compliance
{
    public interface ISettingsParser
    {
        TestInput Parse(String[] cmdLineArgs, ITestSettings settings);
    }
}
