/*
 * Adds a second flag byte after the hobui zone byte and wraps it in a mask with three power-fail
 * flags: ChildLock, DemoMode and BeepActive. Construction runs the hobui constructor first, which
 * builds the zone mask, and then builds this mask from Body.
 */
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {
	public class FACTORY_ALARM_reply_hobui_ext : FACTORY_ALARM_reply_hobui
	{
		private PowerFailData_Mask m_PowerFailData;
	
		public FACTORY_ALARM_reply_hobui_ext(byte[] body) : base(body) {
			m_PowerFailData = new PowerFailData_Mask(Body);
		}
		public FACTORY_ALARM_reply_hobui_ext() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0x45;
			Control = 3;
		}
	
		[MessageField(typeof(FACTORY_ALARM_reply_hobui_ext), 0)]
		public virtual PowerFailData_Mask PowerFailData {
			get { return m_PowerFailData; }
		}

		#region PowerFailData type mask definition
		/// <summary>
		/// Maps only bits 0 to 2 of the selected byte; each MessageField number equals its bit
		/// number.
		/// </summary>
		public class PowerFailData_Mask : BitInterpretation
		{
			public PowerFailData_Mask(byte[] contents) : base(contents) {}
		
			[MessageField(0)]
			public virtual bool ChildLock {
				get { return Contents.GetBit(DataIndex, 0); }
				set { Contents.SetBit(DataIndex, 0, value); }
			}

			[MessageField(1)]
			public virtual bool DemoMode {
				get { return Contents.GetBit(DataIndex, 1); }
				set { Contents.SetBit(DataIndex, 1, value); }
			}

			[MessageField(2)]
			public virtual bool BeepActive {
				get { return Contents.GetBit(DataIndex, 2); }
				set { Contents.SetBit(DataIndex, 2, value); }
			}
		}
		#endregion

		public new static int DataIndex {
			// Lies at N+5, right after the hobui byte at N+4, which gives a body of N+6 bytes.
			get { return FACTORY_ALARM_reply_hobui.DataIndex + FACTORY_ALARM_reply_hobui.DataLength; }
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
