namespace Sytavio.Bridge.Devices.FlashRunner
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) computed with a precalculated table.
    /// </summary>
    public static class CRC32
    {
        private static readonly uint[] Table = BuildTable();

        private static uint[] BuildTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        /// <summary>
        /// CRC of ui32Length bytes of data from ui32Start, continuing from the CRC ui32Initial
        /// (0 to start a new one). The result is returned most significant byte first.
        /// </summary>
        public static byte[] CHKSum_CheckAreaCRC32_PreCalc_BA(byte[] data, uint ui32Start, uint ui32Length, uint ui32Initial)
        {
            uint crc = ~ui32Initial;
            for (uint i = ui32Start; i < ui32Start + ui32Length; i++)
                crc = Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            crc = ~crc;
            return new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }
    }
}
