using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Utilities
{
    /// <summary>
    /// Splits buffer into sections to avoid data duplication in memory when
    /// passing various buffers.
    /// </summary>
    public interface IBufferSectorSplitter
    {
        /// <summary>
        /// Splits specified buffer of bytes to sections
        /// </summary>
        /// <param name="address">address from which to look for data</param>
        /// <param name="buffer">buffer with data to split</param>
        /// <param name="sector_size">sector size from the beginning of buffer
        /// to split the data</param>
        SectorContents[] Split(uint address, byte[] buffer, uint sector_size);
    }
}
