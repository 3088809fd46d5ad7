/*
 * Split turns one ISRecord into an SRecordChunk array and, unlike ISRecordSectorSplitter, takes no
 * sector size.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISRecordSplitter {
        SRecordChunk[] Split (ISRecord srec);
    }
}
