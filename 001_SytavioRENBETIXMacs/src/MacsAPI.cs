/*
 * Wraps the exports of the native DirectMacs.dll for managed callers. Each public static method
 * either is the extern itself or has the same name as a private extern. The wrapping ones convert
 * strings to zero-terminated ASCII byte arrays, allocate fixed-size buffers from the constants,
 * and pass the first element by reference so the native side gets a pointer to the whole buffer.
 * The class has no fields beyond constants, so it keeps no state between calls. The channel number
 * a Setup call writes back is the i16ChannelNr that the timing, address, messaging, memory and
 * Eject calls take. Every native call returns a GeneralResult, and getMacsErrorMessage turns that
 * into text.
 */
namespace Sytavio.RENBETIX.Macs
{
    using System;
    using System.Text;
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Encapsulates all the constants and static functions declared by the Macs.Net library
    /// </summary>
    public sealed class MacsAPI
    {
        // Type casting //
        #region Type castings

        private static void ConvertCStyleArrayOfStringsToStringCollection(StringCollection stringColl, byte[,] arrayOfStrings)
        {
            // Each row of the two-dimensional array is one fixed-width C string, and rows are
            // handled in order, so the collection keeps the row order apart from skipped rows.
            for (int i = 0; i < arrayOfStrings.GetLength(0); i++)
            {
                // The buffer is a full row wide, so a row with no zero byte still fits.
                byte[] str = new byte[arrayOfStrings.GetLength(1)];

                int bytesCount = 0;

                for (int j = 0; j < arrayOfStrings.GetLength(1); j++)
                {
                    str[j] = arrayOfStrings[i, j];
                    bytesCount++;
                    // The loop breaks after copying and counting the zero byte, so bytesCount
                    // includes the terminator: the row 'C','O','M',0 stops with bytesCount 4.
                    if (arrayOfStrings[i, j] == 0x00) break;
                }

                ASCIIEncoding enc = new ASCIIEncoding();

                // Subtracting one drops the terminator, so the example decodes 3 bytes to "COM". A
                // row whose first byte is zero gives a count of 1 and an empty string. A row with
                // no zero byte ends with bytesCount equal to the row width, so its last byte is
                // left out.
                string s = enc.GetString(str, 0, bytesCount - 1);

                // Empty strings are not added, so the collection can hold fewer entries than there
                // are rows. After a skipped row, an entry's index no longer equals its row index.
                if (!string.IsNullOrEmpty(s))
                {
                    stringColl.Add(s);
                }
            }
        }

        /// <summary>
        /// Decodes up to the first zero byte, or the whole array if there is none:
        /// {0x41,0x42,0x00,0x43} gives "AB", and an empty array gives "".
        /// </summary>
        private static string ConvertCStyleStringToSystemString(byte[] cStyleString)
        {
            // to detect the 0x00 termination character //
            int bytesCount = 0;
            for (; bytesCount < cStyleString.Length; bytesCount++)
            {
                if (cStyleString[bytesCount] == 0x00) break;
            }

            ASCIIEncoding enc = new ASCIIEncoding();

            // Bytes above 0x7F are decoded by ASCIIEncoding as '?'.
            return enc.GetString(cStyleString, 0, bytesCount);
        }

        private static byte[] ConvertSystemStringToCStyleString(string sSystemString)
        {
            ASCIIEncoding enc = new ASCIIEncoding();

            // This gives one byte per character, and characters outside ASCII become '?', then the
            // 0x00 terminator the library reads up to. A null string throws ArgumentNullException.
            byte[] cStyleString = new byte[enc.GetByteCount(sSystemString) + 1];
            // For "AB" the array has 3 bytes and GetBytes fills indices 0 and 1. Index 2 keeps the
            // zero from array creation, and that zero is the terminator.
            enc.GetBytes(sSystemString, 0, sSystemString.Length, cStyleString, 0);
            return cStyleString;
        }

        #endregion

