/*
 * Sends a list of messages one at a time and waits for each one to end by completion, timeout or
 * cancellation before moving to the next. Setup must run first: it stores the messages, the
 * callback that registers reply handlers for each message, and the progress handler, and it loads
 * the polling period and timeout from settings. For each message, Process registers handlers,
 * enqueues the message and then polls until Complete or Cancel sets a flag or the timeout passes.
 * It then deactivates that message's tokens, calls TimeoutHandler only on a real timeout, and
 * reports progress. Complete and Cancel only set flags, which Process reads between sleeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public class ReplyProcessor<S> : IReplyProcessor<S> where S : MacsMessage
    {
        [Dependency]
        public ITimeService TimeService { get; set; }
        
        public TimeSpan PollingPeriod { get; set; }
        
        [Dependency]
        public IDiagnosticsSettings Settings { get; set; }
        
        public TimeSpan Timeout { get; set; }
        
        /// <summary>
        /// Optional Action that allows user to check if operation gets a timeout
        /// </summary>
        public Action<S> TimeoutHandler { get; set; }

        [Dependency] 
        public IMessageNotifier Notifier { get; set; }
        
        [Dependency]
        public IOutgoingQueue OutgoingQueue { get; set; }

        private bool operationCancelled;
        private bool operationCompleted;
        private List<S> MessagesToSend { get; set; }
        private ProgressReportHandler ProgressReportHandler { get; set; }
        private Func<S, IEnumerable<RegistrationToken>> RegistrationLogics { get; set; }
        private IEnumerable<RegistrationToken> Tokens { get; set; }
        private DateTime StartTime { get; set; }

        public void Setup(List<S> messagesToSend, Func<S, IEnumerable<RegistrationToken>> registrationLogics, ProgressReportHandler progressReportHandler)
        {
            MessagesToSend = messagesToSend;
            ProgressReportHandler = progressReportHandler;
            RegistrationLogics = registrationLogics;
            PollingPeriod = Settings.GenericPollingPeriod;
            Timeout = Settings.GenericTimeout;
            // operationCompleted is not reset here; Process clears it before each message.
            operationCancelled = false;
        }
        
        public void Cancel()
        {
            operationCancelled = true;
        }

        public void Complete()
        {
            operationCompleted = true;
        }

        public void Process()
        {
            for (var it = 0; it < MessagesToSend.Count && !operationCancelled; it++)
            {
                // Cleared for each message so that a completion from the previous message cannot
                // end this wait.
                operationCompleted = false;

                // Handlers are registered before the request is enqueued, so a reply that arrives
                // quickly still finds them active.
                Tokens = RegistrationLogics(MessagesToSend[it]);
                
                SendNextRequest(MessagesToSend[it]);

                while (!operationCompleted && !LastRequestTimedOut())
                {
                    TimeService.Sleep(PollingPeriod);
                    // Cancel leaves the wait at once; the outer loop condition then stops further
                    // messages, after this message's teardown and progress report have run.
                    if (operationCancelled)
                    {
                        break;
                    }
                }

                TeardownMessageNotification();

                ManageTimeouts(it);

                NotifyProgress(it);
            }
        }

        private void ManageTimeouts(int i)
        {
            // The handler fires only when the wait ended by timeout, not by completion or
            // cancellation.
            if (!operationCompleted && !operationCancelled && TimeoutHandler != null)
            {
                TimeoutHandler(MessagesToSend[i]);
            }
        }

        private void SendNextRequest(S request)
        {
            StartTime = TimeService.Now();
            OutgoingQueue.Enqueue(request);
        }

        private void TeardownMessageNotification()
        {
            foreach (var token in Tokens)
            {
                token.Deactivate();
            }
        }

        private bool LastRequestTimedOut()
        {
            return TimeService.TimePassedSince(StartTime) > Timeout;
        }

        private void NotifyProgress(int i)
        {
            if (ProgressReportHandler != null)
            {
                // Example: index 1 of 4 messages gives 100 * (2 / 4) = 50; the last message gives
                // 100.
                var percentageComplete = (byte)(100f * ((float)(i + 1) / (float)MessagesToSend.Count));
                if (percentageComplete > 100) percentageComplete = 100;
                ProgressReportHandler(percentageComplete);
            }
        }
    }
}
