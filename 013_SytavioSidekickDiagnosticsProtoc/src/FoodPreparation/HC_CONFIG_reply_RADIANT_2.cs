/*
 * Puts a second set of names on the same eight bytes after MSG_COUNT that RADIANT_1 covers;
 * nothing in this class reads MSG_COUNT to decide which layout applies. Each property reads or
 * writes Body at DataIndex plus its MessageField index.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_reply_RADIANT_2 : HC_CONFIG_reply_RADIANT
	{	
		public HC_CONFIG_reply_RADIANT_2(byte[] body) : base(body) {}

		/// <summary>
		/// Allocates HC_CONFIG_reply.DataIndex + 9 bytes and sets the codes itself, since the
		/// byte[] chain skips the parent's parameterless constructor.
		/// </summary>
		public HC_CONFIG_reply_RADIANT_2(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),0)]
		public virtual byte REL_Z2_S
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),1)]
		public virtual byte REL_Z2_D
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),2)]
		public virtual byte REL_Z2_T
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),3)]
		public virtual byte MISC_Z2
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),4)]
		public virtual byte POW_Z2_S
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),5)]
		public virtual byte POW_Z2_D
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),6)]
		public virtual byte POW_Z2_T
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}

		/// <summary>
		/// Offset 7 is the block's last byte, landing at HC_CONFIG_reply.DataIndex + 8 with
		/// MSG_COUNT at HC_CONFIG_reply.DataIndex.
		/// </summary>
		[MessageField(typeof(HC_CONFIG_reply_RADIANT_2),7)]
		public virtual byte REL_Z3_S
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
		/// True only at the full nine bytes past HC_CONFIG_reply.DataIndex; an INDUCTION-length
		/// body fails.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
