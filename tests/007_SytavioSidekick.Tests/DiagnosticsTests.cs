/*
 * Runs the diagnostics services resolved from ObjectFactory against a MACS bus whose board answers
 * come from a file. Each test writes its answer lines, builds a fresh factory, starts the bus
 * controller, runs one service inside RunBus and asserts after the bus has been torn down. The
 * helpers encode board addresses, render messages as the hex lines the answer file holds, and
 * build answers for ANC, memory and alarm requests. All tests share one environment variable and
 * the static MACS library, so parallel test runs are turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Sytavio.RENBETIX.Macs;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Custom;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.Sidekick.Diagnostics.Services;
using Unity;
using IObjectFactory = Sytavio.Sidekick.Diagnostics.Interfaces.IObjectFactory;
using ObjectFactory = Sytavio.Sidekick.Diagnostics.Services.ObjectFactory;
using ILogger = Sytavio.Sidekick.Compliance.ILogger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sytavio.Sidekick.Tests
{
    // The MACS bus is the DirectMacs.dll stand-in (stubs/native/DirectMacs.c): boards answer from the file
    // named by DIRECTMACS_BOARDS, one "request = reply" line of hex bytes (LDU LSU body) each.
    public class DiagnosticsTests : IDisposable
    {
        /// <summary>
        /// One interpreter serves all helpers. Address passes each board's configured address
        /// through it to get the byte used both on the bus and in the answer file.
        /// </summary>
        private static readonly MacsAddressInterpreter Interpreter = new MacsAddressInterpreter();
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own pair of temp
        /// files, and Dispose deletes both.
        /// </summary>
        private readonly string boardsFile = Path.GetTempFileName();
        private readonly string logFile = Path.GetTempFileName();

        public DiagnosticsTests()
        {
            // Set in the constructor, before any factory exists, so the bus library of this test
            // reads this test's file. Because parallel runs are off, no other test changes the
            // variable in the meantime.
            Environment.SetEnvironmentVariable("DIRECTMACS_BOARDS", boardsFile);
        }

        public void Dispose()
        {
            File.Delete(boardsFile);
            File.Delete(logFile);
        }

        internal static byte Address(BoardId id)
        {
            // Looks the board up in Boards.Info. A BoardId with no entry there throws.
            return Interpreter.Encode(Boards.Info[id].Address);
        }

        internal static string Hex(MacsMessage m)
        {
            // Writes the destination byte first, then the source, then the body, each as two
            // uppercase hex digits. A request from TS1 to HC1 therefore begins with HC1's byte.
            return string.Join(" ", new[] { m.Destination, m.Source }.Concat(m.Body).Select(b => b.ToString("X2")));
        }

        /// <summary>A board that answers the firmware ANC request of the tool (TS1) with its firmware name.</summary>
        internal static string AncAnswer(BoardId board, string firmware)
        {
            // Takes the first three characters of firmware as CHAR_1..CHAR_3, so firmware needs at
            // least three characters. With "F01", CHAR_1 is (byte)'F', which is what the
            // notification test checks.
            var request = new ANC_READ_request { Source = Address(BoardId.TS1), Destination = Address(board), ANC_TYPE = ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_ANC };
            var reply = new ANC_READ_reply { Source = Address(board), Destination = Address(BoardId.TS1), ANC_TYPE = ANC_READ_reply.ANC_TYPE_Enum.FIRMWARE_ANC,
                CHAR_1 = (byte)firmware[0], CHAR_2 = (byte)firmware[1], CHAR_3 = (byte)firmware[2] };
            return Hex(request) + " = " + Hex(reply);
        }

        private ObjectFactory SetupFactory(params string[] boardLines)
        {
            // Passing no lines gives a bus on which no board answers.
            File.WriteAllLines(boardsFile, boardLines);
            var factory = new ObjectFactory();
            factory.Setup();
            // The logger's output goes to this test's temp file, which the notification test reads
            // back after flushing.
            factory.GetInstance<ITestSettings>().LogFile = logFile;
            return factory;
        }

        private static void RunBus(ObjectFactory factory, Action whileRunning)
        {
            // Setup starts the bus. Teardown runs in finally, so a failed assertion inside
            // whileRunning still stops the bus.
            var bus = factory.GetInstance<IMacsBusController>();
            bus.Setup();
            try
            {
                whileRunning();
            }
            finally
            {
                bus.Teardown();
                // the polling thread closes the channel once it has drained the queues
                for (int i = 0; i < 100 && MacsAPI.DMacsSetupTest(0) != GeneralResult.DMACS_SETUP_CHANNEL_CLOSE; i++)
                {
                    Thread.Sleep(50);
                }
            }
        }

        [Fact]
        public void SetupResolvesEveryRegisteredService()
        {
            var factory = SetupFactory();
            // Reads the factory's non-public Container property to list every registration. Open
            // generic types are filtered out because MakeGenericMethod needs closed types.
            // Distinct removes a type that is registered more than once.
            var container = (IUnityContainer)typeof(ObjectFactory).GetProperty("Container", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(factory, null);
            var getInstance = typeof(ObjectFactory).GetMethod("GetInstance");
            var services = container.Registrations.Select(r => r.RegisteredType).Where(t => !t.ContainsGenericParameters).Distinct().ToList();

            Assert.Contains(typeof(IBoardDetector), services);
            Assert.Contains(typeof(IChecker), services);
            foreach (var service in services)
            {
                // Each service is resolved through the same generic GetInstance that production
                // code calls, and the service name labels any failure.
                Assert.True(service.IsInstanceOfType(getInstance.MakeGenericMethod(service).Invoke(factory, null)), service.Name);
            }
            // The factory resolves to itself, and the outgoing queue resolves to one shared
            // instance, so code that enqueues and the bus work on the same queue.
            Assert.Same(factory, factory.GetInstance<IObjectFactory>());
            Assert.Same(factory.GetInstance<IOutgoingQueue>(), factory.GetInstance<IOutgoingQueue>());
        }

        [Fact]
        public void ABoardsReplyIsLoggedPrettyPrintedAndNotifiedToSubscribers()
        {
            var factory = SetupFactory(AncAnswer(BoardId.HC1, "F01"));
            var messageLogger = factory.GetInstance<IMessageLogger>();
            // Notification is switched on and the listener is activated before the bus starts, so
            // the reply can't arrive before anyone is subscribed.
            messageLogger.SetupMessageNotification();
            ANC_READ_reply received = null;
            var arrived = new ManualResetEvent(false);
            factory.GetInstance<IMessageNotifier>().GetToken().Listen<ANC_READ_reply>((m, t) => { received = m; arrived.Set(); }).Activate();

            RunBus(factory, () =>
            {
                factory.GetInstance<IOutgoingQueue>().Enqueue(new ANC_READ_request { Source = Address(BoardId.TS1), Destination = Address(BoardId.HC1), ANC_TYPE = ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_ANC });
                // Waits up to 5 s while the bus is still running. After that, RunBus tears the bus
                // down and the assertions below run on what was captured.
                Assert.True(arrived.WaitOne(5000));
            });

            Assert.Equal(Address(BoardId.HC1), received.Source);
            Assert.Equal((byte)'F', received.CHAR_1);
            // Single requires exactly one ANC_READ_reply in the log, and its body must equal the
            // notified one.
            var logged = messageLogger.GetLoggedMessages().Select(m => m.Message).OfType<ANC_READ_reply>().Single();
            Assert.Equal(received.Body, logged.Body);
            ILogger logger = factory.GetInstance<ILogger>();
            logger.Flush();
            logger.Log("Done");
            // The file is read only after a Flush that follows the last Log call, so both the
            // pretty-printed reply and "Done" are expected in it.
            logger.Flush();
            string printed = factory.GetInstance<IMessagePrettyPrinter>().Print(received, PrintStyle.Tabular);
            string log = File.ReadAllText(logFile);
            Assert.Contains(printed, log);
            Assert.Contains("Done", log);
        }

        [Fact]
        public void AChannelAlreadyClosedWhenTheBusStopsIsReportedAsAFailure()
        {
            var factory = SetupFactory();
            var bus = factory.GetInstance<IMacsBusController>();
            Exception failure = null;
            var failed = new ManualResetEvent(false);
            // The handler records the exception and releases the wait below. The failure is
            // reported from the bus side, so the test waits for it with a timeout instead of
            // catching anything.
            bus.OnFailure += e => { failure = e; failed.Set(); };
            bus.Setup();

            // The interface's channel is closed before the polling thread tears the library down.
            MacsAPI.ResetDMacsCom(0);
            bus.Teardown();

            Assert.True(failed.WaitOne(5000));
            // The failure text must mention tearing down, because the channel was closed by
            // ResetDMacsCom before teardown ran.
            Assert.Contains("tearing down", failure.Message);
        }

        private static string MemoryAnswer(ushort address, params byte[] contents)
        {
            // Asks HC1 for 4 bytes at address, split into MSB and LSB; for 0x0120 that gives 0x01
            // and 0x20. The reply body is the two bytes shown followed by contents, so fewer than
            // four contents make a short reply.
            var request = new MEMORY_request { Source = Address(BoardId.TS1), Destination = Address(BoardId.HC1),
                ADDRESS_MSB = (byte)(address >> 8), ADDRESS_LSB = (byte)address, SIZE = 4 };
            var reply = new MEMORY_reply(new byte[] { 0xF2, 0x03 }.Concat(contents).ToArray()) { Source = Address(BoardId.HC1), Destination = Address(BoardId.TS1) };
            return Hex(request) + " = " + Hex(reply);
        }

        [Fact]
        public void DataFlashIsReadAtEachAreasAddressAndAShortReplyLeavesItsAreaOut()
        {
            // The area at 0x0120 gets all four bytes. The area at 0x0200 gets only two of its
            // four, so the result is expected to start at 0x0120 and hold just 1, 2, 3, 4.
            var factory = SetupFactory(MemoryAnswer(0x0120, 1, 2, 3, 4), MemoryAnswer(0x0200, 5, 6));
            var reader = factory.GetInstance<IDataReader>();
            RunBus(factory, () =>
            {
                reader.Setup(BoardId.HC1, new[] { new MemoryArea(0x0120, 0x0123), new MemoryArea(0x0200, 0x0203) });
                reader.Execute();
            });
            Assert.Equal(0x0120u, reader.Result.MinAddress);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, reader.Result.Buffer.ToArray());
        }

        [Fact]
        public void AWriteCancelledBetweenBlocksIsNoSuccess()
        {
            var factory = SetupFactory();
            var writer = factory.GetInstance<IDataWriter>();
            int reports = 0;
            RunBus(factory, () =>
            {
                // No board answers in this test. 32 bytes at 0x0300 are written, and the progress
                // callback counts its calls and cancels on the first one.
                writer.Setup(BoardId.HC1, 0x0300, new byte[32]);
                writer.Execute(p => { reports++; writer.Cancel(); });
            });
            // Exactly one progress report is expected, so cancelling from inside the callback
            // stops the write before another block is reported, and the write does not count as a
            // success.
            Assert.Equal(1, reports);
            Assert.False(writer.WriteSuccess);
        }

        /// <summary>A board that answers the tool's request for alarm entry 0 with its whole history, entries 0 to 9.</summary>
        private static string[] AlarmHistory(BoardId board, Func<FACTORY_ALARM_reply> reply, FACTORY_ALARM_reply.AlarmCode_Enum firstCode)
        {
            // All ten lines share the same request text, the one for entry 0, so the answer file
            // maps that one request to ten replies carrying indexes 0 to 9.
            var request = new FACTORY_ALARM_request { Source = Address(BoardId.TS1), Destination = Address(board) };
            return Enumerable.Range(0, 10).Select(i =>
            {
                // reply() supplies the board-specific reply subclass. Only entry 0 gets firstCode,
                // and entries 1 to 9 are ALARM_NULL.
                var entry = reply();
                entry.Source = Address(board);
                entry.Destination = Address(BoardId.TS1);
                entry.Index = (byte)i;
                entry.AlarmCode = i == 0 ? firstCode : FACTORY_ALARM_reply.AlarmCode_Enum.ALARM_NULL;
                return Hex(request) + " = " + Hex(entry);
            }).ToArray();
        }

        [Fact]
        public void ClearingAlarmHistoryJudgesEachBoardByItsOwnHistory()
        {
            // HUI1's history holds only ALARM_NULL, while OUI1's entry 0 is INTERNAL_ERROR. The
            // expected result is true for HUI1 and false for OUI1, each judged from its own
            // replies.
            var factory = SetupFactory(AlarmHistory(BoardId.HUI1, () => new FACTORY_ALARM_reply_hobui(), FACTORY_ALARM_reply.AlarmCode_Enum.ALARM_NULL)
                .Concat(AlarmHistory(BoardId.OUI1, () => new FACTORY_ALARM_reply_ovenui(), FACTORY_ALARM_reply.AlarmCode_Enum.INTERNAL_ERROR)).ToArray());
            var clearer = factory.GetInstance<IAlarmHistoryClearer>();
            var report = new DetectionReport();
            // The clearer works from a detection report, so both boards are marked Detected here
            // instead of being detected over the bus.
            report.Detection[BoardId.HUI1] = BoardDetectionState.Detected;
            report.Detection[BoardId.OUI1] = BoardDetectionState.Detected;
            RunBus(factory, () =>
            {
                clearer.Setup(report);
                clearer.Execute();
            });
            Assert.True(clearer.Result[BoardId.HUI1]);
            Assert.False(clearer.Result[BoardId.OUI1]);
        }

        [Fact]
        public void BoardDetectionFindsTheBoardsThatAnswerAndNoneOnASilentBus()
        {
            var factory = SetupFactory(AncAnswer(BoardId.HC1, "F01"));
            var detector = factory.GetInstance<IBoardDetector>();
            RunBus(factory, () =>
            {
                // HC1 has an answer line and OC1 has none. HC1 is expected to be Detected, OC1
                // NotResponding, and only HC1 should have received messages.
                detector.Setup(new[] { BoardId.HC1, BoardId.OC1 });
                detector.Execute();
            });
            Assert.Equal(BoardDetectionState.Detected, detector.Result.Detection[BoardId.HC1]);
            Assert.Equal(BoardDetectionState.NotResponding, detector.Result.Detection[BoardId.OC1]);
            Assert.Equal(new[] { BoardId.HC1 }, detector.Result.ReceivedMessages.Keys.ToArray());

            // A fresh factory over an empty answer file: no board may be Detected, and no messages
            // are kept.
            factory = SetupFactory();
            detector = factory.GetInstance<IBoardDetector>();
            RunBus(factory, () =>
            {
                detector.Setup(new[] { BoardId.HC1, BoardId.OC1 });
                detector.Execute();
            });
            Assert.DoesNotContain(BoardDetectionState.Detected, detector.Result.Detection.Values);
            Assert.Empty(detector.Result.ReceivedMessages);
        }
    }
}
