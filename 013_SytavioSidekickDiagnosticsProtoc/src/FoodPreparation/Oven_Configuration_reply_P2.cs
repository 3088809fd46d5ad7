/*
 * Gives typed read and write access to an 8-byte data block that follows the base oven
 * configuration reply inside one shared body array. Five load masks and one global-parameter mask
 * each wrap that same array and decode their own byte at a fixed offset from DataIndex. CYCLE_TIME
 * and SW_COMPATIBILITY are plain bytes read and written directly on Body. The MessageField index
 * on each outer property equals its byte offset within the block. The masks keep the array
 * reference taken in the constructor, so a write through a mask or a byte property changes the
 * body in place and every other accessor sees it.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class Oven_Configuration_reply_P2 : Oven_Configuration_reply
    {
        /// <summary>
        /// Each mask field is assigned once in the constructor and never reassigned, so its getter
        /// always returns the same instance over the same array.
        /// </summary>
        private Load9_Mask m_Load9;
        
        private Load10_Mask m_Load10;
        
        private Load11_Mask m_Load11;
        
        private Load12_Mask m_Load12;
        
        private Load13_Mask m_Load13;
        
        private FIRST_GLOBAL_PARAMETER_Mask m_FIRST_GLOBAL_PARAMETER;
        
        /// <summary>
        /// Builds all six masks over this.Body after the base constructor has run, so they share
        /// whatever array the base exposes. The array reference is captured here, so if Body later
        /// returned a different array the masks would still point at this one. No length check
        /// happens in this constructor; CorrectBodyLength reports a wrong size, and a byte property
        /// such as CYCLE_TIME throws IndexOutOfRangeException if its byte lies past the end.
        /// </summary>
        public Oven_Configuration_reply_P2(byte[] body) : 
                base(body)
        {
            this.m_Load9 = new Load9_Mask(this.Body);
            this.m_Load10 = new Load10_Mask(this.Body);
            this.m_Load11 = new Load11_Mask(this.Body);
            this.m_Load12 = new Load12_Mask(this.Body);
            this.m_Load13 = new Load13_Mask(this.Body);
            this.m_FIRST_GLOBAL_PARAMETER = new FIRST_GLOBAL_PARAMETER_Mask(this.Body);
        }
        
        /// <summary>
        /// The chained constructor runs first, so the masks already wrap the new zero-filled array
        /// before the header values are set. Every block field therefore starts at 0, which reads
        /// as FIRST and SAFETY_ACT_POS for each load and as false and 0 for the global parameter.
        /// The default P3 reply sets the same OperatingCode 26 and Control 3, so these two values
        /// alone do not tell the two reply types apart.
        /// </summary>
        public Oven_Configuration_reply_P2() : 
                this(new byte[DataIndex + DataLength])
        {
            this.OperatingCode = ((byte)(26));
            this.Control = ((byte)(3));
        }
        
        #region Properties
        /// <summary>
        /// Load9 through Load13 occupy bytes DataIndex + 0 to DataIndex + 4, one byte each, in the
        /// order of their MessageField index.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P2), 0)]
        public virtual Load9_Mask Load9
        {
            get
            {
                return this.m_Load9;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P2), 1)]
        public virtual Load10_Mask Load10
        {
            get
            {
                return this.m_Load10;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P2), 2)]
        public virtual Load11_Mask Load11
        {
            get
            {
                return this.m_Load11;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P2), 3)]
        public virtual Load12_Mask Load12
        {
            get
            {
                return this.m_Load12;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P2), 4)]
        public virtual Load13_Mask Load13
        {
            get
            {
                return this.m_Load13;
            }
        }
        
        /// <summary>
        /// Raw byte at offset 5, between the last load byte and the global-parameter byte. Neither
        /// accessor scales or range-checks the value.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P2), 5)]
        public virtual byte CYCLE_TIME
        {
            get
            {
                return this.Body[DataIndex + 5];
            }
            set
            {
                this.Body[DataIndex + 5] = value;
            }
        }
        
        /// <summary>
        /// Byte at offset 6, split into two flags and TH_RESIST by the mask class.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P2), 6)]
        public virtual FIRST_GLOBAL_PARAMETER_Mask FIRST_GLOBAL_PARAMETER
        {
            get
            {
                return this.m_FIRST_GLOBAL_PARAMETER;
            }
        }
        
        /// <summary>
        /// Last byte of the block, at offset 7, stored and returned unchanged.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P2), 7)]
        public virtual byte SW_COMPATIBILITY
        {
            get
            {
                return this.Body[DataIndex + 7];
            }
            set
            {
                this.Body[DataIndex + 7] = value;
            }
        }
        #endregion
        
        #region Data
        /// <summary>
        /// The block starts right after the base reply's data. The base members are qualified with
        /// the class name because an unqualified DataIndex here would refer to this property itself
        /// and recurse without end. Example: if the base had DataIndex 4 and DataLength 10, this
        /// block would start at 14, and a full body would be 22 bytes.
        /// </summary>
        public static int DataIndex
        {
            get
            {
                return (Oven_Configuration_reply.DataIndex + Oven_Configuration_reply.DataLength);
            }
        }
        #endregion
        
        #region Length
        /// <summary>
        /// Fixed at 8: five load bytes, CYCLE_TIME, FIRST_GLOBAL_PARAMETER and SW_COMPATIBILITY.
        /// </summary>
        public static int DataLength
        {
            get
            {
                return 8;
            }
        }
        
        /// <summary>
        /// Requires an exact length, not a minimum. A body one byte longer than DataIndex + 8 is
        /// rejected, just like one that is too short.
        /// </summary>
        public override bool CorrectBodyLength
        {
            get
            {
                return (this.Length == (DataIndex + DataLength));
            }
        }
        #endregion
        
        
        /// <summary>
        /// Decodes the first load byte. In each mask, the MessageField number on a property matches
        /// the first bit argument passed to GetMultiBit: LOAD_CODE uses the range given as 0 and 5,
        /// and CAVITY uses 6 and 7.
        /// </summary>
        public class Load9_Mask : BitInterpretation
        {
            
            public Load9_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            /// <summary>
            /// Value 2 has no name. If the bits hold 2, the cast still succeeds and CAVITY returns
            /// (CAVITY_Enum)2 rather than throwing.
            /// </summary>
            public enum CAVITY_Enum : byte
            {
                
                FIRST = 0,
                
                SECOND = 1,
                
                NOT_USED = 3,
            }
            
            /// <summary>
            /// Named codes stop at 20. A larger value read from the bits passes through the enum
            /// cast unchanged, so code that switches on this type needs a default branch.
            /// </summary>
            public enum LOAD_CODE_Enum : byte
            {
                
                SAFETY_ACT_POS = 0,
                
                TOP_ACT_POS = 1,
                
                BOTTOM_ACT_POS = 2,
                
                GRILL_ACT_POS = 3,
                
                REAR_ACT_POS = 4,
                
                COOK_FAN_ACT_POS = 5,
                
                LAMP_ACT_POS = 6,
                
                CL_F_LSPD_ACT_POS = 7,
                
                CL_F_HSPD_ACT_POS = 8,
                
                DOOR_LOCK_ACT_POS = 9,
                
                TURN_SPIT_ACT_POS = 10,
                
                STEAM_ACT_POS = 11,
                
                EXHAUST_ACT_POS = 12,
                
                WASTE_AIR_ACT_POS = 13,
                
                DRAWER_ACT_POS = 14,
                
                PLINTH_ACT_POS = 15,
                
                SMELL_FLT_ACT_POS = 16,
                
                MAGNETRON_ACT_POS = 17,
                
                STIRRER_ACT_POS = 18,
                
                MW_COOLING_FAN_ACT_POS = 19,
                
                HOT_STEAMER_ACT_POS = 20,
            }
            
            #region Properties
            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get
                {
                    return ((CAVITY_Enum)(Contents.GetMultiBit(DataIndex, 6, 7)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex, 6, 7, ((byte)(value)));
                }
            }
            
            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get
                {
                    return ((LOAD_CODE_Enum)(Contents.GetMultiBit(DataIndex, 0, 5)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex, 0, 5, ((byte)(value)));
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Same layout and enums as Load9_Mask, but every accessor targets byte DataIndex + 1. The
        /// enums are separate nested types, so a Load9 enum value must be cast before it can be
        /// assigned here.
        /// </summary>
        public class Load10_Mask : BitInterpretation
        {
            
            public Load10_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            public enum CAVITY_Enum : byte
            {
                
                FIRST = 0,
                
                SECOND = 1,
                
                NOT_USED = 3,
            }
            
            public enum LOAD_CODE_Enum : byte
            {
                
                SAFETY_ACT_POS = 0,
                
                TOP_ACT_POS = 1,
                
                BOTTOM_ACT_POS = 2,
                
                GRILL_ACT_POS = 3,
                
                REAR_ACT_POS = 4,
                
                COOK_FAN_ACT_POS = 5,
                
                LAMP_ACT_POS = 6,
                
                CL_F_LSPD_ACT_POS = 7,
                
                CL_F_HSPD_ACT_POS = 8,
                
                DOOR_LOCK_ACT_POS = 9,
                
                TURN_SPIT_ACT_POS = 10,
                
                STEAM_ACT_POS = 11,
                
                EXHAUST_ACT_POS = 12,
                
                WASTE_AIR_ACT_POS = 13,
                
                DRAWER_ACT_POS = 14,
                
                PLINTH_ACT_POS = 15,
                
                SMELL_FLT_ACT_POS = 16,
                
                MAGNETRON_ACT_POS = 17,
                
                STIRRER_ACT_POS = 18,
                
                MW_COOLING_FAN_ACT_POS = 19,
                
                HOT_STEAMER_ACT_POS = 20,
            }
            
            #region Properties
            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get
                {
                    return ((CAVITY_Enum)(Contents.GetMultiBit(DataIndex + 1, 6, 7)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 1, 6, 7, ((byte)(value)));
                }
            }
            
            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get
                {
                    return ((LOAD_CODE_Enum)(Contents.GetMultiBit(DataIndex + 1, 0, 5)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 1, 0, 5, ((byte)(value)));
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Same layout as the other load masks, on byte DataIndex + 2.
        /// </summary>
        public class Load11_Mask : BitInterpretation
        {
            
            public Load11_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            public enum CAVITY_Enum : byte
            {
                
                FIRST = 0,
                
                SECOND = 1,
                
                NOT_USED = 3,
            }
            
            public enum LOAD_CODE_Enum : byte
            {
                
                SAFETY_ACT_POS = 0,
                
                TOP_ACT_POS = 1,
                
                BOTTOM_ACT_POS = 2,
                
                GRILL_ACT_POS = 3,
                
                REAR_ACT_POS = 4,
                
                COOK_FAN_ACT_POS = 5,
                
                LAMP_ACT_POS = 6,
                
                CL_F_LSPD_ACT_POS = 7,
                
                CL_F_HSPD_ACT_POS = 8,
                
                DOOR_LOCK_ACT_POS = 9,
                
                TURN_SPIT_ACT_POS = 10,
                
                STEAM_ACT_POS = 11,
                
                EXHAUST_ACT_POS = 12,
                
                WASTE_AIR_ACT_POS = 13,
                
                DRAWER_ACT_POS = 14,
                
                PLINTH_ACT_POS = 15,
                
                SMELL_FLT_ACT_POS = 16,
                
                MAGNETRON_ACT_POS = 17,
                
                STIRRER_ACT_POS = 18,
                
                MW_COOLING_FAN_ACT_POS = 19,
                
                HOT_STEAMER_ACT_POS = 20,
            }
            
            #region Properties
            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get
                {
                    return ((CAVITY_Enum)(Contents.GetMultiBit(DataIndex + 2, 6, 7)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 2, 6, 7, ((byte)(value)));
                }
            }
            
            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get
                {
                    return ((LOAD_CODE_Enum)(Contents.GetMultiBit(DataIndex + 2, 0, 5)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 2, 0, 5, ((byte)(value)));
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Same layout as the other load masks, on byte DataIndex + 3.
        /// </summary>
        public class Load12_Mask : BitInterpretation
        {
            
            public Load12_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            public enum CAVITY_Enum : byte
            {
                
                FIRST = 0,
                
                SECOND = 1,
                
                NOT_USED = 3,
            }
            
            public enum LOAD_CODE_Enum : byte
            {
                
                SAFETY_ACT_POS = 0,
                
                TOP_ACT_POS = 1,
                
                BOTTOM_ACT_POS = 2,
                
                GRILL_ACT_POS = 3,
                
                REAR_ACT_POS = 4,
                
                COOK_FAN_ACT_POS = 5,
                
                LAMP_ACT_POS = 6,
                
                CL_F_LSPD_ACT_POS = 7,
                
                CL_F_HSPD_ACT_POS = 8,
                
                DOOR_LOCK_ACT_POS = 9,
                
                TURN_SPIT_ACT_POS = 10,
                
                STEAM_ACT_POS = 11,
                
                EXHAUST_ACT_POS = 12,
                
                WASTE_AIR_ACT_POS = 13,
                
                DRAWER_ACT_POS = 14,
                
                PLINTH_ACT_POS = 15,
                
                SMELL_FLT_ACT_POS = 16,
                
                MAGNETRON_ACT_POS = 17,
                
                STIRRER_ACT_POS = 18,
                
                MW_COOLING_FAN_ACT_POS = 19,
                
                HOT_STEAMER_ACT_POS = 20,
            }
            
            #region Properties
            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get
                {
                    return ((CAVITY_Enum)(Contents.GetMultiBit(DataIndex + 3, 6, 7)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 3, 6, 7, ((byte)(value)));
                }
            }
            
            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get
                {
                    return ((LOAD_CODE_Enum)(Contents.GetMultiBit(DataIndex + 3, 0, 5)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 3, 0, 5, ((byte)(value)));
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Same layout as the other load masks, on byte DataIndex + 4, the last load byte before
        /// CYCLE_TIME.
        /// </summary>
        public class Load13_Mask : BitInterpretation
        {
            
            public Load13_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            public enum CAVITY_Enum : byte
            {
                
                FIRST = 0,
                
                SECOND = 1,
                
                NOT_USED = 3,
            }
            
            public enum LOAD_CODE_Enum : byte
            {
                
                SAFETY_ACT_POS = 0,
                
                TOP_ACT_POS = 1,
                
                BOTTOM_ACT_POS = 2,
                
                GRILL_ACT_POS = 3,
                
                REAR_ACT_POS = 4,
                
                COOK_FAN_ACT_POS = 5,
                
                LAMP_ACT_POS = 6,
                
                CL_F_LSPD_ACT_POS = 7,
                
                CL_F_HSPD_ACT_POS = 8,
                
                DOOR_LOCK_ACT_POS = 9,
                
                TURN_SPIT_ACT_POS = 10,
                
                STEAM_ACT_POS = 11,
                
                EXHAUST_ACT_POS = 12,
                
                WASTE_AIR_ACT_POS = 13,
                
                DRAWER_ACT_POS = 14,
                
                PLINTH_ACT_POS = 15,
                
                SMELL_FLT_ACT_POS = 16,
                
                MAGNETRON_ACT_POS = 17,
                
                STIRRER_ACT_POS = 18,
                
                MW_COOLING_FAN_ACT_POS = 19,
                
                HOT_STEAMER_ACT_POS = 20,
            }
            
            #region Properties
            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get
                {
                    return ((CAVITY_Enum)(Contents.GetMultiBit(DataIndex + 4, 6, 7)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 6, 7, ((byte)(value)));
                }
            }
            
            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get
                {
                    return ((LOAD_CODE_Enum)(Contents.GetMultiBit(DataIndex + 4, 0, 5)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 0, 5, ((byte)(value)));
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Decodes byte DataIndex + 6: two single-bit flags at bits 7 and 6, plus TH_RESIST over
        /// the range given as 0 and 5.
        /// </summary>
        public class FIRST_GLOBAL_PARAMETER_Mask : BitInterpretation
        {
            
            public FIRST_GLOBAL_PARAMETER_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            #region Properties
            [MessageField(7)]
            public virtual bool DOUBLE_CAVITY
            {
                get
                {
                    return Contents.GetBit(DataIndex + 6, 7);
                }
                set
                {
                    Contents.SetBit(DataIndex + 6, 7, value);
                }
            }
            
            [MessageField(6)]
            public virtual bool STEAMER_OVEN
            {
                get
                {
                    return Contents.GetBit(DataIndex + 6, 6);
                }
                set
                {
                    Contents.SetBit(DataIndex + 6, 6, value);
                }
            }
            
            /// <summary>
            /// Returned as a plain byte with no enum mapping, so any value the bit range can hold
            /// passes through as it is.
            /// </summary>
            [MessageField(0)]
            public virtual byte TH_RESIST
            {
                get
                {
                    return Contents.GetMultiBit(DataIndex + 6, 0, 5);
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 6, 0, 5, value);
                }
            }
            #endregion
        }
    }
}
