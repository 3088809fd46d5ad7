/*
 * Adds one byte, CHAR_12, after the twelve data bytes of the extended 0xF6 reply, making the body
 * N+13 bytes long, where N is MacsMessage.DataIndex + MacsMessage.DataLength.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class ANC_READ_reply_new : ANC_READ_reply_ext
	{
		public ANC_READ_reply_new(byte[] body) : base(body) {}
		public ANC_READ_reply_new() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0xF6;
			Control = 3;
		}
	
		[MessageField(typeof(ANC_READ_reply_new), 0)]
		public virtual byte CHAR_12 {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		public new static int DataIndex {
			// CHAR_12 lands at N+12, the same position ANC_READ_reply_tiger gives
			// ZERO_CROSSING_EXTRA_1.
			get { return ANC_READ_reply_ext.DataIndex + ANC_READ_reply_ext.DataLength; }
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
