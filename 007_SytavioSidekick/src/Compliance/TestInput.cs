/*
 * Groups an array of compliance tests together with a test settings object.
 */
using Sytavio.Sidekick.Compliance;

namespace Sytavio.Sidekick.Compliance
{
    public struct TestInput
    {
        public ComplianceTest[] ComplianceTests { get; set; }

        public ITestSettings TestSettings { get; set; }
    }
}
