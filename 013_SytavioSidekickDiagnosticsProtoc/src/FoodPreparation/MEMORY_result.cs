/*
 * Memory result message carrying a single status byte after the MacsMessage header, built with the
 * MEMORY code and MEMORYResult control.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class MEMORY_result : MacsMessage
	{
		public MEMORY_result(byte[] body)
			: base(body)
		{ }
		public MEMORY_result()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.MEMORY;
			Control = (byte)ControlEnum.MEMORYResult;
		}

		[MessageField(typeof(MEMORY_result), 0)]
		public virtual RESULT_Enum RESULT
		{
			get { return (RESULT_Enum)Body[DataIndex]; }
			set { Body[DataIndex] = (byte)value; }
		}

		public new static int DataIndex
		{
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
		}

		public new static int DataLength
		{
			get { return 1; }
		}

		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}



		/// <summary>
		/// Only 0 and 255 are named; every other byte value has no name.
		/// </summary>
		public enum RESULT_Enum : byte
		{
			SUCCESS = 0,
			FAILURE = 255
		}
	}
}
