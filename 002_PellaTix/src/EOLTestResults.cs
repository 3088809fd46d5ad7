/*
 * Collects named test results; adding a name that already exists replaces its earlier result.
 * GetResults returns the internal dictionary itself, not a copy, so callers see and can change its
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaTix
{
    public class EOLTestResults
    {
        Dictionary<string, string> Results = new Dictionary<string, string>();
        public void AddTestResult(string testName, string testResult)
        {
            if (Results.Keys.Contains(testName))
            {
                Results.Remove(testName);
            }
            Results.Add(testName, testResult);
        }

        public Dictionary<string, string> GetResults()
        {
            return Results;
        }


    }
}
