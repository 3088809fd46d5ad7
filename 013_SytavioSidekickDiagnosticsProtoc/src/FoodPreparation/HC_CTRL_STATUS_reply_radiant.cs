/*
 * Gives typed read and write access to a status reply that carries six payload bytes after the
 * fields of HC_CTRL_STATUS_reply. Each of the first four payload bytes is viewed through its own
 * nested BitInterpretation subclass. These four views are built from Body in the constructor and
 * kept for the object's lifetime. The last two payload bytes are read and written as raw bytes.
 * The four nested classes differ only in the offset they add to DataIndex (0 to 3), so a change to
 * the bit layout must be made in all four.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;
using System;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// Scope:          DependentDevice                 <!--Instruction for generation test frames-->
    /// 
    /// TARGET:         0x08A1.                         <!--Functional address for Radiant-->
    /// SOURCE:         0x08A1.                         <!--Functional address for Radiant-->
    /// MSG_NO:         0x08.                           <!--Functional address for CAN driver-->
    /// BASE_AD:        0x08.                           <!--Base address of the product-->
    /// OP_CODE_MSB     0x25
    /// MA:             0x01 <default> subscriber 0x01  Frame defined with MA = 01 represents a default frame sent by subscribers
    /// <InstructionDeviceMACsOperatingCode>            <!--The OP code is given via XML-->
    public class HC_CTRL_STATUS_reply_radiant : HC_CTRL_STATUS_reply
    {
        #region Private Fields

        /// <summary>
        /// One view object per zone status byte; each is created once in the constructor, and the
        /// getters below return that same instance every time.
        /// </summary>
        private HC_ZONE_STATUS_3_Mask m_HC_ZONE_STATUS_3;
        private HC_ZONE_STATUS_4_Mask m_HC_ZONE_STATUS_4;
        private HC_ZONE_STATUS_5_Mask m_HC_ZONE_STATUS_5;
        private HC_ZONE_STATUS_6_Mask m_HC_ZONE_STATUS_6;

        #endregion

        #region Constructors

        /// <summary>
        /// Used for received frames and by the parameterless constructor; the base constructor runs
        /// first, so Body is available when the four masks are built from it.
        /// </summary>
        public HC_CTRL_STATUS_reply_radiant(byte[] body) : base(body)
        {
            m_HC_ZONE_STATUS_3 = new HC_ZONE_STATUS_3_Mask(Body);
            m_HC_ZONE_STATUS_4 = new HC_ZONE_STATUS_4_Mask(Body);
            m_HC_ZONE_STATUS_5 = new HC_ZONE_STATUS_5_Mask(Body);
            m_HC_ZONE_STATUS_6 = new HC_ZONE_STATUS_6_Mask(Body);
        }

        /// <summary>
        /// Creates a HC_CTRL_STATUS-message from scratch.
        /// </summary>
        public HC_CTRL_STATUS_reply_radiant() : this(new byte[DataIndex + DataLength]) 
        {
            // These assignments run after the chained constructor, so the masks already exist; the
            // new array is zero-filled, so each zone reads as ZONE_ON false, NO_POT and
            // ResidualHeatIndicationOff until set.
            OperatingCode = 0x25;
            Control = 0x03;
        }
        #endregion

        /// <summary>
        /// Information about the Radiant zone 3.
        /// </summary>
        [MessageField(typeof(HC_CTRL_STATUS_reply_radiant), 0)]
        public virtual HC_ZONE_STATUS_3_Mask HC_ZONE_STATUS_3 { get { return m_HC_ZONE_STATUS_3; } }

        /// <summary>
        /// Information about the Radiant zone 4.
        /// </summary>
        [MessageField(typeof(HC_CTRL_STATUS_reply_radiant), 1)]
        public virtual HC_ZONE_STATUS_4_Mask HC_ZONE_STATUS_4 { get { return m_HC_ZONE_STATUS_4; } }

        /// <summary>
        /// Information about the Radiant zone 5.
        /// </summary>
        [MessageField(typeof(HC_CTRL_STATUS_reply_radiant), 2)]
        public virtual HC_ZONE_STATUS_5_Mask HC_ZONE_STATUS_5 { get { return m_HC_ZONE_STATUS_5; } }

        /// <summary>
        /// Information about the Radiant zone 6.
        /// </summary>
        [MessageField(typeof(HC_CTRL_STATUS_reply_radiant), 3)]
        public virtual HC_ZONE_STATUS_6_Mask HC_ZONE_STATUS_6 { get { return m_HC_ZONE_STATUS_6; } }

        /// <summary>
        /// Unknown byte
        /// </summary>
        [MessageField(typeof(HC_CTRL_STATUS_reply_radiant), 4)]
        public virtual byte UNKNOWN_1
        {
            // Payload byte 4, directly after the four zone bytes; it has no bit interpretation and
            // is exposed as the plain byte.
            get { return Body[DataIndex + 4]; }
            set { Body[DataIndex + 4] = value; }
        }

        /// <summary>
        /// Unknown byte.
        /// </summary>
        [MessageField(typeof(HC_CTRL_STATUS_reply_radiant), 5)]
        public virtual byte UNKNOWN_2
        {
            // Payload byte 5, the last byte covered by DataLength, so on a correctly sized body it
            // is the final byte of the array.
            get { return Body[DataIndex + 5]; }
            set { Body[DataIndex + 5] = value; }
        }

        /// <summary>
        /// Zero based index of the first body data byte.
        /// </summary>
        public new static int DataIndex
        {
            // Hides the base member with new static, so the payload starts right after the base
            // class's own data; for example, if the base gave DataIndex 5 and DataLength 2, the
            // zone 3 byte would sit at index 7 and a full body would be 13 bytes long. Code inside
            // the base class still uses its own values.
            get { return HC_CTRL_STATUS_reply.DataIndex + HC_CTRL_STATUS_reply.DataLength; }
        }

        /// <summary>
        /// Four zone status bytes plus two raw bytes; the parameterless constructor and
        /// CorrectBodyLength both size against this value.
        /// </summary>
        public new static int DataLength { get { return 6; } }

        /// <summary>
        /// Requires an exact match, so a body with extra trailing bytes fails this check just as a
        /// truncated one does.
        /// </summary>
        public override bool CorrectBodyLength { get { return Length == DataIndex + DataLength; } }

        #region Zone1
        /// <summary>
        /// This class handles HC_ZONE_STATUS_3
        /// </summary>
        public class HC_ZONE_STATUS_3_Mask : BitInterpretation
        {
            /// <summary>
            /// Each mask is given the whole message array rather than just its own byte, and
            /// selects its byte by the offset from DataIndex; this mask uses offset 0.
            /// </summary>
            public HC_ZONE_STATUS_3_Mask(byte[] contents) : base(contents) { }

            /// <summary>
            /// Zone on / off
            /// </summary>
            [MessageField(0)]
            public virtual Boolean ZONE_ON
            {
                // Single-bit flags use bits 0, 1, 4 and 5 of the zone byte; the remaining bits
                // belong to the two two-bit fields below.
                get { return Contents.GetBit(DataIndex, 0); }
                set { Contents.SetBit(DataIndex, 0, value); }
            }

            /// <summary>
            /// Invalid
            /// </summary>
            [MessageField(1)]
            public virtual Boolean INVALID
            {
                // Bit 1 flag; it is returned as stored, and no other accessor in this class
                // consults it.
                get { return Contents.GetBit(DataIndex, 1); }
                set { Contents.SetBit(DataIndex, 1, value); }
            }

            /// <summary>
            /// Declared separately in each mask, so the four POT_STATUS_Enum types are distinct,
            /// and a value from one zone must be cast before it can be assigned to another.
            /// </summary>
            public enum POT_STATUS_Enum : byte
            {
                NO_POT = 0,
                NORMAL_ZONE_SIZE = 1,
                DOUBLE_ZONE_SIZE = 2,
                TRIPLE_ZONE_SIZE = 3
            }

            /// <summary>
            /// POT detected
            /// </summary>
            [MessageField(2)]
            public virtual POT_STATUS_Enum POT_STATUS
            {
                // Reads the range from bit 2 to bit 3 as one value and casts it onto the enum; the
                // setter writes the enum's underlying byte back into the same range.
                get { return (POT_STATUS_Enum)Contents.GetMultiBit(DataIndex, 2, 3); }
                set { Contents.SetMultiBit(DataIndex, 2, 3, (byte)value); }
            }

            /// <summary>
            /// Power Management Active
            /// </summary>
            [MessageField(4)]
            public virtual Boolean PowerManagementActive
            {
                get { return Contents.GetBit(DataIndex, 4); }
                set { Contents.SetBit(DataIndex, 4, value); }
            }

            /// <summary>
            /// Over Temperature Reached
            /// </summary>
            [MessageField(5)]
            public virtual Boolean OverTemperatureReached
            {
                get { return Contents.GetBit(DataIndex, 5); }
                set { Contents.SetBit(DataIndex, 5, value); }
            }

            /// <summary>
            /// The underlying values are not in step order: raw 1 is ResidualHeatStep2 and raw 2 is
            /// ResidualHeatStep1, so compare by member rather than by numeric size.
            /// </summary>
            public enum RES_HEAT_Enum : byte
            {
                ResidualHeatIndicationOff = 0,
                ResidualHeatStep2 = 1,
                ResidualHeatStep1 = 2,
                ResidualHeatStep3 = 3
            }

            /// <summary>
            /// Residual heat step 
            /// </summary>
            [MessageField(6)]
            public virtual RES_HEAT_Enum RES_HEAT
            {
                // Bits 6 to 7 complete the byte; together with the fields above, all eight bits of
                // the zone byte have an accessor.
                get { return (RES_HEAT_Enum)Contents.GetMultiBit(DataIndex, 6, 7); }
                set { Contents.SetMultiBit(DataIndex, 6, 7, (byte)value); }
            }
        }
        #endregion

        #region Zone2
        /// <summary>
        /// This class handles HC_ZONE_STATUS_4
        /// </summary>
        public class HC_ZONE_STATUS_4_Mask : BitInterpretation
        {
            /// <summary>
            /// Same layout as the zone 3 mask, but on payload byte 1 at DataIndex + 1.
            /// </summary>
            public HC_ZONE_STATUS_4_Mask(byte[] contents) : base(contents) { }

            /// <summary>
            /// Zone on / off
            /// </summary>
            [MessageField(0)]
            public virtual Boolean ZONE_ON
            {
                // Every accessor in this class must use the + 1 offset; a missing offset would
                // read or write zone 3's byte instead.
                get { return Contents.GetBit(DataIndex + 1, 0); }
                set { Contents.SetBit(DataIndex + 1, 0, value); }
            }

            /// <summary>
            /// Invalid
            /// </summary>
            [MessageField(1)]
            public virtual Boolean INVALID
            {
                get { return Contents.GetBit(DataIndex + 1, 1); }
                set { Contents.SetBit(DataIndex + 1, 1, value); }
            }

            public enum POT_STATUS_Enum : byte
            {
                NO_POT = 0,
                NORMAL_ZONE_SIZE = 1,
                DOUBLE_ZONE_SIZE = 2,
                TRIPLE_ZONE_SIZE = 3
            }

            /// <summary>
            /// POT detected
            /// </summary>
            [MessageField(2)]
            public virtual POT_STATUS_Enum POT_STATUS
            {
                get { return (POT_STATUS_Enum)Contents.GetMultiBit(DataIndex + 1, 2, 3); }
                set { Contents.SetMultiBit(DataIndex + 1, 2, 3, (byte)value); }
            }

            /// <summary>
            /// Power Management Active
            /// </summary>
            [MessageField(4)]
            public virtual Boolean PowerManagementActive
            {
                get { return Contents.GetBit(DataIndex + 1, 4); }
                set { Contents.SetBit(DataIndex + 1, 4, value); }
            }

            /// <summary>
            /// Over Temperature Reached
            /// </summary>
            [MessageField(5)]
            public virtual Boolean OverTemperatureReached
            {
                get { return Contents.GetBit(DataIndex + 1, 5); }
                set { Contents.SetBit(DataIndex + 1, 5, value); }
            }

            /// <summary>
            /// Same values as the zone 3 enum, including raw 1 for ResidualHeatStep2 and raw 2 for
            /// ResidualHeatStep1.
            /// </summary>
            public enum RES_HEAT_Enum : byte
            {
                ResidualHeatIndicationOff = 0,
                ResidualHeatStep2 = 1,
                ResidualHeatStep1 = 2,
                ResidualHeatStep3 = 3
            }

            /// <summary>
            /// Residual heat step 
            /// </summary>
            [MessageField(6)]
            public virtual RES_HEAT_Enum RES_HEAT
            {
                get { return (RES_HEAT_Enum)Contents.GetMultiBit(DataIndex + 1, 6, 7); }
                set { Contents.SetMultiBit(DataIndex + 1, 6, 7, (byte)value); }
            }
        }
        #endregion

        #region Zone3
        /// <summary>
        /// This class handles HC_ZONE_STATUS_5
        /// </summary>
        public class HC_ZONE_STATUS_5_Mask : BitInterpretation
        {
            /// <summary>
            /// Payload byte 2, third of the four zone bytes, at DataIndex + 2.
            /// </summary>
            public HC_ZONE_STATUS_5_Mask(byte[] contents) : base(contents) { }

            /// <summary>
            /// Zone on / off
            /// </summary>
            [MessageField(0)]
            public virtual Boolean ZONE_ON
            {
                // Every accessor in this mask uses the + 2 offset, for the flags, both two-bit
                // fields and their setters alike.
                get { return Contents.GetBit(DataIndex + 2, 0); }
                set { Contents.SetBit(DataIndex + 2, 0, value); }
            }

            /// <summary>
            /// Invalid
            /// </summary>
            [MessageField(1)]
            public virtual Boolean INVALID
            {
                get { return Contents.GetBit(DataIndex + 2, 1); }
                set { Contents.SetBit(DataIndex + 2, 1, value); }
            }

            public enum POT_STATUS_Enum : byte
            {
                NO_POT = 0,
                NORMAL_ZONE_SIZE = 1,
                DOUBLE_ZONE_SIZE = 2,
                TRIPLE_ZONE_SIZE = 3
            }

            /// <summary>
            /// POT detected
            /// </summary>
            [MessageField(2)]
            public virtual POT_STATUS_Enum POT_STATUS
            {
                get { return (POT_STATUS_Enum)Contents.GetMultiBit(DataIndex + 2, 2, 3); }
                set { Contents.SetMultiBit(DataIndex + 2, 2, 3, (byte)value); }
            }

            /// <summary>
            /// Power Management Active
            /// </summary>
            [MessageField(4)]
            public virtual Boolean PowerManagementActive
            {
                get { return Contents.GetBit(DataIndex + 2, 4); }
                set { Contents.SetBit(DataIndex + 2, 4, value); }
            }

            /// <summary>
            /// Over Temperature Reached
            /// </summary>
            [MessageField(5)]
            public virtual Boolean OverTemperatureReached
            {
                get { return Contents.GetBit(DataIndex + 2, 5); }
                set { Contents.SetBit(DataIndex + 2, 5, value); }
            }

            public enum RES_HEAT_Enum : byte
            {
                ResidualHeatIndicationOff = 0,
                ResidualHeatStep2 = 1,
                ResidualHeatStep1 = 2,
                ResidualHeatStep3 = 3
            }

            /// <summary>
            /// Residual heat step 
            /// </summary>
            [MessageField(6)]
            public virtual RES_HEAT_Enum RES_HEAT
            {
                get { return (RES_HEAT_Enum)Contents.GetMultiBit(DataIndex + 2, 6, 7); }
                set { Contents.SetMultiBit(DataIndex + 2, 6, 7, (byte)value); }
            }
        }
        #endregion

        #region Zone4
        /// <summary>
        /// This class handles HC_ZONE_STATUS_6
        /// </summary>
        public class HC_ZONE_STATUS_6_Mask : BitInterpretation
        {
            /// <summary>
            /// Payload byte 3, the last zone byte; the raw bytes UNKNOWN_1 and UNKNOWN_2 follow it.
            /// </summary>
            public HC_ZONE_STATUS_6_Mask(byte[] contents) : base(contents) { }

            /// <summary>
            /// Zone on / off
            /// </summary>
            [MessageField(0)]
            public virtual Boolean ZONE_ON
            {
                // Every accessor in this mask uses the + 3 offset, which is the highest offset a
                // zone mask uses within DataLength.
                get { return Contents.GetBit(DataIndex + 3, 0); }
                set { Contents.SetBit(DataIndex + 3, 0, value); }
            }

            /// <summary>
            /// Invalid
            /// </summary>
            [MessageField(1)]
            public virtual Boolean INVALID
            {
                get { return Contents.GetBit(DataIndex + 3, 1); }
                set { Contents.SetBit(DataIndex + 3, 1, value); }
            }

            public enum POT_STATUS_Enum : byte
            {
                NO_POT = 0,
                NORMAL_ZONE_SIZE = 1,
                DOUBLE_ZONE_SIZE = 2,
                TRIPLE_ZONE_SIZE = 3
            }

            /// <summary>
            /// POT detected
            /// </summary>
            [MessageField(2)]
            public virtual POT_STATUS_Enum POT_STATUS
            {
                get { return (POT_STATUS_Enum)Contents.GetMultiBit(DataIndex + 3, 2, 3); }
                set { Contents.SetMultiBit(DataIndex + 3, 2, 3, (byte)value); }
            }

            /// <summary>
            /// Power Management Active
            /// </summary>
            [MessageField(4)]
            public virtual Boolean PowerManagementActive
            {
                get { return Contents.GetBit(DataIndex + 3, 4); }
                set { Contents.SetBit(DataIndex + 3, 4, value); }
            }

            /// <summary>
            /// Over Temperature Reached
            /// </summary>
            [MessageField(5)]
            public virtual Boolean OverTemperatureReached
            {
                get { return Contents.GetBit(DataIndex + 3, 5); }
                set { Contents.SetBit(DataIndex + 3, 5, value); }
            }

            public enum RES_HEAT_Enum : byte
            {
                ResidualHeatIndicationOff = 0,
                ResidualHeatStep2 = 1,
                ResidualHeatStep1 = 2,
                ResidualHeatStep3 = 3
            }

            /// <summary>
            /// Residual heat step 
            /// </summary>
            [MessageField(6)]
            public virtual RES_HEAT_Enum RES_HEAT
            {
                // Highest two bits of payload byte 3; raw 3 maps to ResidualHeatStep3, as in the
                // other zones.
                get { return (RES_HEAT_Enum)Contents.GetMultiBit(DataIndex + 3, 6, 7); }
                set { Contents.SetMultiBit(DataIndex + 3, 6, 7, (byte)value); }
            }
        }
        #endregion
    }
}
