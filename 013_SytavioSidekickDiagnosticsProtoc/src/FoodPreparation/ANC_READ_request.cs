/*
 * Builds or reads the 0xF6 request with Control 2. Its single data byte after the MacsMessage
 * block is the ANC type, using the same codes as the reply's enum apart from NOT_PRESENT.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class ANC_READ_request : MacsMessage
	{
		public ANC_READ_request(byte[] body) : base(body) {}
		/// <summary>
		/// The zeroed array leaves ANC_TYPE at 0, a value this enum does not name; the cast in the
		/// getter still returns it without complaint.
		/// </summary>
		public ANC_READ_request() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0xF6;
			Control = 2;
		}
	
		public enum ANC_TYPE_Enum : byte {
			FIRMWARE_ANC = 1,
			CONFIGURATION_ANC = 2,
			HARDWARE_1 = 3,
			HARDWARE_2 = 4,
			FIRMWARE_NAME = 16,
			CONFIGURATION_NAME = 17,
			HW_ID = 18,
		}
	
		[MessageField(typeof(ANC_READ_request), 0)]
		public virtual ANC_TYPE_Enum ANC_TYPE {
			get { return (ANC_TYPE_Enum) Body[DataIndex]; }
			set { Body[DataIndex] = (byte) value; }
		}
	
		public new static int DataIndex {
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
		}

		public new static int DataLength {
			get { return 1; }
		}

		/// <summary>
		/// Gives a indication if the length of the body is correct
		/// </summary>
		public override bool CorrectBodyLength {
			get { return this.Length == DataIndex + DataLength; }
		}	
	}
}
