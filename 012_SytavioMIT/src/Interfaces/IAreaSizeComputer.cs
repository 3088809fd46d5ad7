/*
 * Internal, since it has no access modifier; Compute reduces any IEnumerable of MemoryArea to a
 * uint.
 */
using System.Collections.Generic;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    interface IAreaSizeComputer {

        uint Compute (IEnumerable<MemoryArea> areas);
    }
}
