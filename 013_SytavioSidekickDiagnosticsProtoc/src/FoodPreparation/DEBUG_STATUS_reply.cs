/*
 * Defines a reply with operating code 0xDB and control 0x03 that carries no payload of its own.
 * With DataLength 0, DataIndex marks where a subclass's payload begins, and CorrectBodyLength
 * accepts only a body that ends right there.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class DEBUG_STATUS_reply : MacsMessage
    {
        public DEBUG_STATUS_reply(byte[] body)
            : base(body)
        {
        }

        public DEBUG_STATUS_reply()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = 0xDB;
            Control = 0x03;
        }

        public static int DataIndex
        {
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static int DataLength
        {
            get { return 0x00; }
        }

        public override bool CorrectBodyLength
        {
            get { return Length == DataIndex + DataLength; }
        }
    }
}
