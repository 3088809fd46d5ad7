/*
 * Split takes an ISRecord and an explicit uint sector size and returns a SectorContents array.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISRecordSectorSplitter {

        SectorContents[] Split (ISRecord srec, uint sector_size);
    }
}
