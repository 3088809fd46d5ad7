/*
 * Set-direction HC_CONFIG message for induction frame 4. It inherits the reply layout and both
 * masks and only swaps the control byte to Set.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_set_INDUCTION_4_PC1 : HC_CONFIG_reply_INDUCTION_4
	{
		public HC_CONFIG_set_INDUCTION_4_PC1(byte[] body)
			: base(body)
		{ }

		public HC_CONFIG_set_INDUCTION_4_PC1()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Set;
		}


		/// <summary>
		/// DataIndex is the reply's DataIndex + 8 and DataLength is 0, so the body size equals the
		/// reply's and field offsets are unchanged.
		/// </summary>
		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION_4.DataIndex + HC_CONFIG_reply_INDUCTION_4.DataLength; }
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
