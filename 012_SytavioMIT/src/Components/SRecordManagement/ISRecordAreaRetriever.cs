/*
 * Declares how MemoryArea arrays are obtained from an ISRecord, through Retrieve and
 * RetrieveOccupiedAreas, each with an overload that also takes a MemoryType.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.SRecordManagement {

    public interface ISRecordAreaRetriever {

        MemoryArea[] Retrieve(ISRecord srec);

        MemoryArea[] Retrieve(ISRecord srec, MemoryType mem_type);

        MemoryArea[] RetrieveOccupiedAreas(ISRecord srec);

        MemoryArea[] RetrieveOccupiedAreas(ISRecord srec, MemoryType mem_type);
    }
}
