namespace Sytavio.MIT.Interfaces.Advanced
{
    /// <summary>
    /// Useful to represent a sector on memory maps
    /// </summary>
    public struct SectorInfo
    {
        /// <summary>
        /// Public mutable fields: a copy of the struct does not share changes with the original.
        /// </summary>
        public uint index;
        public uint start;
        /// <summary>
        /// Nothing here checks that start is at most end or that size matches end - start (+1).
        /// </summary>
        public uint end;
        public uint size;

        public SectorInfo(uint index, uint start, uint end, uint size)
        {
            this.index = index;
            this.start = start;
            this.end = end;
            this.size = size;
        }
    }
}
