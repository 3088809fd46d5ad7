/*
 * Declares a processor over messages of type S; Setup takes the messages to send, a function
 * giving registration tokens per message and a progress callback, and Process, Complete and Cancel
 * act on it.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System;
    using System.Collections.Generic;

    using CTI.Sidekick.SidekickPC.IHostInterface;

    using Protocols.Macs;

    using Utilities;

    /// <summary>
    /// The constraint lets a processor be typed to one MacsMessage subclass, so handlers and token
    /// functions receive that subclass directly.
    /// </summary>
    public interface IReplyProcessor<S>
        where S : MacsMessage
    {
        TimeSpan PollingPeriod { get; set; }

        TimeSpan Timeout { get; set; }

        Action<S> TimeoutHandler { get; set; }

        void Setup(List<S> messagesToSend, 
            Func<S, IEnumerable<RegistrationToken>> registrationLogics,
            ProgressReportHandler progressReportHandler);

        void Cancel();

        void Complete();

        void Process();
    }
}
