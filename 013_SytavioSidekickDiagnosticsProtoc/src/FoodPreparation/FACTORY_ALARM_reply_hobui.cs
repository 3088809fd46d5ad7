/*
 * Extends the 0x45 reply with one byte after the four base data bytes and exposes it as a bit mask
 * of six zone flags. The mask object is created from Body in the byte-array constructor and kept
 * in m_AffectedZone. Reads and writes therefore go through the mask's properties, since
 * AffectedZone has no setter.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class FACTORY_ALARM_reply_hobui : FACTORY_ALARM_reply
	{
		private AffectedZone_Mask m_AffectedZone;
	
		public FACTORY_ALARM_reply_hobui(byte[] body) : base(body) {
			m_AffectedZone = new AffectedZone_Mask(Body);
		}
		/// <summary>
		/// Chaining to this(...) runs the byte-array constructor first, so m_AffectedZone exists
		/// before OperatingCode and Control are written.
		/// </summary>
		public FACTORY_ALARM_reply_hobui() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0x45;
			Control = 3;
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply_hobui), 0)]
		public virtual AffectedZone_Mask AffectedZone {
			// Returns the same mask instance on every read.
			get { return m_AffectedZone; }
		}

		#region AffectedZone type mask definition
		/// <summary>
		/// Zone1 to Zone6 use bits 0 to 5 of the byte selected by DataIndex as resolved in this
		/// nested type; bits 6 and 7 have no property.
		/// </summary>
		public class AffectedZone_Mask : BitInterpretation
		{
			public AffectedZone_Mask(byte[] contents) : base(contents) {}
		
			[MessageField(0)]
			public virtual bool Zone1 {
				get { return Contents.GetBit(DataIndex, 0); }
				set { Contents.SetBit(DataIndex, 0, value); }
			}

			[MessageField(1)]
			public virtual bool Zone2 {
				get { return Contents.GetBit(DataIndex, 1); }
				set { Contents.SetBit(DataIndex, 1, value); }
			}

			[MessageField(2)]
			public virtual bool Zone3 {
				get { return Contents.GetBit(DataIndex, 2); }
				set { Contents.SetBit(DataIndex, 2, value); }
			}

			[MessageField(3)]
			public virtual bool Zone4 {
				get { return Contents.GetBit(DataIndex, 3); }
				set { Contents.SetBit(DataIndex, 3, value); }
			}

			[MessageField(4)]
			public virtual bool Zone5 {
				get { return Contents.GetBit(DataIndex, 4); }
				set { Contents.SetBit(DataIndex, 4, value); }
			}

			[MessageField(5)]
			public virtual bool Zone6 {
				get { return Contents.GetBit(DataIndex, 5); }
				set { Contents.SetBit(DataIndex, 5, value); }
			}
		}
		#endregion

		public new static int DataIndex {
			// Starts at N+4, so the whole body is N+5 bytes.
			get { return FACTORY_ALARM_reply.DataIndex + FACTORY_ALARM_reply.DataLength; }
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
