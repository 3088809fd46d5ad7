/*
 * Extends the 0x45 reply with two plain bytes, optional1 and optional2, after the four base data
 * bytes.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class FACTORY_ALARM_reply_ovenui : FACTORY_ALARM_reply
	{
		public FACTORY_ALARM_reply_ovenui(byte[] body) : base(body) {}
		public FACTORY_ALARM_reply_ovenui() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0x45;
			Control = 3;
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply_ovenui), 0)]
		public virtual byte optional1 {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply_ovenui), 1)]
		public virtual byte optional2 {
			get { return Body[DataIndex+1]; }
			set { Body[DataIndex+1] = value; }
		}
	
		public new static int DataIndex {
			// Starts at N+4, the offset the hobui reply uses for its zone byte. The total of N+6
			// bytes equals that of hobui_ext, so CorrectBodyLength on either class accepts a body
			// of that size.
			get { return FACTORY_ALARM_reply.DataIndex + FACTORY_ALARM_reply.DataLength; }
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
