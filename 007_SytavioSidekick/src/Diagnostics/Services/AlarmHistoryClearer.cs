/*
 * Erases the stored alarm history on each detected board that keeps one, then reads that history
 * back to confirm it is empty. Setup must come first to supply the detection report. Execute then
 * times the whole pass with the stopwatch and reports progress in two steps per board. The erase
 * goes out as a message on the outgoing queue. Verification reuses the alarm history retriever,
 * which Cancel also stops. Result maps each board handled to whether its history read back empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Unity;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class AlarmHistoryClearer : IAlarmHistoryClearer
    {
        [Dependency]
        public IStopWatch StopWatch { get; set; }

        [Dependency]
        public IAlarmHistoryRetriever HistoryRetriever { get; set; }

        [Dependency]
        public IOutgoingQueue OutgoingQueue { get; set; }

        [Dependency]
        public IMacsAddressInterpreter Interpreter { get; set; }

        private DetectionReport Report { get; set; }

        /// <summary>
        /// Null while a pass runs; afterwards it holds only the boards reached before any cancel.
        /// </summary>
        public IDictionary<BoardId, bool> Result
        {
            get;
            private set;
        }
        #region ILongOperation Members

        public void Setup(DetectionReport report)
        {
            this.Report = report;
        }

        public void Execute(Action<byte> progressNotifier = null)
        {
            // Dropping earlier subscribers keeps a notifier from a previous Execute from receiving
            // this run's progress.
            ProgressReport = null;

            if (progressNotifier != null)
            {
                ProgressReport += new Utilities.ProgressReportHandler(progressNotifier);
            }
            Duration = TimeSpan.Zero;
            Duration = StopWatch.Watch
           (
               s => ClearHistory()
           );
        }
        private bool operationCancelled;
        public void Cancel()
        {
            operationCancelled = true;
            HistoryRetriever.Cancel();
        }

        public TimeSpan Duration { get; private set; }

        private void ClearHistory()
        {
            // Reset here, so a Cancel made before Execute has no effect on the run.
            operationCancelled = false;
            Result = null;
            Dictionary<BoardId, bool> result = new Dictionary<BoardId, bool>();

            var boards = from b in Report.Detection
                         where b.Value == BoardDetectionState.Detected && Boards.Info[b.Key].ContainsAlarmHistory == true
                         select b.Key;

            for (int i = 0; i < boards.Count(); i++)
            {
                var board = boards.ElementAt(i);

                // Checked before each of the two steps, so a cancel skips the remaining boards and
                // leaves the result partial.
                if (operationCancelled)
                    break;

                // send clear
                SendAlarmHistoryClear(board);

                NotifyFirstStep(i, boards.Count());

                if (operationCancelled)
                    break;

                // verify 
                result[board] = CheckHistoryIsEmpty(board);

                NotifySecondStep(i, boards.Count());
            }
            Result = result;
        }

        private void NotifySecondStep(int i, int p)
        {
            NotifyPercentage(i, 2, p);
        }

        private void NotifyFirstStep(int i, int p)
        {
            NotifyPercentage(i, 1, p);
        }

        private void NotifyPercentage(int i, float step, int p)
        {
            // Each board counts as two steps out of 2p: with 4 boards, board index 1 after
            // verification gives 100*(2+2)/8 = 50.
            var result = (byte)((100) * ((2 * i + step) / (2 * p)));
            if (result > 100)
                result = 100;

            if (ProgressReport != null)
                ProgressReport(result);
        }

        private bool CheckHistoryIsEmpty(BoardId board)
        {
            // The retriever reads the history of the board just cleared only.
            HistoryRetriever.Setup(new[] { board });
            HistoryRetriever.Execute();

            IEnumerable<AlarmItem> result = HistoryRetriever.Result;

            bool empty = true;

            // Any non-null alarm code means the erase did not take; an empty read counts as
            // cleared.
            foreach (var item in result)
            {
                if (item.Code != FACTORY_ALARM_reply.AlarmCode_Enum.ALARM_NULL)
                {
                    empty = false;
                    break;
                }
            }
            return empty;
        }

        private void SendAlarmHistoryClear(BoardId id)
        {
            IOutgoingQueue queue = OutgoingQueue;
            // The erase request is addressed from the TS1 board to the target board, with both
            // addresses encoded by the interpreter.
            var message = new FACTORY_ALARM_set
            {
                Action = FACTORY_ALARM_set.Action_Enum.ERASE_ALARM_HISTORY,
                Source = Interpreter.Encode(Boards.Info[BoardId.TS1].Address),
                Destination = Interpreter.Encode(Boards.Info[id].Address)
            };
            queue.Enqueue(message);
        }
        #endregion

        private event Utilities.ProgressReportHandler ProgressReport;
    }
}
