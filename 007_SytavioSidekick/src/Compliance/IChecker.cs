/*
 * Runs a sequence of compliance tests with the given settings, and can be reset.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sytavio.Sidekick.Compliance
{
    public interface IChecker
    {
        void Execute(IEnumerable<ComplianceTest> tests, ITestSettings settings);
        void Reset();
    }
}
