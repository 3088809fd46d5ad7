/*
 * Another reading of the eight bytes that follow MSG_COUNT in a radiant HC_CONFIG reply. Each
 * accessor takes DataIndex, shared with every RADIANT sibling, and adds its MessageField index, so
 * offset 7 here covers the same byte as offset 7 in RADIANT_1 to RADIANT_7.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_reply_RADIANT_5 : HC_CONFIG_reply_RADIANT
	{	
		public HC_CONFIG_reply_RADIANT_5(byte[] body) : base(body) {}

		/// <summary>
		/// Sets the codes explicitly, as the byte[] chain does not pass through the parent's
		/// parameterless constructor.
		/// </summary>
		public HC_CONFIG_reply_RADIANT_5(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),0)]
		public virtual byte MISC_Z5
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),1)]
		public virtual byte POW_Z5_S
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),2)]
		public virtual byte POW_Z5_D
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),3)]
		public virtual byte POW_Z5_T
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),4)]
		public virtual byte REL_Z6_S
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),5)]
		public virtual byte REL_Z6_D
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),6)]
		public virtual byte REL_Z6_T
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_5),7)]
		public virtual byte MISC_Z6
		{
			get { return Body[DataIndex + 7]; }
			set { Body[DataIndex + 7] = value; }
		}


		/// <summary>
		/// Equals HC_CONFIG_reply.DataIndex + 1, since RADIANT adds zero bytes after MSG_COUNT.
		/// </summary>
		public static new int DataIndex 
		{ 
			get { return HC_CONFIG_reply_RADIANT.DataIndex + HC_CONFIG_reply_RADIANT.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x08; }
		}

		/// <summary>
		/// An exact match against nine bytes past HC_CONFIG_reply.DataIndex, replacing the parent's
		/// shorter expectation.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
