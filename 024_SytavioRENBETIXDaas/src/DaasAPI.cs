using System;
using System.Runtime.InteropServices;

namespace Sytavio.RENBETIX.Daas
{
    public sealed class DaasAPI
    {
        /// <summary>
        /// PORT_BUFF_SIZE is the inclusive port range, 255 - 1 + 1 = 255, and DAAS_PORTS reuses it.
        /// Changing MIN_PORT_NR or MAX_PORT_NR resizes every port buffer built from these values.
        /// </summary>
        public static readonly short
            MAX_PORT_NR =   255,
            MIN_PORT_NR =   1,
            PORT_BUFF_SIZE = (short)(MAX_PORT_NR - MIN_PORT_NR + 1),
            DAAS_PORTS = PORT_BUFF_SIZE;

        /// <summary>
        /// These are the bounds the SetupCom documentation refers to for the initial baud rate.
        /// They are not checked anywhere in this wrapper.
        /// </summary>
        public static readonly uint
            MAX_BAUD_RATE = 6553500,		
            MIN_BAUD_RATE = 1200;

		/// <summary>
		/// These sizes fix the shape of the managed buffers passed to native code. For example,
		/// GetSamples uses 16 x 15 bytes, MultipleMemoryRead uses rows of 250 bytes, and
		/// SendCommand uses a 1023-byte scratch block. The ID string gets 8 characters plus a
		/// terminator.
		/// </summary>
		public static readonly short
			MAX_ID_STRING_LEN = 8, 
			MAX_VAR_NR = 16, 
			MAX_TAB_VAR_SIZE = 15,
			MAX_VAR_SIZE = 250,
			MAX_EXTRA_DATA_SIZE = 1023;

        #region Library specific methods
		/// <summary>
		/// Sets the delay before establishing the communication on port. This delay is introduced by this library wrapper, after the 
		/// setup communication per port.
		/// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void 
            SetCOMRelaxingTime(ushort delay);

		/// <summary>
		/// Gets the delay used to establish the communication on port. This delay is introduced by this library wrapper, after the 
		/// setup communication per port.
		/// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern ushort
            GetCOMRelaxingTime();

		/// <summary>
		/// Gets the DAAS library version.
		/// </summary>
		/// <param name="pui16MajorVersion">DAAS library major version.</param>
		/// <param name="pui16MinorVersion">DAAS library minor version.</param>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void
            GetDAASLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion);

		/// <summary>
		/// Each get and set goes straight to the native library, so the value is never cached on
		/// the managed side.
		/// </summary>
		public static ushort 
			COM_RELAXING_TIME
		{
			get { return GetCOMRelaxingTime(); }
			set { SetCOMRelaxingTime(value); }
		}

		/// <summary>
		/// Gets all available COM ports visible by library and puts array of results of test per port into AvailablePorts.
		/// </summary>
		/// <param name="AvailablePorts">out parameter that returns array of port test results per port structure.</param>
		/// <returns>Number of available COM ports</returns>
		public static int
			GetAvailableCOMPorts(out PortTestResult[] AvailablePorts)
		{
            // The native call gets only a pointer to the first element and no length, so the
            // buffer must already hold DAAS_PORTS (255) entries before the call.
            int[] tmp = new int[DAAS_PORTS];
			AvailablePorts = new PortTestResult[DAAS_PORTS];
			
			// Passing tmp[0] by reference pins the array and hands the native side the address of
			// the whole block, so it can fill every slot in one call.
			int AvailablePortsCount = GetAvailableCOMPorts(ref tmp[0]);
			
            // Every slot is converted, not just the first AvailablePortsCount, so callers always
            // get a 255-entry array. The returned count is the only indication of how many ports
            // are usable.
            for (int i = 0; i < AvailablePorts.Length; i++)
                AvailablePorts[i] = (PortTestResult)tmp[i];
			
			// The count comes from the native call and is separate from the array length. A result
			// of 0 still leaves a full 255-entry array of converted values.
			return AvailablePortsCount;
		}

		/// <summary>
		/// Check some of the communication port ports for availability. Do not try to check a port that is not available, because
		/// this check initializes its parameters and this may result in termination of some other independent program, 
		/// which is using the port. PortTestResult structure contains the reason why the port cannot be used.
		/// </summary>
		/// <returns>PortTestResult.</returns>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern PortTestResult 
            DaasSetupTest(short i16PortNr);

        /// <summary>
        /// This is private because the public overload above wraps it with a managed array of the
        /// right size.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int 
            GetAvailableCOMPorts(ref int pi32AvailablePorts);

        /// <summary>
        /// The native side takes the flags as bytes. The public bool overload converts them,
        /// because a plain bool would marshal as a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SetDiagnMode(short i16PortNr, byte bDiagnMode, byte bShowConfigPopup);
		
		
		/// <summary>
		/// Allows to generate a host report file that traces all communications and errors during library execution.
		/// </summary>
		/// <param name="i16PortNr">The port nr</param>
		/// <param name="bDiagnMode">If the diagnostic mode is set to true, the library will generate a host report file that traces all communications during library execution.</param>
		/// <param name="bShowConfigPopup">While starting the diagnostic mode, with this parameter, the user is able 
		/// to specify whether a dialog box with the current communication parameters will be displayed.</param>
		public static GeneralResult 
			SetDiagnMode(short i16PortNr, bool bDiagnMode, bool bShowConfigPopup)
		{
			// The values are explicit 0 and 1 bytes so the native signature gets exactly one byte
			// per flag.
			byte bDM = (bDiagnMode) ? (byte)1 : (byte)0,
				bScp = (bShowConfigPopup) ? (byte)1 : (byte)0;
			return SetDiagnMode(i16PortNr, bDM, bScp);
		}

		/// <summary>
		/// Performs setup of the communication port specified by the parameter port: parameter nPort.
		/// </summary>
		/// <param name="i16PortNr">The port nr</param>
		/// <param name="ui32BaudRate">Initial communication speed and it shoud be in range
		/// from MIN_BAUD_RATE to MAX_BAUD_RATE pointed by constants.</param>
		/// <param name="ui32CommTimeout">Timeout for single communication step. After call of this function the driver bases 
		/// on the setup values assigned to it.</param>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SetupCom(short i16PortNr, uint ui32BaudRate, uint ui32CommTimeout);

		/// <summary>
		/// Use this function to reset a (ex: communication problems) communication port previous opened by a call to SetupCom().
		/// There is no need to close the port communication manually. At the end of your application the port is closed automatically.
		/// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            ResetCom(short i16PortNr);
		
		/// <summary>
		/// Allows to set a new communication baud rate during programming session.
		/// </summary>
		/// <param name="ui32BaudRate">The new communication baud rate in bps</param>
		/// <returns>DAAS_SUCCESS if the operation prerformed successfully.</returns>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            ChangeComSpeed(short i16PortNr, uint ui32BaudRate);

		/// <summary>
		/// Allows to set the minimum silence times for opening and closing the communications. On some slow devices there might be a necessity to 
		/// grant more time for a device to react to a communication step. For close to open it may affect an initial start of programming, while for
		/// open to close increase it r may give some time for internal device software to recover from a recet.
		/// </summary>
		/// <param name="i16OpenOpenST">Open to open minimum silence time, measured in milliseconds. Default value is 1000 ms.</param>
		/// <param name="i16CloseOpenST">Close to open minimum silence time, measured in milliseconds. Default value is 1000 ms.</param>
		/// <returns>DAAS_SUCCESS if the operation prerformed successfully.</returns>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SetMinSilenceTimes(short i16PortNr, short i16OpenOpenST, short i16CloseOpenST);

		/// <summary>
		/// Gets the minimum silence times for opening and closing the communications.
		/// </summary>
		/// <param name="pi16OpenOpenST">Open to open minimum silence time, measured in milliseconds.</param>
		/// <param name="i16CloseOpenST">Close to open minimum silence time, measured in milliseconds.</param>
		/// <returns>DAAS_SUCCESS if the operation prerformed successfully.</returns>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            GetMinSilenceTimes(short pi16PortNr, ref short pi16OpenOpenST, ref short i16CloseOpenST);

		/// <summary>
		/// Allows to reset any opened communication session.
		/// </summary>
		/// <returns>DAAS_SUCCESS if the operation prerformed successfully.</returns>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SetCommTimeout(short i16PortNr, uint ui32CommTimeout);

