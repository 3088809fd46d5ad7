using Sytavio.Bridge.Interfaces;
using Sytavio.RENBETIX.Macs;
using System.Collections.Specialized;

namespace Sytavio.Bridge.Services
{
    /// <summary>
    /// Thin adapter over the static MacsAPI so callers can depend on IMacsLibrary instead of the
    /// static class. Every method forwards its arguments unchanged and returns the library result
    /// as is, with no checks, retries or logging of its own.
    /// </summary>
    internal class MacsLibrary : IMacsLibrary
    {
        #region Properties

        /// <summary>
        /// Set from outside; none of the methods here reads it, so a null logger does not affect
        /// any call.
        /// </summary>
        public IBridgeLogger Logger { get; set; }

        #endregion


        #region Methods

        /// <summary>
        /// Returns a textual description of a macs operation returned result
        /// </summary>
        /// <param name="errorNumber"></param>
        /// <returns></returns>
        public string getMacsErrorMessage(GeneralResult errorNumber)
        {
            // The text comes entirely from MacsAPI for the given result value.
            return MacsAPI.getMacsErrorMessage(errorNumber);
        }
        /// <summary>
        /// Returns thecurrent version number of the macs library 
        /// </summary>
        /// <param name="pui16MajorVersion"></param>
        /// <param name="pui16MinorVersion"></param>
        public void GetDMacsLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion)
        {
            // Both values are written back through the ref parameters; their incoming contents are
            // passed through unchanged.
            MacsAPI.GetDMacsLibraryVersion(ref pui16MajorVersion, ref pui16MinorVersion);
        }

        /// <summary>
        /// Checks the support for macs protocol 
        /// </summary>
        /// <returns></returns>
        public GeneralResult DMacsSupportTest()
        {
            return MacsAPI.DMacsSupportTest();
        }

        /// <summary>
        /// Checks the installation of a macs channel or not
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <returns></returns>
        public GeneralResult DMacsSetupTest(short i16ChannelNr)
        {
            // The channel number is passed to MacsAPI without range checks.
            return MacsAPI.DMacsSetupTest(i16ChannelNr);
        }

        /// <summary>
        /// Populates a list of available macs channels
        /// </summary>
        /// <param name="pui8Count"></param>
        /// <param name="scDescriptions"></param>
        /// <param name="ui32LocIDs"></param>
        /// <returns></returns>
        public GeneralResult DMacsGetAvailableChannels(ref byte pui8Count, out StringCollection scDescriptions, out uint[] ui32LocIDs)
        {
            // The count is passed by ref so MacsAPI can both read it and write it back; the
            // descriptions and location ids come back as out values produced by MacsAPI.
            return MacsAPI.DMacsGetAvailableChannels(ref pui8Count, out scDescriptions, out ui32LocIDs);
        }

        /// <summary>
        /// Initializes macs channel 
        /// </summary>
        /// <param name="sDescription"></param>
        /// <param name="ui32LocID"></param>
        /// <param name="ui16RxQueueLength"></param>
        /// <param name="pi16ChannelNr"></param>
        /// <returns></returns>
        public GeneralResult SetupDMacsCom(string sDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr)
        {
            // On return the channel number is written through the ref parameter, and callers pass
            // that number to the other channel methods.
            return MacsAPI.SetupDMacsCom(sDescription, ui32LocID, ui16RxQueueLength, ref pi16ChannelNr);
        }

        /// <summary>
        /// Resets a macs channel
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <returns></returns>
        public GeneralResult ResetDMacsCom(short i16ChannelNr)
        {
            // The channel number is forwarded unchanged, with no check here that the channel was
            // set up first.
            return MacsAPI.ResetDMacsCom(i16ChannelNr);
        }

        /// <summary>
        /// Sets acknowledgment delay timeouts
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="ui16AckDelay"></param>
        /// <param name="ui16InitialReqRecTimeout"></param>
        /// <param name="ui16AckRecTimeout"></param>
        /// <returns></returns>
        public GeneralResult SetKernelTiming(short i16ChannelNr, ushort ui16AckDelay, ushort ui16InitialReqRecTimeout, ushort ui16AckRecTimeout)
        {
            // The three timing values are forwarded unchanged, in the same order as the
            // parameters.
            return MacsAPI.SetKernelTiming(i16ChannelNr, ui16AckDelay, ui16InitialReqRecTimeout, ui16AckRecTimeout);
        }

