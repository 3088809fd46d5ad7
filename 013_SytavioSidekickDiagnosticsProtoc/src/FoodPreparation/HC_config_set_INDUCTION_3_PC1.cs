/*
 * Set-direction HC_CONFIG message for induction frame 3. It inherits the reply's fields and both
 * masks and stamps Set control instead of Reply.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class HC_CONFIG_set_INDUCTION_3_PC1 : HC_CONFIG_reply_INDUCTION_3
	{
		public HC_CONFIG_set_INDUCTION_3_PC1(byte[] body)
			: base(body)
		{ }

		public HC_CONFIG_set_INDUCTION_3_PC1()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.HC_CONFIG;
			Control = (byte)ControlEnum.Set;
		}


		/// <summary>
		/// DataIndex is the reply's end and DataLength is 0, so no bytes are added and inherited
		/// accessors still address the reply's eight bytes.
		/// </summary>
		public new static int DataIndex
		{
			get { return HC_CONFIG_reply_INDUCTION_3.DataIndex + HC_CONFIG_reply_INDUCTION_3.DataLength; }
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