        // Constants //
        #region MACS Library constants

        /// <summary>
        /// Maximum length of USB devices description.
        /// </summary>
        public const short MAX_USB_DESCR_LEN = 100;

        /// <summary>
        /// Max number of Direct MACS communication channels.
        /// </summary>
        public const short CHANNELS_BUFF_SIZE = 127;

        /// <summary>
        /// Max number of Direct MACS communication channels.
        /// </summary>
        public const short DMACS_CHANNELS = 127;

        /// <summary>
        /// Max length of an identification string.
        /// </summary>
        public const short MAX_ID_STRING_LEN = 8;

        /// <summary>
        /// Max number of variables read or written in a single go.
        /// </summary>
        public const short MAX_VAR_NR = 16;

        /// <summary>
        /// Max length of the single variable to be read or written.
        /// </summary>
        public const short MAX_VAR_SIZE = 250;  // [bytes] //

        /// <summary>
        /// Maximum length of a MACS message.
        /// </summary>
        public const short MAX_MACS_INFO_LEN = 40;

        /// <summary>
        /// Minimum silence time between two messages [ms].
        /// </summary>
        public const uint MESSAGE_SILENCE_TIME = 100;

        /// <summary>
        /// Minimum admittable input queue length.
        /// </summary>
        public const short MIN_RECEIVER_QUEUE_LENGTH = 10;

        /// <summary>
        /// Minimum ACK delay [ms].
        /// </summary>
        public const short MINIMUM_ACK_DELAY = 6;

        /// <summary>
        /// Default initial request reception timeout [ms].
        /// </summary>
        public const short DEFAULT_INITIAL_REQ_REC_TIMEOUT = 60;
        /// <summary>
        /// Default acknowledge reception timeout [ms].
        /// </summary>
        public const short DEFAULT_ACK_REC_TIMEOUT = 20;

        #endregion

        // Import  //
        #region Export functions wrapper
        [DllImport("DirectMacs.dll")]
        public static extern void GetDMacsLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion);

        /// <summary>
        /// Pass-through call whose only output is the GeneralResult code.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult DMacsSupportTest();

        [DllImport("DirectMacs.dll", CharSet = CharSet.Ansi)]
        public static extern GeneralResult DMacsSetupTest(short i16ChannelNr);

