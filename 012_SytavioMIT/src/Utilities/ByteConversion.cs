/*
 * Converts unsigned numbers to byte arrays and back in the byte order fixed at construction, and
 * formats byte arrays for logs. A number is first turned into four big-endian bytes, trimmed with
 * SelectBytes and reversed for little-endian.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace Sytavio.MIT.Utilities
{
  /// <summary>
  /// ByteConversion offers method for getting a byte array from a number and 
  /// method for selecting sub-arrays of byte-arrays.
  /// </summary>
  public class ByteConversion
  {
    private readonly Endiannes endiannnes;

    public ByteConversion(Endiannes endiannnes)
    {
      this.endiannnes = endiannnes;
    }

    public byte[] GetBytes(uint number)
    {
      // BitConverter gives four bytes for a uint, so this overload always returns four.
      return GetBytes(number, GetBytesBigEndian(number).Length);
    }

    /// <summary>
    /// A positive byte_count keeps the most significant bytes and a negative one the least
    /// significant. For 0x12345678, -2 gives 56 78 big-endian and 78 56 little-endian, while 2
    /// gives 12 34.
    /// </summary>
    public byte[] GetBytes(uint number, int byte_count)
    {
      byte[] bytes_bigendian = GetBytesBigEndian(number);

      switch (endiannnes)
      {
        case Endiannes.BigEndian:
          return SelectBytes(bytes_bigendian, byte_count);

        case Endiannes.LittleEndian:
          return Reverse(SelectBytes(bytes_bigendian, byte_count));
      }

      System.Diagnostics.Trace.Fail("Not supported endiannes");
      return new byte[0];
    }

    public byte[] Reverse(byte[] byte_array)
    {
      byte[] reversed = new byte[byte_array.Length];

      for (int start = 0; start < reversed.Length; start++)
      {
        reversed[start] = byte_array[byte_array.Length - start - 1];
      }

      return reversed;
    }

    public byte[] SelectBytes(byte[] byte_array, int byte_count)
    {
      byte[] selected = new byte[Math.Abs(byte_count)];

      if (byte_count >= 0)
      {
        for (int ii = 0; ii < selected.Length; ii++)
        {
          selected[ii] = byte_array[ii];
        }
      }
      else
      {
        for (int ii = 0; ii < selected.Length; ii++)
        {
          selected[ii] = byte_array[byte_array.Length + byte_count + ii];
        }
      }

      return selected;
    }

    public string GetString(byte[] array)
    {
      StringBuilder sb = new StringBuilder();

      sb.Append("[");
      if (array.Length > 0)
      {
        foreach (byte ch in array)
        {
          sb.AppendFormat(" 0x{0:X2},", ch);
        }

        // Drops the trailing comma, so {1, 2} prints "[ 0x01, 0x02 ]" and an empty array prints
        // "[]".
        sb.Remove(sb.Length - 1, 1);
        sb.Append(" ]");
      }
      else
        sb.Append("]");

      return sb.ToString();
    }

    private byte[] GetBytesBigEndian(uint number)
    {
      // Reversing BitConverter output yields big-endian order on a little-endian host.
      return Reverse(BitConverter.GetBytes(number));
    }

    public int? GetNumber(byte[] bytes)
    {
      int? pr = null;
      // Bytes are consumed least significant first, so 01 02 reads as 258 big-endian and 513
      // little-endian. An empty array gives null.
      if (bytes.Length > 0)
      {
        pr = 0;
        int weight = 1;
        foreach (byte b in
          endiannnes == Endiannes.BigEndian ? bytes.Reverse() : bytes)
        {
          pr += b * weight;
          weight = weight * 256;
        }
      }
      return pr;
    }
  }
}
