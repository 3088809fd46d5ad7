/*
 * Pairs a sector index with the memory areas inside that sector; the erasing executor passes both
 * fields to a sector eraser. The parameterless constructor leaves areas null and sector_idx at
 * zero.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class SectorAreaSet
    {
        public SectorAreaSet() { }
        public SectorAreaSet(ushort sector_idx, MemoryArea[] areas)
        {
            this.sector_idx = sector_idx;
            this.areas = areas;
        }
        public MemoryArea[] areas;
        public ushort sector_idx;
    }
}
