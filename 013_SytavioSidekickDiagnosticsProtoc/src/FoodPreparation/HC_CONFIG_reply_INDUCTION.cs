/*
 * Adds no data to HC_CONFIG_reply: DataLength is zero, so both a new instance and the accepted
 * length equal the parent's, MacsMessage.DataIndex + MacsMessage.DataLength + 1 bytes.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_reply_INDUCTION : HC_CONFIG_reply
	{	
		public HC_CONFIG_reply_INDUCTION(byte[] body) : base(body) {}

		public HC_CONFIG_reply_INDUCTION(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	


		public static new int DataIndex 
		{ 
			get { return HC_CONFIG_reply.DataIndex + HC_CONFIG_reply.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x00; }
		}

		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