		/// <summary>
		/// Allows to retreieve the communication timeout based on which all the operations in this library 
		/// are performed (except establishing a new connection: ConnectionTestSpecial has its own second delay).
		/// </summary>
		/// <returns>DAAS_SUCCESS if the operation prerformed successfully.</returns>
        [DllImport("DaasComm.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
        public static extern GeneralResult 
            GetCommTimeout(short i16PortNr, ref uint pui32CommTimeout);

        /// <summary>
        /// The ID buffer is passed as a reference to its first sbyte, so the caller must supply at
        /// least MAX_ID_STRING_LEN + 1 bytes.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern ConnectionTestResult 
            MachineConnection(short i16PortNr, ref sbyte pui8IDString);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern ConnectionTestResult
            MachineConnectionWithDelay(short i16PortNr, ref sbyte pui8IDString, ushort uInt16SecondRequestDelay);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern ConnectionTestResult 
            MachineConnectionIdx(short i16PortNr, ref sbyte pui8IDString, byte ui8Index);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern ConnectionTestResult 
            MachineConnectionIdxWithDelay(short i16PortNr, ref sbyte pui8IDString, ushort uInt16SecondRequestDelay, byte ui8Index);

        /// <summary>
        /// This overload takes an IntPtr so a zero pointer can be passed when a command carries no
        /// extra data.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendCommand(short i16PortNr, byte ui8CommandCode, ushort ui16ExtraDataLength, IntPtr pui8ExtraData, byte ui8Enquire, ref ushort pui16ResBytes);

        /// <summary>
        /// This overload takes the first byte of a managed array by reference, so the native side
        /// reads and writes the array in place.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendCommand(short i16PortNr, byte ui8CommandCode, ushort ui16ExtraDataLength, ref byte pui8ExtraData, byte ui8Enquire, ref ushort pui16ResBytes);

        /// <summary>
        /// The two-IntPtr form lets both the parameter and the return value be passed as zero
        /// pointers for routines that take and return nothing.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, IntPtr pui8OptPar, IntPtr pui8RetValue, byte ui8HighByteFirst);

        /// <summary>
        /// This form has no parameter block, but the native side writes the routine's return byte
        /// through pui8RetValue.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, IntPtr pui8OptPar, ref byte pui8RetValue, byte ui8HighByteFirst);
    
        /// <summary>
        /// This form supplies both a parameter block and a return location by reference.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8OptPar, ref byte pui8RetValue, byte ui8HighByteFirst);

        /// <summary>
        /// Here and in the externs that follow, buffers are passed by reference to their first
        /// element, with no length attached. Size arguments must therefore never exceed what the
        /// managed array holds.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte pui8Buffer, byte ui8HighByteFirst, ref ushort pui16BytesRead);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte pui8Buffer, byte ui8HighByteFirst, byte ui8BankAndFlags, ref ushort pui16BytesRead);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte pui8Buffer, byte ui8HighByteFirst);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte pui8Buffer, byte ui8HighByteFirst, byte ui8BankAndFlags);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte pui8Buffer, ref byte pui8WriteBits, byte ui8HighByteFirst);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte pui8Buffer, ref byte pui8WriteBits, byte ui8HighByteFirst, byte ui8BankAndFlags);

        /// <summary>
        /// The table address is 16 bits wide here, unlike the 32-bit addresses used by the read and
        /// write calls.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendTable(short i16PortNr, ushort ui16MemAddress, byte ui8Size, byte ui8VarPosition, byte ui8HighByteFirst);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            SendRate(short i16PortNr, ushort ui16NewRate, byte ui8HighByteFirst);

        /// <summary>
        /// Both sample buffers are flat blocks as far as the native side is concerned. The 2D array
        /// is passed by its [0,0] element.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GetSamplesResult 
            GetSamples(short i16PortNr, ref byte pui8BufferFillFlags, ref byte ppui8Buffers, ref byte pbOverrunFlag, ref double pdSampleTime);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, byte ui8HighByteFirst);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, byte ui8HighByteFirst);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SetMassEraseCustomOptions(short i16PortNr, byte ui8EraseCommand, ushort ui16EraseTime);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            GetMassEraseCustomOptions(short i16PortNr, ref byte pui8EraseCommand, ref ushort pui16EraseTime);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            StartPAGEProgrammingExt(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, ushort ui16RowsInPage, byte ui8PageBankAndFlags, ushort ui16CheckTimeout, uint ui32CheckAddress, byte ui8CheckSize, byte ui8CheckValue);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, ref byte pui8Buffer, byte ui8ProgramRetries, byte ui8BankAndFlags, byte ui8HighByteFirst );

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            EndPAGEProgramming(short i16PortNr);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, byte ui8PageBank, byte ui8Enquire);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            EraseRange(short i16PortNr, byte ui8PageBank, ushort ui16AddressStart, ushort ui16AddressStop, uint ui32EraseTimeout, byte ui8Enquire, byte bHighByteFirst);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            EraseRangeExt(short i16PortNr, byte ui8PageBank, uint ui32AddressStart, uint ui32AddressStop, uint ui32SectorEraseTimeout, byte ui8Enquire, byte bHighByteFirst);

        /// <summary>
        /// The boolean-style options travel as bytes. The public overloads convert bool and enum
        /// values before calling this.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern BootActivationResult 
            BootActivationEx(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, byte ui8BusMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts, byte bootActivationFrameType);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern BootActivationBoardSelectionResult 
            BootActivationAndSelectBoardEx(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, byte ui8BusMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts, byte i8BoardId, ref ushort pui16BufferSize, byte bHighByteFirst, byte bootActivationFrameType);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SelectBoard(short i16PortNr, byte i8BoardId, ref ushort pui16BufferSize, byte bHighByteFirst);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SelectSectorAddress(short i16PortNr, ushort sectorAddress, byte bHighByteFirst);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            GetEndianness(short i16PortNr, ref byte pui8AddressEndianness, ref byte pui8DataEndianness);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            StackMove(short i16PortNr, byte bProvideStackBase, ushort stackBaseAddress, byte bProvideOldStackBase, ushort oldStackBaseAddress, byte bHighByteFirst);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            StartBurstProg(short i16PortNr, byte bProvideVerify, byte bVerify, byte bProvideBaudRateDiv, ushort baudRateDiv, byte bHighByteFirst);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            GetBaudParameter(short i16PortNr, ref uint pui32BaudParam, byte bHighByteFirst);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SetCustomBaudRate(short i16PortNr, ushort baudRateDiv, byte bHighByteFirst);

        /// <summary>
        /// This extern is public and takes the managed array directly, so the caller is responsible
        /// for ui32StreamSize not exceeding pui8Buffer.Length.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult 
            SendStream(short i16PortNr, byte[] pui8Buffer, uint ui32StreamSize, ref ushort ui16writtenBytesCount, 
            ref byte ui8streamProgrammingMaxByteTime, ref ProcessResult ui8errorCode, ref ushort ui16ptrToLocationWithFlashError, 
            ref ushort ui16ptrToLastSuccesfullLocation);

        /// <summary>
        /// The address, size and buffer arrays are all passed by their first element. Their lengths
        /// are checked only in the public overloads.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, ref uint pui32MemAddress, ref ushort pui16Size, ref byte ppui8Buffers, byte ui8HighByteFirst, ref ushort pui16DataBlocks);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult
            MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, ref uint pui32MemAddress, ref byte pui8BankAndFlags, ref ushort pui16Size, ref byte ppui8Buffers, byte ui8HighByteFirst, ref ushort pui16DataBlocks);
        
        /// <summary>
        /// Every array argument here is per device or per variable, and only its first element is
        /// passed. Validation happens in the public ScanDevices overload.
        /// </summary>
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            ScanDevices(byte ui8DeviceNr, ref short pi16PortNr, ref ushort pui16VarNr, ref ushort pui16MaxBlockSize, ref uint pui32MemAddress, ref ushort pui16Size, ref byte ppui8Buffers, ref byte pui8HighByteFirst, ref ushort pui16DataBlocks, ref short pi16Result);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult 
            ChangeCommBreakState(short i16PortNr, byte ui8Mode, uint ui32Duration);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult
            SetSectorSelectionMode(short i16PortNr, SectorSelectionMode sectorMode, ushort ui16DelayTime);
        
        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern GeneralResult
            GetSectorSelectionMode(short i16PortNr, ref SectorSelectionMode sectorMode, ref ushort pui16DelayTime);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult
            SetPowerState(short i16PortNr, byte ui8PowerOn);

        [DllImport("DaasComm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern GeneralResult
            GetPowerState(short i16PortNr, ref byte ui8PowerOn);
        #endregion

        #region Dll Wrapper methods

		/// <summary>
		/// The constructor is private because the type is sealed and exposes only static members,
		/// so it is never meant to be instantiated.
		/// </summary>
		private DaasAPI () { }

		/// <summary>
		/// Perform communication test and get IDStrig into sIDString. 
		/// </summary>
		/// <param name="sIDString">out parameter that returns device unique identifier string retrieved by communication test.</param>
		/// <returns>ConnectionTestResult.</returns>
		public static ConnectionTestResult 
			MachineConnection(short i16PortNr, out string sIDString)
		{
			// The buffer has 9 bytes: up to 8 ID characters plus room for a terminating zero
			// written by the native side.
			sbyte[] tmp = new sbyte[MAX_ID_STRING_LEN + 1];
			ConnectionTestResult Result = MachineConnection(i16PortNr, ref tmp[0]);
			// The raw bytes are converted only after the native call, regardless of the connection
			// result. A failed test therefore yields whatever the zero-initialised buffer held,
			// which is an empty string.
			sIDString = GetIDString(ref tmp);
			return Result;
		}

		/// <summary>
		/// Perform communication test with user defined second request delay (in seconds) and 
		/// get IDString into sIDString.
		/// </summary>
        /// <param name="sIDString">out parameter that returns device unique identifier string retrieved by communication test.</param>
		/// <param name="uInt16SecondRequestDelay">User defined delay between the first and the second impulse of communication test.</param>
		/// <returns>ConnectionTestResult.</returns>
		public static ConnectionTestResult 
			MachineConnectionWithDelay(short i16PortNr, out string sIDString, ushort uInt16SecondRequestDelay)
		{
			// The buffer is sized as in MachineConnection: 8 characters plus a terminator.
			sbyte[] tmp = new sbyte[MAX_ID_STRING_LEN + 1];
			ConnectionTestResult Result = MachineConnectionWithDelay(i16PortNr, ref tmp[0], uInt16SecondRequestDelay);
			sIDString = GetIDString(ref tmp);
			return Result;
		}

		/// <summary>
		/// Perform communication test with user defined index of communication test algorithm and 
		/// get IDString into sIDString.
		/// </summary>
        /// <param name="sIDString">out parameter that returns device unique identifier string retrieved by communication test.</param>
		/// <param name="ui8Index">Defines which version of communication test algorithm to use.</param>
		/// <returns>ConnectionTestResult.</returns>
		public static ConnectionTestResult 
			MachineConnectionIdx(short i16PortNr, out string sIDString, byte ui8Index)
		{
			// The buffer is sized as in MachineConnection: 8 characters plus a terminator.
			sbyte[] tmp = new sbyte[MAX_ID_STRING_LEN + 1];
			ConnectionTestResult Result = MachineConnectionIdx(i16PortNr, ref tmp[0], ui8Index);
			sIDString = GetIDString(ref tmp);
			return Result;
		}

		/// <summary>
		/// Perform communication test with user defined index of communication test algorithm and 
		/// user defined second request delay (in seconds) and get IDString into sIDString.
        /// </summary>
        /// <param name="sIDString">out parameter that returns device unique identifier string retrieved by communication test.</param>
		/// <param name="uInt16SecondRequestDelay">User defined delay between the first and the second impulse of communication test.</param>
		/// <param name="ui8Index">Defines which version of communication test algorithm to use.</param>
		/// <returns>ConnectionTestResult.</returns>
		public static ConnectionTestResult 
			MachineConnectionIdxWithDelay(short i16PortNr, out string sIDString, ushort uInt16SecondRequestDelay, byte ui8Index)
		{
			// The buffer is sized as in MachineConnection: 8 characters plus a terminator.
			sbyte[] tmp = new sbyte[MAX_ID_STRING_LEN + 1];
			ConnectionTestResult Result = MachineConnectionIdxWithDelay(i16PortNr, ref tmp[0], uInt16SecondRequestDelay, ui8Index);
			sIDString = GetIDString(ref tmp);
			return Result;
		}

		/// <summary>
		/// This converts a zero-terminated byte buffer into a string of at most MAX_ID_STRING_LEN
		/// characters. The ninth byte is never read.
		/// </summary>
		private static String 
			GetIDString(ref sbyte[] IDArray)
		{
			char[] buffer = new char[MAX_ID_STRING_LEN];
			// If no zero byte appears in the first 8 positions, all 8 characters are kept. For
			// example, "ABCDEFGH" with no terminator still returns "ABCDEFGH".
			int len = MAX_ID_STRING_LEN;
			for(int i = 0; i < MAX_ID_STRING_LEN; i++)
			{
				buffer[i] = (char)IDArray[i];
				// The loop stops at the first zero, and that zero is excluded from the length. For
				// example, bytes 'A','B',0,'X' give "AB".
				if (IDArray[i] == 0) 
				{
					len = i;
					break;
				}
			}
		
			// Only the first len characters are used, so anything copied after the terminator is
			// ignored.
			String sIDString = new String(buffer, 0, len);
			return sIDString;
		}

		/// <summary>
		/// Sends a command to the device through communication port nPort.
		/// </summary>
		/// <param name="Command">Command id.</param>
		public static GeneralResult 
			SendCommand(short i16PortNr, CommandCode Command)
		{
			// This is the command-only form. It sends no data, passes a zero pointer and no
			// enquiry, and discards the response count.
			ushort rBytes = 0;
			return 
				SendCommand(i16PortNr, (Byte)Command, 0, (IntPtr)0, (byte)0, ref rBytes);
		}

		/// <summary>
		/// Sends a command to the device through communication port nPort.
		/// </summary>
		/// <param name="Command">Command id.</param>
		/// <param name="ui16ExtraDataLength">Length of data in pui8ExtraData to send with command.</param>
		/// <param name="pui8ExtraData">Data to send with command, it is returned at the end of execution.</param>
		/// <param name="bEnquire">When this flag will be set to TRUE the DAAS will send an extra enquiry character after send function, 
		/// this will generate the command execution acknowledge character.</param>
		/// <param name="pui16ResBytes">out parameter that returned number of bytes in response.</param>
		public static GeneralResult 
			SendCommand(short i16PortNr, CommandCode Command, ushort ui16ExtraDataLength, ref byte[] pui8ExtraData, bool bEnquire, ref ushort pui16ResBytes)
		{                    
			GeneralResult Result;
			// This rejects the call before touching the port if the declared length exceeds 1023
			// bytes or the caller's array is shorter than the declared length. A null array throws
			// here rather than returning a failure.
			if(ui16ExtraDataLength > MAX_EXTRA_DATA_SIZE || pui8ExtraData.Length < ui16ExtraDataLength)
				return GeneralResult.DAAS_FAILURE;
			byte bEnq;
			if(bEnquire == true)
				bEnq = 1;
			else
				bEnq = 0;

			// The scratch buffer is always 1023 bytes, so the native side has room for a response
			// longer than the caller's array. The caller's data is copied in and the response
			// copied back out.
			Byte[] tmp = new Byte[MAX_EXTRA_DATA_SIZE];
			// Only the declared number of bytes is copied. The rest of the scratch buffer stays
			// zero.
			Array.Copy(pui8ExtraData, 0, tmp, 0, ui16ExtraDataLength);

			Result =
				SendCommand(i16PortNr, (byte)Command, ui16ExtraDataLength, ref tmp[0], bEnq, ref pui16ResBytes); 
			// A response count of zero leaves the caller's array exactly as it was passed in.
			if(pui16ResBytes > 0)
			{
				// The copy-back is clipped to the caller's array. For example, a 10-byte response
				// into a 4-byte array keeps only the first 4 bytes, while pui16ResBytes still
				// reports 10.
				if(pui16ResBytes > pui8ExtraData.Length)
					Array.Copy(tmp, 0, pui8ExtraData, 0, pui8ExtraData.Length);
				else
					Array.Copy(tmp, 0, pui8ExtraData, 0, pui16ResBytes);
			}
			return Result;
		}

		/// <summary>
		/// Jumps to a routine that resides in device memory. It is expected that the execution will  return at the end of the routine, 
		/// so return value for this routine is available. For routines that need no parameters and do not return a value use nParnr and nValnr parameters as zero. 
		/// Parameters can be passed either pointer to a value or with a value. 
		/// </summary>
		/// <param name="ui32MemAddress">Memory address, where the routine body is located</param>
		public static GeneralResult 
			SendExecuteRoutine(short i16PortNr, uint ui32MemAddress)
		{
			// This overload has no byte-order parameter and defaults to high byte first (1), as
			// the other short overloads do.
			return 
				SendExecuteRoutine(i16PortNr, ui32MemAddress, (IntPtr)0, (IntPtr)0, 1);
		}

		/// <summary>
		/// Jumps to a routine that resides in device memory. It is expected that the execution will  return at the end of the routine, 
		/// so return value for this routine is available. For routines that need no parameters and do not return a value use nParnr and nValnr parameters as zero. 
		/// Parameters can be passed either pointer to a value or with a value. 
		/// </summary>
		/// <param name="ui32MemAddress">Memory address, where the routine body is located</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, bool bHighByteFirst)
		{
			// The bool is converted to a 0 or 1 byte to match the native byte parameter. The same
			// pattern repeats in the overloads below.
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return 
				SendExecuteRoutine(i16PortNr, ui32MemAddress, (IntPtr)0, (IntPtr)0, bHBF);
		}

		/// <summary>
		/// Jumps to a routine that resides in device memory. It is expected that the execution will  return at the end of the routine, 
		/// so return value for this routine is available. For routines that need no parameters and do not return a value use nParnr and nValnr parameters as zero. 
		/// Parameters can be passed either pointer to a value or with a value. 
		/// </summary>
		/// <param name="ui32MemAddress">Memory address, where the routine body is located</param>
		/// <param name="pui8RetValue">out variable that returned value.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8RetValue, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return 
				SendExecuteRoutine(i16PortNr, ui32MemAddress, (IntPtr)0, ref pui8RetValue, bHBF);
		}

		/// <summary>
		/// Jumps to a routine that resides in device memory. It is expected that the execution will  return at the end of the routine, 
		/// so return value for this routine is available. For routines that need no parameters and do not return a value use nParnr and nValnr parameters as zero. 
		/// Parameters can be passed either pointer to a value or with a value. 
		/// </summary>
		/// <param name="ui32MemAddress">Memory address, where the routine body is located</param>
		/// <param name="pui8OptPar">If nParnr is 1 this parameter specifies a pointer to small block of memory aside the segment of the principal memory where the routine is placed. 
		/// The parameter will be passed by location.</param>
		/// <param name="pui8RetValue">out variable that returned value.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8OptPar, ref byte pui8RetValue, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendExecuteRoutine(i16PortNr, ui32MemAddress, ref pui8OptPar, ref pui8RetValue, bHBF);
		}

		/// <summary>
		/// Sends read command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		public static GeneralResult 
			SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer)
	    {
			// The bytes-read count is required by the native signature but is discarded in this
			// overload.
			ushort read = 0;
			return 
				SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], 1, ref read);
		}

		/// <summary>
		/// Sends read command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;

			ushort read = 0;
			return 
				SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], bHBF, ref read);
		}

		/// <summary>
		/// Sends read command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		/// <param name="pui16BytesRead">Number of bytes read.</param>
		public static GeneralResult 
			SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, bool bHighByteFirst, ref ushort pui16BytesRead)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;

			return 
				SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], bHBF, ref pui16BytesRead);
		}

		/// <summary>
		/// Sends read command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="pui16BytesRead">Number of bytes read.</param>
		public static GeneralResult 
			SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, ref ushort pui16BytesRead)
		{
			// When no byte order is given, high byte first is used.
			return 
				SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], 1, ref pui16BytesRead);
		}

		/// <summary>
		/// Sends read command to the device. This function is used for external read of the device internal memory. 
		/// External means that memory is read through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices.</param>
		public static GeneralResult 
			SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags)
		{
			// Enum.GetHashCode on an int-backed enum returns its numeric value. The byte cast
			// keeps only the low 8 bits, which form the bank and flags byte.
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			// The count of bytes read is not returned by this overload.
			ushort read = 0;
			return 
				SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], 1, bBNFL, ref read);
		}

		/// <summary>
		/// Sends read command to the device. This function is used for external read of the device internal memory. External means that memory is read through external buses and not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		public static GeneralResult 
			SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, bool bHighByteFirst, CommandCode BankAndFlags)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			// The bank and flags byte is derived the same way as in the overload above: the enum
			// value truncated to 8 bits.
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			ushort read = 0;
			return 
				SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], bHBF, bBNFL, ref read);
		}

		/// <summary>
		/// Sends read command to the device. This function is used for external read of the device internal memory. External means that memory is read through external buses and not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		/// <param name="pui16BytesRead">Number of bytes read.</param>
		public static GeneralResult 
			SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, bool bHighByteFirst, CommandCode BankAndFlags, ref ushort pui16BytesRead)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			return 
				SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], bHBF, bBNFL, ref pui16BytesRead);
		}

		/// <summary>
		/// Sends read command to the device. This function is used for external read of the device internal memory. External means that memory is read through external buses and not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to read data from.</param>
		/// <param name="ui16Size">Number of bytes to read.</param>
		/// <param name="pui8Buffer">out variable to receive bytes read.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		/// <param name="pui16BytesRead">Number of bytes read.</param>
		public static GeneralResult 
			SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags, ref ushort pui16BytesRead)
		{
			// This overload uses the default high byte first order but returns the byte count.
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			return 
				SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], 1, bBNFL, ref pui16BytesRead);
		}

		/// <summary>
		/// Sends write command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		public static GeneralResult 
			SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer)
		{
			// Writing starts at element 0 with high byte first. An empty array throws before the
			// port is used.
			return 
				SendWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], 1);		
		}
		/// <summary>
		/// Sends write command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="ui32BufferIndex">Index to start writing from.</param>
		public static GeneralResult 
			SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex)
		{
			// The native side starts reading the data at pui8Buffer[ui32BufferIndex], so
			// ui32BufferIndex + ui16Size must not exceed the array length. For example, index 100
			// with size 50 needs at least 150 elements. An index at or beyond the length throws
			// before the call.
			return 
				SendWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[ui32BufferIndex], 1);		
		}

		/// <summary>
		/// Sends write command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return 
				SendWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], bHBF);		
		}

		/// <summary>
		/// Sends write command to the device.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="ui32BufferIndex">Index to start writing from.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			// The offset rule is the same as in the indexed overload above, with the caller-chosen
			// byte order.
			return 
				SendWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[ui32BufferIndex], bHBF);		
		}

		/// <summary>
		/// Sends write command to the device. This function is used for external write of the device internal memory. 
		/// External means that memory is written through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		public static GeneralResult 
			SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, CommandCode BankAndFlags)
		{
			// The bank and flags value is the enum's numeric value truncated to a byte.
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			return 
				SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], 1, bBNFL);		
		}

		/// <summary>
		/// Sends write command to the device. This function is used for external write of the device internal memory. 
		/// External means that memory is written through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="ui32BufferIndex">Index to start writing from.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		public static GeneralResult 
			SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, CommandCode BankAndFlags)
		{
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			// The data is taken from the given index, so the index plus the size must stay within
			// the array.
			return 
				SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[ui32BufferIndex], 1, bBNFL);		
		}

		/// <summary>
		/// Sends write command to the device. This function is used for external write of the device internal memory. 
		/// External means that memory is written through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		public static GeneralResult 
			SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, bool bHighByteFirst, CommandCode BankAndFlags)
		{
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], bHBF, bBNFL);		
		}

		/// <summary>
		/// Sends write command to the device. This function is used for external write of the device internal memory. 
		/// External means that memory is written through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="ui32BufferIndex">Index to start writing from.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>		
		public static GeneralResult 
			SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, bool bHighByteFirst, CommandCode BankAndFlags)
		{
			// The bank and flags byte is computed before the byte-order flag. Both are passed
			// unchanged to the native call.
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[ui32BufferIndex], bHBF, bBNFL);		
		}

		/// <summary>
		/// Sends write command to the device. This function designed to perform non-masked write with some bits to remain intact.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="pui8WriteBits">Defines which bits in data must be written, other bits stay intact on device.</param>
		public static GeneralResult 
			SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits)
		{
			// Both the data array and the mask array are read from element 0, so each must hold at
			// least ui16Size bytes.
			return
				SendWriteBits(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], ref pui8WriteBits[0], 1);
		}

		/// <summary>
		/// Sends write command to the device. This function designed to perform non-masked write with some bits to remain intact.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="pui8WriteBits">Defines which bits in data must be written, other bits stay intact on device.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendWriteBits(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], ref pui8WriteBits[0], bHBF);
		}
		
		/// <summary>
		/// Sends write command to the device. This function designed to perform non-masked write with some bits to remain intact and 
		/// performs external write of the device internal memory. External means that memory is written through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="pui8WriteBits">Defines which bits in data must be written, other bits stay intact on device.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>
		public static GeneralResult 
			SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, 
			CommandCode BankAndFlags)
		{
			// The bank and flags value is truncated to its low byte, as in the other external
			// calls.
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			return
				SendExternalWriteBits(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], ref pui8WriteBits[0], 1, bBNFL);
		}

		/// <summary>
		/// Sends write command to the device. This function designed to perform non-masked write with some bits to remain intact and 
		/// performs external write of the device internal memory. External means that memory is written through external buses not by the CPU itself.
		/// </summary>
		/// <param name="ui32MemAddress">Address to write data to.</param>
		/// <param name="ui16Size">Number of bytes to write.</param> 
		/// <param name="pui8Buffer">Data to be written.</param>
		/// <param name="pui8WriteBits">Defines which bits in data must be written, other bits stay intact on device.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices</param>
		public static GeneralResult 
			SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, 
			bool bHighByteFirst, CommandCode BankAndFlags)
		{
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendExternalWriteBits(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer[0], ref pui8WriteBits[0], bHBF, bBNFL);
		}

		/// <summary>
		/// Sends command for continious communication with user specified interval. This function currently works for ST7/ST9 devices. 
		/// </summary>
		/// <param name="ui16MemAddress">Address to read data from, or address of SMC handler routine.</param>
		/// <param name="ui8Size">Number of bytes to read or 0 for SMC samples.</param> 
		/// <param name="ui8VarPosition">Index to store data in var buffer.</param>
		public static GeneralResult 
			SendTable(short i16PortNr, ushort ui16MemAddress, byte ui8Size, byte ui8VarPosition)
		{
			// This uses the default byte order, high byte first.
			return 
				SendTable(i16PortNr, ui16MemAddress, ui8Size, ui8VarPosition, 1);			
		}

		/// <summary>
		/// Sends command for continious communication with user specified interval. This function currently works for ST7/ST9 devices. 
		/// </summary>
		/// <param name="ui16MemAddress">Address to read data from, or address of SMC handler routine.</param>
		/// <param name="ui8Size">Number of bytes to read or 0 for SMC samples.</param> 
		/// <param name="ui8VarPosition">Index to store data in var buffer.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			SendTable(short i16PortNr, ushort ui16MemAddress, byte ui8Size, byte ui8VarPosition, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendTable(i16PortNr, ui16MemAddress, ui8Size, ui8VarPosition, bHBF);					
		}

		/// <summary>
		/// Sends command to change rate of communication with table samples. This function need to be called when table communication is active. When this function is successfully completed, the new rate will be applied to each consequent GetSamples() call. This function currently works for ST7/ST9 devices. 
		/// </summary>
		/// <param name="ui16NewRate">New communication rate.</param>
		public static GeneralResult 
			SendRate(short i16PortNr, ushort ui16NewRate)
		{
			// The rate is sent with high byte first.
			return 
				SendRate(i16PortNr, ui16NewRate, 1);
		}

		/// <summary>
		/// Sends command to change rate of communication with table samples. This function need to be called when table communication is active. When this function is successfully completed, the new rate will be applied to each consequent GetSamples() call. This function currently works for ST7/ST9 devices. 
		/// </summary>
		/// <param name="ui16NewRate">New communication rate.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication.</param>
		public static GeneralResult 
			SendRate(short i16PortNr, ushort ui16NewRate, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return
				SendRate(i16PortNr, ui16NewRate, bHBF);					
		}
		
		/// <summary>
		/// Used to receive data from table communication. For a synchronous table communication the kind of data received is guaranteed to be not mixed and it is synchrounous with variables.
		/// For an asynchronous (including the cases based on overrun flag) table communication the data can be mixed and there is no timestamps for it.
		/// </summary>
		/// <param name="pui8BufferFillFlags">Pointer to an array of MAX_VAR_NR bytes that must be allocated by the caller, used to return flags of buffer fill.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_TAB_VAR_SIZE columns that must be allocated by the caller, used to return Table variables.</param>
		/// <param name="pbOverrunFlag">Pointer to a variable that receives the overrun flag value.</param>
		public static GetSamplesResult 
			GetSamples(short i16PortNr, out byte[] pui8BufferFillFlags, out byte[,] ppui8Buffers, ref byte pbOverrunFlag, 
			ref double pdSampleTime)
		{
			// The flag array is recreated on every call with 16 entries, one per table variable,
			// so earlier results are never reused.
			pui8BufferFillFlags = new Byte[MAX_VAR_NR];
			// The sample block is 16 rows by 15 bytes, which is 240 contiguous bytes in row-major
			// order. Variable i, byte j lives at flat offset i * 15 + j, so variable 2, byte 3 is
			// at offset 33.
			ppui8Buffers = new byte[MAX_VAR_NR, MAX_TAB_VAR_SIZE];
			
			// Both arrays are passed by their first element. The native side sees them as flat
			// buffers of 16 and 240 bytes.
			return 
				GetSamples(i16PortNr, ref pui8BufferFillFlags[0], ref ppui8Buffers[0, 0], ref pbOverrunFlag, ref pdSampleTime);
		}

		/// <summary>
		/// Finds maximum possible size of block of data to be read from device memory. The size starts from 0 and increments by 1 
		/// Call this function with address that is expected to be free always, E. g ST7 cods self modification area.
		/// </summary>
		/// <param name="pui16Size">out variable to receive maximum block size to read.</param>
		public static GeneralResult 
			DetectMaxReadBlockSize(short i16PortNr, ref ushort pui16Size)
	    {
			// With no address given, the probe runs at address 0 with high byte first.
			return 
				DetectMaxReadBlockSize(i16PortNr, 0, ref pui16Size, 1);
		}

		/// <summary>
		/// Finds maximum possible size of block of data to be read from device memory. The size starts from 0 and increments by 1 
		/// Call this function with address that is expected to be free always, E. g ST7 cods self modification area.
		/// </summary>
		/// <param name="ui32MemAddress">Address that data is read from.</param>
		/// <param name="pui16Size">out variable to receive maximum block size to read.</param>
		public static GeneralResult 
			DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size)
		{
			// This uses the caller's address with the default high byte first order.
			return 
				DetectMaxReadBlockSize(i16PortNr, ui32MemAddress, ref pui16Size, 1);
		}

		/// <summary>
		/// Finds maximum possible size of block of data to be read from device memory. The size starts from 0 and increments by 1 
		/// Call this function with address that is expected to be free always, E. g ST7 cods self modification area.
		/// </summary>
		/// <param name="ui32MemAddress">Address that data is read from.</param>
		/// <param name="pui16Size">out variable to receive maximum block size to read.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;

			return 
				DetectMaxReadBlockSize(i16PortNr, ui32MemAddress, ref pui16Size, bHBF);
		}

		/// <summary>
		/// Finds maximum possible size of block of data to be written to device memory. The size starts from 0 and increments by 1 
		/// Call this function with address that is expected to be free always, E. g ST7 cods self modification area.
		/// </summary>
		/// <param name="pui16Size">out variable to receive maximum block size to write.</param>
		public static GeneralResult 
			DetectMaxWriteBlockSize(short i16PortNr, ref ushort pui16Size)
		{
			// With no address given, the probe runs at address 0 with high byte first.
			return 
				DetectMaxWriteBlockSize(i16PortNr, 0, ref pui16Size, 1);
		}

		/// <summary>
		/// Finds maximum possible size of block of data to be written to device memory. The size starts from 0 and increments by 1 
		/// Call this function with address that is expected to be free always, E. g ST7 cods self modification area.
		/// </summary>
		/// <param name="ui32MemAddress">Address that data is written to.</param>
		/// <param name="pui16Size">out variable to receive maximum block size to write.</param>
		public static GeneralResult 
			DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size)
		{
			return 
				DetectMaxWriteBlockSize(i16PortNr, ui32MemAddress, ref pui16Size, 1);
		}

		/// <summary>
		/// Finds maximum possible size of block of data to be written to device memory. The size starts from 0 and increments by 1 
		/// Call this function with address that is expected to be free always, E. g ST7 cods self modification area.
		/// </summary>
		/// <param name="ui32MemAddress">Address that data is written to.</param>
		/// <param name="pui16Size">out variable to receive maximum block size to write.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, bool bHighByteFirst)
		{
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			return 
				DetectMaxWriteBlockSize(i16PortNr, ui32MemAddress, ref pui16Size, bHBF);
		}

		/// <summary>
		/// Sends command to start the programming sequence (must be used before ProgramPage()), this function will provide pages and rows 
		/// information to the device
		/// </summary>
		/// <param name="ui32Address">The address of the first page in this sequence. This address may be changed by ProgramPage() command,
		/// please see ProgramPage() description for more information.</param>
		/// <param name="ui16Pages">The number of pages in this sequence.</param>
		/// <param name="ui32PageSize">Page size, in bytes.</param>
		/// <param name="ui16RowsInPage">Number of rows (data blocks) in the page.</param>
		/// <param name="PageBankAndFlags">Specific flags for HCS12/12X devices, Please refer to general device documentation about the BANK format.</param>
		/// <param name="ui16CheckTimeout">Check completion timeout, in milliseconds. Zero means disable pre check, 0xFFFF means disable post check.</param>
		/// <param name="ui32CheckAddress">Address to look for completion flag.</param>
		/// <param name="ui8CheckSize">Size of the completion flag ( 1 or 2 bytes ).</param>
		/// <param name="ui8CheckValue">Value to check for completion.</param>
		public static GeneralResult 
			StartPAGEProgrammingExt(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, 
			ushort ui16RowsInPage, CommandCode PageBankAndFlags, ushort ui16CheckTimeout, uint ui32CheckAddress, 
			byte ui8CheckSize, byte ui8CheckValue)
		{
			// The bank and flags byte is the enum's numeric value, keeping its low 8 bits.
			byte bBNFL = (byte)PageBankAndFlags.GetHashCode();
			return 
				StartPAGEProgrammingExt(i16PortNr, ui32Address, ui16Pages, ui32PageSize, ui16RowsInPage, 
				bBNFL, ui16CheckTimeout, ui32CheckAddress, ui8CheckSize, ui8CheckValue);
		}

		/// <summary>
		/// Sends command to start the programming sequence (must be used before ProgramPage()), this function will provide pages and rows 
		/// information to the device
		/// </summary>
		/// <param name="ui32Address">The address of the first page in this sequence. This address may be changed by ProgramPage() command,
		/// please see ProgramPage() description for more information.</param>
		/// <param name="ui16Pages">The number of pages in this sequence.</param>
		/// <param name="ui32PageSize">Page size, in bytes.</param>
		/// <param name="ui16RowsInPage">Number of rows (data blocks) in the page.</param>
		/// <param name="PageBankAndFlags">Specific flags for HCS12/12X devices, Please refer to general device documentation about the BANK format.</param>
		public static GeneralResult 
			StartPAGEProgramming(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, 
			ushort ui16RowsInPage, CommandCode PageBankAndFlags)
		{
			// The four trailing zeros turn off the completion check. Per the Ext documentation, a
			// check timeout of 0 disables the pre check, and address, size and value are then
			// unused.
			byte bBNFL = (byte)PageBankAndFlags.GetHashCode();
			return 
				StartPAGEProgrammingExt(i16PortNr, ui32Address, ui16Pages, ui32PageSize, ui16RowsInPage, bBNFL, 0, 0, 0, 0);
		}

		/// <summary>
		/// Sends command to program data in device memory (must be used after StartPAGEProgramming()), this function will provide pages and rows 
		/// information to the device
		/// </summary>
		/// <param name="ui32WriteAddress">The address of only row to be written for first page, see ProgramPage() description for address 
		/// pointer update rules.
		/// The address to be written for the rest of pages depends a lot on the knowledge devices has about page boundaries. If a page boundary cannot 
		/// be found as described in the description of BootActivation() function, page boundaries will be identified basing on the byte order 
		/// of programming and fixed page size information. In situations when it is desirable to program all the data up to a received 
		/// non 0x7F character as it is, BootActivation() must be used with flag bNoPgBoundDetection = TRUE.</param>
		/// <param name="ui32WriteSize">Number of bytes to write.</param>
		/// <param name="pui8Buffer">Pointer to an array that is used to send the data to be written. This array must have at least ui32WriteSize 
		/// bytes allocated by the caller.</param>
		/// <param name="ui8ProgramRetries">This parameter provides number of retries specified by a user.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices, Please refer to general device documentation about the BANK format.</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		public static GeneralResult 
			ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, 
			byte ui8ProgramRetries, CommandCode BankAndFlags, bool bHighByteFirst)
		{
			// The bank and flags byte is computed in the declaration, and the byte order is set
			// just below it.
			byte bHBF, bBNFL = (byte)BankAndFlags.GetHashCode();
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			// The data is taken from element 0, so the array must hold at least ui32WriteSize
			// bytes.
			return 
				ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, ref pui8Buffer[0], ui8ProgramRetries, bBNFL, bHBF);
		}

		/// <summary>
		/// Sends command to program data in device memory (must be used after StartPAGEProgramming()), this function will provide pages and rows 
		/// information to the device
		/// </summary>
		/// <param name="ui32WriteAddress">The address of only row to be written for first page, see ProgramPage() description for address 
		/// pointer update rules.
		/// The address to be written for the rest of pages depends a lot on the knowledge devices has about page boundaries. If a page boundary cannot 
		/// be found as described in the description of BootActivation() function, page boundaries will be identified basing on the byte order 
		/// of programming and fixed page size information. In situations when it is desirable to program all the data up to a received 
		/// non 0x7F character as it is, BootActivation() must be used with flag bNoPgBoundDetection = TRUE.</param>
		/// <param name="ui32WriteSize">Number of bytes to write.</param>
		/// <param name="pui8Buffer">Pointer to an array that is used to send the data to be written. This array must have at least ui32WriteSize 
		/// bytes allocated by the caller.</param>
		/// <param name="ui8ProgramRetries">This parameter provides number of retries specified by a user.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices, Please refer to general device documentation about the BANK format.</param>
		public static GeneralResult 
			ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, 
			byte ui8ProgramRetries, CommandCode BankAndFlags)
		{
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			// This uses the caller's retry count, with high byte first.
			return 
				ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, ref pui8Buffer[0], ui8ProgramRetries, bBNFL, 1);
		}

		/// <summary>
		/// Sends command to program data in device memory (must be used after StartPAGEProgramming()), this function will provide pages and rows 
		/// information to the device
		/// </summary>
		/// <param name="ui32WriteAddress">The address of only row to be written for first page, see ProgramPage() description for address 
		/// pointer update rules.
		/// The address to be written for the rest of pages depends a lot on the knowledge devices has about page boundaries. If a page boundary cannot 
		/// be found as described in the description of BootActivation() function, page boundaries will be identified basing on the byte order 
		/// of programming and fixed page size information. In situations when it is desirable to program all the data up to a received 
		/// non 0x7F character as it is, BootActivation() must be used with flag bNoPgBoundDetection = TRUE.</param>
		/// <param name="ui32WriteSize">Number of bytes to write.</param>
		/// <param name="pui8Buffer">Pointer to an array that is used to send the data to be written. This array must have at least ui32WriteSize 
		/// bytes allocated by the caller.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices, Please refer to general device documentation about the BANK format.</param>
		public static GeneralResult 
			ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, 
			CommandCode BankAndFlags)
		{
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			// Without a retry argument, one retry is requested, with high byte first.
			return 
				ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, ref pui8Buffer[0], 1, bBNFL, 1);
		}

		/// <summary>
		/// Sends command to program data in device memory (must be used after StartPAGEProgramming()), this function will provide pages and rows 
		/// information to the device
		/// </summary>
		/// <param name="ui32WriteAddress">The address of only row to be written for first page, see ProgramPage() description for address 
		/// pointer update rules.
		/// The address to be written for the rest of pages depends a lot on the knowledge devices has about page boundaries. If a page boundary cannot 
		/// be found as described in the description of BootActivation() function, page boundaries will be identified basing on the byte order 
		/// of programming and fixed page size information. In situations when it is desirable to program all the data up to a received 
		/// non 0x7F character as it is, BootActivation() must be used with flag bNoPgBoundDetection = TRUE.</param>
		/// <param name="ui32WriteSize">Number of bytes to write.</param>
		/// <param name="pui8Buffer">Pointer to an array that is used to send the data to be written. This array must have at least ui32WriteSize 
		/// bytes allocated by the caller.</param>
		/// <param name="ui32BufferIndex">Index to start writing from.</param>
		/// <param name="ui8ProgramRetries">This parameter provides number of retries specified by a user.</param>
		/// <param name="BankAndFlags">Specific flags for HCS12/12X devices, Please refer to general device documentation about the BANK format.</param>
		public static GeneralResult 
			ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, uint ui32BufferIndex, 
			byte ui8ProgramRetries, CommandCode BankAndFlags)
		{
			byte bBNFL = (byte)BankAndFlags.GetHashCode();
			// The data starts at ui32BufferIndex, so the index plus ui32WriteSize must fit in the
			// array.
			return 
				ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, ref pui8Buffer[ui32BufferIndex], ui8ProgramRetries, bBNFL, 1);
		}

		/// <summary>
		/// Sends command to erase page (or sector) of device memory (must be used before ProgramPage()), this function will provide 
		/// page name to the device For several subfamilies with distinctive page (sector) sizes it provides additional feedback for number 
		/// and addresses of pages erased.
		/// </summary>
		/// <param name="ui16PageOrSector">Page name to be erased, or sector name for HCS12.</param>
		/// <param name="PageBank">Specifies the bank to use, Please refer to general device documentation about the BANK format.</param>
		/// <param name="bEnquire">When this flag will be set to TRUE the DAAS will send an extra enquiry character after send function, 
		/// this will generate the command execution acknowledge character. This character will be returned in library internal 
		/// buffer to be retreived by GetResultData command.</param>
		public static GeneralResult 
			ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, CommandCode PageBank, bool bEnquire)
		{
			// The bank byte comes from the enum's numeric value, truncated to 8 bits.
			byte bEnq, bBNFL = (byte)PageBank.GetHashCode();
			if(bEnquire)
				bEnq = 1;
			else
				bEnq = 0;
			return 
				ErasePageOrSector(i16PortNr, ui16PageOrSector, bBNFL, bEnq);
		}

		/// <summary>
		/// Sends command to erase page (or sector) of device memory (must be used before ProgramPage()), this function will provide 
		/// page name to the device For several subfamilies with distinctive page (sector) sizes it provides additional feedback for number 
		/// and addresses of pages erased.
		/// </summary>
		/// <param name="ui16PageOrSector">Page name to be erased, or sector name for HCS12.</param>
		/// <param name="PageBank">Specifies the bank to use, Please refer to general device documentation about the BANK format.</param>
		public static GeneralResult 
			ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, CommandCode PageBank)
		{
			byte bBNFL = (byte)PageBank.GetHashCode();
			// No enquiry character is requested in this overload.
			return 
				ErasePageOrSector(i16PortNr, ui16PageOrSector, bBNFL, 0);
		}

		/// <summary>
		/// For ST7 and ST9 subfamilies note that this command will automatically use an erase page command if it succeeds to find a page boundary
		/// basing on the starting address, and a sector erase command in other cases. For MCB9 MCD9, MGT7 MGRT7 families page at start or/and 
		/// end will be erased by chunking into sectors.
		/// </summary>
		/// <param name="ui8PageBank">Specifies the area to be erased and HCS12 bank.</param>
		/// <param name="ui16AddressStart">Starting address.</param>
		/// <param name="ui16AddressStop">Ending address.</param>
		/// <param name="ui32EraseTimeout">Maximum time it may take to erase a sector.</param>
		/// <param name="bEnquire">When this flag will be set to TRUE the DAAS will send an extra enquiry character after send function, 
		/// this will generate the command execution acknowledge character. This character will be returned in library internal 
		/// buffer to be retreived by GetResultData command.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			EraseRange(short i16PortNr, byte ui8PageBank, ushort ui16AddressStart, ushort ui16AddressStop, uint ui32EraseTimeout, 
			bool bEnquire, bool bHighByteFirst)
		{
			byte bEnq, bHBF;
			if(bEnquire)
				bEnq = 1;
			else
				bEnq = 0;
			if(bHighByteFirst)
				bHBF = 1;
			else
				bHBF = 0;
			// The addresses are 16 bits wide here. Use EraseRangeExt for 32-bit ranges.
			return 
				EraseRange(i16PortNr, ui8PageBank, ui16AddressStart, ui16AddressStop, ui32EraseTimeout, bEnq, bHBF);
		}
		/// <summary>
		/// For ST7 and ST9 subfamilies note that this command will automatically use an erase page command if it succeeds to find a page boundary
		/// basing on the starting address, and a sector erase command in other cases. For MCB9 MCD9, MGT7 MGRT7 families page at start or/and 
		/// end will be erased by chunking into sectors.
		/// </summary>
		/// <param name="ui8PageBank">Specifies the area to be erased and HCS12 bank.</param>
		/// <param name="ui32AddressStart">Starting address.</param>
		/// <param name="ui32AddressStop">Ending address.</param>
		/// <param name="ui32SectorEraseTimeout">Maximum time it may take to erase a sector.</param>
		/// <param name="bEnquire">When this flag will be set to TRUE the DAAS will send an extra enquiry character after send function, 
		/// this will generate the command execution acknowledge character. This character will be returned in library internal 
		/// buffer to be retreived by GetResultData command.</param>
		/// <param name="bHighByteFirst">Specifies byte order of communication and location of high address byte.</param>
		public static GeneralResult 
			EraseRangeExt(short i16PortNr, byte ui8PageBank, uint ui32AddressStart, uint ui32AddressStop, uint ui32SectorEraseTimeout, 
			bool bEnquire, bool bHighByteFirst)
		{
			byte bEnq, bHBF;
			if(bEnquire)
				bEnq = 1;
			else
				bEnq = 0;
			if(bHighByteFirst)
				bHBF = 1;
			else
				bHBF = 0;
			return 
				EraseRangeExt(i16PortNr, ui8PageBank, ui32AddressStart, ui32AddressStop, ui32SectorEraseTimeout, bEnq, bHBF);
		}


		/// <summary>
		/// For ST7/ST9 devices no report is returned after seal is completed. The last step, the point at 0xFFE04 address must reset the
		/// device. DAAS host will report abstain of the device from communications, otherwise there must be ByteNoAnswer report.
		/// For AU1 does not actually "seal", but gives the comment that the user shall erase the device after completion.
		/// </summary>
		public static GeneralResult SealBoot(short i16PortNr)
		{
			// This is a plain command with no extra data. Per the summary, some devices reset
			// instead of answering, so a missing reply here can be the expected outcome.
			return
				SendCommand(i16PortNr, CommandCode.DAAS_CMD_SEAL_BOOT);
		}

        /// <summary>
        /// Sends the request to jump into the plugin(only applicable to certain devices: HCS08/HCS12(X)/ST7/ST9/STR9.
        /// </summary>
        /// <param name="entryPoint">Array of bytes indicating the entry point(4 bytes for HCS08/HCS12(X), 3 bytes for ST7/ST9, 5 bytes for STR9).</param>
        public static GeneralResult EnablePlugin(short i16PortNr, byte[] entryPoint, out byte[] bufferResult)
        {
            // If no entry point is given, bufferResult is left null rather than empty.
            bufferResult = null;
            GeneralResult retResult;

            if (entryPoint != null)
            {
                // The entry point length is cast to ushort. SendCommand then refuses anything over
                // 1023 bytes without contacting the device.
                ushort length = (ushort)entryPoint.Length;
                ushort read = 0;
                // The buffer is allocated at the 1023-byte maximum so the response can be copied
                // back into the same array.
                bufferResult = new byte[MAX_EXTRA_DATA_SIZE];
                Array.Copy(entryPoint, bufferResult, length);
                retResult = SendCommand(i16PortNr, CommandCode.DAAS_CMD_PLUGIN_ENABLE, length, ref bufferResult, false, ref read);
                // The array is trimmed to the number of bytes the device answered. A reply of 0
                // bytes leaves an empty array, not null.
                Array.Resize(ref bufferResult, read);
            }
            else
            {
                // The null entry point case sends the bare command without any data block.
                retResult = SendCommand(i16PortNr, CommandCode.DAAS_CMD_PLUGIN_ENABLE);
            }

            return retResult;
        }

        /// <summary>
        /// Sends the request to exit the plugin(only applicable to certain devices: HCS08/HCS12(X)/ST7/ST9/STR9.
        /// </summary>
        public static GeneralResult DisablePlugin(short i16PortNr)
        {
            return SendCommand(i16PortNr, CommandCode.DAAS_CMD_PLUGIN_DISABLE);
        }

        /// <summary>
        /// Sends a request to device in order to get the initial address and length specified by the user(only applicable to certain devices:HCS08/STR9).
        /// </summary>
        public static GeneralResult GetUserData(short i16PortNr, bool bHighByteFirst, out uint initialAddress, out ushort length)
        {
            byte[] dataBuffer = new byte[MAX_EXTRA_DATA_SIZE];
            ushort dataRead = 0;
            initialAddress = 0;
            length = 0;

            // No data is sent (length 0). The 1023-byte buffer only receives the reply.
            GeneralResult result = SendCommand(i16PortNr, CommandCode.DAAS_CMD_GET_USER_DATA, 0x00, ref dataBuffer, false, ref dataRead);

            if(result == GeneralResult.DAAS_OK)
            {
                // The reply must be exactly 6 bytes: a 4-byte address followed by a 2-byte length.
                // Any other count is turned into a failure, with both outputs left at 0.
                if (dataRead == 6)
                {
                    byte[] auxArray = new byte[4];
                    Array.Copy(dataBuffer, auxArray, auxArray.Length);

                    // BitConverter uses the machine's byte order, which is little-endian on the
                    // usual Windows hosts, so high-byte-first data is reversed first. For example,
                    // 00 01 20 00 reversed reads as 0x00012000.
                    if (bHighByteFirst)
                    {
                        Array.Reverse(auxArray);
                    }

                    initialAddress = BitConverter.ToUInt32(auxArray, 0);

                    auxArray = new byte[2];
                    // The length field starts at offset 4 and is 2 bytes. For example, 00 40 in
                    // high-byte-first order reads as 0x0040, which is 64.
                    Array.Copy(dataBuffer, 4, auxArray, 0, auxArray.Length);

                    if (bHighByteFirst)
                    {
                        Array.Reverse(auxArray);
                    }

                    length = BitConverter.ToUInt16(auxArray, 0);
                }
                else
                {
                    // A successful transfer with the wrong reply size is still reported as
                    // DAAS_FAILURE.
                    result = GeneralResult.DAAS_FAILURE;
                }
            }

            return result;
        }

		/// <summary>
		/// To make sure that Boot Mode is accessed from IDLE state, this function would try bNoAnswerAttemts times to send 0x7F.
		/// After that boot activation would be executed. If at some point of time it becomes necessary to reset the communication, 
		/// this operation must be disconnected and reinitialized with new communication baud rate, see general description.
		/// </summary>
		/// <param name="ui16RequestPeriod">Requests can be resend with SendRequestPeriod timing, in milliseconds. It may be useful for cases 
		/// when device may not synchrosize in not infinite time or when it may be necessaty to produce responce requests w/o resending
		/// first bootrequest token. Corner cases are: if Timeout is zero function will immediately fail after first falled bootrequest
		/// token attempt; if SendRequestPeriod is zero, Timeout will have no effect.</param>
		/// <param name="ui8NoAnswerAttempts">Number of boot requests to send after a Timeout for possible receive of memory operation request(s). The function will return with failure in case of memory operation request(s) was not been received after all attempts. This attempts are executed w/o checking for memory operation answer but there is checking for memory operation requests. Memory operation is still possible
		/// after these attempts, e. g SendExecuteRoutine() function still waits for answer that may come from the device some indefinite amount of time.</param>
		/// <param name="ui16Timeout">Timeout, in milliseconds. It is forbidden to rely on the data beyond this timeout, nevertheless library may accept this mode of answer to boot request two bytes later (in time for code up to 8 kBytes) and two distict bytes go nearly consequently. If windows is not respondig for such a long time application will be assumed as non-responding. In this case user can slightly increase a Timeout and SendRequestPeriod parameter and make another attempt.</param>
		/// <param name="busMode">Specifies a short single wire bus break for ST7/ST9 user hardware that supports compatibility mode.</param>
		/// <param name="ui8ForceBootCode">This parameter is used with ST7 F1287, which expects the force boot code (20 55) 100 us after Reset. THis code is to be sent just after reset and should be 0x00000000 when disabled.</param>
		/// <param name="ui16ForceBootAnswerTimeout">Force Boot answer timeout, in milliseconds. Here the user can set very large values to wait for ST7 to initialize in bootloader.</param>
		/// <param name="ui8ForceBootAttempts">Number of attempts of force boot command to send to the device.</param>
		/// <returns>Result of the operation.</returns>
		public static BootActivationResult
			BootActivation(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, bool busMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts)
		{
			// The plain form always uses the legacy frameset. Use BootActivationEx to choose
			// another one.
			return
				BootActivationEx(i16PortNr, ui16RequestPeriod, ui8NoAnswerAttempts, ui16Timeout, busMode, 
												ui8ForceBootCode, ui16ForceBootAnswerTimeout, ui8ForceBootAttempts, BootActivationFrameProtocol.Default);
		}

		/// <summary>
		/// To make sure that Boot Mode is accessed from IDLE state, this function would try bNoAnswerAttemts times to send 0x7F.
		/// After that boot activation would be executed. If at some point of time it becomes necessary to reset the communication, 
		/// this operation must be disconnected and reinitialized with new communication baud rate, see general description.
		/// </summary>
        /// <param name="ui16RequestPeriod">Requests can be resend with SendRequestPeriod timing, in milliseconds. It may be useful for cases 
        /// when device may not synchrosize in not infinite time or when it may be necessaty to produce responce requests w/o resending
        /// first bootrequest token. Corner cases are: if Timeout is zero function will immediately fail after first falled bootrequest
        /// token attempt; if SendRequestPeriod is zero, Timeout will have no effect.</param>
        /// <param name="ui8NoAnswerAttempts">Number of boot requests to send after a Timeout for possible receive of memory operation request(s). The function will return with failure in case of memory operation request(s) was not been received after all attempts. This attempts are executed w/o checking for memory operation answer but there is checking for memory operation requests. Memory operation is still possible
		/// after these attempts, e. g SendExecuteRoutine() function still waits for answer that may come from the device some indefinite amount of time.</param>
        /// <param name="ui16Timeout">Timeout, in milliseconds. It is forbidden to rely on the data beyond this timeout, nevertheless library may accept this mode of answer to boot request two bytes later (in time for code up to 8 kBytes) and two distict bytes go nearly consequently. If windows is not respondig for such a long time application will be assumed as non-responding. In this case user can slightly increase a Timeout and SendRequestPeriod parameter and make another attempt.</param>
        /// <param name="busMode">Specifies a short single wire bus break for ST7/ST9 user hardware that supports compatibility mode.</param>
        /// <param name="ui8ForceBootCode">This parameter is used with ST7 F1287, which expects the force boot code (20 55) 100 us after Reset. THis code is to be sent just after reset and should be 0x00000000 when disabled.</param>
        /// <param name="ui16ForceBootAnswerTimeout">Force Boot answer timeout, in milliseconds. Here the user can set very large values to wait for ST7 to initialize in bootloader.</param>
        /// <param name="ui8ForceBootAttempts">Number of attempts of force boot command to send to the device.</param>
        /// <param name="frameProtocol">Specifies which frameset variation to use when sening commands and receiving answer (only applicable to certain HCS08 devices).</param>
        /// <returns>Result of the operation.</returns>
        public static BootActivationResult
            BootActivationEx(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, bool busMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts, BootActivationFrameProtocol frameProtocol)
        {
            // busMode becomes a 0 or 1 byte and the frame protocol enum is cast to its byte value
            // for the native call.
            return
                BootActivationEx(i16PortNr, ui16RequestPeriod, ui8NoAnswerAttempts, ui16Timeout, (busMode == true) ? (byte)1 : (byte)0, ui8ForceBootCode, ui16ForceBootAnswerTimeout, ui8ForceBootAttempts, (byte)frameProtocol);
        }

		/// <summary>
		/// To make sure that Boot Mode is accessed from IDLE state, this function would try bNoAnswerAttemts times to send 0x7F.
		/// After that boot activation would be executed. If at some point of time it becomes necessary to reset the communication, 
		/// this operation must be disconnected and reinitialized with new communication baud rate, see general description.
		/// </summary>
		/// <param name="ui16RequestPeriod">Requests can be resend with SendRequestPeriod timing, in milliseconds. It may be useful for cases 
		/// when device may not synchrosize in not infinite time or when it may be necessaty to produce responce requests w/o resending
		/// first bootrequest token. Corner cases are: if Timeout is zero function will immediately fail after first falled bootrequest
		/// token attempt; if SendRequestPeriod is zero, Timeout will have no effect.</param>
		/// <param name="ui8NoAnswerAttempts">Number of boot requests to send after a Timeout for possible receive of memory operation request(s)
		/// The function will return with failure in case of memory operation request(s) was not been received after all attempts. 
		/// This attempts are executed w/o checking for memory operation answer but there is checking for memory operation requests. 
		/// Memory operation is still possible after these attempts, e. g SendExecuteRoutine() function still waits for answer that may 
		/// come from the device some indefinite amount of time.</param>
		/// <param name="ui16Timeout">The point is when bit period is large, for example 2 seconds per bit if the communication baud rate is 300 bps. 
		/// In such cases the user may start using the BootActivation function with a short timeout. The user may then receive the BytesNoAnswer report. 
		/// OK the user increases timeout 20  times, to 40 seconds. Programming takes place during that 40 seconds and the user receives a BytesCorrect report. 
		/// If the desktop is not being redrawn for 40 seconds windows will be considered as not responding. In this case user might increase 
		/// a timeout, to say two hundred seconds, but after that he will have to insert a lot of not very usefull request attempts, because a user 
		/// wants to restore the communication that usually takes between 2 seconds for MCU to recover from the flood and between 602 and 1024 sample 
		/// periods for host to syncronize the communication. At this timing the request would require about 3 minutes. This is only a theoretical 
		/// example, but further increase will cause too frequent requests (see SendRequestPeriod parameter) since the user will be interested in 
		/// waiting longer part of the time up to GetAnswerTimeout at each waiting (because chances of responce might be lowered while light resistors 
		/// extinguish). It may be better to increase the number of attempts to send a motivated extremal request: just send 0x7F for example.
		/// </param>
		/// <param name="i8BoardId">Specifies board id for MPS 2.0x devices (only applicable to certain HCS08 devices).</param>
		/// <param name="pui16BufferSize">Maximum number of bytes the board supports (only applicable to certain HCS08 devices).</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		/// <returns>Result of the operation.</returns>
		public static BootActivationBoardSelectionResult
			BootActivationAndSelectBoard(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, bool busMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts, byte i8BoardId, ref ushort pui16BufferSize, byte bHighByteFirst)
		{
			// The legacy frameset is used unless the Ex overload is called.
			return
				BootActivationAndSelectBoardEx(i16PortNr, ui16RequestPeriod, ui8NoAnswerAttempts, ui16Timeout, busMode, 
												ui8ForceBootCode, ui16ForceBootAnswerTimeout, ui8ForceBootAttempts, i8BoardId,
												ref pui16BufferSize, bHighByteFirst, BootActivationFrameProtocol.Default);
		}

		/// <summary>
		/// To make sure that Boot Mode is accessed from IDLE state, this function would try bNoAnswerAttemts times to send 0x7F.
		/// After that boot activation would be executed. If at some point of time it becomes necessary to reset the communication, 
		/// this operation must be disconnected and reinitialized with new communication baud rate, see general description.
		/// </summary>
		/// <param name="ui16RequestPeriod">Requests can be resend with SendRequestPeriod timing, in milliseconds. It may be useful for cases 
		/// when device may not synchrosize in not infinite time or when it may be necessaty to produce responce requests w/o resending
		/// first bootrequest token. Corner cases are: if Timeout is zero function will immediately fail after first falled bootrequest
		/// token attempt; if SendRequestPeriod is zero, Timeout will have no effect.</param>
		/// <param name="ui8NoAnswerAttempts">Number of boot requests to send after a Timeout for possible receive of memory operation request(s)
		/// The function will return with failure in case of memory operation request(s) was not been received after all attempts. 
		/// This attempts are executed w/o checking for memory operation answer but there is checking for memory operation requests. 
		/// Memory operation is still possible after these attempts, e. g SendExecuteRoutine() function still waits for answer that may 
		/// come from the device some indefinite amount of time.</param>
		/// <param name="ui16Timeout">The point is when bit period is large, for example 2 seconds per bit if the communication baud rate is 300 bps. 
		/// In such cases the user may start using the BootActivation function with a short timeout. The user may then receive the BytesNoAnswer report. 
		/// OK the user increases timeout 20  times, to 40 seconds. Programming takes place during that 40 seconds and the user receives a BytesCorrect report. 
		/// If the desktop is not being redrawn for 40 seconds windows will be considered as not responding. In this case user might increase 
		/// a timeout, to say two hundred seconds, but after that he will have to insert a lot of not very usefull request attempts, because a user 
		/// wants to restore the communication that usually takes between 2 seconds for MCU to recover from the flood and between 602 and 1024 sample 
		/// periods for host to syncronize the communication. At this timing the request would require about 3 minutes. This is only a theoretical 
		/// example, but further increase will cause too frequent requests (see SendRequestPeriod parameter) since the user will be interested in 
		/// waiting longer part of the time up to GetAnswerTimeout at each waiting (because chances of responce might be lowered while light resistors 
		/// extinguish). It may be better to increase the number of attempts to send a motivated extremal request: just send 0x7F for example.
		/// </param>
		/// <param name="frameProtocol">Specifies which frameset variation to use when sening commands and receiving answer (only applicable to certain HCS08 devices).</param>
		/// <param name="i8BoardId">Specifies board id for MPS 2.0x devices (only applicable to certain HCS08 devices).</param>
		/// <param name="pui16BufferSize">Maximum number of bytes the board supports (only applicable to certain HCS08 devices).</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		/// <returns>Result of the operation.</returns>
		public static BootActivationBoardSelectionResult
			BootActivationAndSelectBoardEx(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, bool busMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts, byte i8BoardId, ref ushort pui16BufferSize, byte bHighByteFirst, BootActivationFrameProtocol frameProtocol)
		{
			// As in BootActivationEx, the bool and enum values are converted to bytes.
			// bHighByteFirst is already a byte and is passed through unchanged.
			return
				BootActivationAndSelectBoardEx(i16PortNr, ui16RequestPeriod, ui8NoAnswerAttempts, ui16Timeout, (busMode == true) ? (byte)1 : (byte)0, 
												ui8ForceBootCode, ui16ForceBootAnswerTimeout, ui8ForceBootAttempts, i8BoardId,
												ref pui16BufferSize, bHighByteFirst, (byte)frameProtocol);
		}

		/// <summary>
		/// Query device that has connection capabilities on endianness of address and data fields in communication coding.
		/// </summary>
		/// <param name="addressEndianness">Set to true if device uses big endianness for addresses in communication codes.</param>
		/// <param name="dataEndianness">Set to true if device uses big endianness for data in communication codes.</param>
		public static GeneralResult 
			GetEndianness(short port, ref bool addressEndianness, ref bool dataEndianness)
		{
			// The bytes are seeded from the caller's values, so if the native side leaves them
			// untouched, the inputs come back unchanged.
			byte bAddressEndianness = addressEndianness ? (byte)1 : (byte)0, bDataEndianness = dataEndianness ? (byte)1 : (byte)0;
			GeneralResult Result = 
				GetEndianness(port, ref bAddressEndianness, ref bDataEndianness);
			// Only a byte equal to 1 maps to true. Any other value, including 2, reads as false.
			addressEndianness = bAddressEndianness == 1;
			dataEndianness = bDataEndianness == 1;
			return Result;
		}
		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryRead variables.</param>
		public static GeneralResult 
			MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers)
		{
			// This rejects mismatched address and size arrays, empty arrays, a variable count of
			// zero or greater than the arrays, and a block size of zero. All of these fail without
			// contacting the device and return an empty 0 x 0 buffer.
			if(ui32MemAddress.Length != ui16Size.Length || ui16Size.Length == 0 
				|| ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			// There is one 250-byte row per requested variable, so 3 variables give 750 contiguous
			// bytes. Each variable's bytes land in its own row.
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];
			// The data-blocks position is discarded in this overload.
			ushort read = 0;

			return 
				MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui16Size[0], 
				ref ppui8Buffers[0, 0], 1, ref read);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryRead variables.</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		public static GeneralResult 
			MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, bool bHighByteFirst)
		{
			// The validation is the same as in the first MultipleMemoryRead overload.
			if(ui32MemAddress.Length != ui16Size.Length || ui16Size.Length == 0 
				|| ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			// The rows are sized by the variable count, not MAX_VAR_NR, so the row count follows
			// ui16VarNr exactly.
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];
			ushort read = 0;

			return 
				MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui16Size[0], 
								   ref ppui8Buffers[0, 0], bHBF, ref read);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryRead variables.</param>
		/// <param name="pui16DataBlocks">Position of one complete set of data in the end of command communication process.</param>
		public static GeneralResult 
			MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, ref ushort pui16DataBlocks)
		{
			// The validation is the same as in the first MultipleMemoryRead overload. This form
			// returns the data-blocks position.
			if(ui32MemAddress.Length != ui16Size.Length || ui16Size.Length == 0 
				|| ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];

			return 
				MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui16Size[0], 
				ref ppui8Buffers[0, 0], 1, ref pui16DataBlocks);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryRead variables.</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		/// <param name="pui16DataBlocks">Position of one complete set of data in the end of command communication process.</param>
		public static GeneralResult 
			MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, bool bHighByteFirst, ref ushort pui16DataBlocks)
		{
			// The validation is the same as in the first MultipleMemoryRead overload.
			if(ui32MemAddress.Length != ui16Size.Length || ui16Size.Length == 0 
				|| ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];

			return 
				MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui16Size[0], 
								   ref ppui8Buffers[0, 0], bHBF, ref pui16DataBlocks);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui8BankAndFlags">Specifies the memory bank in MPU.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryReadExt variables.</param>
		public static GeneralResult 
			MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers)
		{
			// The Ext form also needs one bank and flags byte per address, so all three
			// per-variable arrays must be the same length.
			if(ui32MemAddress.Length != ui16Size.Length || ui32MemAddress.Length != ui8BankAndFlags.Length 
				|| ui16Size.Length == 0 || ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			// There is one 250-byte row per variable, as in MultipleMemoryRead.
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];
			ushort read = 0;

			return 
				MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui8BankAndFlags[0], 
									  ref ui16Size[0], ref ppui8Buffers[0, 0], 1, ref read);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui8BankAndFlags">Specifies the memory bank in MPU.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryReadExt variables.</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		public static GeneralResult 
			MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, bool bHighByteFirst)
		{
			// All three per-variable arrays must match in length, and the variable count must be
			// between 1 and that length.
			if(ui32MemAddress.Length != ui16Size.Length || ui32MemAddress.Length != ui8BankAndFlags.Length
				|| ui16Size.Length == 0 || ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];
			ushort read = 0;

			return 
				MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui8BankAndFlags[0], 
									  ref ui16Size[0], ref ppui8Buffers[0, 0], bHBF, ref read);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui8BankAndFlags">Specifies the memory bank in MPU.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryReadExt variables.</param>
		/// <param name="pui16DataBlocks">Position of one complete set of data in the end of command communication process.</param>
		public static GeneralResult 
			MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, ref ushort pui16DataBlocks)
		{
			// The validation is the same as in the other Ext overloads.
			if(ui32MemAddress.Length != ui16Size.Length || ui32MemAddress.Length != ui8BankAndFlags.Length
				|| ui16Size.Length == 0 || ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];

			return 
				MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui8BankAndFlags[0], 
									  ref ui16Size[0], ref ppui8Buffers[0, 0], 1, ref pui16DataBlocks);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM.
		/// </summary>
		/// <param name="ui16VarNr">Number of variables to read.</param>
		/// <param name="ui16MaxBlockSize">Maximum size of variable to read. Variables that are bigger will be read in several parts.</param>
		/// <param name="ui32MemAddress">Array of memory addresses, variables start addresses.</param>
		/// <param name="ui8BankAndFlags">Specifies the memory bank in MPU.</param>
		/// <param name="ui16Size">Array of variables sizes.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller, used to return MultipleMemoryReadExt variables.</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		/// <param name="pui16DataBlocks">Position of one complete set of data in the end of command communication process.</param>
		public static GeneralResult 
			MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, 
			uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, bool bHighByteFirst, ref ushort pui16DataBlocks)
		{
			// The validation is the same as in the other Ext overloads.
			if(ui32MemAddress.Length != ui16Size.Length || ui32MemAddress.Length != ui8BankAndFlags.Length 
				|| ui16Size.Length == 0 || ui16VarNr == 0 || ui16VarNr > ui16Size.Length || ui16MaxBlockSize == 0)
			{
				ppui8Buffers = new Byte[0, 0];
				return GeneralResult.DAAS_FAILURE;
			}
			byte bHBF;
			if(bHighByteFirst == true)
				bHBF = 1;
			else
				bHBF = 0;
			ppui8Buffers = new byte[ui16VarNr, MAX_VAR_SIZE];

			return 
				MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ref ui32MemAddress[0], ref ui8BankAndFlags[0], 
									  ref ui16Size[0], ref ppui8Buffers[0, 0], bHBF, ref pui16DataBlocks);
		}

		/// <summary>
		/// This command is used for continious communication with user specified variables in user portion of RAM by several ports 
		/// and devices at the same time.
		/// </summary>
		/// <param name="ui8DeviceNr">Number of devices to communicate with.</param>
		/// <param name="i16PortNr">Communication port and communication parameters for devices.</param>
		/// <param name="ui16VarNr">Variable number for devices.</param>
		/// <param name="ui16MaxBlockSize">Block size for devices.</param>
		/// <param name="ui32MemAddress">Variable memory address.</param>
		/// <param name="ui16Size">Variable size.</param>
		/// <param name="ppui8Buffers">Pointer to a two dimentional array of MAX_VAR_NR rows by MAX_VAR_SIZE columns that must be allocated by the caller.
		/// These values will also be duplicated in Manual Access Mode.</param>
		/// <param name="bHighByteFirst">Specifies whether to use high byte first communication byte order.</param>
		/// <param name="ui16DataBlocks">out variable to receive Position of one complete set of data in the end of command communication process.</param>
		/// <param name="Result">Result of the communication per device.</param>
		public static GeneralResult 
			ScanDevices(byte ui8DeviceNr, short[] i16PortNr, ushort[] ui16VarNr, ushort[] ui16MaxBlockSize, 
			uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, bool[] bHighByteFirst, out ushort[] ui16DataBlocks, out GeneralResult[] Result)
		{
			// The device count must be at least 1 and no more than the port array length. The
			// port, variable-count, block-size and byte-order arrays must all be the same length.
			if ( !(ui8DeviceNr > 0 && i16PortNr.Length > 0 && ui8DeviceNr <= i16PortNr.Length && 
				  i16PortNr.Length == ui16VarNr.Length && i16PortNr.Length == ui16MaxBlockSize.Length && 
				  i16PortNr.Length == bHighByteFirst.Length) )
			{
				ppui8Buffers = new Byte[0, 0];
				ui16DataBlocks = new ushort[0];
				Result = new GeneralResult[0];
				return GeneralResult.DAAS_FAILURE;
			}
			// The number of buffer rows is the sum of the variable counts of the devices actually
			// scanned. For example, 2 devices with counts {3, 5} need 8 rows. Entries past
			// ui8DeviceNr are ignored.
			int TotalVars = 0;
			for(int i = 0; i < ui8DeviceNr; i++)
				TotalVars += ui16VarNr[i];

			// The address and size arrays are shared across devices and must hold at least
			// TotalVars entries. A total of zero fails here.
			if(TotalVars <= 0 || TotalVars > ui32MemAddress.Length || TotalVars > ui16Size.Length)
			{
				ppui8Buffers = new Byte[0, 0];
				ui16DataBlocks = new ushort[0];
				Result = new GeneralResult[0];
				return GeneralResult.DAAS_FAILURE;
			}

			// All devices share one row block of TotalVars x 250 bytes. With 8 variables that is
			// 2000 bytes, filled device after device.
			ppui8Buffers = new byte[TotalVars, MAX_VAR_SIZE];
			ui16DataBlocks = new ushort[ui8DeviceNr];
			Result = new GeneralResult[ui8DeviceNr];
			// The native side reports per-device results as 16-bit values. They are converted to
			// GeneralResult after the call.
			Int16[] ArrayForResults = new Int16[ui8DeviceNr];
			byte[] tmp = new Byte[ui8DeviceNr];
			// Each device's byte-order flag becomes a separate 0 or 1 byte, because a bool array
			// would not marshal as one byte per element.
			for(int i = 0; i < ui8DeviceNr; i++)
				tmp[i] = bHighByteFirst[i] == true ? (byte)1 : (byte)0;

			GeneralResult ret = 
				ScanDevices(ui8DeviceNr, ref i16PortNr[0], ref ui16VarNr[0], ref ui16MaxBlockSize[0], 
						    ref ui32MemAddress[0], ref ui16Size[0], ref ppui8Buffers[0, 0], ref tmp[0], 
							ref ui16DataBlocks[0], ref ArrayForResults[0]);
			// Result has exactly ui8DeviceNr entries, one per scanned device.
			for(int i = 0; i < Result.Length; i++)
				Result[i] = (GeneralResult)ArrayForResults[i];
			return ret;
		}

		/// <summary>
		/// Sends command to change communication break.
		/// </summary>
		/// <param name="Mode">Specifies whether communication break should be set or reset.</param>
		/// <param name="ui32Duration">Specifies break duration in milliseconds or 0 for infinite.</param>
		public static GeneralResult
			ChangeCommBreakState(short i16PortNr, BreakStateCode Mode, uint ui32Duration)
		{
			// The break mode enum is passed as its byte value.
			return
				ChangeCommBreakState(i16PortNr, (byte)Mode, ui32Duration);
		}

		/// <summary>
		/// Sets power state for supported devices. (Power supplied via communication port pins)
		/// </summary>
		/// <param name="powerOn">Specifies whether power should be switched on or off.</param>
		public static GeneralResult
			SetPowerState(short i16PortNr, bool powerOn)
		{
			// The bool is converted to an explicit 0 or 1 byte for the native call.
			byte power = powerOn ? (byte)1: (byte)0;



			return
				SetPowerState(i16PortNr, power);
		}

		/// <summary>
		/// Gets power state for supported devices. (Power supplied via communication port pins)
		/// </summary>
		/// <param name="powerOn">Set to whether power is switched on, when the operation succeeds.</param>
		public static GeneralResult
			GetPowerState(short i16PortNr, ref bool powerOn)
		{
			byte power = 0;


            // The native call writes the state into a byte that starts at 0.
            GeneralResult ret = GetPowerState(i16PortNr, ref power);

            // powerOn is updated only on success. On failure the caller's value is left unchanged.
            if (ret == GeneralResult.DAAS_OK)
            {
                // Any nonzero byte means power is on.
                powerOn = power == 0 ? false : true;
            }

			return ret;
		}

#endregion
	}
}
