#region

using System.Collections.Generic;

#endregion

namespace Sytavio.Sidekick.Compliance
{
  public class TestSuiteCatalog : ITestSuiteCatalog
  {
    public IEnumerable<string> AvailableSuites { get; set; }

    public IEnumerable<ComplianceTest> GetSuite(string suiteName)
    {
      // Always returns null whatever the name, so callers must handle a null suite.
      return null;
    }
  }
}
