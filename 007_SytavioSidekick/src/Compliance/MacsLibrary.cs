/*
 * Implements IMacsLibrary as a thin, stateless adapter over the static MacsAPI class: every method
 * forwards its arguments unchanged to the MacsAPI method of the same name and returns that call's
 * result as is. No argument is checked, copied or converted here, and nothing is caught, so null
 * arrays, out-of-range channel numbers and any exception from MacsAPI reach the caller exactly as
 * MacsAPI produces them. Because the class keeps no fields, any number of instances behave alike,
 * and callers that hold the interface can be given a different IMacsLibrary without touching
 * MacsAPI.
 */
using System.Collections.Specialized;
using Sytavio.RENBETIX.Macs;
using Sytavio.Sidekick.Compliance;

namespace Sytavio.Sidekick.Compliance
{
    /// <summary>
    /// Represents a low level macs library implementation.
    /// </summary>
    internal class MacsLibrary : IMacsLibrary
    {
        /// <summary>
        /// Unlike the GeneralResult-returning members, this yields text: the message MacsAPI gives
        /// for the result code passed in.
        /// </summary>
        public string getMacsErrorMessage(GeneralResult errorNumber)
        {
            return MacsAPI.getMacsErrorMessage(errorNumber);
        }

        /// <summary>
        /// Returns nothing; both version numbers come back only through the ref arguments, so if
        /// MacsAPI leaves them untouched the caller simply reads back what it put in.
        /// </summary>
        public void GetDMacsLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion)
        {
            MacsAPI.GetDMacsLibraryVersion(ref pui16MajorVersion, ref pui16MinorVersion);
        }

        public GeneralResult DMacsSupportTest()
        {
            return MacsAPI.DMacsSupportTest();
        }

        /// <summary>
        /// The channel number goes through unchecked; no range test is made here.
        /// </summary>
        public GeneralResult DMacsSetupTest(short i16ChannelNr)
        {
            return MacsAPI.DMacsSetupTest(i16ChannelNr);
        }

        /// <summary>
        /// pui8Count is ref, so the caller's value goes in and MacsAPI's value comes back, while
        /// scDescriptions and ui32LocIDs are out and are assigned by MacsAPI whenever this method
        /// returns normally.
        /// </summary>
        public GeneralResult DMacsGetAvailableChannels(ref byte pui8Count, out StringCollection scDescriptions,
                                                       out uint[] ui32LocIDs)
        {
            return MacsAPI.DMacsGetAvailableChannels(ref pui8Count, out scDescriptions, out ui32LocIDs);
        }

        /// <summary>
        /// pi16ChannelNr is ref, so any channel number MacsAPI writes there is visible to the
        /// caller after the call; the other three arguments go in by value.
        /// </summary>
        public GeneralResult SetupDMacsCom(string sDescription, uint ui32LocID, ushort ui16RxQueueLength,
                                           ref short pi16ChannelNr)
        {
            return MacsAPI.SetupDMacsCom(sDescription, ui32LocID, ui16RxQueueLength, ref pi16ChannelNr);
        }

        public GeneralResult ResetDMacsCom(short i16ChannelNr)
        {
            return MacsAPI.ResetDMacsCom(i16ChannelNr);
        }

        public GeneralResult Eject(short i16ChannelNr)
        {
            return MacsAPI.Eject(i16ChannelNr);
        }

        public GeneralResult SetKernelTiming(short i16ChannelNr, ushort ui16AckDelay, ushort ui16InitialReqRecTimeout,
                                             ushort ui16AckRecTimeout)
        {
            return MacsAPI.SetKernelTiming(i16ChannelNr, ui16AckDelay, ui16InitialReqRecTimeout, ui16AckRecTimeout);
        }

        /// <summary>
        /// Takes the same three timing values in the same order as SetKernelTiming, but returns
        /// them through ref arguments, so the caller must pass variables it accepts having
        /// overwritten.
        /// </summary>
        public GeneralResult GetKernelTiming(short i16ChannelNr, ref ushort pui16AckDelay,
                                             ref ushort pui16InitialReqRecTimeout, ref ushort pui16AckRecTimeout)
        {
            return MacsAPI.GetKernelTiming(i16ChannelNr, ref pui16AckDelay, ref pui16InitialReqRecTimeout,
                                           ref pui16AckRecTimeout);
        }

        public GeneralResult SetMacsAddress(short i16ChannelNr, byte ui8UnitCode, byte ui8UnitDistCode)
        {
            return MacsAPI.SetMacsAddress(i16ChannelNr, ui8UnitCode, ui8UnitDistCode);
        }

        /// <summary>
        /// Counterpart of SetMacsAddress with the same two codes, returned through ref arguments.
        /// </summary>
        public GeneralResult GetMacsAddress(short i16ChannelNr, ref byte pui8UnitCode, ref byte pui8UnitDistCode)
        {
            return MacsAPI.GetMacsAddress(i16ChannelNr, ref pui8UnitCode, ref pui8UnitDistCode);
        }

        /// <summary>
        /// ui8MacsMsgLen is passed separately from the ui8MacsMsg array and the two are not
        /// compared here, so keeping them consistent is left to the caller and MacsAPI;
        /// pui8Checksum comes back by ref.
        /// </summary>
        public GeneralResult SendMacsMessage(short i16ChannelNr, byte ui8LDU, byte ui8LSU, byte ui8MacsMsgLen,
                                             byte[] ui8MacsMsg, ushort ui16Attempts, ref byte pui8Checksum)
        {
            return MacsAPI.SendMacsMessage(i16ChannelNr, ui8LDU, ui8LSU, ui8MacsMsgLen, ui8MacsMsg, ui16Attempts,
                                           ref pui8Checksum);
        }

