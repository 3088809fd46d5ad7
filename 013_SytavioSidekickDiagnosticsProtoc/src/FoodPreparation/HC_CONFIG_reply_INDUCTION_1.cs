/*
 * Wraps the first of four induction HC_CONFIG reply frames as a view over one byte array. Each
 * property reads or writes one byte at a fixed offset after the HC_CONFIG_reply_INDUCTION data.
 * Field 0 is exposed as a bit-mask object, which the byte-array constructor builds over the same
 * Body, so flag writes land in the message itself. HC_CONFIG_set_INDUCTION_1_PC1 derives from this
 * type and reuses every accessor.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_reply_INDUCTION_1 : HC_CONFIG_reply_INDUCTION
	{
		/// <summary>
		/// Built from Body once, in the byte-array constructor. The MISC_BYTE property has no
		/// setter, so flags are changed through this object rather than by swapping it.
		/// </summary>
		private MISC_BYTE_Mask m_MISC_BYTE;

		public HC_CONFIG_reply_INDUCTION_1(byte[] body)
			: base(body)
		{
			m_MISC_BYTE = new MISC_BYTE_Mask(Body);
		}

		/// <summary>
		/// Allocates exactly DataIndex + DataLength bytes, so a fresh message passes
		/// CorrectBodyLength. The chained constructor runs first, so the mask already exists before
		/// the HC_CONFIG code and Reply control are stamped.
		/// </summary>
		public HC_CONFIG_reply_INDUCTION_1()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Reply;
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 0)]
		public virtual MISC_BYTE_Mask MISC_BYTE
		{
			get { return m_MISC_BYTE; }
		}

		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 1)]
		public virtual byte BOOST_TEMP_THRES
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 2)]
		public virtual byte PAELLA_PWR_THRES
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 3)]
		public virtual byte Z0_TREG_PAR1
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 4)]
		public virtual byte Z0_TREG_PAR2
		{
			get { return Body[DataIndex + 4]; }
			set { Body[DataIndex + 4] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 5)]
		public virtual byte Z0_TREG_PAR3
		{
			get { return Body[DataIndex + 5]; }
			set { Body[DataIndex + 5] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 6)]
		public virtual byte Z0_BOOST_TIME_LIM
		{
			get { return Body[DataIndex + 6]; }
			set { Body[DataIndex + 6] = value; }
		}
		[MessageField(typeof(HC_CONFIG_reply_INDUCTION_1), 7)]
		public virtual byte Z0_NOM_PWR
		{
			get { return Body[DataIndex + 7]; }
			set { Body[DataIndex + 7] = value; }
		}

		/// <summary>
		/// Hides the base static, so data starts right after the base's data. For example, with a
		/// base DataIndex of k and DataLength of m, BOOST_TEMP_THRES sits at k + m + 1.
		/// </summary>
		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION.DataIndex + HC_CONFIG_reply_INDUCTION.DataLength; }
		}

		public new static int DataLength
		{
			get { return 8; }
		}

		/// <summary>
		/// True only for an exact length. A body with trailing bytes, or one cut short before the
		/// last field, returns false.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}

		public class MISC_BYTE_Mask : BitInterpretation
		{
			public MISC_BYTE_Mask(byte[] contents)
				: base(contents)
			{ }

			/// <summary>
			/// Only bits 3 to 7 of the field-0 byte are named here; bits 0 to 2 have no accessor.
			/// </summary>
			[MessageField(3)]
			public virtual bool MANUAL_PAELLA
			{
				get { return Contents.GetBit(DataIndex, 3); }
				set { Contents.SetBit(DataIndex, 3, value); }
			}
			[MessageField(4)]
			public virtual bool RELAY_CONTROL
			{
				get { return Contents.GetBit(DataIndex, 4); }
				set { Contents.SetBit(DataIndex, 4, value); }
			}
			[MessageField(5)]
			public virtual bool COOL_FAN_OPT
			{
				get { return Contents.GetBit(DataIndex, 5); }
				set { Contents.SetBit(DataIndex, 5, value); }
			}
			[MessageField(6)]
			public virtual bool PFAIL_BREAK
			{
				get { return Contents.GetBit(DataIndex, 6); }
				set { Contents.SetBit(DataIndex, 6, value); }
			}
			[MessageField(7)]
			public virtual bool ERR_DEBOUNCE
			{
				get { return Contents.GetBit(DataIndex, 7); }
				set { Contents.SetBit(DataIndex, 7, value); }
			}
		}
	}
}
