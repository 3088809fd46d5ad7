using System;
using System.IO;
using System.Linq;
using Sytavio.RENBETIX.Macs;
using Xunit;

namespace Sytavio.RENBETIX.Macs.Tests
{
    public class MacsAPITests
    {
        [Fact]
        public void RequestSentOnChannelGetsTheBoardsReplies()
        {
            // Two boards answer the ANC read that unit 0x01 sends to 0x0A (DirectMacs stand-in file).
            string boards = Path.GetTempFileName();
            File.WriteAllText(boards, "0A 01 F6 02 01 = 01 0A F6 03 01 41 42\n0A 01 F6 02 01 = 01 0B F6 03 01 43\n");
            Environment.SetEnvironmentVariable("DIRECTMACS_BOARDS", boards);

            byte count = 0;
            Assert.Equal(GeneralResult.DMACS_OK, MacsAPI.DMacsGetAvailableChannels(ref count, out var descriptions, out var locIds));
            short ch = 0;
            Assert.Equal(GeneralResult.DMACS_OK, MacsAPI.SetupDMacsCom(descriptions[0], locIds[0], 0xFFFF, ref ch));
            var request = new byte[] { 0xF6, 0x02, 0x01 };
            byte checksum = 0;

            Assert.Equal(GeneralResult.DMACS_OK, MacsAPI.SendMacsMessage(ch, 0x0A, 0x01, 3, request, 1, ref checksum));
            byte ldu = 0, lsu = 0, len = 0;
            double timeStamp = 0;
            Assert.Equal(GeneralResult.DMACS_OK, MacsAPI.GetMacsMessage(ch, 50, ref ldu, ref lsu, ref len, out var body, ref timeStamp));
            Assert.Equal(new byte[] { 0x01, 0x0A, 0xF6, 0x03, 0x01, 0x41, 0x42 }, new[] { ldu, lsu }.Concat(body.Take(len)));

            ushort read = 0, lost = 0;
            MacsAPI.SendMacsMessage(ch, 0x0A, 0x01, 3, request, 1, ref checksum);
            MacsAPI.GetMacsMessagesQueue(ch, out var queued, ref read, ref lost);
            Assert.Equal(new byte[] { 0x0B, 0x0A, 0x0B }, queued.Select(m => m.LSU));
            Assert.Equal(0x43, queued[2].Body[3]);

            Assert.Equal(GeneralResult.DMACS_OK, MacsAPI.ResetDMacsCom(ch));
            File.Delete(boards);
        }

        [Fact]
        public void MessageLengthOutsideOneToFortyIsNotSent()
        {
            byte checksum = 0;
            Assert.Equal(GeneralResult.DMACS_INVALID_PARAMETERS, MacsAPI.SendMacsMessage(0, 1, 2, 0, new byte[1], 1, ref checksum));
            Assert.Equal(GeneralResult.DMACS_INVALID_PARAMETERS, MacsAPI.SendMacsMessage(0, 1, 2, 41, new byte[41], 1, ref checksum));
        }
    }
}
