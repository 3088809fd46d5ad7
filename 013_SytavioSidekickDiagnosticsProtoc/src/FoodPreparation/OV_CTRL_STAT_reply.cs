/*
 * Wraps a nine-byte MACS status reply. Bytes 0 and 1 hold the operating code and control byte,
 * bytes 2 to 4 are plain byte fields, and bytes 5 to 8 are flag bytes decoded bit by bit. The
 * array constructor hands that same array to the base class and to four nested BitInterpretation
 * masks, one per flag byte. Each mask finds its byte by adding a fixed offset to
 * OV_CTRL_STAT_reply.DataIndex. The parameterless constructor chains to it with a zeroed nine-byte
 * array and only then writes the header.
 */
using System;
using System.Linq;

using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// 
	/// MACS 3 Message: OV_CTRL_STAT_reply
	/// 
    /// Status message sent every second from oven, containing oven status and control information
	/// 8BH - Power Communication Slave address 15BH
    /// </summary>

	public class OV_CTRL_STAT_reply : MacsMessage
    {
		/// <summary>
		/// Assigned once in the constructor and returned by the read-only properties below; no
		/// shown code reassigns them.
		/// </summary>
		private OvenStatus_Mask m_OvenStatus;
		private MISC1_Mask m_MISC1;
		private MISC2_Mask m_MISC2;
		private MISC3_Mask m_MISC3;

		public OV_CTRL_STAT_reply(Byte[] body) : base(body)
		{
			// Each mask receives the whole array rather than a slice, because its accessors index
			// by absolute position. For example, OvenStatus uses byte 2 + 3 = 5.
			m_OvenStatus = new OvenStatus_Mask(body);
			m_MISC1 = new MISC1_Mask(body);
			m_MISC2 = new MISC2_Mask(body);
			m_MISC3 = new MISC3_Mask(body);
		}

		/// <summary>
		/// Allocates 2 + 7 = 9 zeroed bytes and chains to the array constructor, so the masks are
		/// built over that array before the header bytes below are written.
		/// </summary>
		public OV_CTRL_STAT_reply() : 
			this(new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x74;
			Control = 0x03;		
		}

		public static new Int32 DataIndex { get { return MacsMessage.DataIndex + MacsMessage.DataLength; } }
	    /// <summary>
	    /// Seven payload bytes: three plain byte fields followed by four flag bytes.
	    /// </summary>
	    public static new Int32 DataLength { get { return 0x0007; } }

	    /// <summary>
	    /// True only for a 9-byte body. A 10-byte body fails even though no accessor reads past
	    /// index 8.
	    /// </summary>
	    public override Boolean CorrectBodyLength { get { return (Length == DataIndex + DataLength); } }

        /// <summary>
        /// High temperature of MEAT PROBE: 0150H Variable 0..88 86 0  
        /// </summary>
        [MessageField(typeof(OV_CTRL_STAT_reply), 0x0000)]
        public virtual Byte COT_HIGH
        {
            // Raw byte at Body[2], with no scaling or range check; each MessageField offset in
            // this class equals the offset its accessor adds to DataIndex.
            get { return Body[DataIndex + 0x00]; }
            set { Body[DataIndex + 0x00] = value; }
        }

        /// <summary>
        /// Low temperature of MEAT PROBE: 0151H Variable 0..255 87 0 
        /// </summary>
        [MessageField(typeof(OV_CTRL_STAT_reply), 0x0001)]
        public virtual Byte COT_LOW
        {
            get { return Body[DataIndex + 0x01]; }
            set { Body[DataIndex + 0x01] = value; }
        }

        [MessageField(typeof(OV_CTRL_STAT_reply), 0x0002)]
        public virtual Byte PROBE_TEMP
        {
            // Body[4] is the last plain byte field; the flag bytes follow at Body[5] through
            // Body[8].
            get { return Body[DataIndex + 0x02]; }
            set { Body[DataIndex + 0x02] = value; }
        }


		[MessageField(typeof(OV_CTRL_STAT_reply), 0x0003)]
		public virtual OvenStatus_Mask OvenStatus { get { return m_OvenStatus; } }

		[MessageField(typeof(OV_CTRL_STAT_reply), 0x0004)]
		public virtual MISC1_Mask MISC1 { get { return m_MISC1; } }

		[MessageField(typeof(OV_CTRL_STAT_reply), 0x0005)]
		public virtual MISC2_Mask MISC2 { get { return m_MISC2; } }

		[MessageField(typeof(OV_CTRL_STAT_reply), 0x0006)]
		public virtual MISC3_Mask MISC3 { get { return m_MISC3; } }



		/// <summary>
		/// Decodes Body[5] (2 + 3): one-bit flags at bits 3 to 7 and a three-bit status field in
		/// bits 0 to 2.
		/// </summary>
		public class OvenStatus_Mask : BitInterpretation
		{
			public OvenStatus_Mask(Byte[] contents) : base(contents) { }

			[MessageField(0x07)]
			public virtual Boolean F_LOCK_STATUS
			{
				// GetBit takes an absolute byte index, here 2 + 3 = 5, plus a bit number, so this
				// reads bit 7 of Body[5].
				get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x07); }
				set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x07, value); }
			}

			[MessageField(0x06)]
			public virtual Boolean C_LOCK_STATUS
			{
				get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x06); }
				set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x06, value); }
			}

			[MessageField(0x05)]
			public virtual Boolean DEMO_MODE
			{
				get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x05); }
				set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x05, value); }
			}
            
            [MessageField(0x04)]
			public virtual Boolean ALARM_PEND
			{
				get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x04); }
				set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x04, value); }
			}
            
            [MessageField(0x03)]
			public virtual Boolean DOOR_LOCK_TEST
			{
				get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x03); }
				set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x03, value); }
			}

			[MessageField(0x00)]
            public virtual Oven_Status_Enum Oven_Status
            {
                // Reads bits 0 through 2 as one value in the range 0 to 7; DOOR_LOCK_TEST at bit 3
                // lies just outside this field.
                get { return (Oven_Status_Enum)Contents.GetMultiBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x00, 0x02); }
                // Every named status value is at most 7, so it fits the three-bit field without
                // reaching bit 3.
                set { Contents.SetMultiBit(OV_CTRL_STAT_reply.DataIndex + 0x03, 0x00, 0x02, (byte)value); }
            }

			/// <summary>
			/// Only 0, 2, 4, 5, 6 and 7 are named; a field value of 1 or 3 casts to an unnamed
			/// value.
			/// </summary>
			public enum Oven_Status_Enum : byte
			{
				OVEN_OFF                    = 0x00,
				OVEN_STD_BY                 = 0x02,
				OVEN_ON                     = 0x04,
				OVEN_SAFE                   = 0x05,
				OVEN_TEST                   = 0x06,
				OVEN_REMOTE                 = 0x07,
			}
		}
        /// <summary>
        /// Decodes Body[6] (2 + 4) as eight independent one-bit flags, from bit 7 down to bit 0.
        /// </summary>
        public class MISC1_Mask : BitInterpretation
        {
            public MISC1_Mask(Byte[] contents) : base(contents) { }

            [MessageField(0x07)]
            public virtual Boolean LAMP_STATUS
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x07); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x07, value); }
            }

            [MessageField(0x06)]
            public virtual Boolean AUTO_SWITCH_OFF_TIME_OUT
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x06); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x06, value); }
            }

            [MessageField(0x05)]
            public virtual Boolean DOOR_OPEN
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x05); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x05, value); }
            }

            [MessageField(0x04)]
            public virtual Boolean TELESCOPI_RUNNER_IN
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x04); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x04, value); }
            }

            [MessageField(0x03)]
            public virtual Boolean CURR_TEMPERATURE_REACHED
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x03); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x03, value); }
            }

            [MessageField(0x02)]
            public virtual Boolean DOOR_LOCKED
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x02); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x02, value); }
            }

            [MessageField(0x01)]
            public virtual Boolean HEATER_STATUS
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x01); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x01, value); }
            }

            [MessageField(0x00)]
            public virtual Boolean MEAT_PROBE_INS
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x00); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x04, 0x00, value); }
            }
        }
        /// <summary>
        /// Decodes Body[7] (2 + 5), again as eight independent one-bit flags.
        /// </summary>
        public class MISC2_Mask : BitInterpretation
        {
            public MISC2_Mask(Byte[] contents) : base(contents) { }

            [MessageField(0x07)]
            public virtual Boolean COOLING_FAN_HIGH
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x07); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x07, value); }
            }

            [MessageField(0x06)]
            public virtual Boolean COOLING_FAN_LOW
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x06); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x06, value); }
            }

            [MessageField(0x05)]
            public virtual Boolean SMELL_FILTER_ACTIVE
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x05); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x05, value); }
            }

            [MessageField(0x04)]
            public virtual Boolean SMELL_FILTER_ENABLE
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x04); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x04, value); }
            }

            [MessageField(0x03)]
            public virtual Boolean DOORLOCK_COMMAND
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x03); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x03, value); }
            }

            [MessageField(0x02)]
            public virtual Boolean DOORLOCK_SAFETY
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x02); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x02, value); }
            }

            [MessageField(0x01)]
            public virtual Boolean DRAWER
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x01); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x01, value); }
            }

            [MessageField(0x00)]
            public virtual Boolean BOOST_TEMPERATURE_REACHED
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x00); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x05, 0x00, value); }
            }
        }
        /// <summary>
        /// Decodes Body[8] (2 + 6), the last byte of the body. Only bits 0 to 2 have accessors
        /// here, so bits 3 to 7 are not exposed.
        /// </summary>
        public class MISC3_Mask : BitInterpretation
        {
            public MISC3_Mask(Byte[] contents) : base(contents) { }

            [MessageField(0x02)]
            public virtual Boolean TANK_FULL
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x06, 0x02); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x06, 0x02, value); }
            }

            [MessageField(0x01)]
            public virtual Boolean LAMP_OKO_COMMAND
            {
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x06, 0x01); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x06, 0x01, value); }
            }

            [MessageField(0x00)]
            public virtual Boolean STEAM_POT_EMPTY
            {
                // Index 8 is the highest any accessor uses, which matches the 9-byte length that
                // CorrectBodyLength requires.
                get { return Contents.GetBit(OV_CTRL_STAT_reply.DataIndex + 0x06, 0x00); }
                set { Contents.SetBit(OV_CTRL_STAT_reply.DataIndex + 0x06, 0x00, value); }
            }
        }
	}
}
