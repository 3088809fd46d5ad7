/*
 * ShiftToSector takes a ushort sector index and chunks with relative addresses and returns an
 * SRecordChunk array.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISRecordChunkAddressShifter {

        SRecordChunk[] ShiftToSector (ushort sectorIdx, SRecordChunk[] chunksWithRelativeAddress);
    }
}
