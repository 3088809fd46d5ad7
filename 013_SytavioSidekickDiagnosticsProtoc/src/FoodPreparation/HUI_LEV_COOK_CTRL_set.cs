/*
 * Gives named, typed access to an eight-byte payload that follows the base message header, one
 * byte per wrapper object. Each constructor builds eight nested wrapper objects over the message
 * Body. The byte-level wrappers then read and write single bits or bit ranges at fixed absolute
 * offsets computed from this class's static DataIndex. Byte 0 carries a three-bit status value
 * plus flags, and byte 1 carries eight flags. Bytes 2 through 7 share one layout: a small index in
 * the low bits and three flags in bits 5 to 7. The parameterless constructor produces a
 * zero-filled message with its operating code and control byte set.
 */
using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>This message is sent from the Control PDET to the Membrane PDTS. Its purpose is to notify Membrane that the UI must be in a
    /// certain state. It also turns on leds on the UI that indicate the status of the oven. </summary>
    /// <remarks>This message is sent from the Control PDET to the Membrane PDTS. Its purpose is to notify Membrane that the UI must be in a
    /// certain state. It also turns on leds on the UI that indicate the status of the oven.This message is cyclically sent from the Control PDET
    /// to the Membrane PDTS, a nominal cycle time has not yet been defined. </remarks>
    public class HUI_LEV_COOK_CTRL_set : MacsMessage
    {
        /// <summary>
        /// Wraps an existing body, for example one that has been received. The base constructor
        /// runs before this block, so the masks are created over whatever Body the base has set up.
        /// No length check is made here; CorrectBodyLength reports a mismatch, and the mask
        /// accessors reach up to offset DataIndex + 7.
        /// </summary>
        public HUI_LEV_COOK_CTRL_set(byte[] body)
            : base(body)
        {
            // All eight masks are handed the same Body. They differ only in the fixed byte offset
            // their accessors use, so creation order does not matter.
            m_HUI_MAIN_STATUS = new HUI_MAIN_STATUS_Mask(Body);
            m_EXT_UI_MISC_FLAGS = new EXT_UI_MISC_FLAGS_Mask(Body);
            m_HUI_ZONE_DATA_1 = new HUI_ZONE_DATA_1_Mask(Body);
            m_HUI_ZONE_DATA_2 = new HUI_ZONE_DATA_2_Mask(Body);
            m_HUI_ZONE_DATA_3 = new HUI_ZONE_DATA_3_Mask(Body);
            m_HUI_ZONE_DATA_4 = new HUI_ZONE_DATA_4_Mask(Body);
            m_HUI_ZONE_DATA_5 = new HUI_ZONE_DATA_5_Mask(Body);
            m_HUI_ZONE_DATA_6 = new HUI_ZONE_DATA_6_Mask(Body);
        }
        
        /// <summary>
        /// Allocates exactly DataIndex + DataLength bytes, so CorrectBodyLength is satisfied.
        /// Because a new array is zero-filled, every flag starts false, every PW_INDEX starts at 0
        /// and HUI_STATUS reads as OFF.
        /// </summary>
        public HUI_LEV_COOK_CTRL_set()
            : this(new byte[DataIndex + DataLength])
        {
            // The parameterless path sets the operating code and control byte after the chained
            // constructor has built the masks; the constructor that takes a byte array keeps
            // whatever those fields already hold.
            OperatingCode = 0x2A;
            Control = 0x00;
        }
        
        /// <summary>
        /// Each field is assigned once in the constructor and returned as-is by its property, so
        /// callers always receive the same wrapper instance for a given message.
        /// </summary>
        private HUI_MAIN_STATUS_Mask m_HUI_MAIN_STATUS;
        
        private EXT_UI_MISC_FLAGS_Mask m_EXT_UI_MISC_FLAGS;
        
        /// <summary>
        /// The six zone fields use identical layouts on consecutive bytes: zone 1 at DataIndex + 2
        /// through zone 6 at DataIndex + 7.
        /// </summary>
        private HUI_ZONE_DATA_1_Mask m_HUI_ZONE_DATA_1;
        
        private HUI_ZONE_DATA_2_Mask m_HUI_ZONE_DATA_2;
        
        private HUI_ZONE_DATA_3_Mask m_HUI_ZONE_DATA_3;
        
        private HUI_ZONE_DATA_4_Mask m_HUI_ZONE_DATA_4;
        
        private HUI_ZONE_DATA_5_Mask m_HUI_ZONE_DATA_5;
        
        private HUI_ZONE_DATA_6_Mask m_HUI_ZONE_DATA_6;
        
        /// <summary>
        /// The second MessageField argument equals the byte offset the mask uses within the
        /// payload: 0 here, 1 for EXT_UI_MISC_FLAGS, and up to 7 for HUI_ZONE_DATA_6.
        /// </summary>
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 0)]
        public virtual HUI_MAIN_STATUS_Mask HUI_MAIN_STATUS
        {
            get
            {
                return m_HUI_MAIN_STATUS;
            }
        }
        
        /// <summary>
        /// Read-only access to the flags stored at payload byte 1.
        /// </summary>
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 1)]
        public virtual EXT_UI_MISC_FLAGS_Mask EXT_UI_MISC_FLAGS
        {
            get
            {
                return m_EXT_UI_MISC_FLAGS;
            }
        }
        
        /// <summary>
        /// Payload byte 2; later zone properties follow at one byte further each.
        /// </summary>
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 2)]
        public virtual HUI_ZONE_DATA_1_Mask HUI_ZONE_DATA_1
        {
            get
            {
                return m_HUI_ZONE_DATA_1;
            }
        }
        
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 3)]
        public virtual HUI_ZONE_DATA_2_Mask HUI_ZONE_DATA_2
        {
            get
            {
                return m_HUI_ZONE_DATA_2;
            }
        }
        
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 4)]
        public virtual HUI_ZONE_DATA_3_Mask HUI_ZONE_DATA_3
        {
            get
            {
                return m_HUI_ZONE_DATA_3;
            }
        }
        
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 5)]
        public virtual HUI_ZONE_DATA_4_Mask HUI_ZONE_DATA_4
        {
            get
            {
                return m_HUI_ZONE_DATA_4;
            }
        }
        
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 6)]
        public virtual HUI_ZONE_DATA_5_Mask HUI_ZONE_DATA_5
        {
            get
            {
                return m_HUI_ZONE_DATA_5;
            }
        }
        
        /// <summary>
        /// Last payload byte, DataIndex + 7, which is also the last byte counted by
        /// CorrectBodyLength.
        /// </summary>
        [MessageField(typeof(HUI_LEV_COOK_CTRL_set), 7)]
        public virtual HUI_ZONE_DATA_6_Mask HUI_ZONE_DATA_6
        {
            get
            {
                return m_HUI_ZONE_DATA_6;
            }
        }
        
        /// <summary>
        /// The payload starts right after the base message's own data region. If that region
        /// started at offset N and were M bytes long, this payload would occupy offsets N+M through
        /// N+M+7. The masks reference this static through the class name, so their offsets are
        /// absolute positions in the whole body.
        /// </summary>
        public static int DataIndex
        {
            get
            {
                return MacsMessage.DataIndex + MacsMessage.DataLength;
            }
        }
        
        /// <summary>
        /// Eight bytes: one for main status, one for the miscellaneous flags and six for zone data.
        /// </summary>
        public static int DataLength
        {
            get
            {
                return 8;
            }
        }
        
        /// <summary>
        /// True only for an exact match; a longer body fails just as a shorter one does. For
        /// example, with DataIndex at 10 a valid body is exactly 18 bytes.
        /// </summary>
        public override bool CorrectBodyLength
        {
            get
            {
                return Length == DataIndex + DataLength;
            }
        }
        
        /// <summary>
        /// Interprets payload byte 0: a three-bit status in bits 0 to 2, bit 3 unnamed, and single
        /// flags in bits 4 to 7.
        /// </summary>
        public class HUI_MAIN_STATUS_Mask : BitInterpretation
        {
            public HUI_MAIN_STATUS_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            /// <summary>
            /// The byte backing lets the setter cast a value straight to byte. The eight members
            /// cover every value from 0 to 7, so any three-bit pattern read from the body maps to a
            /// named member.
            /// </summary>
            public enum HUI_STATUS_Enum : byte
            {
                
                OFF = 0,
                
                STANDBY = 1,
                
                ON_LOCKED = 2,
                
                ON = 3,
                
                UNDEFINED_1 = 4,
                
                SERVICE = 5,
                
                FACTORY_TEST = 6,
                
                UNDEFINED_2 = 7,
            }
            
            /// <summary>
            /// The status occupies bits 0 through 2, which are the bits below undefined_1 at bit 3.
            /// For example, a raw byte of 0b00010011 reads as ON (3) with HUI_ALARM set.
            /// </summary>
            [MessageField(0)]
            public virtual HUI_STATUS_Enum HUI_STATUS
            {
                get
                {
                    return ((HUI_STATUS_Enum)(Contents.GetMultiBit(HUI_LEV_COOK_CTRL_set.DataIndex, 0, 2)));
                }
                set
                {
                    // Writes only the status bit range of byte 0. This relies on SetMultiBit
                    // preserving the flag bits 3 to 7 that share the byte.
                    Contents.SetMultiBit(HUI_LEV_COOK_CTRL_set.DataIndex, 0, 2, ((byte)(value)));
                }
            }
            
            /// <summary>
            /// Bit 3 of byte 0 is exposed like any other flag, so it can be read and written even
            /// though it carries no name.
            /// </summary>
            [MessageField(3)]
            public virtual bool undefined_1
            {
                get
                {
                    return Contents.GetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 3);
                }
                set
                {
                    Contents.SetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 3, value);
                }
            }
            
            /// <summary>
            /// Bit 4 of byte 0; it is independent of the status range.
            /// </summary>
            [MessageField(4)]
            public virtual bool HUI_ALARM
            {
                get
                {
                    return Contents.GetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 4);
                }
                set
                {
                    Contents.SetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool HUI_DEMO
            {
                get
                {
                    return Contents.GetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 5);
                }
                set
                {
                    Contents.SetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool undefined_2
            {
                get
                {
                    return Contents.GetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 6);
                }
                set
                {
                    Contents.SetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 6, value);
                }
            }
            
            /// <summary>
            /// Bit 7, the most significant bit of byte 0 and the last field in this mask.
            /// </summary>
            [MessageField(7)]
            public virtual bool POT_DIS
            {
                get
                {
                    return Contents.GetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 7);
                }
                set
                {
                    Contents.SetBit(HUI_LEV_COOK_CTRL_set.DataIndex, 7, value);
                }
            }
        }
        
        /// <summary>
        /// Interprets payload byte 1 as eight independent one-bit flags, bit 0 through bit 7, with
        /// no multi-bit fields.
        /// </summary>
        public class EXT_UI_MISC_FLAGS_Mask : BitInterpretation
        {
            public EXT_UI_MISC_FLAGS_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual bool PERM_KEY
            {
                get
                {
                    // The + 1 selects payload byte 1. Each flag in this mask differs only in the
                    // bit number, which matches its MessageField value.
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 0);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 0, value);
                }
            }
            
            [MessageField(1)]
            public virtual bool SW_CNT_RST
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 1);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 1, value);
                }
            }
            
            [MessageField(2)]
            public virtual bool undefined_1
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 2);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 2, value);
                }
            }
            
            /// <summary>
            /// Bits 2 and 3 are unnamed positions, but they remain writable like the named flags.
            /// </summary>
            [MessageField(3)]
            public virtual bool undefined_2
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 3);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 3, value);
                }
            }
            
            [MessageField(4)]
            public virtual bool STOP_AND_GO
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 4);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool INT_CL_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 5, value);
                }
            }
            
            /// <summary>
            /// Bits 6 and 7 are the two highest flags of byte 1.
            /// </summary>
            [MessageField(6)]
            public virtual bool HUI_C_LOCK
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 6, value);
                }
            }
            
            [MessageField(7)]
            public virtual bool HUI_F_LOCK
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 7);
                }
                set
                {
                    // Last bit of byte 1; the zone data bytes begin at the next offset.
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 1), 7, value);
                }
            }
        }
        
        /// <summary>
        /// Layout shared by all six zone bytes: PW_INDEX in the low bits, bit 4 unused by any
        /// property, then D_ZONE, T_ZONE and BOOST_ON in bits 5, 6 and 7.
        /// </summary>
        public class HUI_ZONE_DATA_1_Mask : BitInterpretation
        {
            public HUI_ZONE_DATA_1_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual byte PW_INDEX
            {
                get
                {
                    // PW_INDEX is read from the low bits of byte DataIndex + 2. No other property
                    // of this byte touches bits 0 to 4. For example, a raw byte of 0b10000110
                    // gives PW_INDEX 6 with BOOST_ON set.
                    return Contents.GetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 0, 4);
                }
                set
                {
                    // No range check is made on value here; which bits are kept depends on
                    // SetMultiBit. The flags in bits 5 to 7 share this byte.
                    Contents.SetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 0, 4, value);
                }
            }
            
            /// <summary>
            /// Bit 5 of the zone byte, just above the bits used by PW_INDEX.
            /// </summary>
            [MessageField(5)]
            public virtual bool D_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool T_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 6, value);
                }
            }
            
            /// <summary>
            /// Bit 7, the top bit of the zone byte.
            /// </summary>
            [MessageField(7)]
            public virtual bool BOOST_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 7);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 2), 7, value);
                }
            }
        }
        
        /// <summary>
        /// Same layout as zone 1, moved to payload byte 3.
        /// </summary>
        public class HUI_ZONE_DATA_2_Mask : BitInterpretation
        {
            public HUI_ZONE_DATA_2_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual byte PW_INDEX
            {
                get
                {
                    // The + 3 offset is the only difference from zone 1; changing it would alias
                    // another zone's byte.
                    return Contents.GetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 0, 4);
                }
                set
                {
                    Contents.SetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 0, 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool D_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool T_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 6, value);
                }
            }
            
            [MessageField(7)]
            public virtual bool BOOST_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 7);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 3), 7, value);
                }
            }
        }
        
        /// <summary>
        /// Same layout, at payload byte 4.
        /// </summary>
        public class HUI_ZONE_DATA_3_Mask : BitInterpretation
        {
            public HUI_ZONE_DATA_3_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual byte PW_INDEX
            {
                get
                {
                    return Contents.GetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 0, 4);
                }
                set
                {
                    Contents.SetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 0, 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool D_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool T_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 6, value);
                }
            }
            
            [MessageField(7)]
            public virtual bool BOOST_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 7);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 4), 7, value);
                }
            }
        }
        
        /// <summary>
        /// Same layout, at payload byte 5.
        /// </summary>
        public class HUI_ZONE_DATA_4_Mask : BitInterpretation
        {
            public HUI_ZONE_DATA_4_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual byte PW_INDEX
            {
                get
                {
                    return Contents.GetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 0, 4);
                }
                set
                {
                    Contents.SetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 0, 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool D_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool T_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 6, value);
                }
            }
            
            [MessageField(7)]
            public virtual bool BOOST_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 7);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 5), 7, value);
                }
            }
        }
        
        /// <summary>
        /// Same layout, at payload byte 6.
        /// </summary>
        public class HUI_ZONE_DATA_5_Mask : BitInterpretation
        {
            public HUI_ZONE_DATA_5_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual byte PW_INDEX
            {
                get
                {
                    return Contents.GetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 0, 4);
                }
                set
                {
                    Contents.SetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 0, 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool D_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool T_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 6, value);
                }
            }
            
            [MessageField(7)]
            public virtual bool BOOST_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 7);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 6), 7, value);
                }
            }
        }
        
        /// <summary>
        /// Same layout, at payload byte 7, the final byte of the payload.
        /// </summary>
        public class HUI_ZONE_DATA_6_Mask : BitInterpretation
        {
            public HUI_ZONE_DATA_6_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            [MessageField(0)]
            public virtual byte PW_INDEX
            {
                get
                {
                    // DataIndex + 7 is the highest offset any accessor uses. A body shorter than
                    // DataIndex + 8 bytes leaves this byte out of range.
                    return Contents.GetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 0, 4);
                }
                set
                {
                    Contents.SetMultiBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 0, 4, value);
                }
            }
            
            [MessageField(5)]
            public virtual bool D_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 5);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 5, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool T_ZONE
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 6);
                }
                set
                {
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 6, value);
                }
            }
            
            [MessageField(7)]
            public virtual bool BOOST_ON
            {
                get
                {
                    return Contents.GetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 7);
                }
                set
                {
                    // Bit 7 of byte 7, the last bit the message defines.
                    Contents.SetBit((HUI_LEV_COOK_CTRL_set.DataIndex + 7), 7, value);
                }
            }
        }
    }
}
