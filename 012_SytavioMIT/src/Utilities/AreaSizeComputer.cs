/*
 * Sums the inclusive sizes of the areas: 0x1000–0x1FFF plus 0x3000–0x3000 gives 0x1000 + 1 = 4097
 * bytes.
 */
using System.Collections.Generic;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using System.Linq;

namespace Sytavio.MIT.Utilities
{
    internal class AreaSizeComputer : IAreaSizeComputer
    {
        public uint Compute(IEnumerable<MemoryArea> areas)
        {
            return (uint)areas.Sum(a => a.LastAddress - a.FirstAddress + 1);
        }
    }
}
