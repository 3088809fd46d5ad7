/*
 * Produces a filled chunk that spans the given minimum and maximum address for one memory type.
 */
namespace Sytavio.MIT.Components.SRecordManagement
{
    using Interfaces.Advanced;
    using Interfaces.Utilities;

    public interface ISRecordAreaFiller
    {
        SRecordChunk GetFilledArea(uint min_addr, uint max_addr, MemoryType memoryType);
    }
}
