/*
 * Wraps a MACS library whose calls are addressed by short channel numbers.
 * DMacsGetAvailableChannels lists descriptions and location IDs, and SetupDMacsCom takes one such
 * pair and returns by ref the channel number that the other calls use. Almost every call returns a
 * GeneralResult, which getMacsErrorMessage turns into text.
 */
using System.Collections.Specialized;

using Sytavio.RENBETIX.Macs;

namespace Sytavio.Sidekick.Compliance
{
    public interface IMacsLibrary
    {
        string getMacsErrorMessage(GeneralResult errorNumber);
        void GetDMacsLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion);
        GeneralResult DMacsSupportTest();
        GeneralResult DMacsSetupTest(short i16ChannelNr);
        /// <summary>
        /// The channel count is a byte passed by ref. Descriptions and location IDs come back as
        /// separate out collections.
        /// </summary>
        GeneralResult DMacsGetAvailableChannels(ref byte pui8Count,
                                   out StringCollection scDescriptions, out uint[] ui32LocIDs);

        GeneralResult SetupDMacsCom(string sDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr);
        GeneralResult ResetDMacsCom(short i16ChannelNr);
        GeneralResult Eject(short i16ChannelNr);
        /// <summary>
        /// Kernel timing is three ushort values, read back by ref in the same order through
        /// GetKernelTiming.
        /// </summary>
        GeneralResult SetKernelTiming(short i16ChannelNr, ushort ui16AckDelay, ushort ui16InitialReqRecTimeout, ushort ui16AckRecTimeout);
        GeneralResult GetKernelTiming(short i16ChannelNr, ref ushort pui16AckDelay, ref ushort pui16InitialReqRecTimeout, ref ushort pui16AckRecTimeout);
        GeneralResult SetMacsAddress(short i16ChannelNr, byte ui8UnitCode, byte ui8UnitDistCode);
        GeneralResult GetMacsAddress(short i16ChannelNr, ref byte pui8UnitCode, ref byte pui8UnitDistCode);

        /// <summary>
        /// A message can be at most 255 bytes, since its length is a byte. ui16Attempts gives the
        /// number of send attempts, and the checksum comes back by ref.
        /// </summary>
        GeneralResult SendMacsMessage(short i16ChannelNr, byte ui8LDU, byte ui8LSU, byte ui8MacsMsgLen, byte[] ui8MacsMsg, ushort ui16Attempts, ref byte pui8Checksum);
        GeneralResult GetMacsMessage(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref double pdMacsMsgTimeStamp);
        GeneralResult GetMacsMessageEx(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8HDR, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref byte pui8CHK,    ref double pdMacsMsgTimeStamp);
        /// <summary>
        /// Returns the queued messages as cMACSMessage objects, with the read and lost counts by
        /// ref. The LV form returns them as a two-dimensional byte array instead.
        /// </summary>
        GeneralResult GetMacsMessagesQueue(short i16ChannelNr, out cMACSMessage[] MacsMsgs, ref ushort pusNumberOfReadMsgs, ref ushort pusNumberOfLostMsgs);
        GeneralResult GetMacsMessagesQueueLV(short i16ChannelNr, out byte[,] MacsMsgs, ref ushort usNumberOfReadMsgs, ref ushort usNumberOfLostMsgs);

        /// <summary>
        /// Each DMacs call takes ui8LDU, ui8LSU, a reply timeout and a minimum silence time.
        /// Addresses here are 16-bit and sizes one byte, narrower than in the serial-port library.
        /// </summary>
        GeneralResult DMacsMachineConnection(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, out string sIDString);
        GeneralResult DMacsMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, out byte[] ui8Buffer);
        GeneralResult DMacsMemoryWrite(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, byte[] ui8Buffer);
        GeneralResult DMacsDetectMaxReadBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, ref byte pui8Size);
        GeneralResult DMacsDetectMaxWriteBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, ref byte pui8Size);
        /// <summary>
        /// Addresses and sizes go in as arrays and are read in one call into a two-dimensional out
        /// buffer, with the data block count by ref.
        /// </summary>
        GeneralResult DMacsMultipleMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, byte ui8VarNr, byte ui8MaxBlockSize, ushort[] ui16MemAddress, byte[] ui8Size, out byte[,] ui8Buffers, ref byte pui8DataBlocks);
    }
}
