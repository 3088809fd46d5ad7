/*
 * Merge takes an SRecordChunk array and a MemoryType and returns a single ISRecord.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISRecordChunkMerger {

        ISRecord Merge (SRecordChunk[] all_chunks, MemoryType memoryType);
    }
}
