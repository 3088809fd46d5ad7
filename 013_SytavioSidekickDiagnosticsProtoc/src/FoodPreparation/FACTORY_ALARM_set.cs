/*
 * Holds the 0x45 message with Control 0. Its one data byte after the MacsMessage block is an
 * action code, and the enum names only NULL and ERASE_ALARM_HISTORY.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation {

	public class FACTORY_ALARM_set : MacsMessage
	{
		public FACTORY_ALARM_set(byte[] body) : base(body) {}
		public FACTORY_ALARM_set() : this(new byte[DataIndex + DataLength]) {
			OperatingCode = 0x45;
			Control = 0;
		}
	
		/// <summary>
		/// ERASE_ALARM_HISTORY uses 0x0E, the same number that AlarmCode_Enum in the reply gives
		/// it.
		/// </summary>
		public enum Action_Enum : byte {
			NULL = 0x00,
			ERASE_ALARM_HISTORY = 0x0E,
		}
	
		[MessageField(typeof(FACTORY_ALARM_set), 0)]
		public virtual Action_Enum Action {
			get { return (Action_Enum) Body[DataIndex]; }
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
