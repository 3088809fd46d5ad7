/*
 * Extends ANC_READ_reply_new rather than ANC_READ_reply_tiger and places its own two zero-crossing
 * bytes after CHAR_12, so CHAR_12 and both zero-crossing bytes are present together.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class ANC_READ_reply_tiger_new : ANC_READ_reply_new
	{
		public ANC_READ_reply_tiger_new(byte[] body) : base(body) {}
		public ANC_READ_reply_tiger_new() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0xF6;
			Control = 3;
		}
	
		[MessageField(typeof(ANC_READ_reply_tiger_new), 0)]
		public virtual byte ZERO_CROSSING_EXTRA_1 {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_tiger_new), 1)]
		public virtual byte ZERO_CROSSING_EXTRA_2 {
			get { return Body[DataIndex+1]; }
			set { Body[DataIndex+1] = value; }
		}
	
		public new static int DataIndex {
			get { return ANC_READ_reply_new.DataIndex + ANC_READ_reply_new.DataLength; }
		}

		public new static int DataLength {
			get { return 2; }
		}

		/// <summary>
		/// Gives a indication if the length of the body is correct
		/// </summary>
		public override bool CorrectBodyLength {
			// Requires exactly N+15 bytes.
			get { return this.Length == DataIndex + DataLength; }
		}	
	}
}
