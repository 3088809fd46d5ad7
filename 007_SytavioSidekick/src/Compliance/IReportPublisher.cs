/*
 * Builds a test report. It is created with platform, board and start time, then records each
 * test's start, state, result and extra key-value text, is finalized with an end time, and can be
 * read back whole or per test.
 */
using System;

namespace Sytavio.Sidekick.Compliance
{
    public interface IReportPublisher
    {
        void CreateReport(String platform, byte boardUnderTest, DateTime startTime);

        void PublishRunningTest(ComplianceTest test, DateTime startTime);
        void PublishState(ComplianceTest test, TestState state);
        void PublishResult(ComplianceTest test, TestState state, DateTime endTime);
        void PublishResult(ComplianceTest test, TestState state, DateTime endTime, String info);

        void PublishExtra(String key, String contents);

        void FinalizeReport(DateTime endTime);

        Report GetReport();
        TestState GetCurrentState(ComplianceTest test);
    }
}
