using System.IO;
using System.Linq;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.SRec;
using Xunit;

namespace Sytavio.SRecord.Tests
{
    public class SRecordTests
    {
        // S0 header, data at 0x1000-0x1007 and 0x1008-0x100B, S9 end record.
        const string File19 = "S007000054455354B8\nS10B10000102030405060708C0\nS1071008AABBCCDDD2\nS9031000EC\n";

        /// <summary>
        /// Fails the test at once unless the text parses, so the Sum test below always starts from
        /// two loaded images.
        /// </summary>
        static ISRecord Load(string text)
        {
            var srec = new SimpleSRecord();
            Assert.Equal(ReturnCodes.READ_DATA_OK, srec.LoadData(text));
            return srec;
        }

        [Fact]
        public void ReadsIntoBanksAndWritesBack()
        {
            // Single() also asserts that this file yields exactly one image.
            var srec = Factories.SRecordFactory.Load(File19).Single();
            Assert.Equal(0x1000u, srec.MinAddress);
            Assert.Equal(0x100Bu, srec.MaxAddress);
            // The two data records are contiguous (0x1000-0x1007, then 0x1008-0x100B), so the
            // buffer holds no fill bytes between them.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 0xAA, 0xBB, 0xCC, 0xDD }, srec.Buffer.ToArray());

            string path = Path.GetTempFileName();
            Assert.Equal(ReturnCodes.WRITE_DATA_OK,
                MotorolaAPI.WriteMotorolaFileEx(path, srec.MinAddress, srec.MaxAddress, srec.Buffer, srec.FillBuffer, "TEST", 0, 0, 0, false));

            ReturnCodes code;
            var back = Factories.SRecordFactory.Load(File.ReadAllText(path), BankInfo.BANK_0, out code);
            // Deleted before the asserts so a failing assert leaves no file behind; the same path
            // is written again below.
            File.Delete(path);
            Assert.Equal(ReturnCodes.READ_DATA_OK, code);
            Assert.Equal(srec.MinAddress, back.MinAddress);
            Assert.Equal(srec.Buffer.ToArray(), back.Buffer.ToArray());

            // An S3 file written for bank 1 reads back as bank 1 at the same addresses.
            Assert.Equal(ReturnCodes.WRITE_DATA_OK, MotorolaAPI.WriteMotorolaFile(path, "TEST", srec.Buffer.ToArray(),
                srec.MinAddress, srec.MaxAddress, 0, srec.MinAddress, SRecordFormatCodes.S3_S7_FORMAT, 1, 0x15, false));
            var bank1 = new SimpleSRecord();
            Assert.Equal(ReturnCodes.READ_DATA_OK, bank1.LoadData(File.ReadAllText(path), BankInfo.BANK_1));
            File.Delete(path);
            Assert.Equal(srec.MinAddress, bank1.MinAddress);
            Assert.Equal(srec.Buffer.ToArray(), bank1.Buffer.ToArray());
        }

        [Fact]
        public void BadRecordsAreRejected()
        {
            // Only the checksum of the 0x1008 record changes, so every other record stays well
            // formed.
            string bad = File19.Replace("D2\n", "D3\n");

            Assert.Equal(ReturnCodes.CHECKSUM_ERROR, new SimpleSRecord().LoadData(bad));
            Assert.Throws<SRecordException>(() => Factories.SRecordFactory.Load(bad));
            var info = new MotorolaAPI.SRecordFileInfo(0xFF);
            MotorolaAPI.SRecordFileInfo.CheckSRecordStringIntegrity(ref bad, ref info);
            Assert.Equal(MotorolaAPI.CheckIntegrityRetCodes.CRC_ERR, info.retCode);

            // An S3 record whose count byte leaves no room for its four address bytes.
            string shortRecord = File19.Replace("S1071008AABBCCDDD2", "S304000000FB");
            // info is reused from the check above, so this assert relies on the second check
            // overwriting retCode.
            MotorolaAPI.SRecordFileInfo.CheckSRecordStringIntegrity(ref shortRecord, ref info);
            Assert.Equal(MotorolaAPI.CheckIntegrityRetCodes.RECORD_LENGTH_ERR, info.retCode);
        }

        [Fact]
        public void SumJoinsImagesAndRefusesOverlap()
        {
            var low = Load(File19);
            // This image covers 0x1010-0x1011, leaving a four-byte gap after low's last byte at
            // 0x100B.
            var high = Load("S007000054455354B8\nS10510101122A7\nS9031010DC\n");

            var sum = low.Sum(high);
            Assert.Equal(0x1000u, sum.MinAddress);
            Assert.Equal(0x1011u, sum.MaxAddress);
            // Skip(11) starts at 0x100B (0xDD); the four 0xFF bytes fill the gap 0x100C-0x100F,
            // then come high's two bytes.
            Assert.Equal(new byte[] { 0xDD, 0xFF, 0xFF, 0xFF, 0xFF, 0x11, 0x22 }, sum.Buffer.ToArray().Skip(11).ToArray());
            // Counts only loaded bytes (12 + 2), not the 18-byte span 0x1000-0x1011.
            Assert.Equal(14u, sum.MemoryLocations);

            // Its one byte at 0x100B overlaps low's last byte, so Sum returns null.
            Assert.Null(low.Sum(Load("S007000054455354B8\nS104100B9947\nS9031000EC\n")));

            // An image that ends at the top of the address space is scanned to its end and no further.
            var top = new SimpleSRecord();
            // 0xFFFFFFFC + 4 bytes ends at 0xFFFFFFFF; start + length would wrap to 0 in 32 bits.
            top.LoadData(0, 0xFFFFFFFC, new byte[4], new byte[] { 1, 1, 1, 1 });
            Assert.False(top.OverlapTest(low));
        }
    }
}
