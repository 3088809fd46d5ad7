/*
 * Exposes a three-byte status reply as typed fields. Each byte is one mask object that reads and
 * writes bits in place in the message body. The byte-array constructor builds all three masks over
 * the same `Body`, so a change made through any mask shows in the body that the message holds. The
 * parameterless constructor makes a zeroed reply of the exact expected length for building or
 * testing replies. `CorrectBodyLength` then checks incoming bodies against that same length.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{   
	public class HC_CTRL_STATUS_reply : MacsMessage
	{
		HC_MAIN_STATUS_Mask m_HC_MAIN_STATUS;
		HC_ZONE_STATUS_1_Mask m_HC_ZONE_STATUS_1;
		HC_ZONE_STATUS_2_Mask m_HC_ZONE_STATUS_2;
		/// <summary>
		/// All three masks wrap `this.Body` rather than keeping separate copies, so a setter call
		/// alters the message's bytes directly. Each mask picks its own byte through a fixed offset
		/// from `DataIndex`.
		/// </summary>
		public HC_CTRL_STATUS_reply(byte[] body) : base(body)
        {
			m_HC_MAIN_STATUS = new HC_MAIN_STATUS_Mask(this.Body);
			m_HC_ZONE_STATUS_1 = new HC_ZONE_STATUS_1_Mask(this.Body);
			m_HC_ZONE_STATUS_2 = new HC_ZONE_STATUS_2_Mask(this.Body);
        }
		
        /// <summary>
        /// The new array is all zeros, so every field starts at its zero value: `HC_STATUS` is
        /// `OFF`, both `POT_STATUS` are `NO_POT`, both `RES_HEAT` are `ResidualHeatIndicationOff`
        /// and all flags are false. The header values are assigned after the chained constructor
        /// has created the masks.
        /// </summary>
        public HC_CTRL_STATUS_reply()
            : this(new byte[DataIndex + DataLength])
		{

            this.OperatingCode = 37;
			this.Control = 3;
            
        }
		
		/// <summary>
		/// The number in the attribute gives this mask's order within the reply: 0, 1 and 2 match
		/// the byte offsets the masks use from `DataIndex`.
		/// </summary>
		[MessageField(typeof(HC_CTRL_STATUS_reply), 0)]
		public virtual HC_MAIN_STATUS_Mask HC_MAIN_STATUS
		{
			 get {return m_HC_MAIN_STATUS; }
		}
		
		[MessageField(typeof(HC_CTRL_STATUS_reply), 1)]
		public virtual HC_ZONE_STATUS_1_Mask HC_ZONE_STATUS_1
		{
			 get {return m_HC_ZONE_STATUS_1; }
		}
		
		[MessageField(typeof(HC_CTRL_STATUS_reply), 2)]
		public virtual HC_ZONE_STATUS_2_Mask HC_ZONE_STATUS_2
		{
			 get {return m_HC_ZONE_STATUS_2; }
		}
		
        /// <summary>
        /// Hides the base `DataIndex`, placing this reply's data right after the base message's own
        /// data area. If the base index plus base length comes to N, the three status bytes sit at
        /// N, N+1 and N+2.
        /// </summary>
        public static int DataIndex
        {
            get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
        }

        public static int DataLength
        {
            get { return 3; }
        }

        /// <summary>
        /// Uses exact equality, so a body one byte short or one byte long is reported as incorrect.
        /// </summary>
        public override bool CorrectBodyLength
        {
            get { return Length == DataIndex + DataLength; }
        }
		
		
        /// <summary>
        /// Reads the byte at `DataIndex` itself, the first of the three data bytes.
        /// </summary>
        public class HC_MAIN_STATUS_Mask: BitInterpretation
        {
            public HC_MAIN_STATUS_Mask(byte[] contents) : base(contents)
            {
            }			
			
			/// <summary>
			/// The attribute number is the field's starting bit. `HC_STATUS` spans bits 0 through
			/// 2, which holds the enum's eight values 0 to 7, so `Debug` begins at bit 3.
			/// </summary>
			[MessageField(0)]
			public virtual HC_STATUS_Enum HC_STATUS
			{
              get {return (HC_STATUS_Enum) Contents.GetMultiBit(HC_CTRL_STATUS_reply.DataIndex, 0, 2); }
              // The enum is cast to `byte` before it is packed into bits 0 through 2; the other
              // bits of the same byte are handled by their own properties.
              set {Contents.SetMultiBit(HC_CTRL_STATUS_reply.DataIndex, 0, 2, (byte) value); }
			}
			
			[MessageField(3)]
			public virtual bool Debug
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex, 3); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex, 3, value); }
			}
			
			[MessageField(4)]
			public virtual bool Alarm
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex, 4); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex, 4, value); }
			}
			
			[MessageField(5)]
			public virtual bool Demo
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex, 5); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex, 5, value); }
			}
			
			[MessageField(6)]
			public virtual bool NotUsed
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex, 6); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex, 6, value); }
			}
			
			[MessageField(7)]
			public virtual bool TEMP_MODE
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex, 7); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex, 7, value); }
			}
			

            public enum HC_STATUS_Enum	: byte
        	{
				OFF = 0x00,
				STANDBY = 0x01,
				UNDEFINED_1 = 0x02,
				ON = 0x03,
				SERVICE = 0x04,
				UNDEFINED_2 = 0x05,
				FACTORY_TEST = 0x06,
				SYNC = 0x07,
        	}
        }		
		
		
		
        /// <summary>
        /// Reads the byte at `DataIndex + 1`. It has the same layout as `HC_ZONE_STATUS_2_Mask` but
        /// its own nested enum types, so values from one mask need a cast before they can be
        /// assigned to the other.
        /// </summary>
        public class HC_ZONE_STATUS_1_Mask: BitInterpretation
        {
            public HC_ZONE_STATUS_1_Mask(byte[] contents) : base(contents)
            {
            }			
			
			[MessageField(0)]
			public virtual bool ZONE_ON
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 0); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 0, value); }
			}
			
			[MessageField(1)]
			public virtual bool INVALID
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 1); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 1, value); }
			}
			
			/// <summary>
			/// Spans bits 2 and 3, which is why the next field's attribute is 4. The four enum
			/// values 0 to 3 fill the two bits.
			/// </summary>
			[MessageField(2)]
			public virtual POT_STATUS_Enum POT_STATUS
			{
              get {return (POT_STATUS_Enum) Contents.GetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 1, 2, 3); }
              set {Contents.SetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 1, 2, 3, (byte) value); }
			}
			
			[MessageField(4)]
			public virtual bool PowerManagementActive
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 4); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 4, value); }
			}
			
			[MessageField(5)]
			public virtual bool OverTemperatureReached
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 5); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 1, 5, value); }
			}
			
			/// <summary>
			/// Spans bits 6 and 7, the top two bits of the byte. The numeric value is cast
			/// directly, so a raw 1 reads as `ResidualHeatStep2` and a raw 2 as
			/// `ResidualHeatStep1`.
			/// </summary>
			[MessageField(6)]
			public virtual RES_HEAT_Enum RES_HEAT
			{
              get {return (RES_HEAT_Enum) Contents.GetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 1, 6, 7); }
              set {Contents.SetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 1, 6, 7, (byte) value); }
			}
			

            public enum POT_STATUS_Enum	: byte
        	{
				NO_POT = 0x00,
				NORMAL_ZONE_SIZE = 0x01,
				DOUBLE_ZONE_SIZE = 0x02,
				TRIPLE_ZONE_SIZE = 0x03,
        	}
            public enum RES_HEAT_Enum	: byte
        	{
				ResidualHeatIndicationOff = 0x00,
				ResidualHeatStep2 = 0x01,
				ResidualHeatStep1 = 0x02,
				ResidualHeatStep3 = 0x03,
        	}
        }		
		
		
		
        /// <summary>
        /// Same bit layout as the first zone mask, but it reads the last data byte at `DataIndex +
        /// 2`.
        /// </summary>
        public class HC_ZONE_STATUS_2_Mask: BitInterpretation
        {
            public HC_ZONE_STATUS_2_Mask(byte[] contents) : base(contents)
            {
            }			
			
			[MessageField(0)]
			public virtual bool ZONE_ON
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 0); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 0, value); }
			}
			
			[MessageField(1)]
			public virtual bool INVALID
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 1); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 1, value); }
			}
			
			/// <summary>
			/// Uses bits 2 and 3 of the third data byte.
			/// </summary>
			[MessageField(2)]
			public virtual POT_STATUS_Enum POT_STATUS
			{
              get {return (POT_STATUS_Enum) Contents.GetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 2, 2, 3); }
              set {Contents.SetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 2, 2, 3, (byte) value); }
			}
			
			[MessageField(4)]
			public virtual bool PowerManagementActive
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 4); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 4, value); }
			}
			
			[MessageField(5)]
			public virtual bool OverTemperatureReached
			{
              get {return Contents.GetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 5); }
              set {Contents.SetBit(HC_CTRL_STATUS_reply.DataIndex + 2, 5, value); }
			}
			
			/// <summary>
			/// Uses bits 6 and 7 of the third data byte, with the same raw-to-enum mapping as the
			/// first zone.
			/// </summary>
			[MessageField(6)]
			public virtual RES_HEAT_Enum RES_HEAT
			{
              get {return (RES_HEAT_Enum) Contents.GetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 2, 6, 7); }
              set {Contents.SetMultiBit(HC_CTRL_STATUS_reply.DataIndex + 2, 6, 7, (byte) value); }
			}
			

            public enum POT_STATUS_Enum	: byte
        	{
				NO_POT = 0x00,
				NORMAL_ZONE_SIZE = 0x01,
				DOUBLE_ZONE_SIZE = 0x02,
				TRIPLE_ZONE_SIZE = 0x03,
        	}
            public enum RES_HEAT_Enum	: byte
        	{
				ResidualHeatIndicationOff = 0x00,
				ResidualHeatStep2 = 0x01,
				ResidualHeatStep1 = 0x02,
				ResidualHeatStep3 = 0x03,
        	}
        }		
	}	
}
