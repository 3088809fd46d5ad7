using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    /// <summary>
    /// This class represent a pair sector - memory area
    /// </summary>
    public class SectorAreaPair{
        /// <summary>
        /// The sector to program
        /// </summary>
        public ushort sector_idx;
        
        /// <summary>
        /// The memory area to be programmed
        /// </summary>
        public MemoryArea area;
        
        /// <summary>
        /// A parameterless constructor leaves sector_idx at 0 and area null until they are
        /// assigned.
        /// </summary>
        public SectorAreaPair(){
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sector_idx">The sector to program</param>
        /// <param name="area">The memory area to be programmed</param>
        public SectorAreaPair(ushort sector_idx, MemoryArea area){
            // The sector index and the area are stored as given, with no check that the area lies
            // inside the sector.
            this.sector_idx = sector_idx;
            this.area = area;
        }
    }
}