        /// <summary>
        /// Gets acknowledgment delay timeouts
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="pui16AckDelay"></param>
        /// <param name="pui16InitialReqRecTimeout"></param>
        /// <param name="pui16AckRecTimeout"></param>
        /// <returns></returns>
        public GeneralResult GetKernelTiming(short i16ChannelNr, ref ushort pui16AckDelay, ref ushort pui16InitialReqRecTimeout, ref ushort pui16AckRecTimeout)
        {
            // The three timing values are returned through the ref parameters.
            return MacsAPI.GetKernelTiming(i16ChannelNr, ref pui16AckDelay, ref pui16InitialReqRecTimeout, ref pui16AckRecTimeout);
        }

        /// <summary>
        /// Sets Mac address
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="ui8UnitCode"></param>
        /// <param name="ui8UnitDistCode"></param>
        /// <returns></returns>
        public GeneralResult SetMacsAddress(short i16ChannelNr, byte ui8UnitCode, byte ui8UnitDistCode)
        {
            // The unit code and unit distribution code are forwarded unchanged.
            return MacsAPI.SetMacsAddress(i16ChannelNr, ui8UnitCode, ui8UnitDistCode);
        }

        /// <summary>
        /// Gets Mac address
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="pui8UnitCode"></param>
        /// <param name="pui8UnitDistCode"></param>
        /// <returns></returns>
        public GeneralResult GetMacsAddress(short i16ChannelNr, ref byte pui8UnitCode, ref byte pui8UnitDistCode)
        {
            // Both address bytes are returned through the ref parameters.
            return MacsAPI.GetMacsAddress(i16ChannelNr, ref pui8UnitCode, ref pui8UnitDistCode);
        }

        /// <summary>
        /// Sends a macs message to a destination
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="ui8LDU"></param>
        /// <param name="ui8LSU"></param>
        /// <param name="ui8MacsMsgLen"></param>
        /// <param name="ui8MacsMsg"></param>
        /// <param name="ui16Attempts"></param>
        /// <param name="pui8Checksum"></param>
        /// <returns></returns>
        public GeneralResult SendMacsMessage(short i16ChannelNr, byte ui8LDU, byte ui8LSU, byte ui8MacsMsgLen, byte[] ui8MacsMsg, ushort ui16Attempts, ref byte pui8Checksum)
        {
            return MacsAPI.SendMacsMessage(i16ChannelNr, ui8LDU, ui8LSU, ui8MacsMsgLen, ui8MacsMsg, ui16Attempts, ref pui8Checksum);
        }

        /// <summary>
        /// Receives a macs message 
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="ui16SleepTime"></param>
        /// <param name="pui8LDU"></param>
        /// <param name="pui8LSU"></param>
        /// <param name="pui8MacsMsgLen"></param>
        /// <param name="ui8MacsMsg"></param>
        /// <param name="pdMacsMsgTimeStamp"></param>
        /// <returns></returns>
        public GeneralResult GetMacsMessage(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref double pdMacsMsgTimeStamp)
        {
            // The message bytes come back as a new out array; its declared length is reported
            // separately in the ref length byte.
            return MacsAPI.GetMacsMessage(i16ChannelNr, ui16SleepTime, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, out ui8MacsMsg, ref pdMacsMsgTimeStamp);
        }

