/*
 * Third induction HC_CONFIG reply frame, whose eight data bytes mix plain bytes with two bit-field
 * bytes. Field 0 is read through TGR_OPTIONS_Mask and field 7 through TGR_OPTIONS2_Mask. Both
 * masks are created over Body in the byte-array constructor and are exposed without setters, so
 * flag changes go through them into the message's own array. Fields 1 to 6 are direct whole-byte
 * reads and writes at DataIndex + n.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_reply_INDUCTION_3 : HC_CONFIG_reply_INDUCTION
	{
		/// <summary>
		/// Each mask fixes its own byte position: TGR_OPTIONS uses DataIndex and TGR_OPTIONS2 uses
		/// DataIndex + 7.
		/// </summary>
		private TGR_OPTIONS_Mask m_TGR_OPTIONS;
		private TGR_OPTIONS2_Mask m_TGR_OPTIONS2;

		public HC_CONFIG_reply_INDUCTION_3(byte[] body)
			: base(body)
		{
			m_TGR_OPTIONS = new TGR_OPTIONS_Mask(Body);
			m_TGR_OPTIONS2 = new TGR_OPTIONS2_Mask(Body);
		}

		/// <summary>
		/// Sizes the array to DataIndex + DataLength before the masks are built over it, then
		/// stamps the HC_CONFIG code and Reply control.
		/// </summary>
		public HC_CONFIG_reply_INDUCTION_3()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Reply;
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 0)]
		public virtual TGR_OPTIONS_Mask TGR_OPTIONS
		{
			get { return m_TGR_OPTIONS; }
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 1)]
		public virtual byte FREQ_DIFF_A_B__PAEL_DTY_CYC
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 2)]
		public virtual byte NR_PWR_1_2__PAEL_MODPWR_IDX
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 3)]
		public virtual byte NR_CYCLE_TIME
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 4)]
		public virtual byte PFC_PWR_F_R
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 5)]
		public virtual byte RH_FLAGS_1
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 6)]
		public virtual byte RH_FLAGS_2
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_3), 7)]
		public virtual TGR_OPTIONS2_Mask TGR_OPTIONS2
		{
			get { return m_TGR_OPTIONS2; }
		}


		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION.DataIndex + HC_CONFIG_reply_INDUCTION.DataLength; }
		}

		public new static int DataLength
		{
			get { return 8; }
		}

		/// <summary>
		/// Compares against the hidden statics, so the body must be exactly eight bytes past the
		/// base data.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}

		/// <summary>
		/// Wraps the field-0 byte at DataIndex. PFC_TAB covers bits 0 to 1, and single-bit flags
		/// fill bits 2 to 7, so every bit has an accessor.
		/// </summary>
		public class TGR_OPTIONS_Mask : BitInterpretation
		{
			public TGR_OPTIONS_Mask(byte[] contents)
				: base(contents)
			{ }

			/// <summary>
			/// The arguments are the byte position and the first and last bit of the range. Because
			/// PFC_F starts at bit 2, this range is two bits wide and holds values 0 to 3.
			/// </summary>
			[MessageField(0)]
			public virtual byte PFC_TAB
			{
				get { return Contents.GetMultiBit(DataIndex, 0, 1); }
				set { Contents.SetMultiBit(DataIndex, 0, 1, value); }
			}
			[MessageField(2)]
			public virtual bool PFC_F
			{
				get { return Contents.GetBit(DataIndex, 2); }
				set { Contents.SetBit(DataIndex, 2, value); }
			}
			[MessageField(3)]
			public virtual bool PFC_R
			{
				get { return Contents.GetBit(DataIndex, 3); }
				set { Contents.SetBit(DataIndex, 3, value); }
			}
			[MessageField(4)]
			public virtual bool NR_T1
			{
				get { return Contents.GetBit(DataIndex, 4); }
				set { Contents.SetBit(DataIndex, 4, value); }
			}
			[MessageField(5)]
			public virtual bool NR_T2
			{
				get { return Contents.GetBit(DataIndex, 5); }
				set { Contents.SetBit(DataIndex, 5, value); }
			}
			[MessageField(6)]
			public virtual bool PAEL_PWR_TYP
			{
				get { return Contents.GetBit(DataIndex, 6); }
				set { Contents.SetBit(DataIndex, 6, value); }
			}
			[MessageField(7)]
			public virtual bool PAEL_CYC_MODE
			{
				get { return Contents.GetBit(DataIndex, 7); }
				set { Contents.SetBit(DataIndex, 7, value); }
			}
		}

		/// <summary>
		/// Works on the byte at DataIndex + 7, the slot the message lists as field 7. Bit 3 and
		/// bits 6 to 7 have no accessor.
		/// </summary>
		public class TGR_OPTIONS2_Mask : BitInterpretation
		{
			public TGR_OPTIONS2_Mask(byte[] contents)
				: base(contents)
			{ }

			/// <summary>
			/// Uses the same two-bit range as PFC_TAB, but on the last data byte.
			/// </summary>
			[MessageField(0)]
			public virtual byte OPT_BRCST
			{
				get { return Contents.GetMultiBit(DataIndex + 7, 0, 1); }
				set { Contents.SetMultiBit(DataIndex + 7, 0, 1, value); }
			}
			[MessageField(2)]
			public virtual bool SAFE_MACS
			{
				get { return Contents.GetBit(DataIndex + 7, 2); }
				set { Contents.SetBit(DataIndex + 7, 2, value); }
			}
			[MessageField(4)]
			public virtual bool FREQ_LOCK
			{
				get { return Contents.GetBit(DataIndex + 7, 4); }
				set { Contents.SetBit(DataIndex + 7, 4, value); }
			}
			[MessageField(5)]
			public virtual bool DUAL_ZLOCK
			{
				get { return Contents.GetBit(DataIndex + 7, 5); }
				set { Contents.SetBit(DataIndex + 7, 5, value); }
			}
		}
	}
}
