/*
 * Wraps a serial-port diagnostic library in which every call names the port by a short number and
 * answers with a GeneralResult or a more specific result type. The calls cover port setup and
 * timing, connecting to the machine, memory reads and writes, erasing and page programming,
 * boot-loader steps, and bulk or multi-device reads. Most operations come as overloads that add a
 * byte-order flag, a bank-and-flags code, a buffer offset or a by-ref count of bytes handled. The
 * shorter overloads leave those choices to the implementation.
 */
using System;

using Sytavio.RENBETIX.Daas;

namespace Sytavio.Sidekick.Compliance
{
    interface IDaasLibrary
    {
        /// <summary>
        /// Both version parts are passed by ref, so the caller supplies variables that the call may
        /// overwrite.
        /// </summary>
        void GetDAASLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion);
        PortTestResult DaasSetupTest(short i16PortNr);
        /// <summary>
        /// The port list comes back through the out array, separate from the int return value.
        /// </summary>
        int GetAvailableCOMPorts(out PortTestResult[] AvailablePorts);
        GeneralResult SetDiagnMode(short i16PortNr, Boolean bDiagnMode, Boolean bShowConfigPopup);

        /// <summary>
        /// Baud rate and timeout are unsigned 32-bit values given together at setup; ChangeComSpeed
        /// and SetCommTimeout can change each one later on the same port number.
        /// </summary>
        GeneralResult SetupCom(short i16PortNr, uint ui32BaudRate, uint ui32CommTimeout);
        GeneralResult ResetCom(short i16PortNr);
        GeneralResult ChangeComSpeed(short i16PortNr, uint ui32BaudRate);

        /// <summary>
        /// The two silence times are set as shorts and read back by ref, in the same order, through
        /// GetMinSilenceTimes.
        /// </summary>
        GeneralResult SetMinSilenceTimes(short i16PortNr, short i16OpenOpenST, short i16CloseOpenST);
        GeneralResult GetMinSilenceTimes(short pi16PortNr, ref short pi16OpenOpenST, ref short i16CloseOpenST);

        GeneralResult SetCommTimeout(short i16PortNr, uint ui32CommTimeout);
        GeneralResult GetCommTimeout(short i16PortNr, ref uint pui32CommTimeout);
        /// <summary>
        /// Each of the four connection variants returns the identification text through an out
        /// string. The WithDelay forms add a ushort delay for the second request, and the Idx forms
        /// add a byte index.
        /// </summary>
        ConnectionTestResult MachineConnection(short i16PortNr, out String sIDString);
        ConnectionTestResult MachineConnectionWithDelay(short i16PortNr, out String sIDString, ushort uInt16SecondRequestDelay);
        ConnectionTestResult MachineConnectionIdx(short i16PortNr, out String sIDString, byte ui8Index);
        ConnectionTestResult MachineConnectionIdxWithDelay(short i16PortNr, out String sIDString, ushort uInt16SecondRequestDelay, byte ui8Index);
        /// <summary>
        /// The short form sends a bare command code. The long form adds ui16ExtraDataLength and a
        /// bEnquire flag, and passes both the extra-data buffer and a response count by ref, so
        /// either can come back changed.
        /// </summary>
        GeneralResult SendCommand(short i16PortNr, CommandCode Command);
        GeneralResult SendCommand(short i16PortNr, CommandCode Command, ushort ui16ExtraDataLength, ref byte[] pui8ExtraData, Boolean bEnquire, ref ushort pui16ResBytes);

