/*
 * Exposes a read-only sector size and methods that take and return the same types: SectorAreaSet
 * arrays before erasing, SectorContents arrays before programming, and SRecordChunk arrays with a
 * sector index.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IFirstEraseLastWriteMemoryPreparer {

        uint SectorSize {get;}

        SectorAreaSet[] PrepareForErasing (SectorAreaSet[] areas);

        SectorContents[] PrepareForProgramming (SectorContents[] contents);

        SRecordChunk[] PrepareForProgramming (SRecordChunk[] chunks, uint sectorIndex);
    }
}
