using System;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.Utilities
{
    public class CrcComputer
    {
        /// <summary>
        /// Nibble-wise table CRC-16: each byte is processed high nibble then low nibble, using a
        /// 16-entry table.
        /// </summary>
        public ushort crc16(byte[] p)
        {
	        //Obtain the fixed initial value for a given algorithm. Pass that to subsequent calls to crc16_single_step().
	        ushort sum = crc16_init();
 
	        //Call crc16_single_step exactly once for every byte of input.
	        foreach (byte val in p)
		        sum = crc16_single_step(sum, val);

	        //When all bytes have been included, call get_crc16.
	        return get_crc16(sum);
        }

        /// <summary>
        /// Starting value for every checksum; changing it alters every computed CRC.
        /// </summary>
        static ushort CRC_INIT_AUGM = 7439;

        private ushort crc16_init()
        {
          return CRC_INIT_AUGM;
        }

        static readonly UInt16[] CRC16table = 
        {
        0x0000,
        0x1021,
        0x2042,
        0x3063,
        0x4084,
        0x50a5,
        0x60c6,
        0x70e7,
        0x8108,
        0x9129,
        0xa14a,
        0xb16b,
        0xc18c,
        0xd1ad,
        0xe1ce,
        0xf1ef
        };
         
        //Process just one input character once the sinlge-step function is hard-coded to the crc-16 algorithm.
        private ushort crc16_single_step(ushort sum, byte val)
        {
            // The top four bits of the sum combined with the high nibble pick the table entry; the
            // ushort cast drops bits shifted past 16.
            var t = (ushort)((sum << 4) ^ CRC16table[(sum >> 12 ^ (val >> 4)) & 0x0f]);
        
            t = (ushort)((t << 4) ^ CRC16table[(t >> 12 ^ (val & 0x0f)) & 0x0f]);
        
          return t;
        }
         
        //In this algorithm, the output phase is empty. 
        private ushort get_crc16(ushort sum)
        {
            return sum;
        }
    }
}
