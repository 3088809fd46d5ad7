/*
 * Builds the HC_CONFIG request: two data bytes after the MacsMessage data, Index at offset 0 and
 * Dummy at offset 1, with OperatingCode 0x21 as in the reply classes but Control 0x02.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

	public class HC_CONFIG_request : MacsMessage
	{	
		public HC_CONFIG_request(byte[] body) : base(body) {}

		public HC_CONFIG_request(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x21;
			Control = 0x02;
		}	

		[MessageField(typeof(HC_CONFIG_request),0)]
		public virtual byte Index
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(HC_CONFIG_request),1)]
		public virtual byte Dummy
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}


		public static new int DataIndex 
		{ 
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x02; }
		}

		/// <summary>
		/// Requires exactly MacsMessage.DataIndex + MacsMessage.DataLength + 2 bytes, so both
		/// fields are in range and no extra bytes follow.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}
	
	}
}
