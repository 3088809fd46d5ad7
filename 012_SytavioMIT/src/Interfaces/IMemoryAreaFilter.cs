/*
 * Exclude and Select each take a MemoryArea array and a params list of MemoryType, so the type
 * list may be empty.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {
    public interface IMemoryAreaFilter {

        MemoryArea[] Exclude (MemoryArea[] area_set, params MemoryType[] types_to_exclude);

        MemoryArea[] Select (MemoryArea[] area_set, params MemoryType[] types_to_include);
    }
}
