/*
 * Reads and writes the eight-byte payload of a reply whose bytes follow the data of the base
 * Oven_Configuration_reply, treating each byte as one load entry. The message constructor hands
 * its Body to eight nested BitInterpretation classes, one per byte, and exposes them through
 * read-only properties tagged with MessageField indices 0 to 7. Each entry class splits its byte
 * the same way: bits 6 to 7 carry a CAVITY code and bits 0 to 5 carry a LOAD_CODE, each typed by a
 * byte-backed enum nested in that class. All offsets are computed from the hiding static
 * DataIndex, so the whole layout shifts whenever the base class's data grows or shrinks.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

    /// <summary>
    /// Adds eight one-byte load entries after the base reply's data; the entries differ only in
    /// which byte they address, DataIndex + 0 through DataIndex + 7.
    /// </summary>
    public class Oven_Configuration_reply_P1 : Oven_Configuration_reply
    {
        /// <summary>
        /// The new modifier hides the base static members, so the payload starts exactly where the
        /// base data ends. Code written against Oven_Configuration_reply still gets the base
        /// values, which is why every accessor here names Oven_Configuration_reply_P1 explicitly.
        /// Example: if the base DataIndex were 4 and its DataLength 2, this DataIndex would be 6
        /// and the entries would occupy bytes 6 to 13.
        /// </summary>
        public static new int DataIndex { get { return Oven_Configuration_reply.DataIndex + Oven_Configuration_reply.DataLength; } }
        /// <summary>
        /// One byte per load entry, Load1 through Load8, so this count equals the number of nested
        /// mask classes; adding an entry means changing this value and the offsets together.
        /// </summary>
        public static new int DataLength { get { return 8; } }
        /// <summary>
        /// Requires an exact match, not a minimum: a body one byte short and a body one byte long
        /// both report false. With the example above, only a 14-byte body passes.
        /// </summary>
        public override bool CorrectBodyLength { get { return this.Length == Oven_Configuration_reply_P1.DataIndex + Oven_Configuration_reply_P1.DataLength; } }

        /// <summary>
        /// Builds all eight masks over this.Body right after the base constructor runs; each mask
        /// works out its byte position on every access, so none of them holds an offset field.
        /// </summary>
        public Oven_Configuration_reply_P1(byte[] body)
            : base(body)
        {
            // Each mask is given the whole Body rather than the payload alone, which is why its
            // accessors add DataIndex instead of indexing from zero.
            this.m_Load1 = new Load1_Mask(this.Body);
            this.m_Load2 = new Load2_Mask(this.Body);
            this.m_Load3 = new Load3_Mask(this.Body);
            this.m_Load4 = new Load4_Mask(this.Body);
            this.m_Load5 = new Load5_Mask(this.Body);
            this.m_Load6 = new Load6_Mask(this.Body);
            this.m_Load7 = new Load7_Mask(this.Body);
            this.m_Load8 = new Load8_Mask(this.Body);
        }

        /// <summary>
        /// Creates an outgoing reply: the array is sized to DataIndex + DataLength, the one length
        /// CorrectBodyLength accepts, and the runtime zero-fills it, so every entry starts with all
        /// bits clear.
        /// </summary>
        public Oven_Configuration_reply_P1()
            : this(new byte[Oven_Configuration_reply_P1.DataIndex + Oven_Configuration_reply_P1.DataLength])
        {
            // The header codes are assigned only in this constructor; the byte[] constructor keeps
            // whatever the received body already holds.
            this.OperatingCode = 0x1A;
            this.Control = 0x03;
        }

        /// <summary>
        /// Created once in the constructor and never reassigned; the properties below return these
        /// same instances on every call.
        /// </summary>
        private Load1_Mask m_Load1;
        private Load2_Mask m_Load2;
        private Load3_Mask m_Load3;
        private Load4_Mask m_Load4;
        private Load5_Mask m_Load5;
        private Load6_Mask m_Load6;
        private Load7_Mask m_Load7;
        private Load8_Mask m_Load8;

        /// <summary>
        /// The second attribute argument orders the fields within this message type and matches the
        /// byte offset each mask adds to DataIndex, 0 for Load1 up to 7 for Load8.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply_P1), 0)]
        public virtual Load1_Mask Load1
        {
            // No setter: callers change an entry through the returned mask's CAVITY and LOAD_CODE
            // setters, not by replacing the mask.
            get { return this.m_Load1; } 
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 1)]
        public virtual Load2_Mask Load2
        {
            get { return this.m_Load2; }
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 2)]
        public virtual Load3_Mask Load3
        {
            get { return this.m_Load3; }
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 3)]
        public virtual Load4_Mask Load4
        {
            get { return this.m_Load4; }
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 4)]
        public virtual Load5_Mask Load5
        {
            get { return this.m_Load5; }
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 5)]
        public virtual Load6_Mask Load6
        {
            get { return this.m_Load6; }
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 6)]
        public virtual Load7_Mask Load7
        {
            get { return this.m_Load7; }
        }

        [MessageField(typeof(Oven_Configuration_reply_P1), 7)]
        public virtual Load8_Mask Load8
        {
            get { return this.m_Load8; }
        }

        /// <summary>
        /// Interprets byte DataIndex + 0 of the body. The same template is repeated in Load2_Mask
        /// through Load8_Mask with only the added offset changing, so an edit to the bit layout has
        /// to be made in all eight classes.
        /// </summary>
        public class Load1_Mask : BitInterpretation
        {
            /// <summary>
            /// Two-bit field, so raw values 0 to 3 can occur; 0x02 has no name, and the cast in the
            /// getter still succeeds, yielding an unnamed CAVITY_Enum value that ToString prints as
            /// 2.
            /// </summary>
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            /// <summary>
            /// Six-bit field holding 0 to 63, of which only 0x00 to 0x14 are named; a higher raw
            /// value comes back from the cast as an unnamed enum value rather than an error.
            /// </summary>
            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load1_Mask(byte[] contents)
                : base(contents)
            {
            }


            /// <summary>
            /// The attribute argument matches the first bit passed to GetMultiBit; LOAD_CODE below
            /// is tagged 0 on the same pattern.
            /// </summary>
            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                // Reads bits 6 and 7 of the entry byte. Example, taking bit 0 as the least
                // significant: byte 0x45 is 0100 0101, its top two bits are 01, giving SECOND.
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex, 6, 7); }
                // The enum is narrowed to byte, and the bit range 6 to 7 is passed so the write
                // targets only the CAVITY bits of a byte that LOAD_CODE also uses.
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                // Reads bits 0 to 5 of the same byte. Continuing the example, 0x45 has low six
                // bits 000101, value 5, giving COOK_FAN_ACT_POS.
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex, 0, 5); }
                // The named values stop at 0x14, well inside the range 0 to 63 that six bits can
                // carry.
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Second entry, byte DataIndex + 1; its enums are separate types from Load1_Mask's, so a
        /// value must be cast to move between entries.
        /// </summary>
        public class Load2_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load2_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                // Same bits 6 and 7 as Load1_Mask, one byte further on.
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 1, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 1, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                // The + 1 here and in the CAVITY accessors must agree, since both fields live in
                // the same entry byte.
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 1, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 1, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Third entry, byte DataIndex + 2.
        /// </summary>
        public class Load3_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load3_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 2, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 2, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                // Low six bits of the third entry byte.
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 2, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 2, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Fourth entry, byte DataIndex + 3.
        /// </summary>
        public class Load4_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load4_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 3, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 3, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 3, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 3, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Fifth entry, byte DataIndex + 4.
        /// </summary>
        public class Load5_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load5_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 4, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 4, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 4, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 4, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Sixth entry, byte DataIndex + 5.
        /// </summary>
        public class Load6_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load6_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 5, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 5, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 5, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 5, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Seventh entry, byte DataIndex + 6.
        /// </summary>
        public class Load7_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load7_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 6, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 6, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 6, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 6, 0, 5, (byte)value); }
            }
        }

        /// <summary>
        /// Eighth and last entry at DataIndex + 7, the final byte inside DataIndex + DataLength;
        /// any larger offset would lie past the end of a body that passes CorrectBodyLength.
        /// </summary>
        public class Load8_Mask : BitInterpretation
        {
            public enum CAVITY_Enum : byte
            {
                FIRST = 0x00,
                SECOND = 0x01,
                NOT_USED = 0x03
            }

            public enum LOAD_CODE_Enum : byte
            {
                SAFETY_ACT_POS = 0x00,
                TOP_ACT_POS = 0x01,
                BOTTOM_ACT_POS = 0x02,
                GRILL_ACT_POS = 0x03,
                REAR_ACT_POS = 0x04,
                COOK_FAN_ACT_POS = 0x05,
                LAMP_ACT_POS = 0x06,
                CL_F_LSPD_ACT_POS = 0x07,
                CL_F_HSPD_ACT_POS = 0x08,
                DOOR_LOCK_ACT_POS = 0x09,
                TURN_SPIT_ACT_POS = 0x0A,
                STEAM_ACT_POS = 0x0B,
                EXHAUST_ACT_POS = 0x0C,
                WASTE_AIR_ACT_POS = 0x0D,
                DRAWER_ACT_POS = 0x0E,
                PLINTH_ACT_POS = 0x0F,
                SMELL_FLT_ACT_POS = 0x10,
                MAGNETRON_ACT_POS = 0x11,
                STIRRER_ACT_POS = 0x12,
                MW_COOLING_FAN_ACT_POS = 0x13,
                HOT_STEAMER_ACT_POS = 0x14
            }

            public Load8_Mask(byte[] contents)
                : base(contents)
            {
            }


            [MessageField(6)]
            public virtual CAVITY_Enum CAVITY
            {
                // Reads the last byte of a correctly sized body; on a body shorter than the
                // checked length this offset falls outside the data the length check accepts.
                get { return (CAVITY_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 7, 6, 7); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 7, 6, 7, (byte)value); }
            }


            [MessageField(0)]
            public virtual LOAD_CODE_Enum LOAD_CODE
            {
                // Same byte as the CAVITY accessor above; in a body built by the parameterless
                // constructor both fields start at raw value 0, which reads as FIRST and
                // SAFETY_ACT_POS.
                get { return (LOAD_CODE_Enum)this.Contents.GetMultiBit(Oven_Configuration_reply_P1.DataIndex + 7, 0, 5); }
                set { this.Contents.SetMultiBit(Oven_Configuration_reply_P1.DataIndex + 7, 0, 5, (byte)value); }
            }
        }
    }
}
