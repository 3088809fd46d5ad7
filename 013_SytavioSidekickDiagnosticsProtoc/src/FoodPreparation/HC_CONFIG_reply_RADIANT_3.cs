/*
 * Gives a third reading of the eight-byte block after MSG_COUNT, using the same offsets as the
 * other RADIANT classes. Properties index Body directly from this class's DataIndex, and the
 * inherited MSG_COUNT accessor still uses its own parent's DataIndex, so both coexist in one
 * buffer.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	
	public class HC_CONFIG_reply_RADIANT_3 : HC_CONFIG_reply_RADIANT
	{	
		public HC_CONFIG_reply_RADIANT_3(byte[] body) : base(body) {}

		/// <summary>
		/// Sets the codes itself because the byte[] chain skips the parent's parameterless
		/// constructor.
		/// </summary>
		public HC_CONFIG_reply_RADIANT_3(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),0)]
		public virtual byte REL_Z3_D
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),1)]
		public virtual byte REL_Z3_T
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),2)]
		public virtual byte MISC_Z3
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),3)]
		public virtual byte POW_Z3_S
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),4)]
		public virtual byte POW_Z3_D
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),5)]
		public virtual byte POW_Z3_T
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),6)]
		public virtual byte REL_Z4_S
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}

		[MessageField(typeof(HC_CONFIG_reply_RADIANT_3),7)]
		public virtual byte REL_Z4_D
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
		/// With HC_CONFIG_reply.DataIndex = N, MSG_COUNT is at N, these fields span N+1 to N+8, and
		/// this is true only when Length is N+9.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
