/*
 * Appends a two-byte CRC trailer to the FACTORY_TEST_LOAD_set data and keeps it current.
 * RefreshCrc hashes a four-byte header (a fixed lead byte, Destination, Source, body length) plus
 * every body byte except the last two, then stores the 16-bit result in those last two bytes.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using System;
	using System.Linq;
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs.Utilities;
	
	public class FACTORY_TEST_LOAD_set_induction: FACTORY_TEST_LOAD_set
	{		
		public FACTORY_TEST_LOAD_set_induction(Byte[] body) : base(body) {}

		/// <summary>
		/// Chains to the byte[] constructor rather than the parent's parameterless one, so the
		/// codes are set here; the buffer spans the parent data plus the two CRC bytes.
		/// </summary>
		public FACTORY_TEST_LOAD_set_induction(): this (new Byte[DataIndex + DataLength])
		{
			OperatingCode = 0x42;
			Control = 0x00;
		}	

		[MessageField(typeof(FACTORY_TEST_LOAD_set_induction),0)]
		public virtual byte CRC1
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(FACTORY_TEST_LOAD_set_induction),1)]
		public virtual byte CRC2
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}


		public static new int DataIndex 
		{ 
			get { return FACTORY_TEST_LOAD_set.DataIndex + FACTORY_TEST_LOAD_set.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x02; }
		}

		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

		/// <summary>
		/// Declared with new, so it runs only through a reference typed as this class; it returns
		/// true when the stored bytes differed and were overwritten.
		/// </summary>
		new public bool RefreshCrc()
		{
			bool isCrcFailing = false;

			//build message target
			var messageTarget = Body.Take(this.Body.Length - 2).ToArray();
			
			var payload = new Byte[4 + messageTarget.Length];
			payload[0] = 0xC9;
			payload[1] = this.Destination;
			payload[2] = this.Source;
			// The cast wraps lengths above 255, so 260 becomes 4; a 10-byte body gives a 12-byte
			// payload with 10 here.
			payload[3] = (byte)this.Body.Length;			
			for (int i=4; i<payload.Length; i++)
			{
				payload[i] = messageTarget[i-4];
			}
			CrcComputer crc = new CrcComputer();
			UInt16 tmpCrc = crc.crc16(payload);
			// High byte goes to the second-to-last body byte (CRC1 when the length is correct),
			// low byte to the last: 0x1234 gives 0x12 then 0x34.
			byte crc1 = (byte)(tmpCrc >> 8);
			byte crc2 = (byte)(tmpCrc & 0x00FF);
			if (this.Body[this.Body.Length-2] != crc1 || this.Body[this.Body.Length-1] != crc2)
			{
				this.Body[this.Body.Length-2] = crc1;
				this.Body[this.Body.Length-1] = crc2;
				isCrcFailing = true;
			}
			return isCrcFailing;
		}
	}
}
