/*
 * Maps an 8-byte payload after the MacsMessage header region: two whole bytes, OST_HIGH and
 * OST_LOW, at offsets 0 and 1, then six bytes each seen through its own mask object. TOP, BOTTOM,
 * GRILL, REAR and STEAM share one layout, START_PER in bit bounds 0–3 and MAX_POWER in 4–7, and
 * differ only in the byte they index. LOC_PAR packs a two-bit fan mode and six single-bit flags.
 * The byte-array constructor builds all six masks over Body once. The parameterless constructor
 * allocates a zeroed body and sets operating code 0x1C and control 0x00. Two subclasses extend the
 * payload past these 8 bytes.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class Oven_Function_set : MacsMessage
    {
        public Oven_Function_set(byte[] body)
            : base(body)
        {
            // The masks are created only here and stored in private fields, so each read-only
            // property returns the same instance for the life of this message.
            m_TOP = new TOP_Mask(Body);
            m_BOTTOM = new BOTTOM_Mask(Body);
            m_GRILL = new GRILL_Mask(Body);
            m_REAR = new REAR_Mask(Body);
            m_STEAM = new STEAM_Mask(Body);
            m_LOC_PAR = new LOC_PAR_Mask(Body);
        }

        public Oven_Function_set()
            : this(new byte[DataIndex + DataLength])
        {
            // This runs after the byte-array constructor has built the masks; that constructor
            // does not assign these two values itself.
            OperatingCode = 0x1C;
            Control = 0x00;
        }

        [MessageField(typeof(Oven_Function_set), 0)]
        public virtual byte OST_HIGH
        {
            // OST_HIGH and OST_LOW are two separate bytes at DataIndex and DataIndex + 1, and
            // nothing here combines them. Because Body is indexed directly, a body shorter than
            // DataIndex + 2 throws IndexOutOfRangeException.
            get { return Body[DataIndex]; }
            set { Body[DataIndex] = value; }
        }

        [MessageField(typeof(Oven_Function_set), 1)]
        public virtual byte OST_LOW
        {
            get { return Body[DataIndex + 1]; }
            set { Body[DataIndex + 1] = value; }
        }

        private TOP_Mask m_TOP;
        /// <summary>
        /// The MessageField numbers 2 through 7 on the mask properties equal the payload byte
        /// offset each mask reads.
        /// </summary>
        [MessageField(typeof(Oven_Function_set), 2)]
        public virtual TOP_Mask TOP
        {
            get { return m_TOP; }
        }

        private BOTTOM_Mask m_BOTTOM;
        [MessageField(typeof(Oven_Function_set), 3)]
        public virtual BOTTOM_Mask BOTTOM
        {
            get { return m_BOTTOM; }
        }

        private GRILL_Mask m_GRILL;
        [MessageField(typeof(Oven_Function_set), 4)]
        public virtual GRILL_Mask GRILL
        {
            get { return m_GRILL; }
        }

        private REAR_Mask m_REAR;
        [MessageField(typeof(Oven_Function_set), 5)]
        public virtual REAR_Mask REAR
        {
            get { return m_REAR; }
        }

        private STEAM_Mask m_STEAM;
        [MessageField(typeof(Oven_Function_set), 6)]
        public virtual STEAM_Mask STEAM
        {
            get { return m_STEAM; }
        }

        private LOC_PAR_Mask m_LOC_PAR;
        [MessageField(typeof(Oven_Function_set), 7)]
        public virtual LOC_PAR_Mask LOC_PAR
        {
            get { return m_LOC_PAR; }
        }

        /// <summary>
        /// Implementation of the TOP field.
        /// </summary>
        public class TOP_Mask : BitInterpretation
        {
            public TOP_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte START_PER
            {
                // TOP works on payload byte 2; BOTTOM, GRILL, REAR and STEAM repeat this accessor
                // pair on bytes 3 to 6. These offsets are tied to this class's DataIndex, so the
                // inherited masks in Oven_Function_set_New and Oven_Function_set_Old read the same
                // bytes, ahead of those subclasses' extra payload.
                get { return Contents.GetMultiBit(DataIndex + 2, 0, 3); }
                set { Contents.SetMultiBit(DataIndex + 2, 0, 3, value); }
            }

            [MessageField(0x4)]
            public virtual byte MAX_POWER
            {
                get { return Contents.GetMultiBit(DataIndex + 2, 4, 7); }
                set { Contents.SetMultiBit(DataIndex + 2, 4, 7, value); }
            }
        }
        /// <summary>
        /// Implementation of the BOTTOM field.
        /// </summary>
        public class BOTTOM_Mask : BitInterpretation
        {
            public BOTTOM_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte START_PER
            {
                get { return Contents.GetMultiBit(DataIndex + 3, 0, 3); }
                set { Contents.SetMultiBit(DataIndex + 3, 0, 3, value); }
            }

            [MessageField(0x4)]
            public virtual byte MAX_POWER
            {
                get { return Contents.GetMultiBit(DataIndex + 3, 4, 7); }
                set { Contents.SetMultiBit(DataIndex + 3, 4, 7, value); }
            }
        }
        /// <summary>
        /// Implementation of the GRILL field.
        /// </summary>
        public class GRILL_Mask : BitInterpretation
        {
            public GRILL_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte START_PER
            {
                get { return Contents.GetMultiBit(DataIndex + 4, 0, 3); }
                set { Contents.SetMultiBit(DataIndex + 4, 0, 3, value); }
            }

            [MessageField(0x4)]
            public virtual byte MAX_POWER
            {
                get { return Contents.GetMultiBit(DataIndex + 4, 4, 7); }
                set { Contents.SetMultiBit(DataIndex + 4, 4, 7, value); }
            }
        }
        /// <summary>
        /// Implementation of the REAR field.
        /// </summary>
        public class REAR_Mask : BitInterpretation
        {
            public REAR_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte START_PER
            {
                get { return Contents.GetMultiBit(DataIndex + 5, 0, 3); }
                set { Contents.SetMultiBit(DataIndex + 5, 0, 3, value); }
            }

            [MessageField(0x4)]
            public virtual byte MAX_POWER
            {
                get { return Contents.GetMultiBit(DataIndex + 5, 4, 7); }
                set { Contents.SetMultiBit(DataIndex + 5, 4, 7, value); }
            }
        }
        /// <summary>
        /// Implementation of the STEAM field.
        /// </summary>
        public class STEAM_Mask : BitInterpretation
        {
            public STEAM_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte START_PER
            {
                get { return Contents.GetMultiBit(DataIndex + 6, 0, 3); }
                set { Contents.SetMultiBit(DataIndex + 6, 0, 3, value); }
            }

            [MessageField(0x4)]
            public virtual byte MAX_POWER
            {
                get { return Contents.GetMultiBit(DataIndex + 6, 4, 7); }
                set { Contents.SetMultiBit(DataIndex + 6, 4, 7, value); }
            }
        }
        /// <summary>
        /// Implementation of the LOC_PAR field.
        /// </summary>
        public class LOC_PAR_Mask : BitInterpretation
        {
            public LOC_PAR_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual COOK_FAN_Enum COOK_FAN
            {
                // The fan mode sits in bit bounds 0–1 of payload byte 7. The enum names only 1, 2
                // and 3, so zero bits cast to an unnamed COOK_FAN_Enum value of 0 rather than
                // failing; bits 0b10, for example, read as ON. The setter casts the enum back to
                // byte, so ALTERNATING writes 3.
                get { return (COOK_FAN_Enum)Contents.GetMultiBit(DataIndex + 7, 0, 1); }
                set { Contents.SetMultiBit(DataIndex + 7, 0, 1, (byte)value); }
            }

            public enum COOK_FAN_Enum : byte
            {
                /// <summary>
                /// Off
                /// </summary>
                OFF = 0x01,
                /// <summary>
                /// On
                /// </summary>
                ON = 0x02,
                /// <summary>
                /// Alternating_Mode
                /// </summary>
                ALTERNATING = 0x03,
            }

            [MessageField(0x2)]
            public virtual bool TURN_SPIT
            {
                // Bits 2 to 7 of the same byte each hold one flag, so together with COOK_FAN every
                // bit of LOC_PAR is mapped.
                get { return Contents.GetBit(DataIndex + 7, 2); }
                set { Contents.SetBit(DataIndex + 7, 2, value); }
            }

            [MessageField(0x3)]
            public virtual bool PYRO
            {
                get { return Contents.GetBit(DataIndex + 7, 3); }
                set { Contents.SetBit(DataIndex + 7, 3, value); }
            }

            [MessageField(0x4)]
            public virtual bool WASTE_AIR
            {
                get { return Contents.GetBit(DataIndex + 7, 4); }
                set { Contents.SetBit(DataIndex + 7, 4, value); }
            }

            [MessageField(0x5)]
            public virtual bool EXHAUST_AIR
            {
                get { return Contents.GetBit(DataIndex + 7, 5); }
                set { Contents.SetBit(DataIndex + 7, 5, value); }
            }

            [MessageField(0x6)]
            public virtual bool STEAM_REGULATED
            {
                get { return Contents.GetBit(DataIndex + 7, 6); }
                set { Contents.SetBit(DataIndex + 7, 6, value); }
            }

            [MessageField(0x7)]
            public virtual bool ENERGY_SAVING
            {
                get { return Contents.GetBit(DataIndex + 7, 7); }
                set { Contents.SetBit(DataIndex + 7, 7, value); }
            }
        }

        public static int DataIndex
        {
            // The payload starts right after the MacsMessage header region, and the offsets 0 to 7
            // above count from that point.
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static int DataLength
        {
            // These are 8 bytes: OST_HIGH, OST_LOW and one byte per mask. Both subclasses start
            // their own DataIndex at Oven_Function_set.DataIndex + 8.
            get { return 0x08; }
        }

        public override bool CorrectBodyLength
        {
            // The test is an exact length match, so a body sized for either subclass is longer and
            // reports false here.
            get { return Length == DataIndex + DataLength; }
        }
    }
}
