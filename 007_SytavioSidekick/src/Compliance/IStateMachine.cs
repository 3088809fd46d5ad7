/*
 * Starts a run of the given compliance tests with the given settings, or stops it.
 */
using System.Collections.Generic;

using qf4net;

namespace Sytavio.Sidekick.Compliance
{
    public interface IStateMachine
    {
        void StartTests(IEnumerable<ComplianceTest> tests, ITestSettings settings);
        void StopTests();
    }
}
