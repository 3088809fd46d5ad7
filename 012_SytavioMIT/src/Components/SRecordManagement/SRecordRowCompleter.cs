/*
 * Pads s-record data so that every written region covers whole rows of Mcu_MemoryBytesPerRow
 * bytes. The splitter yields contiguous chunks. Around each chunk the filler supplies padding from
 * the row start and up to the row end, or only up to the next chunk when both share a row.
 * Duplicate paddings are dropped, and the merger rebuilds one s-record of the original memory
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces;
using Sytavio.RENBETIX.SRec;

namespace Sytavio.MIT.Components.SRecordManagement
{
  public class SRecordRowCompleter : ISRecordRowCompleter
  {
    private ISettings settings;
    private ISRecordAreaFiller filler;
    private ISRecordChunkMerger merger;
    private ISRecordSplitter splitter; 
    private ILogger logger;

    public SRecordRowCompleter(ISettings settings, ISRecordSplitter splitter, ISRecordAreaFiller filler, ISRecordChunkMerger merger, ILogger logger)
    {
      this.settings = settings;
      this.splitter = splitter;
      this.filler = filler;
      this.merger = merger;
      this.logger = logger;
    }

    /// <summary>
    /// When completion is disabled, the original contents come back untouched. When it is enabled
    /// but the split yields no chunks, null is returned instead of an s-record.
    /// </summary>
    public ISRecord CompleteRows(ContentAndType typed_contents)
    {
      if (settings.Mcu_EnableRowCompleting)
      {
        logger.Log("Completing rows...");

        SRecordChunk[] new_chunks = GetAreasCoveringEntireRows(typed_contents);

        if (new_chunks.Length > 0)
          return merger.Merge(new_chunks, typed_contents.MemType);
        else
          return null;
      }

      logger.Log("Skipping row completion...");

      return typed_contents.Contents;
    }

    private SRecordChunk[] GetAreasCoveringEntireRows(ContentAndType typed_contents)
    {
      List<SRecordChunk> already_added_chunks = new List<SRecordChunk>();

      WarnAboutPossibleIssues(typed_contents);

      // Splitting the original srecord ...
      SRecordChunk[] chunks = splitter.Split(typed_contents.Contents);

      // For each chunk in the srecord ...
      for (int idx = 0; idx < chunks.Length; ++idx)
      {
        SRecordChunk chunk = chunks[idx];
        // At the first and last chunk the missing neighbour is null, which makes padding run to
        // the row boundary.
        SRecordChunk prev_chunk = (idx > 0 ? chunks[idx - 1] : null);
        SRecordChunk next_chunk = (idx + 1 < chunks.Length ? chunks[idx + 1] : null);

        // Getting the filling area before it (if needed) ...
        SRecordChunk chunk_before = GetFillingBefore(chunk, prev_chunk, typed_contents.MemType);

        if (chunk_before != null) // One filling area was needed and created ...
        {
          already_added_chunks.Add(chunk_before);
        }

        already_added_chunks.Add(chunk);

        // Getting the filling area after it (if needed) ...
        SRecordChunk chunk_after = GetFillingAfter(chunk, next_chunk, typed_contents.MemType);

        if (chunk_after != null) // One filling area was needed and created ...
        {
          already_added_chunks.Add(chunk_after);
        }
      }

      // The same gap can be produced twice. With 16-byte rows, a chunk ending at 0x0F followed by
      // one starting at 0x14 gets after-padding 0x10..0x13. The next chunk, whose neighbour ends
      // in an earlier row, then gets before-padding 0x10..0x13 as well.
      return FilterDuplicates(already_added_chunks).ToArray();
    }

    private List<SRecordChunk> FilterDuplicates(List<SRecordChunk> chunks)
    {
      List<SRecordChunk> filtered = new List<SRecordChunk>();

      foreach (SRecordChunk chunk in chunks)
      {
        // Comparing only with the last kept chunk is enough because both copies of a padding are
        // added next to each other.
        if (filtered.Count == 0 || filtered.Last().StartAddress != chunk.StartAddress)
        {
          filtered.Add(chunk);
        }
      }

      return filtered;
    }

    private void WarnAboutPossibleIssues(ContentAndType typed_contents)
    {
      if (typed_contents.MemType == MemoryType.FlashExternal)
      {
        logger.Log(LogLevel.Concise,
          "WARNING: Completing rows for an external flash srecord; this is not completely supported because " +
          "there's no specific value of 'MemoryBytePerRow' for external flash");
      }
    }
    
    private SRecordChunk GetFillingAfter(SRecordChunk chunk, SRecordChunk next_chunk, MemoryType mem_type)
    {
      uint chunk_end = EndAddress(chunk) + 1;
      uint fill_count = 0;

      if (next_chunk == null || 
        ((null != next_chunk) && (RowIndex(chunk_end) < RowIndex(next_chunk.StartAddress))))
      {
        if (chunk_end % settings.Mcu_MemoryBytesPerRow != 0)
        {
          // chunk_end is the first address past the chunk. With 16-byte rows, a chunk at
          // 0x00..0x09 gives chunk_end 0x0A and 10 % 16 = 10, so 6 bytes pad 0x0A..0x0F; an end
          // already on a row boundary needs none.
          fill_count = settings.Mcu_MemoryBytesPerRow - (chunk_end % settings.Mcu_MemoryBytesPerRow);
        }
      }
      else
      {
        // The asserts check that the next chunk starts in the same row and not before chunk_end;
        // padding then fills exactly the gap up to it.
        System.Diagnostics.Trace.Assert(RowIndex(chunk_end) == RowIndex(next_chunk.StartAddress));
        System.Diagnostics.Trace.Assert(chunk_end <= next_chunk.StartAddress);

        fill_count = next_chunk.StartAddress - chunk_end;
      }

      if (fill_count > 0)
      {
        return filler.GetFilledArea((uint)chunk_end, (uint)(chunk_end + fill_count - 1 /* +fill_count is exclusive */), mem_type);
      }

      return null;
    }

    private SRecordChunk GetFillingBefore(SRecordChunk chunk, SRecordChunk prev_chunk, MemoryType mem_type)
    {
      uint fill_count = 0;

      if (prev_chunk == null || 
        ((prev_chunk != null) 
          && (RowIndex(EndAddress(prev_chunk)) < RowIndex(chunk.StartAddress))))
      {
        // With 16-byte rows, a chunk starting at 0x13 whose neighbour ends in an earlier row gets
        // 0x13 % 16 = 3 bytes of padding at 0x10..0x12.
        fill_count = chunk.StartAddress % settings.Mcu_MemoryBytesPerRow;
      }

      if (fill_count > 0)
      {
        return filler.GetFilledArea(chunk.StartAddress - fill_count, chunk.StartAddress - 1, mem_type);
      }

      return null;
    }

    private uint RowIndex(uint address)
    {
      return address / settings.Mcu_MemoryBytesPerRow;
    }

    private static uint EndAddress(SRecordChunk chunk)
    {
      return chunk.StartAddress + Convert.ToUInt32(chunk.Contents.Length) - 1;
    }
  }
}