        /// <summary>
        /// Recevives a macs message
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="ui16SleepTime"></param>
        /// <param name="pui8HDR"></param>
        /// <param name="pui8LDU"></param>
        /// <param name="pui8LSU"></param>
        /// <param name="pui8MacsMsgLen"></param>
        /// <param name="ui8MacsMsg"></param>
        /// <param name="pui8CHK"></param>
        /// <param name="pdMacsMsgTimeStamp"></param>
        /// <returns></returns>
        public GeneralResult GetMacsMessageEx(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8HDR, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref byte pui8CHK, ref double pdMacsMsgTimeStamp)
        {
            // Same as GetMacsMessage, but also returns the header byte and checksum byte of the
            // received message.
            return MacsAPI.GetMacsMessageEx(i16ChannelNr, ui16SleepTime, ref pui8HDR, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, out ui8MacsMsg, ref pui8CHK, ref pdMacsMsgTimeStamp);
        }

        /// <summary>
        /// Gets the messages present in the macs message queue
        /// </summary>
        /// <param name="i16ChannelNr"></param>
        /// <param name="MacsMsgs"></param>
        /// <param name="pusNumberOfReadMsgs"></param>
        /// <param name="pusNumberOfLostMsgs"></param>
        /// <returns></returns>
        public GeneralResult GetMacsMessagesQueue(short i16ChannelNr, out cMACSMessage[] MacsMsgs, ref ushort pusNumberOfReadMsgs, ref ushort pusNumberOfLostMsgs)
        {
            // The read and lost counts are returned through the ref parameters next to the message
            // array.
            return MacsAPI.GetMacsMessagesQueue(i16ChannelNr, out MacsMsgs, ref pusNumberOfReadMsgs, ref pusNumberOfLostMsgs);
        }

        /// <summary>
        /// Same as GetMacsMessagesQueue, but returns the messages as a two-dimensional byte array
        /// instead of message objects.
        /// </summary>
        public GeneralResult GetMacsMessagesQueueLV(short i16ChannelNr, out byte[,] MacsMsgs, ref ushort usNumberOfReadMsgs, ref ushort usNumberOfLostMsgs)
        {
            return MacsAPI.GetMacsMessagesQueueLV(i16ChannelNr, out MacsMsgs, ref usNumberOfReadMsgs, ref usNumberOfLostMsgs);
        }

        /// <summary>
        /// The identification string of the connected machine is returned as an out value.
        /// </summary>
        public GeneralResult DMacsMachineConnection(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, out string sIDString)
        {
            return MacsAPI.DMacsMachineConnection(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, out sIDString);
        }

        /// <summary>
        /// Reads the given number of bytes from the machine memory address into a new out buffer.
        /// </summary>
        public GeneralResult DMacsMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout,
            ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, out byte[] ui8Buffer)
        {
            return MacsAPI.DMacsMemoryRead(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime,
                ui16MemAddress, ui8Size, out ui8Buffer);
        }

        /// <summary>
        /// Writes the given number of bytes from the buffer to the machine memory address.
        /// </summary>
        public GeneralResult DMacsMemoryWrite(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, byte[] ui8Buffer)
        {
            return MacsAPI.DMacsMemoryWrite(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ui8Size, ui8Buffer);
        }

        /// <summary>
        /// The detected block size is written back through the ref size byte.
        /// </summary>
        public GeneralResult DMacsDetectMaxReadBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, 
            ushort ui16MinSilenceTime, ushort ui16MemAddress, ref byte pui8Size)
        {
            return MacsAPI.DMacsDetectMaxReadBlockSize(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ref pui8Size);
        }

        /// <summary>
        /// The detected block size is written back through the ref size byte.
        /// </summary>
        public GeneralResult DMacsDetectMaxWriteBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, ref byte pui8Size)
        {
            return MacsAPI.DMacsDetectMaxWriteBlockSize(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ref pui8Size);
        }

        /// <summary>
        /// The address and size arrays are passed as separate parallel arrays; the number of data
        /// blocks is written back through the ref byte.
        /// </summary>
        public GeneralResult DMacsMultipleMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, byte ui8VarNr, 
            byte ui8MaxBlockSize, ushort[] ui16MemAddress, byte[] ui8Size, out byte[,] ui8Buffers, ref byte pui8DataBlocks)
        {
            return MacsAPI.DMacsMultipleMemoryRead(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui8VarNr, ui8MaxBlockSize, ui16MemAddress, ui8Size, out ui8Buffers, ref pui8DataBlocks);
        }

        #endregion
    }

}
