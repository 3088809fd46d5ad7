using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Sytavio.Bridge;
using Xunit;

namespace Sytavio.Bridge.Tests
{
    // Program, then verify, through Programmer as 010's configuration screen calls it, on the board
    // stand-ins (DaasComm, FR_COMM, wn_comm); a changed image (firmware or parameters) then fails its verify.
    public class ProgrammingTests
    {
        static string Record(string type, IEnumerable<byte> body)
        {
            var rec = new List<byte> { (byte)(body.Count() + 1) };
            rec.AddRange(body);
            return type + string.Concat(rec.Select(b => b.ToString("X2"))) + ((byte)~rec.Sum(b => b)).ToString("X2") + "\r\n";
        }

        // An S-record file: S0 with the given text, data records of 32 bytes with addresses of
        // 'width' bytes, and the end record, whose entry is the data record count when asked.
        static string S(uint address, byte[] data, int width = 2, string s0 = "HDR", bool countAsEntry = false)
        {
            var sb = new StringBuilder(Record("S0", new byte[2].Concat(Encoding.ASCII.GetBytes(s0))));
            for (int i = 0; i < data.Length; i += 32)
                sb.Append(Record("S" + (width - 1), BitConverter.GetBytes(address + (uint)i).Take(width).Reverse().Concat(data.Skip(i).Take(32))));
            uint entry = countAsEntry ? (uint)(data.Length + 31) / 32 : 0;
            return sb.Append(Record("S" + (11 - width), BitConverter.GetBytes(entry).Take(width).Reverse())).ToString();
        }

        static byte[] Image(int size, byte changedLast = 0)
        {
            var data = Enumerable.Range(0, size).Select(i => (byte)(i * 7 + 1)).ToArray();
            data[size - 1] ^= changedLast;
            return data;
        }

        static string Sdf(string algorithm, uint baseAddress, uint size, string extra = "") =>
            "[Interface]\r\nProtocol=DAAS\r\nAlgorithm=" + algorithm + "\r\nDefaultBaudRate=9600\r\nMaxBaudRate=230400\r\n[Maps]\r\nMap0=FLASH\r\n" +
            string.Format("[FLASH]\r\nBaseAddress={0:X}\r\nSize={1:X}\r\nPageSize=80\r\nPageRows=1\r\nStartAddress0={0:X}\r\nStopAddress0={2:X}\r\n", baseAddress, size, baseAddress + size - 1) +
            "[" + algorithm + "]\r\n" + extra;

        static void ProgramThenVerify(string platform, string firmwareCode, string sdf, Func<byte, string> firmware,
            Func<byte, string> mcf, string ccf, int port, ProgrammingDevice device, string failure)
        {
            Func<byte, BridgeDataSet> dataSet = change =>
            {
                var ds = Programmer.GetEmptyDataSet();
                ds.BridgeDataTable.AddBridgeDataTableRow("855000000", "01", 1, platform, firmwareCode, "B01", firmware(change), sdf, "", mcf(change), ccf, "");
                return ds;
            };
            var programmer = new Programmer(port);
            var events = new List<string>();
            programmer.ProgrammingStatus += (s, e) => events.Add(e.Description);
            programmer.DoProgramming(dataSet(0), "", 100, device);
            programmer.VerifyProgramming(dataSet(0), "", 100, device);
            Assert.Contains("Board Configuration Done", events);

            var changed = Assert.ThrowsAny<Exception>(() => programmer.VerifyProgramming(dataSet(0x5A), "", 100, device));
            Assert.Contains(failure, changed.ToString());
        }

        [Fact]
        public void DishCarePageModePlatformProgramsAndVerifiesAnImageOverTwoSectors()
        {
            Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "P1234567");
            ProgramThenVerify("EDW", "P1234567", Sdf("MKE15Z128 - EDW1953 4G", 0, 0x20000),
                change => S(0x1000, Image(0x11000, change), 4), _ => S(0x1F000, Image(64), 4), S(0, new byte[0]), 7,
                ProgrammingDevice.DefaultProgrammingDevice, "readout contents are not correct");
        }

