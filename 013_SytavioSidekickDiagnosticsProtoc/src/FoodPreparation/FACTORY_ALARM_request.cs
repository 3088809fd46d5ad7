/*
 * Holds the 0x45 request with Control 2, carrying a single AlarmIndex byte after the MacsMessage
 * block; the replies use the same operating code with Control 3.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class FACTORY_ALARM_request : MacsMessage
	{
		public FACTORY_ALARM_request(byte[] body) : base(body) {}
		public FACTORY_ALARM_request() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0x45;
			Control = 2;
		}
	
		[MessageField(typeof(FACTORY_ALARM_request), 0)]
		public virtual byte AlarmIndex {
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
	
		public new static int DataIndex {
			// AlarmIndex sits at N, and the body is N+1 bytes.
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
