/*
 * Converts between absolute addresses and offsets within fixed-size sectors: with size 0x800,
 * absolute 0x1834 gives relative 0x34, and sector 3 with relative 0x34 gives back 0x1834.
 */
using System;
using System.Diagnostics;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Utilities
{
    public class RelativeAddressComputer : IRelativeAddressComputer
    {
        private readonly uint sector_size;
        public RelativeAddressComputer(uint sector_size)
        {
            this.sector_size = sector_size;
        }

        public uint ComputeRelativeAddress(uint absolute_address)
        {
            Trace.Assert(SectorSize != 0);
            return absolute_address % SectorSize;
        }

        public uint ComputeAbsoluteAddress(ushort sector, uint relative_address) 
        {
            // With a sector size of 0, every relative address fails this check, so the call
            // throws.
            if (relative_address >= SectorSize)
                throw new ArgumentException("Impossible to compute absolute address if relative address is greater than sector size.");  
            return sector * SectorSize + relative_address;
        }

        public uint SectorSize { get { return sector_size; } }
    }
}
