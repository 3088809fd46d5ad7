/*
 * Fourth induction HC_CONFIG reply frame, eight data bytes after the HC_CONFIG_reply_INDUCTION
 * data. Fields 0 and 3 each pack two multi-bit values and are exposed through mask objects built
 * over Body. The remaining fields are whole bytes, including two unused slots and two CRC bytes.
 * HC_CONFIG_set_INDUCTION_4_PC1 inherits this layout unchanged.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_reply_INDUCTION_4 : HC_CONFIG_reply_INDUCTION
	{
		/// <summary>
		/// Both masks wrap the same Body: TRPAR2_FR works on DataIndex and OPT_BOARD_LIM on
		/// DataIndex + 3.
		/// </summary>
		private TRPAR2_FR_Mask m_TRPAR2_FR;
		private OPT_BOARD_LIM_Mask m_OPT_BOARD_LIM;

		public HC_CONFIG_reply_INDUCTION_4(byte[] body)
			: base(body)
		{
			m_TRPAR2_FR = new TRPAR2_FR_Mask(Body);
			m_OPT_BOARD_LIM = new OPT_BOARD_LIM_Mask(Body);
		}

		/// <summary>
		/// Allocates DataIndex + 8 bytes before the masks are built, then stamps the HC_CONFIG code
		/// and Reply control.
		/// </summary>
		public HC_CONFIG_reply_INDUCTION_4()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Reply;
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 0)]
		public virtual TRPAR2_FR_Mask TRPAR2_FR
		{
			get { return m_TRPAR2_FR; }
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 1)]
		public virtual byte BOOST_PWR_F
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 2)]
		public virtual byte BOOST_PWR_R
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 3)]
		public virtual OPT_BOARD_LIM_Mask OPT_BOARD_LIM
		{
			get { return m_OPT_BOARD_LIM; }
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 4)]
		public virtual byte NOT_USED_1
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 5)]
		public virtual byte NOT_USED_2
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 6)]
		public virtual byte CRC1
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_4), 7)]
		public virtual byte CRC2
		{
			get { return Body[DataIndex + 7]; }
			set { Body[DataIndex + 7] = value; }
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
		/// Requires exactly DataIndex + 8 bytes; any other length returns false.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}

		/// <summary>
		/// Splits the field-0 byte into two 4-bit values, bits 0 to 3 and bits 4 to 7, so each
		/// holds 0 to 15.
		/// </summary>
		public class TRPAR2_FR_Mask : BitInterpretation
		{
			public TRPAR2_FR_Mask(byte[] contents)
				: base(contents)
			{ }

			[MessageField(0)]
			public virtual byte TR_PAR2_F
			{
				get { return Contents.GetMultiBit(DataIndex, 0, 3); }
				set { Contents.SetMultiBit(DataIndex, 0, 3, value); }
			}
			[MessageField(4)]
			public virtual byte TR_PAR2_R
			{
				get { return Contents.GetMultiBit(DataIndex, 4, 7); }
				set { Contents.SetMultiBit(DataIndex, 4, 7, value); }
			}
		}

		/// <summary>
		/// Splits the field-3 byte: bits 0 to 3 form BRD_PTMELIM (0 to 15) and bits 4 to 6 form
		/// BRD_PPWRLIM (0 to 7). Bit 7 has no accessor.
		/// </summary>
		public class OPT_BOARD_LIM_Mask : BitInterpretation
		{
			public OPT_BOARD_LIM_Mask(byte[] contents)
				: base(contents)
			{ }

			[MessageField(0)]
			public virtual byte BRD_PTMELIM
			{
				get { return Contents.GetMultiBit(DataIndex + 3, 0, 3); }
				set { Contents.SetMultiBit(DataIndex + 3, 0, 3, value); }
			}
			[MessageField(4)]
			public virtual byte BRD_PPWRLIM
			{
				get { return Contents.GetMultiBit(DataIndex + 3, 4, 6); }
				set { Contents.SetMultiBit(DataIndex + 3, 4, 6, value); }
			}
		}
	}
}
