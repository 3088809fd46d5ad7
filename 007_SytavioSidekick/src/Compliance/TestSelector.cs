using System;
using System.Collections.Generic;

namespace Sytavio.Sidekick.Compliance
{
    /// <summary>
    /// Takes a test out of a list of tests still to run.
    /// </summary>
    internal class TestSelector : ITestSelector
    {
        public Nullable<ComplianceTest> Pop(List<ComplianceTest> list, ComplianceTest test)
        {
            if (list.Remove(test))
            {
                return test;
            }
            return null;
        }
    }
}
