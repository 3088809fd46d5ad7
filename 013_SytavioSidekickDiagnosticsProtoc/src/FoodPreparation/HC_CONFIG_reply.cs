/*
 * Defines the one-byte data shared by the HC_CONFIG reply classes: MSG_COUNT sits directly after
 * the MacsMessage data, and each subclass here lays its fields after it.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_reply : MacsMessage
	{	
		public HC_CONFIG_reply(byte[] body) : base(body) {}

		public HC_CONFIG_reply(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x03;
		}	

		[MessageField(typeof(HC_CONFIG_reply),0)]
		public virtual byte MSG_COUNT
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}


		public static new int DataIndex 
		{ 
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x01; }
		}

		/// <summary>
		/// Requires the exact length, so a body carrying subclass data fails here unless the
		/// subclass overrides this.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
