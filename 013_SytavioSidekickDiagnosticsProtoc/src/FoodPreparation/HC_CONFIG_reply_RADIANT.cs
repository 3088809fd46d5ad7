/*
 * Adds no data and is the shared parent of RADIANT_1 to RADIANT_7, each of which starts its block
 * at HC_CONFIG_reply.DataIndex + 1, the byte just after MSG_COUNT.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_reply_RADIANT : HC_CONFIG_reply
	{	
		public HC_CONFIG_reply_RADIANT(byte[] body) : base(body) {}

		public HC_CONFIG_reply_RADIANT(): this (new byte[DataIndex + DataLength])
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
