/*
 * Extracts from parsed arguments the array of compliance tests to run.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Sidekick.Compliance
{
    interface ITestStepsParser
    {
        ComplianceTest[] Extract(IArguments arguments);
    }
}
