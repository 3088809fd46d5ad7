/*
 * Cuts an s-record into chunks of consecutive present bytes. FillBuffer marks each present byte
 * with 0x01 and runs parallel to Buffer, so both must have equal length. Every maximal run of 0x01
 * becomes a chunk whose address is MinAddress plus the run's index. Example: fill bytes 0,1,1,0,1
 * with MinAddress 0x100 give chunks at 0x101 (two bytes) and 0x104 (one byte).
 */
using System;
using System.Collections;

using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.SRecord;

namespace Sytavio.MIT.Components.SRecordManagement
{
  public class SRecordSplitter : ISRecordSplitter
  {
    public SRecordChunk[] Split(ISRecord srec)
    {
      if (srec.Buffer.Length != srec.FillBuffer.Length)
      {
        throw new SRecordSplitterException(string.Format(
          "Failure: Impossible to split the provided s-record because the buffer has length {0} whereas the fill_buffer has length {1}.",
            srec.Buffer.Length, srec.FillBuffer.Length));
      }

      ArrayList chunks = new ArrayList();

      uint idx = 0;
      while (idx < srec.Buffer.Length)
      {
        uint area_start = FindNextAreaStart(idx, srec.FillBuffer);

        byte[] area_data = RetrieveNextAreaContents(area_start, srec.Buffer, srec.FillBuffer);

        // An empty run means no 0x01 remains after idx, which ends the loop.
        if (area_data.Length == 0)
          break;

        chunks.Add(new SRecordChunk(srec.MinAddress + area_start, area_data));

        idx = area_start + Convert.ToUInt32(area_data.Length);
      }

      return chunks.ToArray(typeof(SRecordChunk)) as SRecordChunk[];
    }

    private uint FindNextAreaStart(uint idx, VirtualByteArray fill_buffer)
    {
      uint area_start = idx;

      while ((area_start < fill_buffer.Length) && (fill_buffer[area_start] != 0x01)) area_start++;

      return area_start;
    }

    private byte[] RetrieveNextAreaContents(uint area_start_idx, VirtualByteArray buffer, VirtualByteArray fill_buffer)
    {
      uint area_end = area_start_idx;

      while ((area_end < fill_buffer.Length) && (fill_buffer[area_end] == 0x01)) area_end++;

      byte[] data = new byte[area_end - area_start_idx];
      for (int idx = 0; idx < data.Length; idx++)
      {
        data[idx] = buffer[area_start_idx + idx];
      }
      return data;
    }
  }

  /// <summary>
  /// Raised for the buffer length mismatch checked in Split.
  /// </summary>
  public class SRecordSplitterException : MITException
  {
    public SRecordSplitterException(string msg) : base(msg)
    { }
  }

}
