/*
 * Pairs a protocol message with a time; the message logger returns these for printing.
 */
using System;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public struct TimestampedMessage
    {
        public MacsMessage Message { get; set; }

        public DateTime Time { get; set; }
    }
}
