using System.IO.Ports;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols;
using System.Data.OleDb;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
	#region  Enumerations and Structures

	/// <summary>
	/// MACS Address structure used to identify the addressing used in
	/// MACS
	/// </summary>
	public struct MacsAddress
	{
		/// <summary>
		/// identifies the destination appliance within the subnet
		/// </summary>
		public byte Unit { get; set; }
		/// <summary>
		/// identifies the destination module within the appliance
		/// </summary>
		public byte Distinctive { get; set; }
	}

	/// <summary>
	/// Identification data of a board
	/// </summary>
	public class Identification
	{
		public string ServiceData { get; set; }
		public string Firmware { get; set; }
		public string Firmware1 { get; set; }
		public string Platform { get; set; }
		public string HwId { get; set; }
	}
	#endregion
}
