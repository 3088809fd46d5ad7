using Sytavio.RENBETIX.Macs;
using System.Collections.Specialized;

namespace Sytavio.Bridge.Interfaces
{
    /// <summary>
    /// Contract over the dMACS library: opening and closing channels, kernel timing, addressing,
    /// sending and receiving MACS messages, and reading and writing device memory.
    /// </summary>
    public interface IMacsLibrary
    {
        /// <summary>
        /// Turns a GeneralResult returned by any method of this interface into readable text.
        /// </summary>
        string getMacsErrorMessage(GeneralResult errorNumber);

        /// <summary>
        /// This function retrieves the version of the dMACS library.
        /// This is the dMACS library version, not be confused with the device driver's version.
        /// </summary>
        /// <param name="pui16MajorVersion">Major version</param>
        /// <param name="pui16MinorVersion">Minor version</param>
        void GetDMacsLibraryVersion(
            ref ushort pui16MajorVersion,
            ref ushort pui16MinorVersion);

        /// <summary>
        /// Checks if the dMACS library is supported by the device driver.
        /// </summary>
        GeneralResult DMacsSupportTest();

        /// <summary>
        /// Checks if the channel has been configured correctly (the device to which it
        /// associates is available).
        /// </summary>
        GeneralResult DMacsSetupTest(short i16ChannelNr);

        /// <summary>
        /// Retrieves a list of available devices that can be used to create a MACS channel with.
        /// </summary>
        GeneralResult DMacsGetAvailableChannels(
            ref byte pui8Count,
            out StringCollection scDescriptions, out uint[] ui32LocIDs);

        /// <summary>
        /// Assigns a new MACS channel to the specified device driver.
        /// </summary>
        GeneralResult SetupDMacsCom(
            string sDescription,
            uint ui32LocID,
            ushort ui16RxQueueLength,
            ref short pi16ChannelNr);

        /// <summary>
        /// Frees the MACS channel, releasing the driver configured to work with it.
        /// </summary>
        GeneralResult ResetDMacsCom(short i16ChannelNr);

        /// <summary>
        /// All timing values apply to the given channel only. Use GetKernelTiming to read back what
        /// the channel currently holds.
        /// </summary>
        GeneralResult SetKernelTiming(
            short i16ChannelNr,
            ushort ui16AckDelay,
            ushort ui16InitialReqRecTimeout,
            ushort ui16AckRecTimeout);

        GeneralResult GetKernelTiming(
            short i16ChannelNr,
            ref ushort pui16AckDelay,
            ref ushort pui16InitialReqRecTimeout,
            ref ushort pui16AckRecTimeout);

        /// <summary>
        /// The unit code and unit distribution code are set per channel.
        /// </summary>
        GeneralResult SetMacsAddress(
            short i16ChannelNr,
            byte ui8UnitCode,
            byte ui8UnitDistCode);

        GeneralResult GetMacsAddress(
            short i16ChannelNr,
            ref byte pui8UnitCode,
            ref byte pui8UnitDistCode);

        /// <summary>
        /// ui8MacsMsgLen gives the number of bytes of ui8MacsMsg to send. ui16Attempts sets how
        /// many tries are made, and pui8Checksum receives the checksum of the frame that was sent.
        /// </summary>
        GeneralResult SendMacsMessage(
            short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            byte ui8MacsMsgLen,
            byte[] ui8MacsMsg,
            ushort ui16Attempts,
            ref byte pui8Checksum);

        /// <summary>
        /// Checks for the receipt of a MACS message.
        /// </summary>
        GeneralResult GetMacsMessage(
            short i16ChannelNr,
            ushort ui16SleepTime,
            ref byte pui8LDU,
            ref byte pui8LSU,
            ref byte pui8MacsMsgLen,
            out byte[] ui8MacsMsg,
            ref double pdMacsMsgTimeStamp);

        /// <summary>
        /// Same as function GetMacsMessage but this function also returns the HDR and CHK bytes
        /// </summary>
        GeneralResult GetMacsMessageEx(
            short i16ChannelNr,
            ushort ui16SleepTime,
            ref byte pui8HDR,
            ref byte pui8LDU,
            ref byte pui8LSU,
            ref byte pui8MacsMsgLen,
            out byte[] ui8MacsMsg,
            ref byte pui8CHK,
            ref double pdMacsMsgTimeStamp);

        /// <summary>
        /// pusNumberOfLostMsgs counts messages that were dropped, separately from those read into
        /// MacsMsgs.
        /// </summary>
        GeneralResult GetMacsMessagesQueue(
            short i16ChannelNr,
            out cMACSMessage[] MacsMsgs,
            ref ushort pusNumberOfReadMsgs,
            ref ushort pusNumberOfLostMsgs);

        /// <summary>
        /// Same as GetMacsMessagesQueue, but the messages come back as a two-dimensional byte
        /// array, one message per row.
        /// </summary>
        GeneralResult GetMacsMessagesQueueLV(
            short i16ChannelNr,
            out byte[,] MacsMsgs,
            ref ushort usNumberOfReadMsgs,
            ref ushort usNumberOfLostMsgs);

        /// <summary>
        /// On success, sIDString holds the identification string returned by the unit addressed
        /// through LDU and LSU.
        /// </summary>
        GeneralResult DMacsMachineConnection(
            short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime,
            out string sIDString);

        /// <summary>
        /// Reads ui8Size bytes starting at ui16MemAddress. Because the address is a ushort, only a
        /// 64 KB address space can be reached.
        /// </summary>
        GeneralResult DMacsMemoryRead(
            short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime,
            ushort ui16MemAddress,
            byte ui8Size,
            out byte[] ui8Buffer);

        /// <summary>
        /// Writes the first ui8Size bytes of ui8Buffer to device memory at ui16MemAddress.
        /// </summary>
        GeneralResult DMacsMemoryWrite(
            short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime,
            ushort ui16MemAddress,
            byte ui8Size,
            byte[] ui8Buffer);

        /// <summary>
        /// Probes the largest block the device accepts in one read at ui16MemAddress. On return,
        /// pui8Size holds that size.
        /// </summary>
        GeneralResult DMacsDetectMaxReadBlockSize(short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime,
            ushort ui16MemAddress,
            ref byte pui8Size);

        /// <summary>
        /// Probes the largest block the device accepts in one write at ui16MemAddress. On return,
        /// pui8Size holds that size.
        /// </summary>
        GeneralResult DMacsDetectMaxWriteBlockSize(
            short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime,
            ushort ui16MemAddress,
            ref byte pui8Size);

        /// <summary>
        /// ui16MemAddress and ui8Size are parallel arrays holding ui8VarNr entries. Reads are split
        /// into blocks of at most ui8MaxBlockSize, and pui8DataBlocks returns how many blocks were
        /// filled.
        /// </summary>
        GeneralResult DMacsMultipleMemoryRead(short i16ChannelNr,
            byte ui8LDU,
            byte ui8LSU,
            ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime,
            byte ui8VarNr,
            byte ui8MaxBlockSize,
            ushort[] ui16MemAddress,
            byte[] ui8Size,
            out byte[,] ui8Buffers,
            ref byte pui8DataBlocks);
    }
}