        /// <summary>
        /// The location IDs are declared as a ref to a single uint. The wrapper passes the first
        /// element of an array, so the library receives the address of the whole buffer.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult DMacsGetAvailableChannels(ref byte pui8Count, [MarshalAs(UnmanagedType.LPArray, SizeConst = CHANNELS_BUFF_SIZE), Out]byte[,] szDescriptions, ref uint pui32LocIDs);
        /// <summary>
        /// The ID array always has CHANNELS_BUFF_SIZE (127) entries whatever count comes back, and
        /// pui8Count is passed by reference in both directions.
        /// </summary>
        public static GeneralResult DMacsGetAvailableChannels(ref byte pui8Count, out StringCollection scDescriptions, out uint[] ui32LocIDs)
        {
            ui32LocIDs = new uint[CHANNELS_BUFF_SIZE];

            scDescriptions = new System.Collections.Specialized.StringCollection();

            // There is one 100-byte row per possible channel: 127 × 100 = 12,700 bytes.
            byte[,] sz = new byte[CHANNELS_BUFF_SIZE, MAX_USB_DESCR_LEN];

            // Referencing ui32LocIDs[0] gives the native side the address of the 127-element ID
            // array.
            GeneralResult res = DMacsGetAvailableChannels(ref pui8Count, sz, ref ui32LocIDs[0]);

            // The conversion runs whatever res holds. Rows left all zero produce empty strings,
            // which are skipped.
            ConvertCStyleArrayOfStringsToStringCollection(scDescriptions,sz);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult SetupDMacsCom(ref byte szDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr);
        /// <summary>
        /// pi16ChannelNr is passed by reference so the library can write the channel number back.
        /// Later calls take that number as i16ChannelNr.
        /// </summary>
        public static GeneralResult SetupDMacsCom(string sDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr)
        {
            // A null description makes the conversion throw ArgumentNullException before any
            // native call.
            byte[] bkDescription = ConvertSystemStringToCStyleString(sDescription);

            // An empty description yields the terminator alone, an empty C string.
            GeneralResult res = SetupDMacsCom(ref bkDescription[0], ui32LocID, ui16RxQueueLength, ref pi16ChannelNr);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult SetupDMacsComBaudRate(ref byte szDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr, uint ulBaudrate);
        /// <summary>
        /// Same flow as SetupDMacsCom, with ulBaudrate passed through unchanged.
        /// </summary>
        public static GeneralResult SetupDMacsComBaudRate(string sDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr, uint ulBaudrate)
        {
            byte[] bkDescription = ConvertSystemStringToCStyleString(sDescription);

            GeneralResult res = SetupDMacsComBaudRate(ref bkDescription[0], ui32LocID, ui16RxQueueLength, ref pi16ChannelNr, ulBaudrate);

            return res;
        }

        /// <summary>
        /// The delegates are marshalled as function pointers. A caller must keep each delegate
        /// instance referenced for as long as the library may call it, because the garbage
        /// collector does not count the native pointer as a reference.
        /// </summary>
        public delegate void CallBackDelegate([MarshalAs(UnmanagedType.LPStruct)]cMACSEvent ev);

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult SetupDMacsComEx(ref byte szDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr, [MarshalAs(UnmanagedType.FunctionPtr)]CallBackDelegate pReceiver, [MarshalAs(UnmanagedType.FunctionPtr)]CallBackDelegate pTransmitter, [MarshalAs(UnmanagedType.FunctionPtr)]CallBackDelegate pDebugger, byte bNormalOperation);
        /// <summary>
        /// Same description handling as SetupDMacsCom. The three callbacks and bNormalOperation are
        /// passed through unchanged.
        /// </summary>
        public static GeneralResult SetupDMacsComEx(string sDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr, CallBackDelegate pReceiver, CallBackDelegate pTransmitter, CallBackDelegate pDebugger, byte bNormalOperation)
        {
            byte[] bkDescription = ConvertSystemStringToCStyleString(sDescription);

            GeneralResult res = SetupDMacsComEx(ref bkDescription[0], ui32LocID, ui16RxQueueLength, ref pi16ChannelNr, pReceiver, pTransmitter, pDebugger, bNormalOperation);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult SetupDMacsComExBaudRate(ref byte szDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr, [MarshalAs(UnmanagedType.FunctionPtr)]CallBackDelegate pReceiver, [MarshalAs(UnmanagedType.FunctionPtr)]CallBackDelegate pTransmitter, [MarshalAs(UnmanagedType.FunctionPtr)]CallBackDelegate pDebugger, byte bNormalOperation, uint ulBaudrate);
        /// <summary>
        /// Combines the callback setup of SetupDMacsComEx with the baud rate of
        /// SetupDMacsComBaudRate.
        /// </summary>
        public static GeneralResult SetupDMacsComExBaudRate(string sDescription, uint ui32LocID, ushort ui16RxQueueLength, ref short pi16ChannelNr, CallBackDelegate pReceiver, CallBackDelegate pTransmitter, CallBackDelegate pDebugger, byte bNormalOperation, uint ulBaudrate)
        {
            byte[] bkDescription = ConvertSystemStringToCStyleString(sDescription);

            GeneralResult res = SetupDMacsComExBaudRate(ref bkDescription[0], ui32LocID, ui16RxQueueLength, ref pi16ChannelNr, pReceiver, pTransmitter, pDebugger, bNormalOperation, ulBaudrate);
            
            return res;
        }

        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult ResetDMacsCom(short i16ChannelNr);

        /// <summary>
        /// The default timeouts are available as DEFAULT_INITIAL_REQ_REC_TIMEOUT and
        /// DEFAULT_ACK_REC_TIMEOUT, and the smallest ACK delay as MINIMUM_ACK_DELAY.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult SetKernelTiming(short i16ChannelNr, ushort ui16AckDelay, ushort ui16InitialReqRecTimeout, ushort ui16AckRecTimeout);

        /// <summary>
        /// Same as SetKernelTiming, with the extra ui8TabUnitPos selector.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult SetKernelTimingEx(short i16ChannelNr, byte ui8TabUnitPos, ushort ui16AckDelay, ushort ui16InitialReqRecTimeout, ushort ui16AckRecTimeout);

        /// <summary>
        /// The three timing values come back through the ref parameters and overwrite what the
        /// caller passed in.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult GetKernelTiming(short i16ChannelNr, ref ushort pui16AckDelay, ref ushort pui16InitialReqRecTimeout, ref ushort pui16AckRecTimeout);

        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult GetKernelTimingEx(short i16ChannelNr, byte ui8TabUnitPos, ref ushort pui16AckDelay, ref ushort pui16InitialReqRecTimeout, ref ushort pui16AckRecTimeout);

        /// <summary>
        /// The unit code and distribution code are passed straight to the library.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult SetMacsAddress(short i16ChannelNr, byte ui8UnitCode, byte ui8UnitDistCode);

        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult SetMacsAddressEx(short i16ChannelNr, byte ui8TabUnitPos, byte ui8UnitCode, byte ui8UnitDistCode);

        /// <summary>
        /// The address bytes come back through the ref parameters.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult GetMacsAddress(short i16ChannelNr, ref byte pui8UnitCode, ref byte pui8UnitDistCode);

        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult GetMacsAddressEx(short i16ChannelNr, byte ui8TabUnitPos, ref byte pui8UnitCode, ref byte pui8UnitDistCode);

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult SendMacsMessage(short i16ChannelNr, byte ui8LDU, byte ui8LSU, byte ui8MacsMsgLen, ref byte pui8MacsMsg, ushort ui16Attempts, ref byte pui8Checksum);
        /// <summary>
        /// Lengths outside 1..40 return DMACS_INVALID_PARAMETERS without calling the library: 0 and
        /// 41 are rejected, and 5 is accepted.
        /// </summary>
        public static GeneralResult SendMacsMessage(short i16ChannelNr, byte ui8LDU,byte ui8LSU,byte ui8MacsMsgLen, byte[] ui8MacsMsg, ushort ui16Attempts,ref byte pui8Checksum)
        {
            if (ui8MacsMsgLen > 0 && ui8MacsMsgLen <= MAX_MACS_INFO_LEN)
            {
                // The library always receives a 40-byte block. With a length of 5, bytes 0–4 are
                // copied and bytes 5–39 stay zero.
                byte[] bkMacsMsg = new byte[MAX_MACS_INFO_LEN];

                // Array.Copy throws if ui8MacsMsg is null or shorter than ui8MacsMsgLen.
                Array.Copy(ui8MacsMsg, 0, bkMacsMsg, 0, ui8MacsMsgLen);

                // pui8Checksum is passed by reference, so its value after the call is whatever the
                // library leaves there.
                GeneralResult res = SendMacsMessage(i16ChannelNr, ui8LDU, ui8LSU, ui8MacsMsgLen, ref bkMacsMsg[0], ui16Attempts, ref pui8Checksum);

                return res;
            }
            else
            {
                return GeneralResult.DMACS_INVALID_PARAMETERS;
            }
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult GetMacsMessage(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, ref byte pui8MacsMsg, ref double pdMacsMsgTimeStamp);
        /// <summary>
        /// The out array is always 40 bytes long. The length comes back in pui8MacsMsgLen, and the
        /// array is handed back whatever result code is returned.
        /// </summary>
        public static GeneralResult GetMacsMessage(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref double pdMacsMsgTimeStamp)
        {
            ui8MacsMsg = new byte[MAX_MACS_INFO_LEN];

            GeneralResult res = GetMacsMessage(i16ChannelNr, ui16SleepTime, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, ref ui8MacsMsg[0], ref pdMacsMsgTimeStamp);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult GetMacsMessageEx(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8HDR, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, ref byte pui8MacsMsg, ref byte pui8CHK, ref double pdMacsMsgTimeStamp);
        /// <summary>
        /// Same flow as GetMacsMessage, with the header and checksum bytes also returned by
        /// reference.
        /// </summary>
        public static GeneralResult GetMacsMessageEx(short i16ChannelNr, ushort ui16SleepTime, ref byte pui8HDR, ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref byte pui8CHK, ref double pdMacsMsgTimeStamp)
        {
            ui8MacsMsg = new byte[MAX_MACS_INFO_LEN];

            GeneralResult res = GetMacsMessageEx(i16ChannelNr, ui16SleepTime, ref pui8HDR, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, ref ui8MacsMsg[0], ref pui8CHK, ref pdMacsMsgTimeStamp);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult GetMacsMessagesQueue(short i16ChannelNr, IntPtr ptrMacsMsgs, ref ushort pusNumberOfReadMsgs, ref ushort pusNumberOfLostMsgs);
        /// <summary>
        /// MacsMsgs is null only when the unmanaged allocation fails. Otherwise it is an array of
        /// exactly pusNumberOfReadMsgs elements, built even when res is not a success code.
        /// </summary>
        public static GeneralResult GetMacsMessagesQueue(short i16ChannelNr, out cMACSMessage[] MacsMsgs, ref ushort pusNumberOfReadMsgs, ref ushort pusNumberOfLostMsgs)
        {            
            MacsMsgs = null;

            // initialize unmanaged memory to hold the array

            // allocate: the pack alignment attribute that determines managed structure packing is ignored //
            IntPtr obj = IntPtr.Zero;

            // Marshal.SizeOf gives the unmanaged size of one element, which is the stride of the
            // native array.
            int size = Marshal.SizeOf(typeof(cMACSMessage));
            
            try
            {
                // 65535 equals ushort.MaxValue, the largest count the ref ushort can report. The
                // buffer therefore has room for that many elements.
                obj = Marshal.AllocHGlobal(65535 * size);
            }
            catch(OutOfMemoryException)
            {
                // Returning here leaves MacsMsgs null and skips the native call.
                return GeneralResult.DMACS_INSUFFICIENT_RESOURCES;
            }

            // start keeps the base address because obj is advanced in the loop, and FreeHGlobal
            // must receive the pointer AllocHGlobal returned.
            IntPtr start = obj;

            GeneralResult res = GetMacsMessagesQueue(i16ChannelNr, obj, ref pusNumberOfReadMsgs, ref pusNumberOfLostMsgs);

            // The array length comes from the count the library writes back. A count of 0 gives an
            // empty array.
            cMACSMessage[] retMsgs = new cMACSMessage[pusNumberOfReadMsgs];

            for (int i = 0; i < pusNumberOfReadMsgs; i++)
            {
                retMsgs[i] = new cMACSMessage();

                // Fills the freshly created instance in place from the unmanaged element at obj.
                Marshal.PtrToStructure(obj, retMsgs[i]);

                // Releases any unmanaged memory the marshaller would own for fields of this
                // element, before the block itself is freed.
                Marshal.DestroyStructure(obj, typeof(cMACSMessage));

                // Advances by one element. With 3 messages the loop reads at start, start + size
                // and start + 2·size.
                obj = (IntPtr)((long)obj + Marshal.SizeOf(retMsgs[i]));
            }
            // The whole block is freed once, after all elements have been copied out.
            Marshal.FreeHGlobal(start);

            MacsMsgs = retMsgs;

            return res;
        }

        [DllImport("DirectMacs.dll", EntryPoint = "GetMacsMessagesQueueLV")]
        private static extern GeneralResult  GetMacsMessagesQueueLVUM(short i16ChannelNr, [Out] [MarshalAs(UnmanagedType.LPArray,SizeParamIndex=2)]byte[,] pMacsMsgs, ref ushort pusNumberOfReadMsgs, ref ushort pusNumberOfLostMsgs);
        /// <summary>
        /// Uses a plain managed byte matrix instead of unmanaged memory.
        /// </summary>
        public static GeneralResult GetMacsMessagesQueueLV(short i16ChannelNr, out byte[,] MacsMsgs, ref ushort usNumberOfReadMsgs, ref ushort usNumberOfLostMsgs)
        {
            MacsMsgs = null;
            
            try
            {
                // 65535 rows of 59 bytes (40 + 19) come to 3,866,565 bytes. On failure the method
                // returns before any native call, with MacsMsgs null.
                MacsMsgs = new byte[65535, MAX_MACS_INFO_LEN + 19];
            }
            catch (OutOfMemoryException)
            {
                return GeneralResult.DMACS_INSUFFICIENT_RESOURCES;
            }

            // The managed matrix is handed to the library directly, and the counts come back
            // through the ref parameters.
            GeneralResult res = GetMacsMessagesQueueLVUM(i16ChannelNr, MacsMsgs, ref usNumberOfReadMsgs, ref usNumberOfLostMsgs);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult DMacsMachineConnection(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ref byte pui8IDString);
        /// <summary>
        /// sIDString is always set, even on a failure code. A buffer the library leaves untouched
        /// gives "".
        /// </summary>
        public static GeneralResult DMacsMachineConnection(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, out string sIDString)
        {
            // The buffer has MAX_ID_STRING_LEN + 1 = 9 bytes, so an 8-character ID still leaves
            // room for a terminator.
            byte[] bkIDString = new byte[MAX_ID_STRING_LEN + 1];

            GeneralResult res = DMacsMachineConnection(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ref bkIDString[0]);

            // Decodes up to the first zero byte, or all 9 bytes if none is zero.
            sIDString = ConvertCStyleStringToSystemString(bkIDString);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult DMacsMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, ref byte pui8Buffer);
        /// <summary>
        /// The out buffer is always MAX_MACS_INFO_LEN (40) bytes, whatever ui8Size asks for.
        /// </summary>
        public static GeneralResult DMacsMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, out byte[] ui8Buffer)
        {
            ui8Buffer = new byte[MAX_MACS_INFO_LEN];

            GeneralResult res = DMacsMemoryRead(i16ChannelNr,ui8LDU,ui8LSU,ui16ReplyTimeout,ui16MinSilenceTime,ui16MemAddress,ui8Size,ref ui8Buffer[0]);

            return res;
        }

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult DMacsMemoryWrite(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, byte ui8Size, ref byte pui8Buffer);
        /// <summary>
        /// The caller's array is passed as is. A null array throws NullReferenceException and an
        /// empty one throws IndexOutOfRangeException when ui8Buffer[0] is read, both before the
        /// library is called.
        /// </summary>
        public static GeneralResult DMacsMemoryWrite(short i16ChannelNr,byte ui8LDU,byte ui8LSU,ushort ui16ReplyTimeout,ushort ui16MinSilenceTime,ushort ui16MemAddress,byte ui8Size,byte[] ui8Buffer)
        {
            GeneralResult res = DMacsMemoryWrite(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui16MemAddress, ui8Size, ref ui8Buffer[0]);

            return res;
        }

        /// <summary>
        /// The detected size comes back in pui8Size.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult DMacsDetectMaxReadBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, ref byte pui8Size);

        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult DMacsDetectMaxWriteBlockSize(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, ushort ui16MemAddress, ref byte pui8Size);

        [DllImport("DirectMacs.dll")]
        private static extern GeneralResult DMacsMultipleMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, byte ui8VarNr, byte ui8MaxBlockSize, ref ushort pui16MemAddress, ref byte pui8Size, ref byte ppui8Buffers, ref byte pui8DataBlocks);
        /// <summary>
        /// Inputs that fail the checks return DMACS_FAILURE with a 0×0 buffer rather than null, so
        /// callers can call GetLength either way.
        /// </summary>
        public static GeneralResult DMacsMultipleMemoryRead(short i16ChannelNr, byte ui8LDU, byte ui8LSU, ushort ui16ReplyTimeout, ushort ui16MinSilenceTime, byte ui8VarNr, byte ui8MaxBlockSize, ushort[] ui16MemAddress, byte[] ui8Size, out byte[,] ui8Buffers, ref byte pui8DataBlocks)
        {
            // The address and size arrays must be the same length, and the block size must lie in
            // 3..250: 2 fails, 3 passes, 250 passes and 251 fails.
            if ((ui16MemAddress.Length == ui8Size.Length)&&(ui8MaxBlockSize > 2 && ui8MaxBlockSize <= MAX_VAR_SIZE))
            {
                // One row of MAX_VAR_SIZE bytes per variable. A zero ui8VarNr makes a 0×250
                // matrix, and the [0,0] index below then throws IndexOutOfRangeException.
                ui8Buffers = new byte[ui8VarNr, MAX_VAR_SIZE];

                // ui8Buffers[0,0] gives the library the start of row-major storage, so variable i
                // begins at byte i·250. With 3 variables that is 750 bytes, and the third starts
                // at byte 500.
                return DMacsMultipleMemoryRead(i16ChannelNr, ui8LDU, ui8LSU, ui16ReplyTimeout, ui16MinSilenceTime, ui8VarNr, ui8MaxBlockSize, ref ui16MemAddress[0], ref ui8Size[0], ref ui8Buffers[0, 0], ref pui8DataBlocks);
            }
            else
            {
                ui8Buffers = new byte[0, 0];

                return GeneralResult.DMACS_FAILURE;
            }
        }
        
        /// <summary>
        /// Pass-through call on an open channel number.
        /// </summary>
        [DllImport("DirectMacs.dll")]
        public static extern GeneralResult Eject(short i16ChannelNr);

        #endregion

        /// <summary>
        /// Maps a result code to fixed English text. The texts show that some codes report a
        /// completed step rather than a failure, such as DMACS_MESSAGE_RECEIVED,
        /// DMACS_QUEUE_RECEIVED and DMACS_CONNECTION_OK.
        /// </summary>
        public static string getMacsErrorMessage(GeneralResult errorNumber)
        {
            switch (errorNumber)
            {
                case GeneralResult.DMACS_OK:
                    {
                        return "Success code";
                    }
                case GeneralResult.DMACS_FAILURE:
                    {
                        return "Generic failure code";
                    }
                case GeneralResult.DMACS_NOT_PERFORMED:
                    {
                        return "Required operation not performed";
                    }
                case GeneralResult.DMACS_INSUFFICIENT_RESOURCES:
                    {
                        return "Insufficient hardware resources";
                    }
                case GeneralResult.DMACS_CHANNEL_ALREADY_OPEN:
                    {
                        return "The specified channel is already open";
                    }
                case GeneralResult.DMACS_CHANNEL_ALREADY_CLOSE:
                    {
                        return "The specified channel is already close";
                    }
                case GeneralResult.DMACS_CHANNEL_CLOSE:
                    {
                        return "The specified channel is close";
                    }
                case GeneralResult.DMACS_CHANNEL_ERROR:
                    {
                        return "A channel error occured";
                    }
                case GeneralResult.DMACS_CHANNEL_NOT_AVAILABLE:
                    {
                        return "The specified channel is not available";
                    }
                case GeneralResult.DMACS_INVALID_PARAMETERS:
                    {
                        return "The specified input parameters are invalid";
                    }
                case GeneralResult.DMACS_SEND_CARRIER_ON:
                    {
                        return "Carrier ON conflict";
                    }
                case GeneralResult.DMACS_SEND_COLLISION:
                    {
                        return "Collision detected on the bus";
                    }
                case GeneralResult.DMACS_SEND_ACK_ERROR:
                    {
                        return "Acknowledge error";
                    }
                case GeneralResult.DMACS_SEND_TIMEOUT_EXPIRED_CHECK_COLLISION:
                    {
                        return "Timeout expired checking the collision";
                    }
                case GeneralResult.DMACS_SEND_TIMEOUT_EXPIRED_CHECK_ACK:
                    {
                        return "Timeout expired checking the acknowledge";
                    }
                case GeneralResult.DMACS_MESSAGE_RECEIVING:
                    {
                        return "A message is under reception";
                    }
                case GeneralResult.DMACS_NO_MESSAGE_RECEIVED:
                    {
                        return "No messages received from the MACS bus";
                    }
                case GeneralResult.DMACS_MESSAGE_TIMEOUT:
                    {
                        return "Timeout expired during the reception of a MACS message";
                    }
                case GeneralResult.DMACS_MESSAGE_BAD_LENGTH:
                    {
                        return "The MACS message received is characterized by a bad length";
                    }
                case GeneralResult.DMACS_MESSAGE_BAD_CHECKSUM:
                    {
                        return "The MACS message received is characterized by a bad checksum";
                    }
                case GeneralResult.DMACS_GET_MESSAGE_ERROR:
                    {
                        return "An error occured while retrieving a message from the MACS bus";
                    }
                case GeneralResult.DMACS_MESSAGE_RECEIVED:
                    {
                        return "Message received from the MACS bus";
                    }
                case GeneralResult.DMACS_NO_CONNECTION:
                    {
                        return "No connection: no device sent the configuration request message";
                    }
                case GeneralResult.DMACS_CONNECTION_ERROR:
                    {
                        return "Connection error: error condition detected";
                    }
                case GeneralResult.DMACS_CONNECTION_OK:
                    {
                        return "Connection OK: a device sent the configuration request message";
                    }
                case GeneralResult.DMACS_SETUP_CHANNEL_OPEN:
                    {
                        return "The channel specified during the test phase is open";
                    }
                case GeneralResult.DMACS_SETUP_CHANNEL_CLOSE:
                    {
                        return "The channel specified during the test phase is close";
                    }
                case GeneralResult.DMACS_NOT_SETUP:
                    {
                        return "Direct Macs communication not yet setup";
                    }
                case GeneralResult.DMACS_FTD2XX_DLL_NOT_FOUND:
                    {
                        return "FTD2XX.dll dynamic library not found";
                    }
                case GeneralResult.DMACS_DRIVER_NOT_FOUND:
                    {
		                return "FTDI's drivers not found (FTCD2XX.sys/FTD2XX.sys/FTDIBUS.sys/FTSER2k.sys)";
                    }
                case GeneralResult.DMACS_QUEUE_RECEIVED:
                    {
                        return "The content of the parallel queue has been received";
                    }
                case GeneralResult.DMACS_QUEUE_EMPTY:
                    {
                        return "The parallel queue is empty";
                    }
                case GeneralResult.DMACS_QUEUE_OVERRUN:
                    {
                        return "An overrun condition has been verified on the parallel queue";
                    }
                case GeneralResult.DMACS_QUEUE_ERROR:
                    {
                        return "An error occured while retrieving the messages contained inside the parallel queue";
                    }
                case GeneralResult.DMACS_INVALID_BAUD_RATE:
                    {
                        return "The specified baud rate is invalid";
                    }
                // Any value without a case, including numbers from native code with no named
                // member, gets this text.
                default:
                    {
                        return "FTDI uncoded error.";
                    }
            }
        }
    }
}
