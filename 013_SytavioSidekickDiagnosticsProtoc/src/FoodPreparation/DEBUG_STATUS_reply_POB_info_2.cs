/*
 * Reads and writes the second POB status block of a DEBUG_STATUS reply. The block is 19
 * single-byte fields that sit right after the data of DEBUG_STATUS_reply. Each property reads or
 * writes one byte of Body at a fixed offset from this class's DataIndex. The MessageField
 * attributes give the same offsets, because MessageField adds the field number to the DataIndex
 * that it finds on this type. The body length check passes only when the body ends exactly after
 * the 19th field.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class DEBUG_STATUS_reply_POB_info_2 : DEBUG_STATUS_reply
    {
        public DEBUG_STATUS_reply_POB_info_2(byte[] body)
            : base(body)
        {
        }

        /// <summary>
        /// The new array is sized with this class's hidden DataIndex and DataLength, so it covers
        /// the parent block plus all 19 fields. Every field starts at zero until it is set.
        /// </summary>
        public DEBUG_STATUS_reply_POB_info_2()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = (byte)FoodPreparation.OperatingCode.DEBUG_STATUS;
            Control = (byte)ControlEnum.Reply;
        }

        /// <summary>
        /// Field number n in the attribute must match the DataIndex + n offset used by the
        /// accessors. If the two drift apart, code that finds fields by attribute will read the
        /// wrong byte.
        /// </summary>
        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 0)]
        public virtual byte SUB_ID
        {
            get { return Body[DataIndex]; }
            set { Body[DataIndex] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 1)]
        public virtual byte PEAK_CURRENT_FRONT
        {
            get { return Body[DataIndex + 1]; }
            set { Body[DataIndex + 1] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 2)]
        public virtual byte PEAK_CURRENT_REAR
        {
            get { return Body[DataIndex + 2]; }
            set { Body[DataIndex + 2] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 3)]
        public virtual byte MAINS_CURRENT
        {
            get { return Body[DataIndex + 3]; }
            set { Body[DataIndex + 3] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 4)]
        public virtual byte PHASE_DELAY_FRONT
        {
            get { return Body[DataIndex + 4]; }
            set { Body[DataIndex + 4] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 5)]
        public virtual byte PHASE_DELAY_REAR
        {
            get { return Body[DataIndex + 5]; }
            set { Body[DataIndex + 5] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 6)]
        public virtual byte POWER_SW_VERSION
        {
            get { return Body[DataIndex + 6]; }
            set { Body[DataIndex + 6] = value; }
        }

        /// <summary>
        /// Each half of the pair is its own byte property, and nothing in this class joins the two
        /// halves into one value.
        /// </summary>
        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 7)]
        public virtual byte PWM_ACTUAL_CNT_FRONT_MSB
        {
            get { return Body[DataIndex + 7]; }
            set { Body[DataIndex + 7] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 8)]
        public virtual byte PWM_ACTUAL_CNT_FRONT_LSB
        {
            get { return Body[DataIndex + 8]; }
            set { Body[DataIndex + 8] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 9)]
        public virtual byte PWM_ACTUAL_CNT_REAR_MSB
        {
            get { return Body[DataIndex + 9]; }
            set { Body[DataIndex + 9] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 10)]
        public virtual byte PWM_ACTUAL_CNT_REAR_LSB
        {
            get { return Body[DataIndex + 10]; }
            set { Body[DataIndex + 10] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 11)]
        public virtual byte _15_VOLT_MON
        {
            get { return Body[DataIndex + 11]; }
            set { Body[DataIndex + 11] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 12)]
        public virtual byte FAN_MON
        {
            get { return Body[DataIndex + 12]; }
            set { Body[DataIndex + 12] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 13)]
        public virtual byte TREG_IDX_FRONT
        {
            get { return Body[DataIndex + 13]; }
            set { Body[DataIndex + 13] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 14)]
        public virtual byte TREG_IDX_REAR
        {
            get { return Body[DataIndex + 14]; }
            set { Body[DataIndex + 14] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 15)]
        public virtual byte ZONE_POWER_LIMIT_IGBT_MSB
        {
            get { return Body[DataIndex + 15]; }
            set { Body[DataIndex + 15] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 16)]
        public virtual byte ZONE_POWER_LIMIT_IGBT_LSB
        {
            get { return Body[DataIndex + 16]; }
            set { Body[DataIndex + 16] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 17)]
        public virtual byte ZERO_CROSSING_EXTRA_1
        {
            get { return Body[DataIndex + 17]; }
            set { Body[DataIndex + 17] = value; }
        }

        [MessageField(typeof(DEBUG_STATUS_reply_POB_info_2), 18)]
        public virtual byte ZERO_CROSSING_EXTRA_2
        {
            get { return Body[DataIndex + 18]; }
            set { Body[DataIndex + 18] = value; }
        }

        /// <summary>
        /// This hides the base static so that offsets start after the parent's data. For example,
        /// if the parent block ends at offset 5, SUB_ID is at 5 and ZERO_CROSSING_EXTRA_2 is at 23.
        /// </summary>
        public static new int DataIndex
        {
            get { return DEBUG_STATUS_reply.DataIndex + DEBUG_STATUS_reply.DataLength; }
        }

        public static new int DataLength
        {
            // This matches the 19 fields, numbered 0 to 18. Adding a field means raising this
            // number.
            get { return 19; }
        }

        public override bool CorrectBodyLength
        {
            // The length must match exactly, so a longer body fails the check just as a shorter
            // one does. With the parent ending at offset 5, only a 24-byte body passes.
            get { return Length == DataIndex + DataLength; }
        }
    }
}
