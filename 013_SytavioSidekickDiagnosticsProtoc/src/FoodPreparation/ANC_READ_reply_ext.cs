/*
 * Extends the 0xF6 reply with eight more character bytes, CHAR_4 to CHAR_11, placed directly after
 * the four bytes of ANC_READ_reply. The inherited ANC_TYPE and CHAR_1 to CHAR_3 keep reading at
 * the parent's offsets, because each class's accessors bind to that class's own hiding static
 * DataIndex.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class ANC_READ_reply_ext : ANC_READ_reply
	{
		public ANC_READ_reply_ext(byte[] body) : base(body) {}
		/// <summary>
		/// Inside this class DataIndex and DataLength bind to the ext versions, so the array holds
		/// the header, the parent's four bytes and these eight.
		/// </summary>
		public ANC_READ_reply_ext() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0xF6;
			Control = 3;
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 0)]
		public virtual byte CHAR_4 {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 1)]
		public virtual byte CHAR_5 {
			get { return Body[DataIndex+1]; }
			set { Body[DataIndex+1] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 2)]
		public virtual byte CHAR_6 {
			get { return Body[DataIndex+2]; }
			set { Body[DataIndex+2] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 3)]
		public virtual byte CHAR_7 {
			get { return Body[DataIndex+3]; }
			set { Body[DataIndex+3] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 4)]
		public virtual byte CHAR_8 {
			get { return Body[DataIndex+4]; }
			set { Body[DataIndex+4] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 5)]
		public virtual byte CHAR_9 {
			get { return Body[DataIndex+5]; }
			set { Body[DataIndex+5] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 6)]
		public virtual byte CHAR_10 {
			get { return Body[DataIndex+6]; }
			set { Body[DataIndex+6] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_ext), 7)]
		public virtual byte CHAR_11 {
			get { return Body[DataIndex+7]; }
			set { Body[DataIndex+7] = value; }
		}
	
		public new static int DataIndex {
			// With N as in the parent, CHAR_4 is at N+4 and CHAR_11 at N+11.
			get { return ANC_READ_reply.DataIndex + ANC_READ_reply.DataLength; }
		}

		public new static int DataLength {
			get { return 8; }
		}

		/// <summary>
		/// Gives a indication if the length of the body is correct
		/// </summary>
		public override bool CorrectBodyLength {
			// Requires exactly N+12 bytes, so a body sized for the shorter parent reply fails this
			// check.
			get { return this.Length == DataIndex + DataLength; }
		}	
	}
}
