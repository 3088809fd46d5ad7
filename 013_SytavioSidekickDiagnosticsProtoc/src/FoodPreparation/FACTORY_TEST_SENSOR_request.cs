/*
 * Describes a sensor request with no data bytes, carrying only the MacsMessage fields, with
 * OperatingCode 0x44 as in the reply classes and Control 0x02 where they use 0x03.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs.Utilities;

	public class FACTORY_TEST_SENSOR_request : MacsMessage
	{		
		public FACTORY_TEST_SENSOR_request(byte[] body) : base(body) {}

		public FACTORY_TEST_SENSOR_request(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x44;
			Control = 0x02;
		}	


		public static new int DataIndex 
		{ 
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x00; }
		}

		/// <summary>
		/// DataLength is zero, so this is true only at the bare MacsMessage length.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}
	}
}
