using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Compliance;
using Xunit;
using ObjectFactory = Sytavio.Sidekick.Diagnostics.Services.ObjectFactory;

namespace Sytavio.Sidekick.Tests
{
    // MACS requests are answered by the DirectMacs.dll stand-in from the boards file, DAAS calls by the
    // DaasComm.dll stand-in (stubs/native/DaasComm.c).
    public class ComplianceTests : IDisposable
    {
        private readonly string boardsFile = Path.GetTempFileName();
        private readonly string logFile = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(boardsFile);
            File.Delete(logFile);
        }

        [Fact]
        public void TheStateMachineWalksASuiteThroughToItsReport()
        {
            string board = DiagnosticsTests.Address(BoardId.HC1).ToString("X2");
            string pc = DiagnosticsTests.Address(BoardId.TS1).ToString("X2");
            // firmware and configuration ANC answer; the hardware id request gets no answer
            File.WriteAllLines(boardsFile, new[]
            {
                $"{board} {pc} F6 02 01 = {pc} {board} F6 03 01 46 57 31",
                $"{board} {pc} F6 02 02 = {pc} {board} F6 03 02 43 46 47",
            });
            Environment.SetEnvironmentVariable("DIRECTMACS_BOARDS", boardsFile);
            var factory = new ObjectFactory();
            factory.Setup();
            var settings = factory.GetInstance<ITestSettings>();
            settings.Incorporate(new Renesas2xSettings { General_DefaultBoardId = new[] { DiagnosticsTests.Address(BoardId.HC1) } });
            settings.LogFile = logFile;
            settings.MacsOperationAttempts = 1;
            var suite = factory.GetInstance<ITestSuiteCatalog>().GetSuite("NormalAlarm").ToList();
            Assert.Contains(ComplianceTest.AncRead_HW_ID, suite);

            var publisher = factory.GetInstance<IReportPublisher>();
            factory.GetInstance<IChecker>().Execute(suite, settings);
            var watch = Stopwatch.StartNew();
            while (publisher.GetReport().TotalDuration == TimeSpan.Zero && watch.Elapsed < TimeSpan.FromMinutes(1))
            {
                Thread.Sleep(100);
            }

            Report report = publisher.GetReport();
            Assert.NotEqual(TimeSpan.Zero, report.TotalDuration);
            TestState StateOf(ComplianceTest t) => report.TestResults.Single(r => r.Test == t).State;
            Assert.Equal(TestState.Passed, StateOf(ComplianceTest.AncRead_Firmware_ANC));
            Assert.Equal(TestState.Passed, StateOf(ComplianceTest.AncRead_Configuration_ANC));
            Assert.Equal("\"FW1\"", report.Extra["Firmware ANC"]);
            Assert.Equal("N/A", report.Extra["HW ID"]);
            Assert.Equal(TestState.Skipped, StateOf(ComplianceTest.RamLoader_Erase));
            Assert.All(suite, t => Assert.NotEqual(TestState.Waiting, StateOf(t)));
            // the log is written by the state machine's own thread, after the report
            while (!(File.Exists(logFile) && File.ReadAllText(logFile).Contains("COMPLETED!")) && watch.Elapsed < TimeSpan.FromMinutes(1))
            {
                Thread.Sleep(100);
            }
            Assert.Contains("COMPLETED!", File.ReadAllText(logFile));
        }
    }
}
