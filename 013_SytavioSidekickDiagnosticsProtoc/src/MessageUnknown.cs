/*
 * Holds a body that was not decoded, using only the base message behaviour.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    public class MessageUnknown : MacsMessage
    {
        public MessageUnknown(byte[] body)
            : base(body)
        {
        }
    }
}
