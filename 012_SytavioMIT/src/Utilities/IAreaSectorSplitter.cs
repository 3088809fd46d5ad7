using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    /// <summary>
    /// Produces sector-sized pieces of one memory area, each paired with its sector.
    /// </summary>
    public interface IAreaSectorSplitter
    {
        /// <summary>
        /// Splits area to contiguous chunks not exceeding sector size
        /// </summary>
        /// <param name="area">area to split into sectors</param>
        /// <returns>sectors contained in specified area</returns>
        SectorAreaPair[] SplitBySector(MemoryArea area);
    }
}
