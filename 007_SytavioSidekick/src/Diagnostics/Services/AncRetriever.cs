/*
 * Reads ANC identification strings from the boards that an earlier detection marked as Detected.
 * Setup must be given the detection report before Execute runs. Execute builds one result entry
 * per detected board and queues four ANC_READ requests per board on the injected reply processor.
 * It then times the processor's run. Each request registers a listener that decodes incoming
 * replies into the matching board's entry and calls Complete on the processor when the awaited
 * reply type arrives from the queried board.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class AncRetriever : IAncRetriever, ILongOperation
    {
        private event ProgressReportHandler ProgressReport;

        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public IMessageNotifier Notifier { get; set; }

        [Dependency]
        public IMacsAddressInterpreter Interpreter { get; set; }

        [Dependency]
        public IByteTranslator Translator { get; set; }

        [Dependency]
        public IStopWatch StopWatch { get; set; }

        [Dependency]
        public IObjectFactory Factory { get; set; }

        [Dependency]
        public IDiagnosticsSettings Settings { get; set; }

        [Dependency]
        public IReplyProcessor<ANC_READ_request> Processor { get; set; }

        /// <summary>
        /// Null until Setup is called; while null, GetDetectedBoards yields no boards, so Execute
        /// sends nothing and Result stays empty.
        /// </summary>
        private DetectionReport Report { get; set; }

        /// <summary>
        /// Rebuilt on every Execute; Firmware and Appl are filled up front, and the other fields
        /// are filled as replies arrive.
        /// </summary>
        public IDictionary<BoardId, BoardAncItem> Result { get; private set; }

        public void Setup(DetectionReport report)
        {
            this.Report = report;
        }

        public TimeSpan Duration { get; private set; }

        public void Execute(Action<byte> progressNotifier = null)
        {
            // Clears any handler left by a previous Execute, so an earlier caller's notifier is
            // not invoked again.
            this.ProgressReport = null;
            if (progressNotifier != null)
            {
                this.ProgressReport += new ProgressReportHandler(progressNotifier);
            }

            this.Duration = TimeSpan.Zero;
            // Must run before the processor is set up, because the reply listeners write into the
            // entries created here.
            this.PrepareResult();
            this.Processor.Setup(
                this.CreateRequests(),
                r => this.SetupMessageNotification(r),
                this.ProgressReport);

            // Duration stays zero until Process returns; it then holds the elapsed time measured
            // around the whole run.
            this.Duration = this.StopWatch.Watch(t => this.Processor.Process());
        }

        public void Cancel()
        {
            this.Processor.Cancel();
        }

        private void PrepareResult()
        {
            this.Result = new Dictionary<BoardId, BoardAncItem>();
            foreach (var boardId in this.GetDetectedBoards())
            {
                // Firmware comes from the reply stored in the detection report, not from a request
                // sent here.
                this.Result[boardId] = new BoardAncItem()
                        {
                            Firmware = this.GetString(this.Report.ReceivedMessages[boardId]),
                            Appl = Boards.Info[boardId].Appl
                        };
            }
        }

        private List<ANC_READ_request> CreateRequests()
        {
            var result = new List<ANC_READ_request>();
            foreach (var boardId in this.GetDetectedBoards())
            {
                // Four requests per board in a fixed order, HW_ID first; for example, two detected
                // boards give eight requests.
                result.Add(this.CreateRequest(boardId, ANC_READ_request.ANC_TYPE_Enum.HW_ID));
                result.Add(this.CreateRequest(boardId, ANC_READ_request.ANC_TYPE_Enum.CONFIGURATION_ANC));
                result.Add(this.CreateRequest(boardId, ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_NAME));
                result.Add(this.CreateRequest(boardId, ANC_READ_request.ANC_TYPE_Enum.CONFIGURATION_NAME));
            }

            return result;
        }

        private ANC_READ_request CreateRequest(BoardId board, ANC_READ_request.ANC_TYPE_Enum ancType)
        {
            var request = new ANC_READ_request();
            // Every request is sent as if from the TS1 board (the tool), whatever board is queried.
            request.Source = this.Interpreter.Encode(Boards.Info[BoardId.TS1].Address);
            // This encoded destination is what the listener later compares against each reply's
            // Source.
            request.Destination = this.Interpreter.Encode(Boards.Info[board].Address);
            request.ANC_TYPE = ancType;
            return request;
        }

        private IEnumerable<BoardId> GetDetectedBoards()
        {
            var result = new List<BoardId>();
            // With no report, an empty list is returned instead of failing.
            if (this.Report != null)
            {
                result = this.Report.Detection
                    .Where(i => i.Value == BoardDetectionState.Detected)
                    .Select(i => i.Key)
                    .ToList();
            }

            return result;
        }

        private string GetString(ANC_READ_reply reply)
        {
            // Yields 3 bytes for a plain reply and 11 for ANC_READ_reply_ext; ANC_READ_reply_new
            // adds CHAR_12.
            var payload = new List<byte>();
            payload.Add(reply.CHAR_1);
            payload.Add(reply.CHAR_2);
            payload.Add(reply.CHAR_3);
            if (reply is ANC_READ_reply_ext)
            {
                payload.Add((reply as ANC_READ_reply_ext).CHAR_4);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_5);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_6);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_7);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_8);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_9);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_10);
                payload.Add((reply as ANC_READ_reply_ext).CHAR_11);
            }

            if (reply is ANC_READ_reply_new)
            {
                payload.Add((reply as ANC_READ_reply_new).CHAR_12);
            }

            // Zero bytes become spaces (32) so that Trim strips the padding; for example, bytes
            // 'A', 'B', 0 become "AB " and then "AB".
            for (int i = 0; i < payload.Count; i++)
            {
                if (payload[i] == 0)
                {
                    payload[i] = 32;
                }
            }

            return this.Translator.GetAsciiInterpretation(payload.ToArray()).Trim();
        }

        private IEnumerable<RegistrationToken> SetupMessageNotification(ANC_READ_request request)
        {
            // Captured per request, so each listener checks replies against its own request's
            // board and type.
            var currentSource = request.Destination;
            var currentAncType = request.ANC_TYPE;
            var result = new List<RegistrationToken>();
            result.Add(
                this.Notifier.GetToken().Listen<ANC_READ_reply>(
                    (m, t) =>
                        {
                            // Every ANC_READ_reply this listener hears is stored, whatever its
                            // source; only the completion check is tied to this request.
                            this.StoreAnc(m);
                            this.ProcessFollowingBoards(t, m, currentSource, currentAncType);
                        }).Activate());

            return result;
        }

        private void StoreAnc(ANC_READ_reply m)
        {
            // GetId returns null when the decoded source does not match a FoodPreparation board;
            // such replies are logged and ignored.
            var id = this.GetId(m);
            if (id != null)
            {
                switch (m.ANC_TYPE)
                {
                    case ANC_READ_reply.ANC_TYPE_Enum.CONFIGURATION_ANC:
                        this.Result[id.Value].Configuration = this.GetString(m);
                        break;
                    case ANC_READ_reply.ANC_TYPE_Enum.CONFIGURATION_NAME:
                        this.Result[id.Value].ConfigurationName = this.GetString(m);
                        break;
                    case ANC_READ_reply.ANC_TYPE_Enum.FIRMWARE_NAME:
                        this.Result[id.Value].FirmwareName = this.GetString(m);
                        break;
                    case ANC_READ_reply.ANC_TYPE_Enum.HW_ID:
                        this.Result[id.Value].HWID = this.GetString(m);
                        break;
                    // Reply types other than the four requested ones are logged at low level and
                    // dropped.
                    default:
                        this.Logger.Log(
                            LogLevel.Low,
                            "{0} message of type {1} discarded because that information is not usefull or already available",
                            m.GetType().Name,
                            m.ANC_TYPE);
                        break;
                }
            }
            else
            {
                this.Logger.Log(
                    LogLevel.Important,
                    "StoreAnc - Source is not recognized: {0}",
                    (m).Source);
            }
        }

        private BoardId? GetId(ANC_READ_reply m)
        {
            return Boards.RetrieveId(this.Interpreter.Decode(m.Source), ProductLine.FoodPreparation);
        }

        private void ProcessFollowingBoards(RegistrationToken token, ANC_READ_reply reply, byte requestedSource, ANC_READ_request.ANC_TYPE_Enum requestedAncType)
        {
            // Both values are in encoded form, so they can be compared directly.
            if (reply.Source == requestedSource)
            {
                // Complete is called only for HW_ID and CONFIGURATION_ANC replies that match the
                // request; FIRMWARE_NAME and CONFIGURATION_NAME replies are stored but never call
                // Complete here.
                if (requestedAncType == ANC_READ_request.ANC_TYPE_Enum.HW_ID && reply.ANC_TYPE == ANC_READ_reply.ANC_TYPE_Enum.HW_ID)
                {
                    this.Processor.Complete();
                }

                if (requestedAncType == ANC_READ_request.ANC_TYPE_Enum.CONFIGURATION_ANC && reply.ANC_TYPE == ANC_READ_reply.ANC_TYPE_Enum.CONFIGURATION_ANC)
                {
                    this.Processor.Complete();
                }
            }
        }
    }
}
