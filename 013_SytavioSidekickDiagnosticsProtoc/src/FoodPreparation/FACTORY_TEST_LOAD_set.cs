/*
 * Builds and reads a message whose payload sits right after the base MacsMessage data and is eight
 * bytes of single-bit flags: the first byte holds FACTORY_TEST_ENABLED in bit 0, and the next
 * seven bytes hold LOAD__0 through LOAD_55, eight per byte. A caller either wraps a received body
 * through the byte-array constructor or uses the parameterless constructor, which allocates a
 * zero-filled array of the right size and then sets OperatingCode to 0x42 and Control to zero.
 * Both paths create eight nested mask objects over Body, one per payload byte, and expose them
 * through read-only properties. Each mask reads and writes bits in place with GetBit and SetBit.
 * CorrectBodyLength compares Length with the expected total.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// Relies on MacsMessage for Body, Length, OperatingCode, Control and the base DataIndex and
    /// DataLength; its own static DataIndex and DataLength hide the base ones and describe only
    /// this payload.
    /// </summary>
    public class FACTORY_TEST_LOAD_set : MacsMessage
    {
        /// <summary>
        /// One mask per payload byte, set in the byte-array constructor and never reassigned in
        /// this class; the getters below return these same instances rather than new ones.
        /// </summary>
        private GEN_DATA_Mask m_GEN_DATA;
        private LOADS__0__7_Mask m_LOADS__0__7;
        private LOADS__8_15_Mask m_LOADS__8_15;
        private LOADS_16_23_Mask m_LOADS_16_23;
        private LOADS_24_31_Mask m_LOADS_24_31;
        private LOADS_32_39_Mask m_LOADS_32_39;
        private LOADS_40_47_Mask m_LOADS_40_47;
        private LOADS_48_55_Mask m_LOADS_48_55;
        
        /// <summary>
        /// The base constructor runs first, so Body can be read when the masks are made. Nothing
        /// here compares the body's size with the payload layout; that check lives in
        /// CorrectBodyLength and is left to the caller.
        /// </summary>
        public FACTORY_TEST_LOAD_set(byte[] body) : base(body)
        {
            // GEN_DATA covers the byte at DataIndex itself; the LOADS masks that follow cover
            // DataIndex + 1 through DataIndex + 7 in the same order.
            m_GEN_DATA = new GEN_DATA_Mask(Body);
            m_LOADS__0__7 = new LOADS__0__7_Mask(Body);
            m_LOADS__8_15 = new LOADS__8_15_Mask(Body);
            m_LOADS_16_23 = new LOADS_16_23_Mask(Body);
            m_LOADS_24_31 = new LOADS_24_31_Mask(Body);
            m_LOADS_32_39 = new LOADS_32_39_Mask(Body);
            m_LOADS_40_47 = new LOADS_40_47_Mask(Body);
            m_LOADS_48_55 = new LOADS_48_55_Mask(Body);
        }

        /// <summary>
        /// DataIndex and DataLength here are this class's static members, so the array spans the
        /// base header plus the eight payload bytes. A new array is all zeros, so any flag not set
        /// afterwards starts out false.
        /// </summary>
        public FACTORY_TEST_LOAD_set() : this(new byte[DataIndex + DataLength])
        {
            // Runs after the chained byte-array constructor has finished and the masks already
            // exist; that constructor does not set OperatingCode or Control, so a message built
            // from received bytes gets neither assignment.
            OperatingCode = 0x42;
            Control = 0x00;
        }

        /// <summary>
        /// On these outer properties the MessageField index, 0 to 7, equals the offset of the
        /// property's byte from DataIndex.
        /// </summary>
        [MessageField(typeof(FACTORY_TEST_LOAD_set), 0)]
        public virtual GEN_DATA_Mask GEN_DATA
        {
            get { return m_GEN_DATA; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 1)]
        public virtual LOADS__0__7_Mask LOADS__0__7
        {
            // Returns the mask made in the constructor, so writes through it go to the array that
            // mask was given, not to a copy.
            get { return m_LOADS__0__7; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 2)]
        public virtual LOADS__8_15_Mask LOADS__8_15
        {
            get { return m_LOADS__8_15; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 3)]
        public virtual LOADS_16_23_Mask LOADS_16_23
        {
            get { return m_LOADS_16_23; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 4)]
        public virtual LOADS_24_31_Mask LOADS_24_31
        {
            get { return m_LOADS_24_31; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 5)]
        public virtual LOADS_32_39_Mask LOADS_32_39
        {
            get { return m_LOADS_32_39; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 6)]
        public virtual LOADS_40_47_Mask LOADS_40_47
        {
            get { return m_LOADS_40_47; }
        }

        [MessageField(typeof(FACTORY_TEST_LOAD_set), 7)]
        public virtual LOADS_48_55_Mask LOADS_48_55
        {
            // Last of the eight views, index 7, matching the final payload byte at DataIndex + 7.
            get { return m_LOADS_48_55; }
        }

        /// <summary>
        /// The first byte after the base message's own data. The MacsMessage qualifier is required:
        /// inside this class an unqualified DataIndex names this property, which would then call
        /// itself without end. If the base reported DataIndex 3 and DataLength 2, the payload would
        /// start at byte 5 and end at byte 12.
        /// </summary>
        public static int DataIndex
        {
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static int DataLength
        {
            // One byte for GEN_DATA plus seven load bytes; 7 × 8 = 56 load flags, numbered 0 to
            // 55.
            get { return 8; }
        }

        /// <summary>
        /// Demands an exact match, not a minimum, so a longer body fails as well as a shorter one.
        /// With a base DataIndex of 3 and DataLength of 2, only a Length of 5 + 8 = 13 passes. It
        /// matches the size the parameterless constructor allocates.
        /// </summary>
        public override bool CorrectBodyLength
        {
            get { return Length == DataIndex + DataLength; }
        }


        /// <summary>
        /// View of the first payload byte. Only bit 0 has an accessor; bits 1 to 7 of that byte
        /// have none in this class.
        /// </summary>
        public class GEN_DATA_Mask : BitInterpretation 
        {

            /// <summary>
            /// Hands the array to BitInterpretation, whose Contents the accessors use. Offsets are
            /// counted from FACTORY_TEST_LOAD_set.DataIndex, not from zero, so the array must be
            /// the whole message body and not the payload alone.
            /// </summary>
            public GEN_DATA_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool FACTORY_TEST_ENABLED
            {
                // Reads Contents on every call with no cached value, so a change made to the array
                // elsewhere shows up here at once.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex, 0, value); }
            }
        }

        /// <summary>
        /// Load n lives at byte DataIndex + 1 + n / 8, bit n % 8, and each MessageField index
        /// equals the bit position. For LOAD__5: 5 / 8 = 0 gives byte DataIndex + 1, and 5 % 8 = 5
        /// gives bit 5.
        /// </summary>
        public class LOADS__0__7_Mask : BitInterpretation 
        {

            public LOADS__0__7_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD__0
            {
                // Getter and setter must name the same byte and bit; if only one were changed, a
                // value written could no longer be read back.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD__1
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD__2
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD__3
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD__4
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD__5
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD__6
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD__7
            {
                // Bit 7 is the last bit of this byte; load 8 continues at bit 0 of the next byte,
                // in LOADS__8_15_Mask.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 1, 7, value); }
            }
        }

        /// <summary>
        /// Second load byte, at DataIndex + 2. The bit is the load number minus 8, so LOAD_10 is
        /// bit 2 and LOAD_15 is bit 7.
        /// </summary>
        public class LOADS__8_15_Mask : BitInterpretation 
        {

            public LOADS__8_15_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD__8
            {
                // The step from DataIndex + 1 to DataIndex + 2 marks the move to the next byte: 1
                // + 8 / 8 = 2 and 8 % 8 = 0.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD__9
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD_10
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD_11
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD_12
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD_13
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD_14
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD_15
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 2, 7, value); }
            }
        }

        /// <summary>
        /// Byte DataIndex + 3 holds loads 16 to 23. LOAD_19 gives 1 + 19 / 8 = 3 for the offset and
        /// 19 % 8 = 3 for the bit.
        /// </summary>
        public class LOADS_16_23_Mask : BitInterpretation 
        {

            public LOADS_16_23_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD_16
            {
                // The 16 in LOAD_16 and the offset + 3 agree: 1 + 16 / 8 = 3, and 16 % 8 = 0 puts
                // it at bit 0.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD_17
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD_18
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD_19
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD_20
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD_21
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD_22
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD_23
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 3, 7, value); }
            }
        }

        /// <summary>
        /// Byte DataIndex + 4 holds loads 24 to 31. LOAD_27 gives 1 + 27 / 8 = 4 and bit 27 % 8 =
        /// 3.
        /// </summary>
        public class LOADS_24_31_Mask : BitInterpretation 
        {

            public LOADS_24_31_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD_24
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD_25
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD_26
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD_27
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD_28
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD_29
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD_30
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD_31
            {
                // LOAD_31 closes the fifth payload byte at bit 7; the next load starts a new byte.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 4, 7, value); }
            }
        }

        /// <summary>
        /// Byte DataIndex + 5 holds loads 32 to 39. LOAD_38 gives 1 + 38 / 8 = 5 and bit 38 % 8 =
        /// 6.
        /// </summary>
        public class LOADS_32_39_Mask : BitInterpretation 
        {

            public LOADS_32_39_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD_32
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD_33
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD_34
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD_35
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD_36
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD_37
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD_38
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD_39
            {
                // Top bit of the sixth payload byte, from 39 % 8 = 7.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 5, 7, value); }
            }
        }

        /// <summary>
        /// Byte DataIndex + 6 holds loads 40 to 47. LOAD_41 gives 1 + 41 / 8 = 6 and bit 41 % 8 =
        /// 1.
        /// </summary>
        public class LOADS_40_47_Mask : BitInterpretation 
        {

            public LOADS_40_47_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD_40
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD_41
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD_42
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD_43
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD_44
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD_45
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD_46
            {
                // LOAD_46 gives 1 + 46 / 8 = 6 and 46 % 8 = 6, so both the offset and the bit are
                // 6.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD_47
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 6, 7, value); }
            }
        }

        /// <summary>
        /// Last payload byte, DataIndex + 7, which equals DataIndex + DataLength - 1. These
        /// accessors reach the highest index the message uses, so a body shorter than the full
        /// total cannot hold LOAD_48 to LOAD_55.
        /// </summary>
        public class LOADS_48_55_Mask : BitInterpretation 
        {

            public LOADS_48_55_Mask(byte[] contents) : base(contents)
            {
            }

            [MessageField(0)]
            public virtual bool LOAD_48
            {
                // LOAD_48 gives 1 + 48 / 8 = 7 and bit 48 % 8 = 0, the first flag of the final
                // byte.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 0); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 0, value); }
            }
            [MessageField(1)]
            public virtual bool LOAD_49
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 1); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 1, value); }
            }
            [MessageField(2)]
            public virtual bool LOAD_50
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 2); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 2, value); }
            }
            [MessageField(3)]
            public virtual bool LOAD_51
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 3); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 3, value); }
            }
            [MessageField(4)]
            public virtual bool LOAD_52
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 4); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 4, value); }
            }
            [MessageField(5)]
            public virtual bool LOAD_53
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 5); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 5, value); }
            }
            [MessageField(6)]
            public virtual bool LOAD_54
            {
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 6); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 6, value); }
            }
            [MessageField(7)]
            public virtual bool LOAD_55
            {
                // LOAD_55 is the highest flag: 1 + 55 / 8 = 7 and 55 % 8 = 7, the last bit of the
                // last payload byte.
                get { return Contents.GetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 7); }
                set { Contents.SetBit(FACTORY_TEST_LOAD_set.DataIndex + 7, 7, value); }
            }
        }
    }
}
