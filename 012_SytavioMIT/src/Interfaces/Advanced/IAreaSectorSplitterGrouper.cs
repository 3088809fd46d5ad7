/*
 * Group turns a flat MemoryArea array into an array of SectorAreaSet values.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IAreaSectorSplitterGrouper {

        SectorAreaSet[] Group (MemoryArea[] areas);
    }
}
