/*
 * Set-direction HC_CONFIG message for induction frame 1. It reuses every field and mask of the
 * reply type; only the control byte differs.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_set_INDUCTION_1_PC1 : HC_CONFIG_reply_INDUCTION_1
	{
		public HC_CONFIG_set_INDUCTION_1_PC1(byte[] body)
			: base(body)
		{ }

		public HC_CONFIG_set_INDUCTION_1_PC1()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Set;
		}


		/// <summary>
		/// DataIndex is the reply's end and DataLength is 0, so the total length equals the reply's
		/// and the inherited fields keep their offsets.
		/// </summary>
		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION_1.DataIndex + HC_CONFIG_reply_INDUCTION_1.DataLength; }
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
