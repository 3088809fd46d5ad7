/*
 * Starts a compliance run. It gets a platform name from the retriever and opens a report for the
 * single default board, stamped with the current time. It then publishes a Waiting or Skipped
 * state for every ComplianceTest value and passes the requested tests to the state machine. Reset
 * only stops tests through that same state machine. Unity injects the dependencies as properties,
 * so they stay null until the container builds the object.
 */
namespace Sytavio.Sidekick.Compliance
{
    using Unity;
    using System;
    using System.Collections.Generic;

    public class Checker : IChecker
    {
        #region Dependencies

        [Dependency]
        public IReportPublisher Publisher { get; set; }
        
        [Dependency]
        public IPlatformRetriever PlatformRetriever { get; set; }
        
        [Dependency]
        public IStateMachine StateMachine { get; set; }

        #endregion

        #region IChecker Members

        public void Reset()
        {
            this.StateMachine.StopTests();
        }

        public void Execute(IEnumerable<ComplianceTest> tests, ITestSettings settings)
        {
            // Exactly one default board id must be configured, because only element 0 is passed to
            // the report.
            System.Diagnostics.Trace.Assert(settings.General_DefaultBoardId.Length == 1);

            string platform = this.GetPlatform(settings);
            this.Publisher.CreateReport(platform, settings.General_DefaultBoardId[0], DateTime.Now);

            // The tests are copied into a list so that GetResults can call Contains and the empty
            // check can read Count.
            List<ComplianceTest> testList = new List<ComplianceTest>(tests);

            // A state is published for every ComplianceTest value, Waiting if requested and Skipped
            // otherwise, so the report lists all tests.
            List<TestInfo> results = this.GetResults(testList);

            foreach (TestInfo result in results)
            {
                this.Publisher.PublishState(result.Test, result.State);
            }

            // With no requested tests, the report and its all-Skipped states are still published,
            // but the state machine is never started.
            if (testList.Count > 0)
            {
                this.StateMachine.StartTests(tests, settings);
            }
        }
        
        #endregion
        
        #region Operations

        private string GetPlatform(ITestSettings settings)
        {
            return this.PlatformRetriever.RetrievePlatformName(settings);
        }

        private List<TestInfo> GetResults(List<ComplianceTest> tests)
        {
            List<TestInfo> result = new List<TestInfo>();

            foreach (ComplianceTest test in Enum.GetValues(typeof(ComplianceTest)))
            {
                // If the request is {A}, A is published as Waiting and every other enum value as
                // Skipped. Duplicates in the input add no extra entries, because the loop runs
                // over the enum values.
                TestState state =  tests.Contains(test) ? TestState.Waiting : TestState.Skipped;

                result.Add(new TestInfo { Test = test, State = state });
            }

            return result;
        }

        #endregion
    }
}
