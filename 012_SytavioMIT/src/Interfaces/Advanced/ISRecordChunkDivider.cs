/*
 * Divide turns one ISRecord into an SRecordChunk array.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {
    public interface ISRecordChunkDivider {

        SRecordChunk[] Divide (ISRecord contents);
    }
}
