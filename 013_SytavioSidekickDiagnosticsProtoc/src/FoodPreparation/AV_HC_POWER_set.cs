/*
 * Wraps a message whose two payload bytes follow the MacsMessage header region, each carrying a
 * value in its low bits and a flag in bit 7. The byte-array constructor takes an existing body and
 * builds one mask object per payload byte over it. The parameterless constructor allocates a
 * zeroed body of exactly DataIndex + DataLength bytes and sets operating code 0x31 and control
 * 0x00. CorrectBodyLength lets a caller check a received body's size before using the masks.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class AV_HC_POWER_set : MacsMessage
    {
        public AV_HC_POWER_set(byte[] body)
            : base(body)
        {
            // Both masks are handed the same Body and differ only in the byte they index:
            // DataIndex for the first, DataIndex + 1 for the second.
            m_AV_HC_POW_1 = new AV_HC_POW_1_Mask(Body);
            m_AV_HC_POW_2 = new AV_HC_POW_2_Mask(Body);
        }

        public AV_HC_POWER_set()
            : this(new byte[DataIndex + DataLength])
        {
            // These are assigned after the chained byte-array constructor has built the masks;
            // that constructor does not set them itself.
            OperatingCode = 0x31;
            Control = 0x00;
        }

        private AV_HC_POW_1_Mask m_AV_HC_POW_1;
        [MessageField(typeof(AV_HC_POWER_set), 0)]
        public virtual AV_HC_POW_1_Mask AV_HC_POW_1
        {
            get { return m_AV_HC_POW_1; }
        }

        private AV_HC_POW_2_Mask m_AV_HC_POW_2;
        [MessageField(typeof(AV_HC_POWER_set), 1)]
        public virtual AV_HC_POW_2_Mask AV_HC_POW_2
        {
            get { return m_AV_HC_POW_2; }
        }

        /// <summary>
        /// Implementation of the AV_HC_POW_1 field.
        /// </summary>
        public class AV_HC_POW_1_Mask : BitInterpretation
        {
            public AV_HC_POW_1_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte POW_CONTENT
            {
                // The bounds 0 and 6 keep this field clear of bit 7, which POW_DEF uses in the
                // same byte.
                get { return Contents.GetMultiBit(DataIndex, 0, 6); }
                set { Contents.SetMultiBit(DataIndex, 0, 6, value); }
            }

            [MessageField(0x7)]
            public virtual bool POW_DEF
            {
                get { return Contents.GetBit(DataIndex, 7); }
                set { Contents.SetBit(DataIndex, 7, value); }
            }
        }
        /// <summary>
        /// Implementation of the AV_HC_POW_2 field.
        /// </summary>
        public class AV_HC_POW_2_Mask : BitInterpretation
        {
            public AV_HC_POW_2_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte POW_CONTENT
            {
                get { return Contents.GetMultiBit(DataIndex + 1, 0, 6); }
                set { Contents.SetMultiBit(DataIndex + 1, 0, 6, value); }
            }

            [MessageField(0x7)]
            public virtual bool POW_DEF
            {
                get { return Contents.GetBit(DataIndex + 1, 7); }
                set { Contents.SetBit(DataIndex + 1, 7, value); }
            }
        }

        public static int DataIndex
        {
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static int DataLength
        {
            get { return 0x02; }
        }

        public override bool CorrectBodyLength
        {
            // The length must match exactly: a body one byte longer or shorter than the header
            // region plus the 2 payload bytes reports false.
            get { return Length == DataIndex + DataLength; }
        }
    }
}
