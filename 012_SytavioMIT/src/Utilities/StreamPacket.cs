/*
 * Encodes one packet. A data packet is [length][address high][address low][data…][checksum], and
 * an end packet is [length][end byte][checksum]. The length byte counts the bytes after itself,
 * and the checksum is the XOR of every preceding byte.
 */
using System;
using System.Collections;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Utilities
{
	public class StreamPacket : IStreamPacket
	{
		public const uint ENVELOPE_SIZE = 4;

		const uint LENGTH_FIELD_SIZE = 1;
		const uint ADDRESS_FIELD_SIZE = 2;
		const uint CHECKSUM_FIELD_SIZE = 1;
		const uint END_FIELD_SIZE = 1;

		uint address;

		byte[] data;
		
		byte stream_end_byte;
		
		private byte Size 
		{
			get 
			{
				if (data == null)
				{
					return Convert.ToByte (LENGTH_FIELD_SIZE + END_FIELD_SIZE + CHECKSUM_FIELD_SIZE);
				}
				else
				{
                    // Example: 8 data bytes give a Size of 12 and a length byte of 11.
                    return (byte) (data.Length + LENGTH_FIELD_SIZE + ADDRESS_FIELD_SIZE + CHECKSUM_FIELD_SIZE);
				}
			}
		}
		
		public byte[] Encoding 
		{
			get
			{
				byte[] encoding = new byte[Size];
				
				encoding[LENGTH_FIELD_SIZE - 1] = (byte) (Size-LENGTH_FIELD_SIZE);
				
				if (data == null)
				{
					encoding[1] = stream_end_byte;
				}
				else
				{
					// On a little-endian host these are bits 8–15 and then bits 0–7, so the
					// address goes high byte first and bits above 15 are dropped.
					encoding[1] = BitConverter.GetBytes (address)[1];
					encoding[2] = BitConverter.GetBytes (address)[0];
					data.CopyTo (encoding, 3);
				}
				
				byte checksum = 0;
				
				// For example, the end packet [0x02, 0x04] gets the checksum 0x02 ^ 0x04 = 0x06.
				for (int index=0; index < Size-1; checksum ^= encoding[index++]);
				
				encoding[Size-1] = checksum;
				
				return encoding;
			}
		}
		
		public StreamPacket (uint address, byte[] data)
		{
			this.data = data;
			this.address = address;
			this.stream_end_byte = 0xFF;
		}
		
		public StreamPacket (byte stream_end_byte)
		{
			this.data = null;
			this.address = 0;
			this.stream_end_byte = stream_end_byte;
		}
		
		public void CopyTo (ArrayList list)
		{
			byte[] encoding = this.Encoding;
			
			for (int index = 0; index < encoding.Length; index++)
			{
				list.Add (encoding[index]);
			}
		}
	}
}
