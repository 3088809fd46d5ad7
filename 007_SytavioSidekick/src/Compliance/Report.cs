/*
 * Holds the outcome of a compliance run and renders it as a fixed-width text report. The header
 * gives board, platform, start and duration, followed by any extra key/value lines, one row per
 * test, and a final verdict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Sytavio.Sidekick.Compliance
{
    public struct Report
    {
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Left-aligns labels in a 20-character column, so "Board Id" (8 characters) is padded
            // with 12 spaces before the colon.
            string lineFormat = "{0, -20}: {1}";

            sb.AppendLine();
            sb.AppendLine("SIDEKICK COMPLIANCE TEST REPORT:");
            sb.AppendLine();
            sb.AppendFormat(lineFormat, "Board Id", BoardUnderTest); sb.AppendLine();
            sb.AppendFormat(lineFormat, "Platform", Platform); sb.AppendLine();
            sb.AppendFormat(lineFormat, "Start", StartTime.ToString()); sb.AppendLine();
            sb.AppendFormat(lineFormat, "Duration", TotalDuration.ToString()); sb.AppendLine();

            //First insert extra settings if present
            if (Extra != null)
            {
                foreach (string key in Extra.Keys)
                {
                    sb.AppendFormat(lineFormat, key, Extra[key]);
                    sb.AppendLine();                    
                }
                sb.AppendLine();
            }

            if (TestResults != null)
            {
                foreach (TestInfo information in TestResults)
                {
                    string report = string.Format("{0,-36} {1,-15} {2,-20} {3}",
                        information.Test, information.State, information.Duration, information.Info);

                    sb.AppendLine(report);
                }

                // Any state other than Skipped or Passed, including Running, makes the verdict
                // FAILED; an empty result list yields PASSED.
                IEnumerable<TestInfo> notPassedOrSkipped = TestResults.Where((t) => t.State != TestState.Skipped && t.State != TestState.Passed);

                sb.AppendLine();
                sb.AppendLine("TEST RESULT: " + (notPassedOrSkipped.Count() > 0 ? "FAILED" : "PASSED"));
            }
            else
            {
                // Reached only when TestResults is null; an empty but non-null list still prints
                // the verdict line.
                sb.AppendLine("Set of test results is empty!");
            }

            return sb.ToString();
        }

        public string Platform { get; set; }
        public byte BoardUnderTest { get; set; }

        public DateTime StartTime { get; set; }
        public TimeSpan TotalDuration { get; set; }
        public IEnumerable<TestInfo> TestResults { get; set; }
        public Dictionary<string, string> Extra { get; set; }
    }
}
