/*
 * Describes where an s-record's data lies as memory areas. Retrieve returns a single area from the
 * record's minimum to its maximum address, gaps included. RetrieveOccupiedAreas walks the fill
 * buffer and returns one area per run of filled cells, each offset by MinAddress.
 */
using System.Collections.Generic;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.SRecordManagement
{
    public class SRecordAreaRetriever : ISRecordAreaRetriever
    {
        public MemoryArea[] Retrieve(ISRecord srec, MemoryType mem_type)
        {
            return new MemoryArea[] { new MemoryArea(srec.MinAddress, srec.MaxAddress, mem_type) };
        }

        public MemoryArea[] RetrieveOccupiedAreas(ISRecord srec, MemoryType mem_type)
        {
            List<MemoryArea> result = new List<MemoryArea>();
            if (srec.FillBuffer != null)
            {
                int buffer_index = 0;
                while (buffer_index < srec.FillBuffer.Length)
                {
                    // With MinAddress 0x100 and cells free, filled, filled, free, filled, the
                    // first pass finds indexes 1 to 2, giving area 0x101–0x102. The next pass
                    // starts at 3 and gives area 0x104–0x104.
                    int start_index = this.FindFirstFilledLocation(srec.FillBuffer.ToArray(), buffer_index);
                    int end_index = this.FindLastFilledLocation(srec.FillBuffer.ToArray(), start_index);

                    // If the first location is not filled, the following must be discarded
                    if (srec.FillBuffer[start_index] != 0)
                        result.Add(new MemoryArea((uint)(srec.MinAddress + start_index), 
                                                  (uint)(srec.MinAddress + end_index), 
                                                  mem_type));
                    buffer_index = end_index + 1;   // Start looking from the next location
                }
            }

            return result.ToArray();
        }

        public MemoryArea[] Retrieve(ISRecord srec)
        {
            // The literal 0 converts to any enum type, so this passes the MemoryType whose value
            // is zero.
            return Retrieve(srec, 0);
        }

        public MemoryArea[] RetrieveOccupiedAreas(ISRecord srec)
        {
            return RetrieveOccupiedAreas(srec, 0);
        }

        private int FindLastFilledLocation(byte[] fill_buffer, int start_index)
        {
            int i = start_index;
            while (i + 1 < fill_buffer.Length && fill_buffer[i + 1] == (int)CellFilling.Filled) i++;  // Checking boundaries
            return i;
        }

        private int FindFirstFilledLocation(byte[] fill_buffer, int start_index)
        {
            int i = start_index;
            while (i + 1 < fill_buffer.Length && fill_buffer[i] == (int)CellFilling.Free) i++;  // Checking boundaries
            return i;
        }
    }
}
