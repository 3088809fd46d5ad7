/*
 * Builds a Report step by step while compliance tests run. CreateReport must be called first,
 * because it creates the report and the per-test start-time map that every other method reads.
 * Each publish either replaces the test's existing row or appends a new one, and FinalizeReport
 * stamps the total duration. Report is a struct, so updates build a fresh copy through
 * GetNewReport and reassign the property instead of changing it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.MIT.Interfaces.Utilities;
using Unity;

namespace Sytavio.Sidekick.Compliance
{
        internal class ReportPublisher : IReportPublisher
        {
            #region IReportPublisher

            [Dependency]
            public ILogger Logger
            {
                get;
                set;
            }

            private Report Report { get; set; }
            /// <summary>
            /// Earliest known start per test, used to derive each test's duration.
            /// </summary>
            private Dictionary<ComplianceTest, DateTime> StartTime { get; set; }


            public void CreateReport(string platform, byte boardUnderTest, DateTime startTime)
            {
                Report = new Report()
                {
                    BoardUnderTest = boardUnderTest,
                    Platform = platform,
                    StartTime = startTime,
                    TestResults = new List<TestInfo>(),
                    Extra = new Dictionary<string, string>()
                };

                StartTime = new Dictionary<ComplianceTest, DateTime>();
            }

            public void PublishRunningTest(ComplianceTest test, DateTime startTime)
            {
                // The start is recorded before the Running row, so any later result for this test
                // can compute its duration from it.
                SetStartTime(test, startTime);
                PublishResult(test, TestState.Running, DateTime.MinValue);
            }

            public void PublishResult(ComplianceTest test, TestState state, DateTime endTime)
            {
                PublishResult(test, state, endTime, string.Empty);           
            }

            public void PublishResult(ComplianceTest test, TestState state, DateTime endTime, string info)
            {
                TimeSpan duration = TimeSpan.Zero;

                // Tests never started through PublishRunningTest keep a zero duration; otherwise a
                // start of 10:00:00 and an end of 10:00:45 give 00:00:45.
                if (StartTime.ContainsKey(test))
                {
                    duration = endTime - StartTime[test];
                }

                TestInfo result = new TestInfo()
                {
                    Duration = duration,
                    Info = info,
                    State = state,
                    Test = test
                };

                UpdateReport(test, result);            
            }

            public void FinalizeReport(DateTime endTime)
            {
                Report report = GetNewReport();

                // Measured from the start time given to CreateReport, not from the per-test
                // starts.
                report.TotalDuration = endTime - report.StartTime;

                Report = report;
            }

            public Report GetReport()
            {
                return Report;
            }

            public TestState GetCurrentState(ComplianceTest test)
            {
                // Relies on UpdateReport keeping at most one row per test; the assert also fires
                // on zero rows, after which First throws.
                IEnumerable<TestState> states = Report.TestResults.Where((tr) => tr.Test == test).Select((tr) => tr.State);

                
                System.Diagnostics.Trace.Assert(states.Count() == 1);

                return states.First();
            }

            public void PublishState(ComplianceTest test, TestState state)
            {
                PublishResult(test, state, DateTime.MinValue);
            }

            public void PublishExtra(string key, string contents)
            {
                // Writes into the dictionary that every later copy of the report shares, so no
                // reassignment is needed; a repeated key overwrites its value.
                Report.Extra[key] = contents;
            }
            #endregion

            #region Private Methods

            private void SetStartTime(ComplianceTest test, DateTime startTime)
            {
                // MaxValue ensures the first start is always stored; later calls can only move it
                // earlier, so 10:05 after 10:00 is ignored.
                DateTime oldTime = DateTime.MaxValue;

                if (StartTime.ContainsKey(test))
                {
                    oldTime = StartTime[test];
                }

                if (startTime < oldTime )
                {
                    StartTime[test] = startTime;
                }
            }

            private void UpdateReport(ComplianceTest test, TestInfo? infoToPublish)
            {
                // Copying the list leaves reports already handed out by GetReport with their old
                // rows.
                List<TestInfo> newList = new List<TestInfo>(Report.TestResults);

                for (int i = 0; i < newList.Count; i++)
                {
                    if (newList[i].Test == test)
                    {
                        newList[i] = infoToPublish.Value;
                        // Clearing the value means the append below happens only when no existing
                        // row matched.
                        infoToPublish = null;
                    }
                }

                if (infoToPublish != null)
                {
                    newList.Add(infoToPublish.Value);
                }
                
                Report newReport = GetNewReport();

                newReport.TestResults = newList;

                Report = newReport;                
            }

            private Report GetNewReport()
            {
                // Shallow copy: TestResults and Extra still point to the same collections as the
                // current report.
                Report newReport = new Report()
                {
                    BoardUnderTest = Report.BoardUnderTest,
                    Platform = Report.Platform,
                    StartTime = Report.StartTime,
                    TestResults = Report.TestResults,
                    TotalDuration = Report.TotalDuration,
                    Extra = Report.Extra
                };

                return newReport;
            }
            #endregion
        }
}
