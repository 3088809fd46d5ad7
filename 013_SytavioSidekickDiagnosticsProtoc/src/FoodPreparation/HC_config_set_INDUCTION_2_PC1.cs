/*
 * Set-direction HC_CONFIG message for induction frame 2. It keeps all eight reply fields and
 * changes only the control byte to Set.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_set_INDUCTION_2_PC1 : HC_CONFIG_reply_INDUCTION_2
	{
		public HC_CONFIG_set_INDUCTION_2_PC1(byte[] body)
			: base(body)
		{ }

		public HC_CONFIG_set_INDUCTION_2_PC1()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Set;
		}


		/// <summary>
		/// DataIndex is the reply's DataIndex + 8 and DataLength is 0, so the allocated size and
		/// CorrectBodyLength match the reply frame exactly.
		/// </summary>
		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION_2.DataIndex + HC_CONFIG_reply_INDUCTION_2.DataLength; }
		}

		public new static int DataLength
		{
			get { return 0; }
		}

		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}
	}
}
