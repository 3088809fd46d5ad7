/*
 * Builds or wraps a DEBUG_STATUS request. Its single data byte chooses which status block the
 * device should report.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class DEBUG_STATUS_request : MacsMessage
    {
        public DEBUG_STATUS_request(byte[] body)
            : base(body)
        {
        }

        public DEBUG_STATUS_request()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = (byte) FoodPreparation.OperatingCode.DEBUG_STATUS;
            Control = (byte)ControlEnum.Request;
        }

        /// <summary>
        /// These byte values are written as they are into the one data byte.
        /// </summary>
        public enum SUB_ID_Enum : byte
        {
            POB_status_info_1 = 1,
            POB_status_info_2 = 2,
            POB_status_info_3 = 3,
            Misc_readout = 4,
            Alarm_Status = 5
        }

        [MessageField(typeof (DEBUG_STATUS_request), 0)]
        public virtual SUB_ID_Enum SUB_ID
        {
            // The cast accepts any byte, so a received value outside 1 to 5 comes back as an
            // unnamed enum value and not as an error.
            get { return (SUB_ID_Enum) Body[DataIndex]; }
            set { Body[DataIndex] = (byte) value; }
        }

        public static new int DataIndex
        {
            // The data starts right after the base message's own data area.
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static new int DataLength
        {
            get { return 1; }
        }

        public override bool CorrectBodyLength
        {
            get { return Length == DataIndex + DataLength; }
        }
    }
}
