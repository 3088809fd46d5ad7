/*
 * Tests for the Bridge library's SDF parsing, data set checks, legacy programming and verifying,
 * reading across sectors, and banked verification, all against the DaasComm board. S19 builds
 * S-record text from a byte array. DataSet builds a one-row data set whose parameter image is
 * Parameters placed at 0x0C00, under an SDF given as text. The programming tests read the board
 * back through DaasAPI on the same port number the programmer was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sytavio.Bridge;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Xunit;

namespace Sytavio.Bridge.Tests
{
    // Programmer and SDFManager as 010 calls them; the board is the DaasComm.dll stand-in
    // (stubs/native/DaasComm.c), whose connection test answers with DAAS_STANDIN_ID.
    public class BridgeTests
    {
        /// <summary>
        /// One DAAS interface with the ERF2010 algorithm and one EEPROM map: base 0x0C00, size
        /// 0x100, and a single region from 0x0C00 to 0x0CFF that fills the map exactly.
        /// </summary>
        const string Erf2010Sdf =
            "[Interface]\r\nProtocol=DAAS\r\nAlgorithm=ERF2010\r\nAdapter=ADP1\r\nDefaultBaudRate=9600\r\nMaxBaudRate=38400\r\n" +
            "[Maps]\r\nMap0=EEPROM\r\n" +
            "[EEPROM]\r\nBaseAddress=0x0C00\r\nSize=0x0100\r\nPageSize=32\r\nPageRows=1\r\nPageMode=0\r\nStartAddress0=0x0C00\r\nStopAddress0=0x0CFF\r\n" +
            "[ERF2010]\r\nResetAfterProgrDelay=0\r\n";

        /// <summary>
        /// A header and an end record only, with no data, used for the row's unused image columns.
        /// </summary>
        const string EmptyS19 = "S00600004844521B\r\nS9030000FC\r\n";

        // An S0 header, S1 data records of 32 bytes and the S9 end record, with checksums.
        static string S19(ushort address, byte[] data)
        {
            var sb = new StringBuilder("S00600004844521B\r\n");
            // 256 bytes give eight records of 32 bytes; a last shorter chunk would get its own
            // count.
            for (int i = 0; i < data.Length; i += 32)
            {
                var chunk = data.Skip(i).Take(32).ToArray();
                int a = address + i;
                // The count is the chunk length plus 2 address bytes and 1 checksum byte. Only the
                // low 16 bits of a are written, because S1 records carry a 16-bit address.
                var rec = new List<byte> { (byte)(chunk.Length + 3), (byte)(a >> 8), (byte)a };
                rec.AddRange(chunk);
                sb.Append("S1");
                foreach (var b in rec) sb.Append(b.ToString("X2"));
                // The checksum is the ones' complement of the low byte of the sum of count,
                // address and data bytes.
                sb.Append(((byte)~rec.Sum(b => b)).ToString("X2")).Append("\r\n");
            }
            return sb.Append("S9030000FC\r\n").ToString();
        }

        /// <summary>
        /// Byte i is i * 7 mod 256, so byte 1 is 7 and byte 2 is 14. No byte from index 1 to 255 is
        /// zero.
        /// </summary>
        static readonly byte[] Parameters = Enumerable.Range(0, 256).Select(i => (byte)(i * 7)).ToArray();

        static BridgeDataSet DataSet(string sdf)
        {
            var ds = Programmer.GetEmptyDataSet();
            // "P1234567" is the ID the board reports once DAAS_STANDIN_ID is set to it in the
            // programming test.
            ds.BridgeDataTable.AddBridgeDataTableRow("855000000", "01", 1, "ERF", "P1234567", "B01",
                EmptyS19, sdf, "", S19(0x0C00, Parameters), EmptyS19, "");
            return ds;
        }

        [Fact]
        public void SdfTextIsParsedIntoInterfacesAndMemoryMapsAndABadRegionIsRejected()
        {
            var sdf = new SDFManager();
            Assert.Equal(SDFReturnCodes.MEM_MAP_OK, sdf.LoadData(Erf2010Sdf, "ERF"));
            Assert.Equal("ERF2010", sdf.Interfaces[0].Algorithm);
            Assert.Equal("ADP1", sdf.Interfaces[0].Adapter);
            Assert.Equal(1, sdf.Maps.Count);
            Assert.Equal(0x0C00u, sdf.Maps[0].ui32BaseAddress);
            Assert.Equal(0x0100u, sdf.Maps[0].ui32Locations);
            Assert.Equal(0x0CFFu, sdf.Maps[0].Regions[0].ui32StopAddress);

            var bad = new SDFManager();
            // Moving the stop address to 0x0D00 puts it past base + size - 1 = 0x0CFF, so LoadData
            // reports a bad region.
            Assert.Equal(SDFReturnCodes.MEM_MAP_BAD_REGION_DEFINITION,
                bad.LoadData(Erf2010Sdf.Replace("StopAddress0=0x0CFF", "StopAddress0=0x0D00"), "ERF"));
        }

        [Fact]
        public void DataSetRowsAreCheckedAgainstTheSchemaAndTheirFiles()
        {
            var programmer = new Programmer(5);
            programmer.VerifyDataSetRecords(DataSet(Erf2010Sdf));

            var missing = DataSet(Erf2010Sdf);
            // Constraints are turned off so that the schema lets the Sdf column be set to DBNull;
            // the check then has to fail in VerifyDataSetRecords, which also counts the error.
            missing.EnforceConstraints = false;
            missing.BridgeDataTable[0]["Sdf"] = DBNull.Value;
            Assert.Throws<BridgeException>(() => programmer.VerifyDataSetRecords(missing));
            Assert.True(programmer.ValidationErrorsCount > 0);
            // Verifying with port management on also refuses the row that has no SDF.
            Assert.Throws<BridgeException>(() => new Programmer(5) { EnablePortManagement = true }.VerifyProgramming(missing));
        }

        [Fact]
        public void LegacyAlgorithmProgramsTheBoardThenVerifiesIt()
        {
            Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "P1234567");
            var programmer = new Programmer(6);
            var events = new List<string>();
            programmer.ProgrammingStatus += (s, e) => events.Add(e.Description);
            var ds = DataSet(Erf2010Sdf);

            programmer.DoProgramming(ds, "", 100);
            Assert.Contains("Board Configuration Done", events);
            byte[] read = new byte[2];
            DaasAPI.SetupCom(6, 9600, 1000);
            // Map address 0x0C01 is byte 1 of Parameters, so the two bytes read back are 7 and 14.
            DaasAPI.SendRead(6, 0x0C01, 2, ref read);
            Assert.Equal(new byte[] { 7, 14 }, read);

            programmer.VerifyProgramming(ds, "", 100);
            Assert.Contains("Verify Done", events);
        }

        [Fact]
        public void BoardMemoryIsReadAcrossASectorBoundary()
        {
            // 0x9000 bytes from 8000: the rest of sector 0, then sector 1 is selected for the others.
            DaasAPI.SetupCom(13, 9600, 1000);
            // Writing 0x12 at 0xFFFF and 0x34 after it puts the pair across the 64K boundary, at
            // offsets 0x7FFF and 0x8000 of a read that starts at 0x8000.
            DaasAPI.SendWrite(13, 0xFFFF, 2, new byte[] { 0x12, 0x34 });
            var read = new byte[0x9000];
            ushort sector = 0;
            // The sector starts at 0 and is passed by ref. After 0x8000 to 0x10FFF is read it is
            // expected to be 1, the sector of the later addresses.
            Assert.True(new McuMemoryReader(new DaasLib()).Read(13, 0x8000, 0x9000, ref read, ref sector, true));
            Assert.Equal(new byte[] { 0x12, 0x34 }, read.Skip(0x7FFF).Take(2));
            Assert.Equal(1, sector);
        }

        [Fact]
        public void VerifyWithSkipRegionsReadsTheBankItIsGiven()
        {
            // Bank 1 holds the image; bank 0 holds other bytes at the same addresses.
            byte[] data = Parameters.Skip(1).Take(0x40).ToArray(), all = Enumerable.Repeat((byte)1, 0x40).ToArray();
            DaasAPI.SetupCom(14, 9600, 1000);
            DaasAPI.SendExternalWrite(14, 0x4800, 0x40, data, CommandCode.BANK_1);
            // Bank 0 holds zeros at the same addresses, so a read of the wrong bank would differ
            // at every address.
            DaasAPI.SendWrite(14, 0x4800, 0x40, new byte[0x40]);
            var image = new SimpleSRecord();
            image.LoadData(1, 0x4800, data, all);
            var map = new SDFManager.PIFMemMap { ui32BaseAddress = 0x4800, ui32Size = 0x40, Layout = all };
            int time = 0;
            uint failure = 0;
            // The verify succeeds only if it reads bank 1, the bank passed in, with no skip
            // regions.
            Assert.Equal(ProtocolResult.OK, new DaasProtocol(14, 9600, 1000).VerifyFileContents(map, image, CommandCode.BANK_1,
                ref time, 100, ref failure, new DataRegion[0], false, false));
        }
    }
}