        /// <summary>
        /// Runs a routine at a 32-bit address. The longer overloads add the byte order and by-ref
        /// bytes for an optional parameter and a return value.
        /// </summary>
        GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress);
        GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, Boolean bHighByteFirst);
        GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8RetValue, Boolean bHighByteFirst);
        GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8OptPar, ref byte pui8RetValue, Boolean bHighByteFirst); 

        /// <summary>
        /// The size is a ushort, so one call reads at most 65535 bytes. The buffer goes by ref, so
        /// the implementation may hand back a different array. The overloads add the byte order and
        /// a by-ref count of bytes read.
        /// </summary>
        GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer);
        GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst);
        GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst, ref ushort pui16BytesRead);
        GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, ref ushort pui16BytesRead);

        /// <summary>
        /// Same four shapes as SendRead, each with a CommandCode that carries bank and flags.
        /// </summary>
        GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags);
        GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst, CommandCode BankAndFlags);
        GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst, CommandCode BankAndFlags, ref ushort pui16BytesRead);
        GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags, ref ushort pui16BytesRead);

        /// <summary>
        /// Writes take the buffer by value, so the call cannot replace the caller's array
        /// reference. ui32BufferIndex gives an offset into that array.
        /// </summary>
        GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer);
        GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex);
        GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, Boolean bHighByteFirst);
        GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, Boolean bHighByteFirst);
        
        /// <summary>
        /// Repeats the four SendWrite shapes with a trailing CommandCode for bank and flags.
        /// </summary>
        GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, CommandCode BankAndFlags);
        GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, CommandCode BankAndFlags);
        GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, Boolean bHighByteFirst, CommandCode BankAndFlags);
        GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, Boolean bHighByteFirst, CommandCode BankAndFlags);
        
        /// <summary>
        /// A second byte array, pui8WriteBits, travels with the data, and one ushort size parameter
        /// serves both arrays.
        /// </summary>
        GeneralResult SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits);
        GeneralResult SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, Boolean bHighByteFirst);
        
        GeneralResult SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, CommandCode BankAndFlags);
        GeneralResult SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, Boolean bHighByteFirst, CommandCode BankAndFlags);

        /// <summary>
        /// Unlike the read and write calls, the table address is a 16-bit UInt16 and the size is a
        /// single byte, so at most 255.
        /// </summary>
        GeneralResult SendTable(short i16PortNr, UInt16 ui16MemAddress, byte ui8Size, byte ui8VarPosition);
        GeneralResult SendTable(short i16PortNr, UInt16 ui16MemAddress, byte ui8Size, byte ui8VarPosition, Boolean bHighByteFirst);

        /// <summary>
        /// The new rate is a ushort, narrower than the uint baud rate that SetupCom and
        /// ChangeComSpeed take.
        /// </summary>
        GeneralResult SendRate(short i16PortNr, ushort ui16NewRate);
        GeneralResult SendRate(short i16PortNr, ushort ui16NewRate, Boolean bHighByteFirst);

        /// <summary>
        /// Sample data returns as a two-dimensional out byte array, with a separate out array of
        /// fill flags. The overrun flag and the sample time are by ref so the call can set them.
        /// </summary>
        GetSamplesResult GetSamples(short i16PortNr, out Byte[] pui8BufferFillFlags, out Byte[,] ppui8Buffers, ref Byte pbOverrunFlag, ref double pdSampleTime); 

        /// <summary>
        /// The detected size comes back through the by-ref ushort. The overloads let the caller
        /// pick the address to probe and the byte order.
        /// </summary>
        GeneralResult DetectMaxReadBlockSize(short i16PortNr, ref ushort pui16Size);
        GeneralResult DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size);
        GeneralResult DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, Boolean bHighByteFirst);

        /// <summary>
        /// Mirrors DetectMaxReadBlockSize for writes, with the same three overload shapes.
        /// </summary>
        GeneralResult DetectMaxWriteBlockSize(short i16PortNr, ref ushort pui16Size);
        GeneralResult DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size);
        GeneralResult DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, Boolean bHighByteFirst);

        /// <summary>
        /// The custom mass-erase options are a byte command and a ushort time, read back by ref
        /// through GetMassEraseCustomOptions.
        /// </summary>
        GeneralResult SetMassEraseCustomOptions(short i16PortNr, byte ui8EraseCommand, ushort ui16EraseTime);
        GeneralResult GetMassEraseCustomOptions(short i16PortNr, ref byte pui8EraseCommand, ref ushort pui16EraseTime);

        /// <summary>
        /// The Start calls take the page geometry: start address, page count, page size and rows
        /// per page, plus a bank-and-flags code. The Ext form adds a check timeout, a check
        /// address, a one-byte check size and an expected value.
        /// </summary>
        GeneralResult StartPAGEProgrammingExt(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, ushort ui16RowsInPage, CommandCode PageBankAndFlags, ushort ui16CheckTimeout, uint ui32CheckAddress, byte ui8CheckSize, byte ui8CheckValue);
        GeneralResult StartPAGEProgramming(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, ushort ui16RowsInPage, CommandCode PageBankAndFlags);

        /// <summary>
        /// These overloads differ in retry count, byte-order flag and starting index into the
        /// buffer. The write size is a uint here, wider than the ushort sizes of SendWrite.
        /// </summary>
        GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, byte ui8ProgramRetries, CommandCode BankAndFlags, Boolean bHighByteFirst);
        GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, byte ui8ProgramRetries, CommandCode BankAndFlags);
        GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, CommandCode BankAndFlags);
        GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, uint ui32BufferIndex, byte ui8ProgramRetries, CommandCode BankAndFlags);
        GeneralResult EndPAGEProgramming(short i16PortNr);

        /// <summary>
        /// Names the page or sector by a ushort index and a bank code. EraseRange instead takes a
        /// byte bank, 16-bit start and stop addresses, and a uint timeout.
        /// </summary>
        GeneralResult ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, CommandCode PageBank, Boolean bEnquire);
        GeneralResult ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, CommandCode PageBank);
        GeneralResult EraseRange(short i16PortNr, byte ui8PageBank, ushort ui16AddressStart, ushort ui16AddressStop, uint ui32EraseTimeout, Boolean bEnquire, Boolean bHighByteFirst);

        /// <summary>
        /// Attempt counts are bytes, while periods and timeouts are ushorts, and the call returns
        /// its own BootActivationResult. busMode is a Boolean, whereas the boot-loader calls below
        /// pass byte flags.
        /// </summary>
        BootActivationResult BootActivation(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, Boolean busMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts);
        /// <summary>
        /// From here on, the byte-order flag is a byte rather than a Boolean, so callers pass a
        /// numeric value. SelectBoard also returns a buffer size by ref.
        /// </summary>
        GeneralResult SelectBoard(short i16PortNr, Byte i8BoardId, ref ushort pui16BufferSize, byte bHighByteFirst);
        GeneralResult SelectSectorAddress(short i16PortNr, short sectorAddress, byte bHighByteFirst);
        /// <summary>
        /// Optional values come in pairs: a bProvide byte followed by the value it goes with, here
        /// the new and old stack base addresses. StartBurstProg pairs its verify flag and baud-rate
        /// divisor the same way.
        /// </summary>
        GeneralResult StackMove(short i16PortNr, byte bProvideStackBase, ushort stackBaseAddress, byte bProvideOldStackBase, ushort oldStackBaseAddress, byte bHighByteFirst);
        GeneralResult StartBurstProg(short i16PortNr, byte bProvideVerify, byte bVerify, byte bProvideBaudRateDiv, ushort baudRateDiv, byte bHighByteFirst);
        /// <summary>
        /// The baud parameter comes back by ref as a uint, while SetCustomBaudRate takes a ushort
        /// divisor.
        /// </summary>
        GeneralResult GetBaudParameter(short i16PortNr, ref uint pui32BaudParam, byte bHighByteFirst);
        GeneralResult SetCustomBaudRate(short i16PortNr, ushort baudRateDiv, byte bHighByteFirst);
        
        /// <summary>
        /// Streams ui32StreamSize bytes from the buffer. The written count, the maximum byte time,
        /// a ProcessResult error code and two ushort locations all come back by ref, so the caller
        /// must supply a variable for each.
        /// </summary>
        GeneralResult SendStream(short i16PortNr, byte[] pui8Buffer, uint ui32StreamSize, ref ushort ui16writtenBytesCount, ref byte ui8streamProgrammingMaxByteTime, ref ProcessResult ui8errorCode, ref ushort ui16ptrToLocationWithFlashError, ref ushort ui16ptrToLastSuccesfullLocation);

        /// <summary>
        /// Reads several blocks in one call. The addresses and sizes go in as arrays, together with
        /// ui16VarNr and a maximum block size, and the data returns as a two-dimensional out array.
        /// Some overloads add a by-ref data block count.
        /// </summary>
        GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers);
        GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst);
        GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, ref ushort pui16DataBlocks);
        GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst, ref ushort pui16DataBlocks);
        
        /// <summary>
        /// The Ext forms add a byte array of bank-and-flags codes next to the address and size
        /// arrays.
        /// </summary>
        GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers);
        GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst);
        GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, ref ushort pui16DataBlocks);
        GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst, ref ushort pui16DataBlocks);

        /// <summary>
        /// Works across several devices at once: ports, counts, block sizes, addresses, sizes and
        /// byte-order flags are all arrays. Results come back in an out GeneralResult array, next
        /// to the overall return value and an out array of data block counts.
        /// </summary>
        GeneralResult ScanDevices(byte ui8DeviceNr, short[] i16PortNr, ushort[] ui16VarNr, ushort[] ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, bool[] bHighByteFirst, out ushort[] ui16DataBlocks, out GeneralResult[] Result);
        GeneralResult ChangeCommBreakState(short i16PortNr, BreakStateCode Mode, uint ui32Duration);
    }
}
