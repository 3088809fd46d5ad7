namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    /// <summary>
    /// Used only to hold a message with a wrong or unknown length.
    /// </summary>
    public class MessageWithWrongBodyLegth : MacsMessage
    {
        /// <summary>
        /// CorrectBodyLength is always false, so this never passes as a valid message.
        /// </summary>
        public MessageWithWrongBodyLegth(byte[] body)
            : base(body)
        {
        }

        public override bool CorrectBodyLength
        {
            get { return false; }
        }
    }
}
