using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sytavio.BoardDetector.Interfaces;
using Sytavio.BoardDetector.Services;
using Sytavio.BoardDetector.Utilities;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Xunit;

namespace Sytavio.BoardDetector.Tests
{
    // The MACS bus is the DirectMacs.dll stand-in: the board HC1 answers the ANC requests of the boards file.
    public class InspectorTests : IDisposable, IInspectionListener
    {
        private static readonly MacsAddressInterpreter Interpreter = new MacsAddressInterpreter();
        private readonly string boardsFile = Path.GetTempFileName();
        private readonly List<InspectionReport> reports = new List<InspectionReport>();

        public void Notify(InspectionReport partialReport)
        {
            reports.Add(partialReport);
        }

        public void Dispose()
        {
            File.Delete(boardsFile);
        }

        private static string Hex(MacsMessage m)
        {
            return string.Join(" ", new[] { m.Destination, m.Source }.Concat(m.Body).Select(b => b.ToString("X2")));
        }

        private static string AncLine(BoardId board, ANC_READ_request.ANC_TYPE_Enum type, string text)
        {
            byte tool = Interpreter.Encode(Boards.Info[BoardId.TS1].Address), address = Interpreter.Encode(Boards.Info[board].Address);
            var request = new ANC_READ_request { Source = tool, Destination = address, ANC_TYPE = type };
            var reply = new ANC_READ_reply { Source = address, Destination = tool, ANC_TYPE = (ANC_READ_reply.ANC_TYPE_Enum)type,
                CHAR_1 = (byte)text[0], CHAR_2 = (byte)text[1], CHAR_3 = (byte)text[2] };
            return Hex(request) + " = " + Hex(reply);
        }

        [Fact]
        public void InspectorRunsSniffingSwIdAndAncInspectionToItsReport()
        {
            File.WriteAllLines(boardsFile, new[]
            {
                AncLine(BoardId.HC1, ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_ANC, "F01"),
                AncLine(BoardId.HC1, ANC_READ_request.ANC_TYPE_Enum.HW_ID, "H01"),
                AncLine(BoardId.HC1, ANC_READ_request.ANC_TYPE_Enum.CONFIGURATION_ANC, "C01"),
                AncLine(BoardId.HC1, ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_NAME, "FWN"),
                AncLine(BoardId.HC1, ANC_READ_request.ANC_TYPE_Enum.CONFIGURATION_NAME, "CFN"),
            });
            Environment.SetEnvironmentVariable("DIRECTMACS_BOARDS", boardsFile);
            DetectorObjectFactory.Instance.Instantiate<IInspectionSettings>().BusSniffingDurationInSeconds = 1;
            var inspector = DetectorObjectFactory.Instance.Instantiate<IInspector>();

            inspector.Setup(this, multipleBoards: false, enableConsoleLogging: true, boardsToConsider: new[] { BoardId.HC1 }, testBoot: false);
            Assert.True(inspector.IsDeviceConnected);
            var progress = new List<byte>();
            // A second run on the same inspector connects to the bus again, which the first run tore down.
            foreach (int run in new[] { 1, 2 })
            {
                inspector.Execute(progress.Add);

                Assert.Equal(3 * run, reports.Count);
                InspectionReport report = reports.Last();
                Assert.Empty(report.TalkingBoards);
                Assert.Empty(report.SoftwareIds);
                var anc = report.ANCs[BoardId.HC1];
                Assert.Equal(new[] { "F01", "H01", "C01", "FWN", "CFN" }, new[] { anc.Firmware, anc.HWID, anc.Configuration, anc.FirmwareName, anc.ConfigurationName });
                Assert.Null(report.BootActivationSuccesfull);
                Assert.Equal(100, progress.Last());
            }
            inspector.TearDown();
        }
    }
}
