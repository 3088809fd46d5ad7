/*
 * Reads back the contents of one sector, limited to the given memory areas, as chunks.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components
{
    public interface ISectorContentsRetriever
    {
        SRecordChunk[] Retrieve(ushort sector_idx, MemoryArea[] areas_to_read);
    }
}
