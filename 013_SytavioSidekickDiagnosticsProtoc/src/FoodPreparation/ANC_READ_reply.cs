/*
 * Wraps the body of the 0xF6 reply with Control 3 and exposes an ANC type byte and three character
 * bytes placed after MacsMessage's DataIndex + DataLength. ANC_READ_reply_ext and its descendants
 * append further bytes by chaining their own DataIndex onto this one.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class ANC_READ_reply : MacsMessage
	{
		public ANC_READ_reply(byte[] body) : base(body) {}
		/// <summary>
		/// Allocates exactly DataIndex + DataLength zero bytes, so ANC_TYPE starts as 0, which is
		/// NOT_PRESENT.
		/// </summary>
		public ANC_READ_reply() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0xF6;
			Control = 3;
		}
	
		public enum ANC_TYPE_Enum : byte {
			NOT_PRESENT = 0,
			FIRMWARE_ANC = 1,
			CONFIGURATION_ANC = 2,
			HARDWARE_1 = 3,
			HARDWARE_2 = 4,
			FIRMWARE_NAME = 16,
			CONFIGURATION_NAME = 17,
			HW_ID = 18,
		}
	
		[MessageField(typeof(ANC_READ_reply), 0)]
		public virtual ANC_TYPE_Enum ANC_TYPE {
			get { return (ANC_TYPE_Enum) Body[DataIndex]; }
			set { Body[DataIndex] = (byte) value; }
		}
	
		[MessageField(typeof(ANC_READ_reply), 1)]
		public virtual byte CHAR_1 {
			get { return Body[DataIndex+1]; }
			set { Body[DataIndex+1] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply), 2)]
		public virtual byte CHAR_2 {
			get { return Body[DataIndex+2]; }
			set { Body[DataIndex+2] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply), 3)]
		public virtual byte CHAR_3 {
			get { return Body[DataIndex+3]; }
			set { Body[DataIndex+3] = value; }
		}
	
		/// <summary>
		/// Begins right after the MacsMessage block: with N = MacsMessage.DataIndex +
		/// MacsMessage.DataLength, the four data bytes sit at N to N+3.
		/// </summary>
		public new static int DataIndex {
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
		}

		public new static int DataLength {
			get { return 4; }
		}

		/// <summary>
		/// Gives a indication if the length of the body is correct
		/// </summary>
		public override bool CorrectBodyLength {
			get { return this.Length == DataIndex + DataLength; }
		}	
	}
}
