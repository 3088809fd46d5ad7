/*
 * Extends Oven_Function_set with one payload byte after its 8, IND_PAR, of which only bits 0 to 2
 * are mapped. The parameterless constructor sizes the body to the header region plus 9 payload
 * bytes. It sets the same operating code 0x1C and control 0x00 as Oven_Function_set_New, so what
 * the two constructors produce differs only in body length, 9 against 10 payload bytes.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class Oven_Function_set_Old : Oven_Function_set
    {
        public Oven_Function_set_Old(byte[] body)
            : base(body)
        {
            m_IND_PAR = new IND_PAR_Mask(Body);
        }

        public Oven_Function_set_Old()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = 0x1C;
            Control = 0x00;
        }

        private IND_PAR_Mask m_IND_PAR;
        [MessageField(typeof(Oven_Function_set_Old), 0)]
        public virtual IND_PAR_Mask IND_PAR
        {
            get { return m_IND_PAR; }
        }

        /// <summary>
        /// Implementation of the IND_PAR field.
        /// </summary>
        public class IND_PAR_Mask : BitInterpretation
        {
            public IND_PAR_Mask(byte[] contents)
                : base(contents)
            {
            }

            [MessageField(0x0)]
            public virtual bool LAMP_OFF
            {
                // This reads byte DataIndex, here Oven_Function_set.DataIndex + 8. LAMP_OFF,
                // CF_LOW and CF_HIGH sit at the same byte and bits as the first three LOC2_PAR
                // flags in Oven_Function_set_New.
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
        }

        public new static int DataIndex
        {
            get { return Oven_Function_set.DataIndex + Oven_Function_set.DataLength; }
        }

        public new static int DataLength
        {
            get { return 0x01; }
        }

        public override bool CorrectBodyLength
        {
            // The test is an exact match on 9 payload bytes, so a 10-byte Oven_Function_set_New
            // body reports false here.
            get { return Length == DataIndex + DataLength; }
        }
    }
}
