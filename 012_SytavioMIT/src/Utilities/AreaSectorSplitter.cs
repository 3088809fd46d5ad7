/*
 * Breaks a memory area into per-sector pieces, each carrying its sector index, the area's bank,
 * and its part of the range converted to relative addresses.
 */
namespace Sytavio.MIT.Utilities
{
    using Sytavio.MIT.Interfaces.Advanced;
    using Sytavio.MIT.Interfaces.Utilities;
    using System;
    using System.Collections.Generic;

    internal class AreaSectorSplitter : IAreaSectorSplitter
    {
        private IRelativeAddressComputer computer;

        public AreaSectorSplitter (IRelativeAddressComputer computer)
        {
            this.computer = computer;
        }

        public SectorAreaPair[] SplitBySector (MemoryArea area)
        {
            List<SectorAreaPair> ret_val = new List<SectorAreaPair>();

            //Use startIdx as 32 bits yet
            uint startIdx = 0;
            uint sectorSize = computer.SectorSize;

            // Sectors are walked upward from address 0, and those ending before FirstAddress are
            // skipped. For example, sector size 0x1000 and area 0x0F00–0x2100 give sector 0 with
            // 0x0F00–0x0FFF, sector 1 with 0x1000–0x1FFF and sector 2 with 0x2000–0x2100, before
            // relative conversion.
            while (startIdx <= area.LastAddress)
            {
                uint endIdx = startIdx + sectorSize - 1;

                if (endIdx >= area.FirstAddress)
                {
                    SectorAreaPair tmp_pair = new SectorAreaPair();

                    //The cast is safe here, since the section sector will be 4KiB
                    tmp_pair.sector_idx = (ushort)(startIdx / sectorSize);
                    tmp_pair.area = new MemoryArea();
                    tmp_pair.area.Bank = area.Bank;
                    tmp_pair.area.FirstAddress = computer.ComputeRelativeAddress(Math.Max(startIdx, area.FirstAddress));
                    tmp_pair.area.LastAddress = computer.ComputeRelativeAddress(Math.Min(endIdx, area.LastAddress));

                    ret_val.Add(tmp_pair);
                }

                // Stops before startIdx would wrap past uint.MaxValue, so an area that reaches the
                // top of the address space still ends the loop.
                if (uint.MaxValue - startIdx <= sectorSize)
                    break;

                startIdx += sectorSize;
            }

            return ret_val.ToArray();
        }
    }
}
