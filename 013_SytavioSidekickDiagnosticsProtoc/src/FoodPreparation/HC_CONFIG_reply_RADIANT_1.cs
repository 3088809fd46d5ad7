/*
 * Reads one eight-byte block of a radiant HC_CONFIG reply placed right after MSG_COUNT. Each
 * property is a plain byte accessor whose MessageField index equals its offset from DataIndex, so
 * a full instance is HC_CONFIG_reply.DataIndex + 9 bytes: MSG_COUNT plus eight.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_reply_RADIANT_1 : HC_CONFIG_reply_RADIANT
	{	
		public HC_CONFIG_reply_RADIANT_1(byte[] body) : base(body) {}

		/// <summary>
		/// The byte[] chain does not pass through the parent's parameterless constructor, so 0x21
		/// and 0x03 must be assigned here.
		/// </summary>
		public HC_CONFIG_reply_RADIANT_1(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),0)]
		public virtual byte COMP
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),1)]
		public virtual byte REL_Z1_S
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),2)]
		public virtual byte REL_Z1_D
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),3)]
		public virtual byte REL_Z1_T
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),4)]
		public virtual byte MISC_Z1
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),5)]
		public virtual byte POW_Z1_S
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),6)]
		public virtual byte POW_Z1_D
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_1),7)]
		public virtual byte POW_Z1_T
		{
			get { return Body[DataIndex + 7]; }
			set { Body[DataIndex + 7] = value; }
		}


		/// <summary>
		/// The sibling RADIANT classes use this same start, so they put different names on the same
		/// eight bytes instead of following one another.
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
		/// Overrides the parent check with the nine-byte total, so a shorter reply body reports
		/// false.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
