using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// Stand-in for wn_bin2wni.exe, the WriteNow image converter, which can't be had here. It takes the
// arguments 016's WriteNowProtocol passes (-filein <S-record> ... -fileout <image> ...), reads the
// S1/S2/S3 data records and writes the image the wn_comm stand-in programs: a 4-byte big-endian start
// address, then every byte from the lowest to the highest address (gaps filled with 0xFF). Like the
// real tool it prints nothing on success; an error is printed, which the caller takes as the failure.
static class Program
{
    static int Main(string[] args)
    {
        int i = Array.IndexOf(args, "-filein"), o = Array.IndexOf(args, "-fileout");
        if (i < 0 || o < 0 || i + 1 >= args.Length || o + 1 >= args.Length)
        {
            Console.Write("usage: wn_bin2wni -filein FILE -format SREC -generate -fileout FILE -format WNI");
            return 1;
        }
        try
        {
            var data = new SortedDictionary<uint, byte>();
            foreach (string line in File.ReadAllLines(args[i + 1]))
            {
                int width = line.Length > 3 && line[0] == 'S' ? line[1] - '0' + 1 : 0;
                if (width < 2 || width > 4) continue;
                int count = Convert.ToByte(line.Substring(2, 2), 16) - width - 1;
                uint address = Convert.ToUInt32(line.Substring(4, 2 * width), 16);
                for (int k = 0; k < count; k++)
                    data[address + (uint)k] = Convert.ToByte(line.Substring(4 + 2 * (width + k), 2), 16);
            }
            uint first = data.Keys.FirstOrDefault(), last = data.Keys.LastOrDefault();
            var image = new List<byte> { (byte)(first >> 24), (byte)(first >> 16), (byte)(first >> 8), (byte)first };
            for (uint a = first; data.Count > 0 && a <= last; a++)
                image.Add(data.TryGetValue(a, out byte b) ? b : (byte)0xFF);
            File.WriteAllBytes(args[o + 1], image.ToArray());
            return 0;
        }
        catch (Exception e)
        {
            Console.Write(e.Message);
            return 1;
        }
    }
}
