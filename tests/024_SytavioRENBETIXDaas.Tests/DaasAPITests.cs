using Sytavio.RENBETIX.Daas;
using Xunit;

namespace Sytavio.RENBETIX.Daas.Tests
{
    // Runs against the DaasComm.dll stand-in (stubs/native/DaasComm.c), which simulates one board.
    public class DaasAPITests
    {
        [Fact]
        public void WrittenBytesReadBackAndErasedMemoryReadsAsEraseValue()
        {
            const short port = 3;
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.SetupCom(port, 9600, 1000));
            string id;
            Assert.Equal(ConnectionTestResult.CONNECTION_OK, DaasAPI.MachineConnection(port, out id));
            Assert.NotEmpty(id);

            // Erased memory reads as 0xFF, so bytes past the three written come back as 0xFF.
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.EraseRangeExt(port, 0, 0x2000, 0x20FF, 100, false, true));
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.SendWrite(port, 0x2000, 3, new byte[] { 0x12, 0x34, 0x56 }));
            byte[] read = new byte[5];
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.SendRead(port, 0x2000, 5, ref read));
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0xFF, 0xFF }, read);

            // Erasing one byte leaves its neighbours as written.
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.EraseRangeExt(port, 0, 0x2001, 0x2001, 100, false, true));
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.SendRead(port, 0x2000, 3, ref read));
            Assert.Equal(new byte[] { 0x12, 0xFF, 0x56 }, new[] { read[0], read[1], read[2] });
            Assert.Equal(GeneralResult.DAAS_OK, DaasAPI.ResetCom(port));
        }

        [Fact]
        public void MultipleMemoryReadChecksItsArraysAndFillsOneRowPerVariable()
        {
            const short port = 4;
            byte[,] rows;
            // Two variables but one address: the arrays must have one entry per variable. The call
            // fails before the port is set up, and rows comes back empty.
            Assert.Equal(GeneralResult.DAAS_FAILURE,
                DaasAPI.MultipleMemoryRead(port, 2, 16, new uint[] { 0x3000 }, new ushort[] { 1, 1 }, out rows));
            Assert.Empty(rows);

            DaasAPI.SetupCom(port, 9600, 1000);
            DaasAPI.SendWrite(port, 0x3000, 2, new byte[] { 0xA1, 0xA2 });
            DaasAPI.SendWrite(port, 0x3100, 1, new byte[] { 0xB1 });
            Assert.Equal(GeneralResult.DAAS_OK,
                DaasAPI.MultipleMemoryRead(port, 2, 16, new uint[] { 0x3000, 0x3100 }, new ushort[] { 2, 1 }, out rows));
            // Row i holds the bytes of variable i, in the order of the address array.
            Assert.Equal(new byte[] { 0xA1, 0xA2, 0xB1 }, new[] { rows[0, 0], rows[0, 1], rows[1, 0] });
            DaasAPI.ResetCom(port);
        }
    }
}
