/*
 * Reads and writes bit ranges inside one byte of an array. The single-bit helpers call the range
 * helpers with equal start and end bits.
 */
using System.Diagnostics;
using System.Linq;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Utilities
{
    public static class ByteArrayExtensions
    {
        public static bool GetBit(this byte[] contents, int byteIndex, int bitIndex)
        {
            return GetMultiBit(contents, byteIndex, bitIndex, bitIndex) != 0;
        }

        public static void SetBit(this byte[] contents, int byteIndex, int bitIndex, bool bitValue)
        {
            SetMultiBit(contents, byteIndex, bitIndex, bitIndex, (byte) (bitValue?1:0));
        }

        public static byte GetMultiBit(this byte[] contents, int byteIndex, int bitIndexStart, int bitIndexEnd) //bit index from 0 to 7
        {
            Trace.Assert(byteIndex < contents.Length);
            Trace.Assert(bitIndexStart < 8);
            Trace.Assert(bitIndexEnd < 8);
            Trace.Assert(bitIndexStart <= bitIndexEnd);

            var val = contents[byteIndex];
            // Shifting left drops the bits above the range. Shifting right then drops the bits
            // below it. For 0xB4 and bits 2 to 4, the shifts give 0xA0 and then 5.
            val = (byte) (val << (7 - bitIndexEnd));
            val = (byte) (val >> (bitIndexStart + (7 - bitIndexEnd)));
            return val;
        }

        public static void SetMultiBit(this byte[] contents, int byteIndex, int bitIndexStart, int bitIndexEnd, byte val)
        {
            Trace.Assert(byteIndex < contents.Length);
            Trace.Assert(bitIndexStart < 8);
            Trace.Assert(bitIndexEnd < 8);
            Trace.Assert(bitIndexStart <= bitIndexEnd);

            // For bits 2 to 4 the mask is 0x1C.
            byte bitMask = 0;
            for (int i = bitIndexStart; i <= bitIndexEnd; ++i)
            {
                bitMask |= (byte)(1 << i);
            }
            var shiftedVal = (byte) (val << bitIndexStart);
            // The value has to fit inside the range. For example, 8 does not fit in bits 2 to 4,
            // because bit 5 would fall outside the mask.
            Trace.Assert((shiftedVal & bitMask) == shiftedVal);
            contents[byteIndex] &= (byte) ~bitMask;
            // First clearing the range and then ORing in the new bits leaves all other bits as
            // they were. For 0xFF with 5 written into bits 2 to 4, the result is 0xF7.
            contents[byteIndex] |= shiftedVal;
        }
    }
}
