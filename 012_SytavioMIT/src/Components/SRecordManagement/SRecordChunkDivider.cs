/*
 * Cuts an S-record's buffer into runs of contiguous filled bytes no longer than chunk_size, each
 * tagged with its absolute start address.
 */
using System;
using Sytavio.MIT.Interfaces.Advanced;
using System.Collections;

namespace Sytavio.MIT.Components.SRecordManagement
{
    using SRecord = global::Sytavio.RENBETIX.SRec.ISRecord;

    public class SRecordChunkDivider : ISRecordChunkDivider
    {
        private uint chunk_size;

        public  SRecordChunkDivider (uint chunk_size)
        {
            this.chunk_size = chunk_size;
        }

        /// <summary>
        /// Walks the buffer once, with idx as the buffer offset and laddress as MinAddress plus
        /// that offset. For example, chunk_size 4 with fill flags 1,1,1,1,1,1,0,1 gives chunks at
        /// MinAddress (4 bytes), MinAddress+4 (2 bytes) and MinAddress+7 (1 byte). A record with no
        /// memory locations yields an empty array.
        /// </summary>
        public SRecordChunk[] Divide (SRecord contents)
        {
            ArrayList chunks = new ArrayList();

            if (contents.MemoryLocations > 0)
            {
                uint idx = 0;
                uint laddress = contents.MinAddress;

                while (idx < contents.Buffer.Length)
                {
                    byte[] tmp = AllocateContents(contents, idx);
                    
                    if (tmp.Length > 0)
                    {
                        SRecordChunk new_chunk = new SRecordChunk();
                        new_chunk.StartAddress = laddress;
                        new_chunk.Contents = tmp;

                        //Sadly, Array.Copy () doesn't work here, so we must do the assignment individually:
                        for (int i = 0; i < new_chunk.Contents.Length; i++)
                        {
                            new_chunk.Contents[i] = contents.Buffer[idx];
                            idx++;
                            laddress++;
                        }

                        chunks.Add(new_chunk);
                    }
                    else
                    {
                        // An unfilled byte starts no chunk; stepping both counters together keeps
                        // the next chunk's address in line with its offset.
                        idx++;
                        laddress++;
                    }
                }
            }

            return chunks.ToArray(typeof(SRecordChunk)) as SRecordChunk[];
        }

        /// <summary>
        /// Only sizes the chunk: the length stops at the first unfilled byte or at chunk_size, and
        /// Divide copies the bytes in. A chunk_size of 0 always gives length 0, so no chunk is
        /// produced.
        /// </summary>
        private byte[] AllocateContents (SRecord contents, uint extraction_idx)
        {
            long length_to_retrieve = Math.Min(contents.Buffer.Length - extraction_idx, chunk_size);

            for (int j = 0; j < length_to_retrieve; j++)
            {
                if (contents.FillBuffer[extraction_idx + j] == 0) {
                    length_to_retrieve = j;
                    break;
                }
            }

            return new byte[length_to_retrieve];
        }
    }
}
