/*
 * Memory request message. Three data bytes after the MacsMessage header carry an address, split
 * into two bytes, and a size. The default constructor stamps the MEMORY code with Request control.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	public class MEMORY_request : MacsMessage
	{
		public MEMORY_request(byte[] body)
			: base(body)
		{ }
		public MEMORY_request()
			: this(new byte[DataIndex + DataLength])
		{
			OperatingCode = (byte)FoodPreparation.OperatingCode.MEMORY;
			Control = (byte)ControlEnum.Request;
		}

		/// <summary>
		/// No combined address accessor exists, so callers set the two address bytes separately.
		/// </summary>
		[MessageField(typeof(MEMORY_request), 0)]
		public virtual byte ADDRESS_MSB
		{
			get { return Body[DataIndex]; }
			set { Body[DataIndex] = value; }
		}
		[MessageField(typeof(MEMORY_request), 1)]
		public virtual byte ADDRESS_LSB
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}
		/// <summary>
		/// SIZE is a single byte, so a request can ask for at most 255.
		/// </summary>
		[MessageField(typeof(MEMORY_request), 2)]
		public virtual byte SIZE
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		public new static int DataIndex
		{
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; }
		}

		public new static int DataLength
		{
			get { return 3; }
		}

		/// <summary>
		/// True only for exactly three data bytes after the header.
		/// </summary>
		public override bool CorrectBodyLength
		{
			get { return Length == DataIndex + DataLength; }
		}
	}
}
