/*
 * Builds or wraps a HOB_ALARM reply of four data bytes: an alarm code, a byte of eight zone flags,
 * and two extra bytes. The zone byte is reached only through the nested ZONE_ALM_Mask. The mask is
 * built from Body, and its properties address Body at the absolute offset DataIndex + 1, one bit
 * per zone.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class HOB_ALARM_reply_ALARM : MacsMessage
    {
        /// <summary>
        /// This is created in the body-taking constructor. The parameterless constructor chains to
        /// that one, so both paths set up the mask.
        /// </summary>
        private readonly ZONE_ALM_Mask m_ZONE_ALM;

        public HOB_ALARM_reply_ALARM(byte[] body)
            : base(body)
        {
            m_ZONE_ALM = new ZONE_ALM_Mask(Body);
        }

        /// <summary>
        /// It allocates the header plus 4 zeroed data bytes, so every zone flag starts out false.
        /// </summary>
        public HOB_ALARM_reply_ALARM()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = (byte) FoodPreparation.OperatingCode.HOB_ALARM;
            Control = (byte) ControlEnum.Reply;
        }

        [MessageField(typeof(HOB_ALARM_reply_ALARM), 0)]
        public virtual byte ALARM_CODE
        {
            get { return Body[DataIndex]; }
            set { Body[DataIndex] = value; }
        }

        /// <summary>
        /// Data byte 1 has no byte setter here. It changes only through the mask's zone flags.
        /// </summary>
        [MessageField(typeof(HOB_ALARM_reply_ALARM), 1)]
        public virtual ZONE_ALM_Mask ZONE_ALM
        {
            get { return m_ZONE_ALM; }
        }

        [MessageField(typeof(HOB_ALARM_reply_ALARM), 2)]
        public virtual byte ZERO_CROSSING_EXTRA_1
        {
            get { return Body[DataIndex + 2]; }
            set { Body[DataIndex + 2] = value; }
        }

        [MessageField(typeof(HOB_ALARM_reply_ALARM), 3)]
        public virtual byte ZERO_CROSSING_EXTRA_2
        {
            get { return Body[DataIndex + 3]; }
            set { Body[DataIndex + 3] = value; }
        }

        public static new int DataIndex
        {
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static new int DataLength
        {
            get { return 4; }
        }

        public override bool CorrectBodyLength
        {
            // The length must match exactly, so only a body of header plus 4 bytes passes.
            get { return Length == DataIndex + DataLength; }
        }

        /// <summary>
        /// The attribute numbers on these flags carry no type, so MessageField.Index returns the
        /// bit number itself, 0 to 7, and not a byte offset.
        /// </summary>
        public class ZONE_ALM_Mask : BitInterpretation
        {
            public ZONE_ALM_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool ZONE1
            {
                // ZONEn is bit n-1 of data byte 1. For the value 0x05, ZONE1 and ZONE3 read as
                // true and the others read as false.
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 0); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 0, value); }
            }

            [MessageField(1)]
            public virtual bool ZONE2
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 1); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 1, value); }
            }

            [MessageField(2)]
            public virtual bool ZONE3
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 2); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 2, value); }
            }

            [MessageField(3)]
            public virtual bool ZONE4
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 3); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 3, value); }
            }

            [MessageField(4)]
            public virtual bool ZONE5
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 4); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 4, value); }
            }

            [MessageField(5)]
            public virtual bool ZONE6
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 5); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 5, value); }
            }

            [MessageField(6)]
            public virtual bool ZONE7
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 6); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 6, value); }
            }

            [MessageField(7)]
            public virtual bool ZONE8
            {
                get { return Contents.GetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 7); }
                set { Contents.SetBit(HOB_ALARM_reply_ALARM.DataIndex + 1, 7, value); }
            }
        }
    }
}
