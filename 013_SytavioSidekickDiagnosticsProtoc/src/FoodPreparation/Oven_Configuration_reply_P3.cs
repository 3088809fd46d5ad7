/*
 * Describes another 8-byte data block placed after the base oven configuration reply, with the
 * same default header values as the P2 reply but a different layout. Bytes 0 to 3, 6 and 7 are raw
 * bytes read and written directly on Body. Bytes 4 and 5 are decoded by MISC_1_Mask and
 * TRIAC_MISC_Mask, which wrap the same array, so changes made through either path land in the one
 * body. CRC_High and CRC_Low are only stored; nothing in this class computes them or checks them
 * against the other bytes.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public class Oven_Configuration_reply_P3 : Oven_Configuration_reply
    {
        private MISC_1_Mask m_MISC_1;
        
        private TRIAC_MISC_Mask m_TRIAC_MISC;
        
        /// <summary>
        /// Wraps this.Body after the base constructor has run. There is no length check here, so a
        /// short body is caught only by CorrectBodyLength or by an index exception when a byte
        /// property reads past the end.
        /// </summary>
        public Oven_Configuration_reply_P3(byte[] body) : 
                base(body)
        {
            this.m_MISC_1 = new MISC_1_Mask(this.Body);
            this.m_TRIAC_MISC = new TRIAC_MISC_Mask(this.Body);
        }
        
        /// <summary>
        /// The chained constructor first builds the zero-filled array and the masks, and only then
        /// are the header values set. Every block field starts at 0, so every triac short-circuit
        /// flag reads as enabled and every MISC_1 flag reads as its first enum member.
        /// </summary>
        public Oven_Configuration_reply_P3() : 
                this(new byte[DataIndex + DataLength])
        {
            this.OperatingCode = ((byte)(26));
            this.Control = ((byte)(3));
        }
        
        #region Properties
        /// <summary>
        /// The four cf bytes at offsets 0 to 3 are independent raw values, one per cavity and
        /// state. No relation between them is enforced.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P3), 0)]
        public virtual byte cf_on_cav1
        {
            get
            {
                return this.Body[DataIndex];
            }
            set
            {
                this.Body[DataIndex] = value;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P3), 1)]
        public virtual byte cf_on_cav2
        {
            get
            {
                return this.Body[DataIndex + 1];
            }
            set
            {
                this.Body[DataIndex + 1] = value;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P3), 2)]
        public virtual byte cf_off_cav1
        {
            get
            {
                return this.Body[DataIndex + 2];
            }
            set
            {
                this.Body[DataIndex + 2] = value;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P3), 3)]
        public virtual byte cf_off_cav2
        {
            get
            {
                return this.Body[DataIndex + 3];
            }
            set
            {
                this.Body[DataIndex + 3] = value;
            }
        }
        
        /// <summary>
        /// Byte at offset 4, decoded into one-bit enum fields.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P3), 4)]
        public virtual MISC_1_Mask MISC_1
        {
            get
            {
                return this.m_MISC_1;
            }
        }
        
        /// <summary>
        /// Byte at offset 5, decoded into the triac flags.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P3), 5)]
        public virtual TRIAC_MISC_Mask TRIAC_MISC
        {
            get
            {
                return this.m_TRIAC_MISC;
            }
        }
        
        /// <summary>
        /// CRC bytes at offsets 6 and 7, high byte first. Setting other fields does not update
        /// them, so they go stale until written explicitly.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P3), 6)]
        public virtual byte CRC_High
        {
            get
            {
                return this.Body[DataIndex + 6];
            }
            set
            {
                this.Body[DataIndex + 6] = value;
            }
        }
        
        [MessageField(typeof(Oven_Configuration_reply_P3), 7)]
        public virtual byte CRC_Low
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
        /// Qualified with the base class so it reads the base values instead of recursing into
        /// itself. The block begins where the base data ends.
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
        public static int DataLength
        {
            get
            {
                return 8;
            }
        }
        
        /// <summary>
        /// Passes only for an exact length, so any trailing bytes after CRC_Low make it false.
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
        /// Decodes byte DataIndex + 4 as seven one-bit fields, from bit 7 down to bit 1. Each uses
        /// a range whose start and end are equal and is cast to a two-valued enum. Bit 0 has no
        /// property here.
        /// </summary>
        public class MISC_1_Mask : BitInterpretation
        {
            
            public MISC_1_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            public enum COOLING_FAN_CTRL_Enum : byte
            {
                
                TEMPERATURE_CTRL_COOLING_FAN = 0,
                
                TIME_CTRL_COOLING_FAN = 1,
            }
            
            public enum HOB_COOLING_FAN_CTRL_Enum : byte
            {
                
                HOB_POWER_BOARD_COOLING_DISABLED = 0,
                
                HOB_POWER_BOARD_COOLING_ENABLED = 1,
            }
            
            public enum MICROWAVE_OVEN_Enum : byte
            {
                
                NO_MICROWAVE_FUNCTION = 0,
                
                MICROWAVE = 1,
            }
            
            public enum MAGNETRON_COOLING_FAN_Enum : byte
            {
                
                ONLY_ONE_COOLING_FAN = 0,
                
                MAGNETRON_COOLING_FAN = 1,
            }
            
            public enum MAGNETRON_DISABLE_TYPE_Enum : byte
            {
                
                NO_POWER_LIMITATION = 0,
                
                POWER_LIMITATION = 1,
            }
            
            public enum FOODPROBE_MODULE_Enum : byte
            {
                
                NO_FOOD_PROBE_MODULE_CONNECT = 0,
                
                FOOD_PROBE_MODULE_CONNECT = 1,
            }
            
            public enum STEAM_OVEN_TYPE_Enum : byte
            {
                
                WET_STEAM_OVEN = 0,
                
                HOT_STEAM_OVEN = 1,
            }
            
            #region Properties
            [MessageField(7)]
            public virtual COOLING_FAN_CTRL_Enum COOLING_FAN_CTRL
            {
                get
                {
                    return ((COOLING_FAN_CTRL_Enum)(Contents.GetMultiBit(DataIndex + 4, 7, 7)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 7, 7, ((byte)(value)));
                }
            }
            
            [MessageField(6)]
            public virtual HOB_COOLING_FAN_CTRL_Enum HOB_COOLING_FAN_CTRL
            {
                get
                {
                    return ((HOB_COOLING_FAN_CTRL_Enum)(Contents.GetMultiBit(DataIndex + 4, 6, 6)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 6, 6, ((byte)(value)));
                }
            }
            
            [MessageField(5)]
            public virtual MICROWAVE_OVEN_Enum MICROWAVE_OVEN
            {
                get
                {
                    return ((MICROWAVE_OVEN_Enum)(Contents.GetMultiBit(DataIndex + 4, 5, 5)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 5, 5, ((byte)(value)));
                }
            }
            
            [MessageField(4)]
            public virtual MAGNETRON_COOLING_FAN_Enum MAGNETRON_COOLING_FAN
            {
                get
                {
                    return ((MAGNETRON_COOLING_FAN_Enum)(Contents.GetMultiBit(DataIndex + 4, 4, 4)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 4, 4, ((byte)(value)));
                }
            }
            
            [MessageField(3)]
            public virtual MAGNETRON_DISABLE_TYPE_Enum MAGNETRON_DISABLE_TYPE
            {
                get
                {
                    return ((MAGNETRON_DISABLE_TYPE_Enum)(Contents.GetMultiBit(DataIndex + 4, 3, 3)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 3, 3, ((byte)(value)));
                }
            }
            
            [MessageField(2)]
            public virtual FOODPROBE_MODULE_Enum FOODPROBE_MODULE
            {
                get
                {
                    return ((FOODPROBE_MODULE_Enum)(Contents.GetMultiBit(DataIndex + 4, 2, 2)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 2, 2, ((byte)(value)));
                }
            }
            
            [MessageField(1)]
            public virtual STEAM_OVEN_TYPE_Enum STEAM_OVEN_TYPE
            {
                get
                {
                    return ((STEAM_OVEN_TYPE_Enum)(Contents.GetMultiBit(DataIndex + 4, 1, 1)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 4, 1, 1, ((byte)(value)));
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Decodes byte DataIndex + 5. Only bits 0 to 2 have properties, one per triac; bits 3 to 7
        /// are not exposed.
        /// </summary>
        public class TRIAC_MISC_Mask : BitInterpretation
        {
            
            public TRIAC_MISC_Mask(byte[] contents) : 
                    base(contents)
            {
            }
            
            /// <summary>
            /// Note the polarity: 0 means detection enabled and 1 means disabled. This is the
            /// reverse of the hob, microwave and food-probe flags in MISC_1_Mask, where 0 is the
            /// absent or disabled state.
            /// </summary>
            public enum SCDETECTION_TRIAC_1_Enum : byte
            {
                
                SHORT_CIRCUIT_DETECTION_TRIAC_ENABLED = 0,
                
                SHORT_CIRCUIT_DETECTION_TRIAC_DISABLED = 1,
            }
            
            public enum SCDETECTION_TRIAC_2_Enum : byte
            {
                
                SHORT_CIRCUIT_DETECTION_TRIAC_ENABLED = 0,
                
                SHORT_CIRCUIT_DETECTION_TRIAC_DISABLED = 1,
            }
            
            public enum SCDETECTION_TRIAC_3_Enum : byte
            {
                
                SHORT_CIRCUIT_DETECTION_TRIAC_ENABLED = 0,
                
                SHORT_CIRCUIT_DETECTION_TRIAC_DISABLED = 1,
            }
            
            #region Properties
            /// <summary>
            /// Properties are listed from bit 2 down to bit 0. Each triac's numeric suffix is its
            /// bit number plus one.
            /// </summary>
            [MessageField(2)]
            public virtual SCDETECTION_TRIAC_3_Enum SCDETECTION_TRIAC_3
            {
                get
                {
                    return ((SCDETECTION_TRIAC_3_Enum)(Contents.GetMultiBit(DataIndex + 5, 2, 2)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 5, 2, 2, ((byte)(value)));
                }
            }
            
            [MessageField(1)]
            public virtual SCDETECTION_TRIAC_2_Enum SCDETECTION_TRIAC_2
            {
                get
                {
                    return ((SCDETECTION_TRIAC_2_Enum)(Contents.GetMultiBit(DataIndex + 5, 1, 1)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 5, 1, 1, ((byte)(value)));
                }
            }
            
            [MessageField(0)]
            public virtual SCDETECTION_TRIAC_1_Enum SCDETECTION_TRIAC_1
            {
                get
                {
                    return ((SCDETECTION_TRIAC_1_Enum)(Contents.GetMultiBit(DataIndex + 5, 0, 0)));
                }
                set
                {
                    Contents.SetMultiBit(DataIndex + 5, 0, 0, ((byte)(value)));
                }
            }
            #endregion
        }
    }
}
