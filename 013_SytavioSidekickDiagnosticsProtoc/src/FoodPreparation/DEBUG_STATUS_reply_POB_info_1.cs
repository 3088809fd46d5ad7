/*
 * Reads and writes a 19-byte payload (DataLength 0x13) placed after the DEBUG_STATUS_reply layout,
 * one plain byte per property with no bit masks. Because the parent's DataLength is 0, DataIndex
 * here equals the parent's DataIndex, so byte 0 of this payload sits where the parent's payload
 * would start. The parameterless constructor allocates exactly DataIndex + 19 bytes. The
 * byte-array constructor takes a body as given and does not check it, which leaves that check to
 * CorrectBodyLength.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class DEBUG_STATUS_reply_POB_info_1 : DEBUG_STATUS_reply
    {
        public DEBUG_STATUS_reply_POB_info_1(byte[] body)
            : base(body)
        {
        }

        /// <summary>
        /// DataIndex and DataLength here refer to this class's own hiding members, so the array
        /// holds all 19 payload bytes.
        /// </summary>
        public DEBUG_STATUS_reply_POB_info_1()
            : this(new byte[DataIndex + DataLength])
        {
            // These are set again because this chain goes through the byte-array constructors, so
            // the parent's parameterless constructor, which assigns these two, never runs.
            OperatingCode = 0xDB;
            Control = 0x03;
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 0)]
        public virtual byte SUB_ID
        {
            // Each accessor indexes Body directly, so on a body shorter than DataIndex + 19,
            // reading or writing a later field throws IndexOutOfRangeException. Every field's
            // MessageField number equals its byte offset from DataIndex.
            get { return Body[DataIndex]; }
            set { Body[DataIndex] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 1)]
        public virtual byte ZONE_STATE_FRONT
        {
            get { return Body[DataIndex + 1]; }
            set { Body[DataIndex + 1] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 2)]
        public virtual byte ZONE_STATE_REAR
        {
            get { return Body[DataIndex + 2]; }
            set { Body[DataIndex + 2] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 3)]
        public virtual byte MISC_FLAGS_B_FRONT
        {
            get { return Body[DataIndex + 3]; }
            set { Body[DataIndex + 3] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 4)]
        public virtual byte MISC_FLAGS_B_REAR
        {
            get { return Body[DataIndex + 4]; }
            set { Body[DataIndex + 4] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 5)]
        public virtual byte MISC_FLAGS_C_FRONT
        {
            get { return Body[DataIndex + 5]; }
            set { Body[DataIndex + 5] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 6)]
        public virtual byte MISC_FLAGS_C_REAR
        {
            get { return Body[DataIndex + 6]; }
            set { Body[DataIndex + 6] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 7)]
        public virtual byte ZONE_TEMPERATURE_FRONT
        {
            get { return Body[DataIndex + 7]; }
            set { Body[DataIndex + 7] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 8)]
        public virtual byte ZONE_TEMPERATURE_REAR
        {
            get { return Body[DataIndex + 8]; }
            set { Body[DataIndex + 8] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 9)]
        public virtual byte IGBT_TEMPERATURE
        {
            get { return Body[DataIndex + 9]; }
            set { Body[DataIndex + 9] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 10)]
        public virtual byte MAINS_VOLTAGE
        {
            get { return Body[DataIndex + 10]; }
            set { Body[DataIndex + 10] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 11)]
        public virtual byte ESTIMATED_PWR_FRONT_MSB
        {
            get { return Body[DataIndex + 11]; }
            set { Body[DataIndex + 11] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 12)]
        public virtual byte ESTIMATED_PWR_FRONT_LSB
        {
            get { return Body[DataIndex + 12]; }
            set { Body[DataIndex + 12] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 13)]
        public virtual byte ESTIMATED_PWR_REAR_MSB
        {
            get { return Body[DataIndex + 13]; }
            set { Body[DataIndex + 13] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 14)]
        public virtual byte ESTIMATED_PWR_REAR_LSB
        {
            get { return Body[DataIndex + 14]; }
            set { Body[DataIndex + 14] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 15)]
        public virtual byte CALC_PWR_MSB
        {
            get { return Body[DataIndex + 15]; }
            set { Body[DataIndex + 15] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 16)]
        public virtual byte CALC_PWR_LSB
        {
            get { return Body[DataIndex + 16]; }
            set { Body[DataIndex + 16] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 17)]
        public virtual byte ZERO_CROSSING_EXTRA_1
        {
            get { return Body[DataIndex + 17]; }
            set { Body[DataIndex + 17] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_1), 18)]
        public virtual byte ZERO_CROSSING_EXTRA_2
        {
            get { return Body[DataIndex + 18]; }
            set { Body[DataIndex + 18] = value; }
        }

        public new static int DataIndex
        {
            // Since DEBUG_STATUS_reply.DataLength is 0, this sum equals
            // DEBUG_STATUS_reply.DataIndex, which is MacsMessage.DataIndex +
            // MacsMessage.DataLength.
            get { return DEBUG_STATUS_reply.DataIndex + DEBUG_STATUS_reply.DataLength; }
        }

        public new static int DataLength
        {
            get { return 0x13; }
        }

        public override bool CorrectBodyLength
        {
            // This uses this class's DataIndex and DataLength, so a parent-sized body with no
            // payload reports false here even though the parent's own check accepts it.
            get { return Length == DataIndex + DataLength; }
        }
    }
}
