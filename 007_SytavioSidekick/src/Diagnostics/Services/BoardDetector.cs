/*
 * Finds out which boards of the configured product line answer a firmware ANC_READ request, and
 * records each board's state and reply in a DetectionReport. Execute first fills a report in which
 * every board of the product line starts as ToDetect or NotSidekickEnabled. It then hands one
 * request per examined board to the reply processor and times the run with the stopwatch. While
 * the processor runs, reply listeners mark boards Detected and the timeout handler marks them
 * NotResponding, both writing into the same report that Result already points to. When the run
 * ends, any reply of an induction hob type switches the instantiator to the Tiger interpretation.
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
    public class BoardDetector : IBoardDetector, ILongOperation
    {
        [Dependency]
        public IMacsAddressInterpreter AddressInterpreter { get; set; }
        [Dependency]
        public IReplyProcessor<ANC_READ_request> Processor { get; set; }
        [Dependency]
        public IStopWatch StopWatch { get; set; }
        [Dependency]
        public IMessageNotifier Notifier { get; set; }
        [Dependency]
        public IDiagnosticsSettings Settings { get; set; }
        [Dependency]
        public IFoodPreparationInstantiator Instantiator { get; set; }
        [Dependency]
        public ILogger Logger { get; set; }

        private DetectionReport TemporaryResult { get; set; }
        private IEnumerable<BoardId> BoardsToExamine { get; set; }
        public DetectionReport Result { get; private set; }

        /// <summary>
        /// The list is kept across later Execute calls; null means the product line's
        /// Sidekick-enabled boards are examined.
        /// </summary>
        public void Setup(IEnumerable<BoardId> boardsToExamine = null)
        {
            BoardsToExamine = boardsToExamine;
        }

        public TimeSpan Duration { get; private set; }

        public void Execute(Action<byte> progressNotifier = null)
        {
            // Setting the event to null drops the handlers of an earlier run, so only this call's
            // notifier receives progress.
            ProgressReport = null;
            if (progressNotifier != null)
            {
                ProgressReport += progressNotifier.Invoke;
            }

            Duration = TimeSpan.Zero;
            PrepareTemporaryResult();
            Processor.Setup(CreateRequests(), (r) => RegisterForReplies(r), ProgressReport);
            Processor.Timeout = Settings.BoardDetectionTimeoOut;
            Processor.TimeoutHandler = (m) => ManageNotRespondingBoards(m);
            // Result is set to the report before processing, so it fills while Process runs rather
            // than being copied afterwards.
            Result = TemporaryResult;
            Duration = StopWatch.Watch(s => Processor.Process());
            // The handler is removed after the run so that later timeouts don't write into this
            // report.
            Processor.TimeoutHandler = null;
            SetupMessageInterpretationForInductionHobs();
        }

        private void SetupMessageInterpretationForInductionHobs()
        {
            // Values are copied with ToList before iterating. ApplyIntepretation is called once
            // for each matching reply, so several induction hob replies lead to several calls.
            foreach (var reply in Result.ReceivedMessages.Values.ToList())
            {
                if (ReplyFromInductionHobController(reply))
                {
                    Logger.Log(LogLevel.Important, "Applying message interpretaion for induction hobs!");
                    Instantiator.ApplyIntepretation(Interpretation.Tiger);
                }
            }
        }

        private static bool ReplyFromInductionHobController(ANC_READ_reply reply)
        {
            var replytypes = new Type[] { typeof(ANC_READ_reply_tiger), typeof(ANC_READ_reply_tiger_new) };
            foreach (var type in replytypes)
            {
                // A reply counts if its type is exactly one of the two tiger reply types or
                // derives from one of them.
                if (reply.GetType() == type || reply.GetType().IsSubclassOf(type)) return true;
            }
            return false;
        }

        public void Cancel()
        {
            Processor.Cancel();
        }

        private void ManageNotRespondingBoards(ANC_READ_request m)
        {
            var id = GetId(m.Destination);
            // id.Value throws if the destination address maps to no board of the configured
            // product line.
            TemporaryResult.Detection[id.Value] = BoardDetectionState.NotResponding;
        }

        private void PrepareTemporaryResult()
        {
            // Result stays null until Execute assigns the new report.
            Result = null;
            TemporaryResult = new DetectionReport();
            TemporaryResult.ProductLine = Settings.ProductLine;

            var boardsInProductLine = from i in CTI.Sidekick.SidekickPC.IHostInterface.Boards.Info
                                      where i.Value.ProductLine == Settings.ProductLine
                                      select i.Key;
            
            foreach (var id in boardsInProductLine) 
            {
                if (CTI.Sidekick.SidekickPC.IHostInterface.Boards.Info[id].SidekickEnabled)
                {
                    TemporaryResult.Detection[id] = BoardDetectionState.ToDetect;
                }
                else 
                {
                    TemporaryResult.Detection[id] = BoardDetectionState.NotSidekickEnabled;
                }
            }
        }

        /// <summary>
        /// Called by the processor for each request. The listener accepts only replies whose source
        /// equals that request's destination, captured per request.
        /// </summary>
        private IEnumerable<RegistrationToken> RegisterForReplies(ANC_READ_request r)
        {
            var tokens = new List<RegistrationToken>();
			byte boardUnderExamination = r.Destination;
            tokens.Add(Notifier.GetToken().Listen<ANC_READ_reply>((m, t) => 
            {
				if(m.Source == boardUnderExamination)
				{
		                StoreReply(m);
		                // Complete tells the processor that the current request has its reply,
		                // which ends the wait for it.
		                Processor.Complete();					
				}
            }).Activate());
            return tokens;
        }

        private void StoreReply(ANC_READ_reply m)
        {
            var id = GetSourceId(m);
            // Replies from an address that maps to no board of the product line are ignored, and
            // no entry is written for them.
            if (id.HasValue)
            {
                TemporaryResult.Detection[id.Value] = BoardDetectionState.Detected;
                TemporaryResult.ReceivedMessages[id.Value] = m;
            }
        }

        private List<ANC_READ_request> CreateRequests()
        {
            var requests = new List<ANC_READ_request>();
            var ids = GetBoardsToExamine();
            foreach (var id in ids)
            {
                // Every request goes out with the TS1 board's address as its source and the
                // examined board's encoded address as its destination.
                var r = new ANC_READ_request() 
                {
                    ANC_TYPE = ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_ANC,
                    Source = AddressInterpreter.Encode(Boards.Info[BoardId.TS1].Address),
                    Destination = AddressInterpreter.Encode(Boards.Info[id].Address)
                };
                requests.Add(r);
            }
            return requests;
        }

        private IEnumerable<BoardId> GetBoardsToExamine()
        {
            return BoardsToExamine ?? (from i in Boards.Info
                                       where i.Value.ProductLine == Settings.ProductLine && i.Value.SidekickEnabled
                                       select i.Key);
        }

        public event ProgressReportHandler ProgressReport;

        private BoardId? GetSourceId(ANC_READ_reply m)
        {
            var address = m.Source;
            return GetId(address);
        }

        private BoardId? GetId(byte address)
        {
            // The wire byte is decoded back to a board address and looked up within the configured
            // product line. It yields null when no board there has that address.
            var id = Boards.RetrieveId(AddressInterpreter.Decode(address), Settings.ProductLine);
            return id;
        }
    }
}