        [Fact]
        public void FabricCareBurstPlatformMatchesTheBoardsHardwareIdThenProgramsBySectors()
        {
            // The board's hardware ID (the first three characters of the firmware code) is preset.
            string preset = Path.Combine(Path.GetTempPath(), "p10-board.s19");
            File.WriteAllText(preset, S(0xFC01, Encoding.ASCII.GetBytes("P10"), 4));
            Environment.SetEnvironmentVariable("DAAS_STANDIN_PRESET", preset);
            Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "P10A0001");
            ProgramThenVerify("P10", "P10A0001", Sdf("P10", 0x2000, 0x1E000, "BootInformationAddress=FC00\r\n")
                    .Replace("StopAddress0=1FFFF", "StopAddress0=F9FF\r\nStartAddress1=10000\r\nStopAddress1=1FFFF"),
                change => S(0x3000, Image(0x400), 4).Replace("S70500000000FA\r\n", "") + S(0x10000, Image(0x400, change), 4).Substring(18),
                _ => S(0xF000, Image(64), 4), S(0, new byte[0]), 8, ProgrammingDevice.DefaultProgrammingDevice, "Offending Memory Location: 103FFH");
        }

        [Fact]
        public async Task LegacyAlgorithmWaitsForTheBoardsChecksumRoutineAndVerifies()
        {
            // DIVA2 is EDW1 with one map; the S0 of the machine configuration names the platform, the
            // firmware and the checksum routine's address (F000), with the lengths of its fields after
            // the last marker (MCF); this one also begins with the marker.
            Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "DIV00001");
            string mcfS0 = "MCFXXXXXXXXX" + "DIVA2PLT" + "YYYYYYYYYYYYYYYY" + "DIV00001" + "F000" + "0000" + "00" + "MCF4|8|8|10|6|8|10";
            var run = Task.Run(() => ProgramThenVerify("DIVA2PLT", "DIV00001", Sdf("DIVA2", 0x8000, 0x8000, "ResetAfterProgrDelay=0\r\n"),
                change => S(0x8000, Image(0x1000, change)), _ => S(0xE000, Image(64), 2, mcfS0, true), S(0, new byte[0], 2, new string('C', 60), true),
                9, ProgrammingDevice.DefaultProgrammingDevice, "Offending Memory Location: 8FFFH"));
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromMinutes(1))));
            await run;
        }

        [Fact]
        public void ErfAlgorithmAsksTheBoardsFirmwareWhereItsStorageSpaceIsAndProgramsTheParametersThere()
        {
            // The firmware answers command F0 with the address of its storage description block
            // (FF00), whose version 2 keys 01 and 02 give the storage space: F000, 400 bytes, which
            // holds old parameters (0x11 at F000-F03F) that its page erases must clear.
            string board = Path.Combine(Path.GetTempPath(), "erf-board.s19"), commands = Path.Combine(Path.GetTempPath(), "erf-commands.txt");
            File.WriteAllText(board, S(0xF000, Enumerable.Repeat((byte)0x11, 0x40).ToArray()) + S(0xFF00, new byte[] { 0, 2, 1, 2, 0xF0, 0, 2, 2, 4, 0, 0xFF }));
            File.WriteAllText(commands, "F0 = FF 00 # storage description block\n");
            Environment.SetEnvironmentVariable("DAAS_STANDIN_PRESET", board);
            Environment.SetEnvironmentVariable("DAAS_STANDIN_COMMANDS", commands);
            Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "ERF25001");
            // The parameters: one storage entry of version 1 (its size, 0010, then a version byte at offset 6).
            ProgramThenVerify("ERF2500", "ERF25001", Sdf("ERF2500", 0x8000, 0x8000, "FirmwareID=ERF25001\r\n"), _ => S(0x8000, Image(0x1000), 2, "ERF25001"),
                change => S(0, new byte[] { 0, 0x10, 1, 2, 3, 4, 1 }.Concat(Image(9, change)).ToArray(), 2, "MCF"), S(0, new byte[0]),
                12, ProgrammingDevice.DefaultProgrammingDevice, "Offending Memory Location: F00FH");
        }

        [Fact]
        public void FlashRunnerProgramsTheTargetAndItsVerifyComparesIt()
        {
            ProgramThenVerify("EDW1----", "C0100001", Sdf("EDW1", 0x8000, 0x8000), change => S(0x8000, Image(0x8000, change)),
                _ => S(0, new byte[0]), S(0, new byte[0]), 10, ProgrammingDevice.FlashRunner, "Flash verify error");
        }

        [Fact]
        public void WriteNowConvertsTheImageProgramsTheTargetAndItsVerifyComparesIt()
        {
            // The firmware's S0 holds the board's hardware ID (TI1, an R5F21276) at position 32. The
            // program runs from another working directory, where it makes its files and leaves none
            // (the converter's copy is put there first so that Mono may start it).
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "writenow-work")).FullName, was = Environment.CurrentDirectory;
            File.Copy("wn_bin2wni.exe", Path.Combine(work, "wn_bin2wni.exe"), true);
            Environment.CurrentDirectory = work;
            try
            {
                ProgramThenVerify("EDW1----", "C0100001", Sdf("Renesas2x", 0x8000, 0x8000), change => S(0x8000, Image(0x1000, change), 2, new string('W', 32) + "TI1"),
                    _ => S(0, new byte[0]), S(0, new byte[0]), 11, ProgrammingDevice.WriteNow, "Verify failed");
            }
            finally
            {
                Environment.CurrentDirectory = was;
            }
            Assert.Equal(new[] { "wn_bin2wni.exe" }, Directory.GetFiles(work).Select(Path.GetFileName));
        }
    }
}
