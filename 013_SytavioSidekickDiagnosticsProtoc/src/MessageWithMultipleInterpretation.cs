/*
 * Holds a raw body together with a list of other decoded versions of it. The list starts empty and
 * can be replaced.
 */
using System.Collections.Generic;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    public class MessageWithMultipleInterpretation : MacsMessage
    {
        public MessageWithMultipleInterpretation(byte[] body)
            : base(body)
        {
            Messages = new List<MacsMessage>();
        }

        public List<MacsMessage> Messages { get; set; }
    }
}
