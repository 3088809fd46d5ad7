/*
 * The final eight-byte view after MSG_COUNT, whose last two positions carry CRC1 and CRC2. They
 * are plain accessors; nothing in this class computes or checks a CRC, unlike the RefreshCrc
 * method in the induction load message.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	
	public class HC_CONFIG_reply_RADIANT_7 : HC_CONFIG_reply_RADIANT
	{	
		public HC_CONFIG_reply_RADIANT_7(byte[] body) : base(body) {}

		/// <summary>
		/// Sets the codes itself because the byte[] chain skips the parent's parameterless
		/// constructor.
		/// </summary>
		public HC_CONFIG_reply_RADIANT_7(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),0)]
		public virtual byte CYCLE_CFG
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),1)]
		public virtual byte LEVEL_CFG_H
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),2)]
		public virtual byte LEVEL_CFG_L
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		/// <summary>
		/// The NOT_USED bytes are ordinary read-write fields at offsets 3 to 5.
		/// </summary>
		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),3)]
		public virtual byte NOT_USED_1
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),4)]
		public virtual byte NOT_USED_2
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),5)]
		public virtual byte NOT_USED_3
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),6)]
		public virtual byte CRC1
		{
			// Offsets 6 and 7 are the last two bytes of a body whose length is correct, so CRC1
			// holds the second-to-last byte.
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_7),7)]
		public virtual byte CRC2
		{
			get { return Body[DataIndex + 7]; }
			set { Body[DataIndex + 7] = value; }
		}


		public static new int DataIndex 
		{ 
			get { return HC_CONFIG_reply_RADIANT.DataIndex + HC_CONFIG_reply_RADIANT.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x08; }
		}

		/// <summary>
		/// True only at HC_CONFIG_reply.DataIndex + 9 bytes.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}
	
	}
}
