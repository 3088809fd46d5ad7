/*
 * Wraps an acknowledge message whose body has at most one byte, the operating code.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    public class MessageAcknowledge : MacsMessage
    {
        public MessageAcknowledge(byte[] body)
            : base(body)
        {
            // A body of zero or one byte is accepted. Anything longer throws.
            if (body.Length > 1)
            {
                throw new ProtocolsException("Impossible to create a acknowledge message with body of length {0}", Body.Length);
            }
        }

        public byte OperatingCode
        {
            get
            {
                return Body[OperatingCodeIndex];
            }
        }

        public byte Control
        {
            get
            {
                // An acknowledge has no control byte, so reading this always throws.
                throw new ProtocolsException("Impossible to get control byte on a {0} message", GetType().Name);
            }
        }

        public byte[] Data
        {
            get { throw new ProtocolsException("Impossible to get data bytes on a {0} message", GetType().Name); }
        }

        public virtual bool CorrectBodyLength
        {
            // This always returns true, since the constructor has already rejected bodies longer
            // than one byte.
            get { return true; }
        }
    }
}
