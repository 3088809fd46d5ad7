/*
 * Extends the extended 0xF6 reply in a second way, putting two bytes, ZERO_CROSSING_EXTRA_1 and
 * ZERO_CROSSING_EXTRA_2, after CHAR_11 where the new reply puts CHAR_12.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class ANC_READ_reply_tiger : ANC_READ_reply_ext
	{
		public ANC_READ_reply_tiger(byte[] body) : base(body) {}
		public ANC_READ_reply_tiger() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0xF6;
			Control = 3;
		}
	
		[MessageField(typeof(ANC_READ_reply_tiger), 0)]
		public virtual byte ZERO_CROSSING_EXTRA_1 {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		[MessageField(typeof(ANC_READ_reply_tiger), 1)]
		public virtual byte ZERO_CROSSING_EXTRA_2 {
			get { return Body[DataIndex+1]; }
			set { Body[DataIndex+1] = value; }
		}
	
		public new static int DataIndex {
			// Shares its start offset N+12 with ANC_READ_reply_new, so the two classes read the
			// same byte under different names; the body here totals N+14.
			get { return ANC_READ_reply_ext.DataIndex + ANC_READ_reply_ext.DataLength; }
		}

		public new static int DataLength {
			get { return 2; }
		}

		/// <summary>
		/// Gives a indication if the length of the body is correct
		/// </summary>
		public override bool CorrectBodyLength {
			get { return this.Length == DataIndex + DataLength; }
		}	
	}
}
