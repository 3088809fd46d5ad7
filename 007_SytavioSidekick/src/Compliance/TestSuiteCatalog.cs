#region

using System.Collections.Generic;
using Sytavio.MIT.Interfaces;
using Unity;

#endregion

namespace Sytavio.Sidekick.Compliance
{
  /// <summary>
  /// The suites are the presets of the steps argument (Basic, Normal, NormalAlarm, Complete,
  /// CompleteAlarm); a name that is none of them is read as a ';'-separated list of tests.
  /// </summary>
  public class TestSuiteCatalog : ITestSuiteCatalog
  {
    public TestSuiteCatalog()
    {
      this.AvailableSuites = new[] { "Basic", "Normal", "NormalAlarm", "Complete", "CompleteAlarm" };
    }

    [Dependency]
    public IArgumentsFactory ArgumentsFactory { get; set; }

    public IEnumerable<string> AvailableSuites { get; set; }

    public IEnumerable<ComplianceTest> GetSuite(string suiteName)
    {
      return new TestStepsParser().Extract(this.ArgumentsFactory.Instantiate(new[] { "/steps=" + suiteName }));
    }
  }
}
