/*
 * Execute maps a MemoryArea array to an SRecordChunk array.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IRetrieveContents {

        SRecordChunk[] Execute (MemoryArea[] areasToRead);
    }
}
