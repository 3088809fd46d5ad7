/*
 * Extends Oven_Function_set with two payload bytes placed right after its 8. LOC2_PAR holds five
 * single-bit flags, and MAGNETRON uses the same START_PER/MAX_POWER bit bounds as the base's power
 * masks. The byte-array constructor lets the base build its six masks first, then adds these two
 * over the same Body. The parameterless constructor allocates DataIndex + 2 bytes, which covers
 * the header region, the base's 8 bytes and these 2, and sets operating code 0x1C and control
 * 0x00.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class Oven_Function_set_New : Oven_Function_set
    {
        public Oven_Function_set_New(byte[] body)
            : base(body)
        {
            // This runs after the base constructor, so all eight masks exist once construction
            // finishes.
            m_LOC2_PAR = new LOC2_PAR_Mask(Body);
            m_MAGNETRON = new MAGNETRON_Mask(Body);
        }

        public Oven_Function_set_New()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = 0x1C;
            Control = 0x00;
        }

        private LOC2_PAR_Mask m_LOC2_PAR;
        [MessageField(typeof(Oven_Function_set_New), 0)]
        public virtual LOC2_PAR_Mask LOC2_PAR
        {
            get { return m_LOC2_PAR; }
        }

        private MAGNETRON_Mask m_MAGNETRON;
        [MessageField(typeof(Oven_Function_set_New), 1)]
        public virtual MAGNETRON_Mask MAGNETRON
        {
            get { return m_MAGNETRON; }
        }

        /// <summary>
        /// Implementation of the LOC2_PAR field.
        /// </summary>
        public class LOC2_PAR_Mask : BitInterpretation
        {
            public LOC2_PAR_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual bool LAMP_OFF
            {
                // DataIndex is this class's own, Oven_Function_set.DataIndex + 8, so LAMP_OFF is
                // bit 0 of the ninth payload byte counted from the base's start. Bits 5 to 7 of
                // this byte are not mapped.
                get { return Contents.GetBit(DataIndex, 0); }
                set { Contents.SetBit(DataIndex, 0, value); }
            }

            [MessageField(0x1)]
            public virtual bool CF_LOW
            {
                get { return Contents.GetBit(DataIndex, 1); }
                set { Contents.SetBit(DataIndex, 1, value); }
            }

            [MessageField(0x2)]
            public virtual bool CF_HIGH
            {
                get { return Contents.GetBit(DataIndex, 2); }
                set { Contents.SetBit(DataIndex, 2, value); }
            }

            [MessageField(0x3)]
            public virtual bool HOT_STEAMER_ON
            {
                get { return Contents.GetBit(DataIndex, 3); }
                set { Contents.SetBit(DataIndex, 3, value); }
            }

            [MessageField(0x4)]
            public virtual bool HOT_STEAM_PERM_ON
            {
                get { return Contents.GetBit(DataIndex, 4); }
                set { Contents.SetBit(DataIndex, 4, value); }
            }
        }
        /// <summary>
        /// Implementation of the MAGNETRON field.
        /// </summary>
        public class MAGNETRON_Mask : BitInterpretation
        {
            public MAGNETRON_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual byte START_PER
            {
                // MAGNETRON uses the next byte, DataIndex + 1, with the same bounds 0–3 and 4–7 as
                // the base class's power masks.
                get { return Contents.GetMultiBit(DataIndex + 1, 0, 3); }
                set { Contents.SetMultiBit(DataIndex + 1, 0, 3, value); }
            }

            [MessageField(0x4)]
            public virtual byte MAX_POWER
            {
                get { return Contents.GetMultiBit(DataIndex + 1, 4, 7); }
                set { Contents.SetMultiBit(DataIndex + 1, 4, 7, value); }
            }
        }

        public new static int DataIndex
        {
            get { return Oven_Function_set.DataIndex + Oven_Function_set.DataLength; }
        }

        public new static int DataLength
        {
            get { return 0x02; }
        }

        public override bool CorrectBodyLength
        {
            // This requires exactly the header region plus 10 payload bytes, so an 8-byte body
            // sized for the base class, or a 9-byte one for Oven_Function_set_Old, reports false.
            get { return Length == DataIndex + DataLength; }
        }
    }
}
