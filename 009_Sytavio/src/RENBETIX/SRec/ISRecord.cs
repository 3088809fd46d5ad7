/*
 * Contract for a loaded S-record image: loading text, optionally into a chosen bank, with a
 * ReturnCodes result, combining two images with Sum, and reading header bytes, address bounds,
 * entry point, counts, bank, byte buffers, source name and content, and the detected file format.
 */
using System;
using Sytavio.SRecord;

namespace Sytavio.RENBETIX.SRec
{
    public interface ISRecord
    {
        Motorola.ReturnCodes LoadData(String dataBuffer);
        Motorola.ReturnCodes LoadData(String dataBuffer, Motorola.BankInfo whichBank);
        ISRecord Sum(ISRecord other);
        String FirstModule { get; }
        Boolean BigEndian { get; }
        Boolean AddressBigEndian { get; }
        Byte[] RecordS0 { get; }
        UInt32 MinAddress { get; }
        UInt32 MaxAddress { get; }
        UInt32 ProgramEntry { get; }
        UInt32 DataRecords { get; }
        UInt32 MemoryLocations { get; }
        Byte MemoryBank { get; }
        Boolean Load { get; }
        VirtualByteArray Buffer { get; }
        VirtualByteArray FillBuffer { get; }
        String OriginalFileName { get; set; }
        String OriginalContent { get; set; }
        Motorola.SRecordFormatCodesEx FileType { get; }
    }
}
