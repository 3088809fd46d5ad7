/*
 * Combines separate s-record chunks into one s-record for a memory type. Empty chunks are dropped
 * and the rest are sorted by start address. Each chunk's bytes are then appended to a contents
 * buffer and to a parallel fill buffer marked Filled, with zero bytes added to both for every gap
 * between chunks. The factory builds the result at the lowest start address, and Merge returns
 * null when no non-empty chunk remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.RENBETIX.SRec;
using Sytavio.SRecord;
using ISRecordFactory = Sytavio.MIT.Interfaces.Advanced.ISRecordFactory;

namespace Sytavio.MIT.Components.SRecordManagement
{
    public class SRecordChunkMerger : ISRecordChunkMerger
    {
        ISRecordFactory factory;

        public SRecordChunkMerger(ISRecordFactory factory)
        {
            this.factory = factory;
        }

        public ISRecord Merge(SRecordChunk[] chunks_to_merge, MemoryType mem_type)
        {
            ISRecord result = null;
            SRecordChunk[] sorted_contents = this.FilterEmptyChunksAndReorderByStartAddress(chunks_to_merge);

            if (sorted_contents.Length > 0)
            {
                VirtualByteArray buffer = new VirtualByteArray(0, 0);
                VirtualByteArray fill_buffer = new VirtualByteArray(0, 0);
                for (int i = 0; i < sorted_contents.Length; ++i)
                {
                    buffer.Push(sorted_contents[i].Contents);
                    fill_buffer.Push(this.CreateFillArray(Convert.ToUInt32(sorted_contents[i].Contents.Length)).ToArray());
                    // Take chunks at 0x1000 with length 4 and at 0x1008 with length 2. The buffer
                    // becomes 4 data bytes, 4 zero bytes and 2 data bytes, while the fill buffer
                    // holds 4 Filled, 4 zeros and 2 Filled.
                    if (i + 1 < sorted_contents.Length)
                        // There is at least another area not processed 
                        this.EnqueEmptyContentsBetweenAreas(buffer, fill_buffer, sorted_contents[i], sorted_contents[i + 1]);
                }
                // The first sorted chunk supplies the base address because the buffers are built
                // from the lowest address upward.
                result = this.factory.InstantiateSRecord((byte)mem_type, sorted_contents[0].StartAddress, buffer, fill_buffer);
            }

            return result;
        }

        private SRecordChunk[] FilterEmptyChunksAndReorderByStartAddress(SRecordChunk[] chunks_to_merge)
        {
            return this.OrderChunksByStartAddress(this.FilterEmptyChunks(chunks_to_merge));
        }

        private static int CompareChunksByStartAddress(SRecordChunk c1, SRecordChunk c2)
        {
            // Two chunks with the same start address end up next to each other. Both are
            // non-empty, so the overlap check between them then throws.
            if (c1.StartAddress > c2.StartAddress)
                return 1;
            else if (c1.StartAddress == c2.StartAddress)
                return 0;
            else
                return -1;
        }

        private SRecordChunk[] OrderChunksByStartAddress(SRecordChunk[] chunks_to_order)
        {
            List<SRecordChunk> list = new List<SRecordChunk>(chunks_to_order);
            list.Sort(SRecordChunkMerger.CompareChunksByStartAddress);
            return list.ToArray();
        }

        private SRecordChunk[] FilterEmptyChunks(SRecordChunk[] areas_to_merge)
        {
            List<SRecordChunk> result = new List<SRecordChunk>();
            foreach (SRecordChunk area in areas_to_merge)
            {
                if (area.Contents.Length > 0) result.Add(area);
            }
            return result.ToArray();
        }

        private void EnqueEmptyContentsBetweenAreas(VirtualByteArray buffer, VirtualByteArray fill_buffer, SRecordChunk area, SRecordChunk next_area)
        {
            uint gap_start_address = area.StartAddress + Convert.ToUInt32(area.Contents.Length);

            // A chunk at 0x1000 with length 0x10 has its gap start at 0x1010, so a following chunk
            // at 0x100C is rejected. A chunk starting exactly at 0x1010 gives a gap of length 0,
            // and nothing is inserted.
            if (gap_start_address > next_area.StartAddress)
                throw new ArgumentException(string.Format("Tried to merge overlapping s-record chunks: " + 
                    "chunk starting at 0x{0:X4} with length {1} and chunk starting at 0x{2:X4} with length {3}", 
                    area.StartAddress, area.Contents.Length, next_area.StartAddress, next_area.Contents.Length));

            uint gap_length = next_area.StartAddress - gap_start_address;
            if (gap_length > 0)
            {
                buffer.Push(this.CreateArray(gap_length, 0x00).ToArray());
                // Gap cells in the fill buffer are 0x00 rather than Filled, so they can be told
                // apart from chunk bytes.
                byte[] fill = this.CreateArray(gap_length, 0x00);
                fill_buffer.Push(fill);
            }
        }

        private IEnumerable<byte> CreateFillArray(uint size)
        {
            return this.CreateArray(size, (int)CellFilling.Filled);
        }

        private byte[] CreateArray(uint size, byte char_to_fill)
        {
            byte[] result = new byte[size];
            for (int i = 0; i < result.Length; ++i)
                result[i] = char_to_fill;
            return result;
        }
    }
}
