/*
 * Maps named suites to their compliance tests; AvailableSuites holds the suite names.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.Sidekick.Compliance
{
    public interface ITestSuiteCatalog
    {
        IEnumerable<String> AvailableSuites { get; set; }

        IEnumerable<ComplianceTest> GetSuite(String suiteName);
    }
}
