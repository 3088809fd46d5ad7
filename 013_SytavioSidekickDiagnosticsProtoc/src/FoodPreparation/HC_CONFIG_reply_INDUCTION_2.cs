/*
 * Second induction HC_CONFIG reply frame: eight plain byte fields placed directly after the
 * HC_CONFIG_reply_INDUCTION data. It has no bit masks, so the byte-array constructor adds nothing
 * to the base. HC_CONFIG_set_INDUCTION_2_PC1 derives from it and keeps these offsets.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_reply_INDUCTION_2 : HC_CONFIG_reply_INDUCTION
	{
		public HC_CONFIG_reply_INDUCTION_2(byte[] body)
			: base(body)
		{ }

		/// <summary>
		/// The body length is DataIndex + 8, matching CorrectBodyLength, and the header gets the
		/// HC_CONFIG code and Reply control.
		/// </summary>
		public HC_CONFIG_reply_INDUCTION_2()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Reply;
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 0)]
		public virtual byte Z1_TREG_PAR1
		{
			// Offset 0 is the first data byte; it is written without the + 0 used elsewhere.
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 1)]
		public virtual byte Z1_TREG_PAR2
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 2)]
		public virtual byte Z1_TREG_PAR3
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 3)]
		public virtual byte Z1_BOOST_TIME_LIM
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 4)]
		public virtual byte Z1_NOM_PWR
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 5)]
		public virtual byte COMP_CODE
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}
		/// <summary>
		/// CRC1 and CRC2 are stored as raw bytes; nothing in this class computes or checks them.
		/// </summary>
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 6)]
		public virtual byte CRC1
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_2), 7)]
		public virtual byte CRC2
		{
			get { return Body[DataIndex + 7]; }
			set { Body[DataIndex + 7] = value; }
		}


		/// <summary>
		/// Accessors bind to this static by name, so they keep addressing the same bytes even when
		/// a subclass hides DataIndex.
		/// </summary>
		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION.DataIndex + HC_CONFIG_reply_INDUCTION.DataLength; }
		}

		public new static int DataLength
		{
			get { return 8; }
		}

		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}
	}
}