        /// <summary>
        /// ui8MacsMsg is out, so any array the caller held in that variable is replaced; the
        /// address bytes, length and timestamp come back through ref arguments.
        /// </summary>
        public GeneralResult GetMacsMessage(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8LDU,
                                            ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg,
                                            ref double pdMacsMsgTimeStamp)
        {
            return MacsAPI.GetMacsMessage(i16ChannelNr, ui16SleepTime, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, out ui8MacsMsg, ref pdMacsMsgTimeStamp);
        }

        /// <summary>
        /// Same forwarding as GetMacsMessage with two extra ref bytes, pui8HDR and pui8CHK, kept in
        /// MacsAPI's argument order.
        /// </summary>
        public GeneralResult GetMacsMessageEx(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8HDR,
                                              ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen,
                                              out byte[] ui8MacsMsg, ref byte pui8CHK, ref double pdMacsMsgTimeStamp)
        {
            return MacsAPI.GetMacsMessageEx(i16ChannelNr, ui16SleepTime, ref pui8HDR, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, out ui8MacsMsg, ref pui8CHK, ref pdMacsMsgTimeStamp);
        }

        /// <summary>
        /// The read and lost counters are ref, so their incoming values reach MacsAPI too; MacsMsgs
        /// is out and assigned by MacsAPI.
        /// </summary>
        public GeneralResult GetMacsMessagesQueue(short i16ChannelNr, out cMACSMessage[] MacsMsgs,
                                                  ref ushort pusNumberOfReadMsgs, ref ushort pusNumberOfLostMsgs)
        {
            return MacsAPI.GetMacsMessagesQueue(i16ChannelNr, out MacsMsgs, ref pusNumberOfReadMsgs, ref pusNumberOfLostMsgs);
        }

        /// <summary>
        /// Same as GetMacsMessagesQueue except that messages come back as a two-dimensional byte
        /// array instead of cMACSMessage objects.
        /// </summary>
        public GeneralResult GetMacsMessagesQueueLV(short i16ChannelNr, out byte[,] MacsMsgs,
                                                    ref ushort usNumberOfReadMsgs, ref ushort usNumberOfLostMsgs)
        {
            return MacsAPI.GetMacsMessagesQueueLV(i16ChannelNr, out MacsMsgs, ref usNumberOfReadMsgs, ref usNumberOfLostMsgs);
        }
        
        /// <summary>
        /// sIDString is out and assigned by MacsAPI; ui8LDU and ui8LSU pass through as given, with
        /// no address lookup here.
        /// </summary>
        public GeneralResult DMacsMachineConnection(short i16ChannelNr, byte ui8LDU, byte ui8LSU,
                                                    ushort ui16ReplyTimeout, ushort ui16MinSilenceTime,
                                                    out string sIDString)
        {
            return MacsAPI.DMacsMachineConnection(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime,
                                                  out sIDString);
        }

        /// <summary>
        /// ui8Size is a byte, so one call can request at most 255 bytes starting at ui16MemAddress;
        /// the buffer is created by MacsAPI and returned via out.
        /// </summary>
        public GeneralResult DMacsMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU,
                                            ushort ui16ReplyTimeout, ushort ui16MinSilenceTime,
                                            ushort ui16MemAddress, byte ui8Size, out byte[] ui8Buffer)
        {
            return MacsAPI.DMacsMemoryRead(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ui8Size, out ui8Buffer);
        }

        /// <summary>
        /// Mirror of DMacsMemoryRead, except the caller supplies ui8Buffer, and ui8Size is not
        /// compared with its length here.
        /// </summary>
        public GeneralResult DMacsMemoryWrite(short i16ChannelNr, byte ui8LDU, byte ui8LSU,
                                              ushort ui16ReplyTimeout, ushort ui16MinSilenceTime,
                                              ushort ui16MemAddress, byte ui8Size, byte[] ui8Buffer)
        {
            return MacsAPI.DMacsMemoryWrite(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ui8Size, ui8Buffer);
        }

        /// <summary>
        /// pui8Size is ref, so the caller's starting value reaches MacsAPI and whatever MacsAPI
        /// leaves there is what the caller reads back.
        /// </summary>
        public GeneralResult DMacsDetectMaxReadBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU,
                                                         ushort ui16ReplyTimeout, ushort ui16MinSilenceTime,
                                                         ushort ui16MemAddress, ref byte pui8Size)
        {
            return MacsAPI.DMacsDetectMaxReadBlockSize(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ref pui8Size);
        }

        /// <summary>
        /// Write-side counterpart of DMacsDetectMaxReadBlockSize, with the same argument order and
        /// ref size.
        /// </summary>
        public GeneralResult DMacsDetectMaxWriteBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU,
                                                          ushort ui16ReplyTimeout, ushort ui16MinSilenceTime,
                                                          ushort ui16MemAddress, ref byte pui8Size)
        {
            return MacsAPI.DMacsDetectMaxWriteBlockSize(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ref pui8Size);
        }

        /// <summary>
        /// ui16MemAddress and ui8Size are parallel arrays passed through with no length check
        /// against each other or ui8VarNr; ui8Buffers is out and pui8DataBlocks is ref.
        /// </summary>
        public GeneralResult DMacsMultipleMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU,
                                                     ushort ui16ReplyTimeout, ushort ui16MinSilenceTime,
                                                     byte ui8VarNr, byte ui8MaxBlockSize, ushort[] ui16MemAddress,
                                                     byte[] ui8Size, out byte[,] ui8Buffers, ref byte pui8DataBlocks)
        {
            return MacsAPI.DMacsMultipleMemoryRead(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui8VarNr, ui8MaxBlockSize, ui16MemAddress, ui8Size, out ui8Buffers, ref pui8DataBlocks);
        }
    }
}
