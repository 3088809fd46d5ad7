/*
 * Builds or wraps a HOB_ALARM request, which carries no data bytes at all.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class HOB_ALARM_request : MacsMessage
    {
        public HOB_ALARM_request(byte[] body)
            : base(body)
        {
        }

        public HOB_ALARM_request()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = (byte) FoodPreparation.OperatingCode.HOB_ALARM;
            Control = (byte) ControlEnum.Request;
        }

        public static new int DataIndex
        {
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static new int DataLength
        {
            // A data length of zero means the body is only the base message part. The length check
            // passes only when the body ends there.
            get { return 0; }
        }

        public override bool CorrectBodyLength
        {
            get { return Length == DataIndex + DataLength; }
        }
    }
}
