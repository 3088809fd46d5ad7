using System;
using Sytavio.RENBETIX.Daas;

namespace Sytavio.Sidekick.Compliance
{
    /// <summary>
    /// The rest of IDaasLibrary: each member passes its arguments to DaasAPI and returns its result unchanged.
    /// </summary>
    partial class DaasLibrary
    {
        public void GetDAASLibraryVersion(ref ushort pui16MajorVersion, ref ushort pui16MinorVersion)
        {
            // Passed by ref, so the version numbers DaasAPI writes land in the caller's variables.
            // There is no return value to check.
            DaasAPI.GetDAASLibraryVersion(ref pui16MajorVersion, ref pui16MinorVersion);
        }

        public PortTestResult DaasSetupTest(short i16PortNr)
        {
            return DaasAPI.DaasSetupTest(i16PortNr);
        }

        /// <summary>
        /// The int result and the AvailablePorts array are whatever DaasAPI returns and assigns.
        /// </summary>
        public int GetAvailableCOMPorts(out PortTestResult[] AvailablePorts)
        {
            return DaasAPI.GetAvailableCOMPorts(out AvailablePorts);
        }

        public GeneralResult SetDiagnMode(short i16PortNr, Boolean bDiagnMode, Boolean bShowConfigPopup)
        {
            return DaasAPI.SetDiagnMode(i16PortNr, bDiagnMode, bShowConfigPopup);
        }

        public GeneralResult ChangeComSpeed(short i16PortNr, uint ui32BaudRate)
        {
            return DaasAPI.ChangeComSpeed(i16PortNr, ui32BaudRate);
        }

        public GeneralResult SetMinSilenceTimes(short i16PortNr, short i16OpenOpenST, short i16CloseOpenST)
        {
            return DaasAPI.SetMinSilenceTimes(i16PortNr, i16OpenOpenST, i16CloseOpenST);
        }

        /// <summary>
        /// The get counterpart of SetMinSilenceTimes. Both times come back through the ref
        /// arguments, and the GeneralResult is passed back as is.
        /// </summary>
        public GeneralResult GetMinSilenceTimes(short pi16PortNr, ref short pi16OpenOpenST, ref short i16CloseOpenST)
        {
            return DaasAPI.GetMinSilenceTimes(pi16PortNr, ref pi16OpenOpenST, ref i16CloseOpenST);
        }

        public GeneralResult SetCommTimeout(short i16PortNr, uint ui32CommTimeout)
        {
            return DaasAPI.SetCommTimeout(i16PortNr, ui32CommTimeout);
        }

        public GeneralResult GetCommTimeout(short i16PortNr, ref uint pui32CommTimeout)
        {
            return DaasAPI.GetCommTimeout(i16PortNr, ref pui32CommTimeout);
        }

        /// <summary>
        /// sIDString is an out value set by DaasAPI. The four MachineConnection variants differ
        /// only in the delay and index they add.
        /// </summary>
        public ConnectionTestResult MachineConnection(short i16PortNr, out String sIDString)
        {
            return DaasAPI.MachineConnection(i16PortNr, out sIDString);
        }

        public ConnectionTestResult MachineConnectionWithDelay(short i16PortNr, out String sIDString, ushort uInt16SecondRequestDelay)
        {
            return DaasAPI.MachineConnectionWithDelay(i16PortNr, out sIDString, uInt16SecondRequestDelay);
        }

        public ConnectionTestResult MachineConnectionIdx(short i16PortNr, out String sIDString, byte ui8Index)
        {
            return DaasAPI.MachineConnectionIdx(i16PortNr, out sIDString, ui8Index);
        }

        public ConnectionTestResult MachineConnectionIdxWithDelay(short i16PortNr, out String sIDString, ushort uInt16SecondRequestDelay, byte ui8Index)
        {
            return DaasAPI.MachineConnectionIdxWithDelay(i16PortNr, out sIDString, uInt16SecondRequestDelay, ui8Index);
        }

        public GeneralResult SendCommand(short i16PortNr, CommandCode Command)
        {
            return DaasAPI.SendCommand(i16PortNr, Command);
        }

        /// <summary>
        /// pui8ExtraData is passed by ref, so if DaasAPI replaces the array the caller sees the new
        /// one. The same holds for pui16ResBytes.
        /// </summary>
        public GeneralResult SendCommand(short i16PortNr, CommandCode Command, ushort ui16ExtraDataLength, ref byte[] pui8ExtraData, Boolean bEnquire, ref ushort pui16ResBytes)
        {
            return DaasAPI.SendCommand(i16PortNr, Command, ui16ExtraDataLength, ref pui8ExtraData, bEnquire, ref pui16ResBytes);
        }

        public GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress)
        {
            return DaasAPI.SendExecuteRoutine(i16PortNr, ui32MemAddress);
        }

        public GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, Boolean bHighByteFirst)
        {
            return DaasAPI.SendExecuteRoutine(i16PortNr, ui32MemAddress, bHighByteFirst);
        }

        public GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8RetValue, Boolean bHighByteFirst)
        {
            return DaasAPI.SendExecuteRoutine(i16PortNr, ui32MemAddress, ref pui8RetValue, bHighByteFirst);
        }

        public GeneralResult SendExecuteRoutine(short i16PortNr, uint ui32MemAddress, ref byte pui8OptPar, ref byte pui8RetValue, Boolean bHighByteFirst)
        {
            return DaasAPI.SendExecuteRoutine(i16PortNr, ui32MemAddress, ref pui8OptPar, ref pui8RetValue, bHighByteFirst);
        }

        /// <summary>
        /// ui16Size limits a single read to 65535 bytes. pui8Buffer is passed by ref, so a
        /// replacement array reaches the caller.
        /// </summary>
        public GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer)
        {
            return DaasAPI.SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer);
        }

        public GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst)
        {
            return DaasAPI.SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, bHighByteFirst);
        }

        /// <summary>
        /// The overloads differ only in whether bHighByteFirst and pui16BytesRead are passed. The
        /// chosen overload goes straight to the matching DaasAPI overload.
        /// </summary>
        public GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst, ref ushort pui16BytesRead)
        {
            return DaasAPI.SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, bHighByteFirst, ref pui16BytesRead);
        }

        public GeneralResult SendRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, ref ushort pui16BytesRead)
        {
            return DaasAPI.SendRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, ref pui16BytesRead);
        }

        /// <summary>
        /// BankAndFlags is a CommandCode here. MultipleMemoryReadExt takes its bank and flags as a
        /// byte array instead.
        /// </summary>
        public GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, BankAndFlags);
        }

        public GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, bHighByteFirst, BankAndFlags);
        }

        public GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, Boolean bHighByteFirst, CommandCode BankAndFlags, ref ushort pui16BytesRead)
        {
            return DaasAPI.SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, bHighByteFirst, BankAndFlags, ref pui16BytesRead);
        }

        public GeneralResult SendExternalRead(short i16PortNr, uint ui32MemAddress, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags, ref ushort pui16BytesRead)
        {
            return DaasAPI.SendExternalRead(i16PortNr, ui32MemAddress, ui16Size, ref pui8Buffer, BankAndFlags, ref pui16BytesRead);
        }

        public GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer)
        {
            return DaasAPI.SendWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer);
        }

        /// <summary>
        /// The buffer index, size and buffer go to DaasAPI as given. This wrapper does not compare
        /// the index or size with pui8Buffer.Length.
        /// </summary>
        public GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex)
        {
            return DaasAPI.SendWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, ui32BufferIndex);
        }

        public GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, Boolean bHighByteFirst)
        {
            return DaasAPI.SendWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, bHighByteFirst);
        }

        public GeneralResult SendWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, Boolean bHighByteFirst)
        {
            return DaasAPI.SendWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, ui32BufferIndex, bHighByteFirst);
        }

        public GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, BankAndFlags);
        }

        public GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, ui32BufferIndex, BankAndFlags);
        }

        public GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, Boolean bHighByteFirst, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, bHighByteFirst, BankAndFlags);
        }

        public GeneralResult SendExternalWrite(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, Boolean bHighByteFirst, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalWrite(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, ui32BufferIndex, bHighByteFirst, BankAndFlags);
        }

        /// <summary>
        /// pui8Buffer and pui8WriteBits go through as given. Their lengths are not compared with
        /// ui16Size or with each other here.
        /// </summary>
        public GeneralResult SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits)
        {
            return DaasAPI.SendWriteBits(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, pui8WriteBits);
        }

        public GeneralResult SendWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, Boolean bHighByteFirst)
        {
            return DaasAPI.SendWriteBits(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, pui8WriteBits, bHighByteFirst);
        }

        public GeneralResult SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalWriteBits(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, pui8WriteBits, BankAndFlags);
        }

        public GeneralResult SendExternalWriteBits(short i16PortNr, uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, byte[] pui8WriteBits, Boolean bHighByteFirst, CommandCode BankAndFlags)
        {
            return DaasAPI.SendExternalWriteBits(i16PortNr, ui32MemAddress, ui16Size, pui8Buffer, pui8WriteBits, bHighByteFirst, BankAndFlags);
        }

        /// <summary>
        /// SendTable takes a 16-bit address and a byte size, so the address is limited to 65535 and
        /// the size to 255. SendRead and SendWrite take uint addresses.
        /// </summary>
        public GeneralResult SendTable(short i16PortNr, UInt16 ui16MemAddress, byte ui8Size, byte ui8VarPosition)
        {
            return DaasAPI.SendTable(i16PortNr, ui16MemAddress, ui8Size, ui8VarPosition);
        }

        public GeneralResult SendTable(short i16PortNr, UInt16 ui16MemAddress, byte ui8Size, byte ui8VarPosition, Boolean bHighByteFirst)
        {
            return DaasAPI.SendTable(i16PortNr, ui16MemAddress, ui8Size, ui8VarPosition, bHighByteFirst);
        }

        public GeneralResult SendRate(short i16PortNr, ushort ui16NewRate)
        {
            return DaasAPI.SendRate(i16PortNr, ui16NewRate);
        }

        public GeneralResult SendRate(short i16PortNr, ushort ui16NewRate, Boolean bHighByteFirst)
        {
            return DaasAPI.SendRate(i16PortNr, ui16NewRate, bHighByteFirst);
        }

        /// <summary>
        /// The buffers and fill flags are out arrays assigned by DaasAPI. The overrun flag and
        /// sample time are ref, so the caller must initialise them before the call.
        /// </summary>
        public GetSamplesResult GetSamples(short i16PortNr, out Byte[] pui8BufferFillFlags, out Byte[,] ppui8Buffers, ref Byte pbOverrunFlag, ref double pdSampleTime)
        {
            return DaasAPI.GetSamples(i16PortNr, out pui8BufferFillFlags, out ppui8Buffers, ref pbOverrunFlag, ref pdSampleTime);
        }

        /// <summary>
        /// pui16Size is ref, so the size DaasAPI detects is written into the caller's variable. The
        /// write-size overloads below work the same way.
        /// </summary>
        public GeneralResult DetectMaxReadBlockSize(short i16PortNr, ref ushort pui16Size)
        {
            return DaasAPI.DetectMaxReadBlockSize(i16PortNr, ref pui16Size);
        }

        public GeneralResult DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size)
        {
            return DaasAPI.DetectMaxReadBlockSize(i16PortNr, ui32MemAddress, ref pui16Size);
        }

        public GeneralResult DetectMaxReadBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, Boolean bHighByteFirst)
        {
            return DaasAPI.DetectMaxReadBlockSize(i16PortNr, ui32MemAddress, ref pui16Size, bHighByteFirst);
        }

        public GeneralResult DetectMaxWriteBlockSize(short i16PortNr, ref ushort pui16Size)
        {
            return DaasAPI.DetectMaxWriteBlockSize(i16PortNr, ref pui16Size);
        }

        public GeneralResult DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size)
        {
            return DaasAPI.DetectMaxWriteBlockSize(i16PortNr, ui32MemAddress, ref pui16Size);
        }

        public GeneralResult DetectMaxWriteBlockSize(short i16PortNr, uint ui32MemAddress, ref ushort pui16Size, Boolean bHighByteFirst)
        {
            return DaasAPI.DetectMaxWriteBlockSize(i16PortNr, ui32MemAddress, ref pui16Size, bHighByteFirst);
        }

        public GeneralResult SetMassEraseCustomOptions(short i16PortNr, byte ui8EraseCommand, ushort ui16EraseTime)
        {
            return DaasAPI.SetMassEraseCustomOptions(i16PortNr, ui8EraseCommand, ui16EraseTime);
        }

        public GeneralResult GetMassEraseCustomOptions(short i16PortNr, ref byte pui8EraseCommand, ref ushort pui16EraseTime)
        {
            return DaasAPI.GetMassEraseCustomOptions(i16PortNr, ref pui8EraseCommand, ref pui16EraseTime);
        }

        /// <summary>
        /// Same as StartPAGEProgramming plus the check timeout, address, size and value, all passed
        /// through unchanged.
        /// </summary>
        public GeneralResult StartPAGEProgrammingExt(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, ushort ui16RowsInPage, CommandCode PageBankAndFlags, ushort ui16CheckTimeout, uint ui32CheckAddress, byte ui8CheckSize, byte ui8CheckValue)
        {
            return DaasAPI.StartPAGEProgrammingExt(i16PortNr, ui32Address, ui16Pages, ui32PageSize, ui16RowsInPage, PageBankAndFlags, ui16CheckTimeout, ui32CheckAddress, ui8CheckSize, ui8CheckValue);
        }

        /// <summary>
        /// The wrapper keeps no state between StartPAGEProgramming, ProgramPage and
        /// EndPAGEProgramming. Any order between these calls is left to the caller and DaasAPI.
        /// </summary>
        public GeneralResult StartPAGEProgramming(short i16PortNr, uint ui32Address, ushort ui16Pages, uint ui32PageSize, ushort ui16RowsInPage, CommandCode PageBankAndFlags)
        {
            return DaasAPI.StartPAGEProgramming(i16PortNr, ui32Address, ui16Pages, ui32PageSize, ui16RowsInPage, PageBankAndFlags);
        }

        public GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, byte ui8ProgramRetries, CommandCode BankAndFlags, Boolean bHighByteFirst)
        {
            return DaasAPI.ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, pui8Buffer, ui8ProgramRetries, BankAndFlags, bHighByteFirst);
        }

        public GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, byte ui8ProgramRetries, CommandCode BankAndFlags)
        {
            return DaasAPI.ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, pui8Buffer, ui8ProgramRetries, BankAndFlags);
        }

        public GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, CommandCode BankAndFlags)
        {
            return DaasAPI.ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, pui8Buffer, BankAndFlags);
        }

        public GeneralResult ProgramPage(short i16PortNr, uint ui32WriteAddress, uint ui32WriteSize, byte[] pui8Buffer, uint ui32BufferIndex, byte ui8ProgramRetries, CommandCode BankAndFlags)
        {
            return DaasAPI.ProgramPage(i16PortNr, ui32WriteAddress, ui32WriteSize, pui8Buffer, ui32BufferIndex, ui8ProgramRetries, BankAndFlags);
        }

        public GeneralResult EndPAGEProgramming(short i16PortNr)
        {
            return DaasAPI.EndPAGEProgramming(i16PortNr);
        }

        public GeneralResult ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, CommandCode PageBank, Boolean bEnquire)
        {
            return DaasAPI.ErasePageOrSector(i16PortNr, ui16PageOrSector, PageBank, bEnquire);
        }

        public GeneralResult ErasePageOrSector(short i16PortNr, ushort ui16PageOrSector, CommandCode PageBank)
        {
            return DaasAPI.ErasePageOrSector(i16PortNr, ui16PageOrSector, PageBank);
        }

        /// <summary>
        /// Unlike ErasePageOrSector, the page bank here is a plain byte rather than a CommandCode,
        /// and the start and stop addresses are 16-bit.
        /// </summary>
        public GeneralResult EraseRange(short i16PortNr, byte ui8PageBank, ushort ui16AddressStart, ushort ui16AddressStop, uint ui32EraseTimeout, Boolean bEnquire, Boolean bHighByteFirst)
        {
            return DaasAPI.EraseRange(i16PortNr, ui8PageBank, ui16AddressStart, ui16AddressStop, ui32EraseTimeout, bEnquire, bHighByteFirst);
        }

        /// <summary>
        /// All boot parameters, including busMode and the force-boot values, go through unchanged,
        /// and the result is returned as is.
        /// </summary>
        public BootActivationResult BootActivation(short i16PortNr, ushort ui16RequestPeriod, byte ui8NoAnswerAttempts, ushort ui16Timeout, Boolean busMode, byte ui8ForceBootCode, ushort ui16ForceBootAnswerTimeout, byte ui8ForceBootAttempts)
        {
            return DaasAPI.BootActivation(i16PortNr, ui16RequestPeriod, ui8NoAnswerAttempts, ui16Timeout, busMode, ui8ForceBootCode, ui16ForceBootAnswerTimeout, ui8ForceBootAttempts);
        }

        /// <summary>
        /// Here bHighByteFirst is a byte, not the Boolean used by the older overloads. No bool
        /// conversion happens in this wrapper, so the caller supplies the byte value DaasAPI
        /// expects.
        /// </summary>
        public GeneralResult SelectBoard(short i16PortNr, Byte i8BoardId, ref ushort pui16BufferSize, byte bHighByteFirst)
        {
            return DaasAPI.SelectBoard(i16PortNr, i8BoardId, ref pui16BufferSize, bHighByteFirst);
        }

        public GeneralResult SelectSectorAddress(short i16PortNr, short sectorAddress, byte bHighByteFirst)
        {
            // The short is cast to ushort without a range check. In the default unchecked context
            // -1 goes through as 65535, and 0 to 32767 are unchanged.
            return DaasAPI.SelectSectorAddress(i16PortNr, (ushort)sectorAddress, bHighByteFirst);
        }

        /// <summary>
        /// The bProvide and bHighByteFirst flags are bytes passed through unchanged, like those of
        /// StartBurstProg, GetBaudParameter and SetCustomBaudRate.
        /// </summary>
        public GeneralResult StackMove(short i16PortNr, byte bProvideStackBase, ushort stackBaseAddress, byte bProvideOldStackBase, ushort oldStackBaseAddress, byte bHighByteFirst)
        {
            return DaasAPI.StackMove(i16PortNr, bProvideStackBase, stackBaseAddress, bProvideOldStackBase, oldStackBaseAddress, bHighByteFirst);
        }

        public GeneralResult StartBurstProg(short i16PortNr, byte bProvideVerify, byte bVerify, byte bProvideBaudRateDiv, ushort baudRateDiv, byte bHighByteFirst)
        {
            return DaasAPI.StartBurstProg(i16PortNr, bProvideVerify, bVerify, bProvideBaudRateDiv, baudRateDiv, bHighByteFirst);
        }

        public GeneralResult GetBaudParameter(short i16PortNr, ref uint pui32BaudParam, byte bHighByteFirst)
        {
            return DaasAPI.GetBaudParameter(i16PortNr, ref pui32BaudParam, bHighByteFirst);
        }

        public GeneralResult SetCustomBaudRate(short i16PortNr, ushort baudRateDiv, byte bHighByteFirst)
        {
            return DaasAPI.SetCustomBaudRate(i16PortNr, baudRateDiv, bHighByteFirst);
        }

        /// <summary>
        /// Every ref argument is the caller's own variable, so whatever DaasAPI writes to them
        /// shows up in the caller after the call.
        /// </summary>
        public GeneralResult SendStream(short i16PortNr, byte[] pui8Buffer, uint ui32StreamSize, ref ushort ui16writtenBytesCount, ref byte ui8streamProgrammingMaxByteTime, ref ProcessResult ui8errorCode, ref ushort ui16ptrToLocationWithFlashError, ref ushort ui16ptrToLastSuccesfullLocation)
        {
            return DaasAPI.SendStream(i16PortNr, pui8Buffer, ui32StreamSize, ref ui16writtenBytesCount, ref ui8streamProgrammingMaxByteTime, ref ui8errorCode, ref ui16ptrToLocationWithFlashError, ref ui16ptrToLastSuccesfullLocation);
        }

        /// <summary>
        /// The address and size arrays go through as given. Their lengths are not compared with
        /// ui16VarNr here, and ppui8Buffers is whatever DaasAPI assigns.
        /// </summary>
        public GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers)
        {
            return DaasAPI.MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui16Size, out ppui8Buffers);
        }

        public GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst)
        {
            return DaasAPI.MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui16Size, out ppui8Buffers, bHighByteFirst);
        }

        public GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, ref ushort pui16DataBlocks)
        {
            return DaasAPI.MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui16Size, out ppui8Buffers, ref pui16DataBlocks);
        }

        public GeneralResult MultipleMemoryRead(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst, ref ushort pui16DataBlocks)
        {
            return DaasAPI.MultipleMemoryRead(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui16Size, out ppui8Buffers, bHighByteFirst, ref pui16DataBlocks);
        }

        public GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers)
        {
            return DaasAPI.MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui8BankAndFlags, ui16Size, out ppui8Buffers);
        }

        public GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst)
        {
            return DaasAPI.MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui8BankAndFlags, ui16Size, out ppui8Buffers, bHighByteFirst);
        }

        public GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, ref ushort pui16DataBlocks)
        {
            return DaasAPI.MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui8BankAndFlags, ui16Size, out ppui8Buffers, ref pui16DataBlocks);
        }

        public GeneralResult MultipleMemoryReadExt(short i16PortNr, ushort ui16VarNr, ushort ui16MaxBlockSize, uint[] ui32MemAddress, byte[] ui8BankAndFlags, ushort[] ui16Size, out byte[,] ppui8Buffers, Boolean bHighByteFirst, ref ushort pui16DataBlocks)
        {
            return DaasAPI.MultipleMemoryReadExt(i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui8BankAndFlags, ui16Size, out ppui8Buffers, bHighByteFirst, ref pui16DataBlocks);
        }

        /// <summary>
        /// Every per-device array goes through as given. Their lengths are not compared with
        /// ui8DeviceNr here. The buffers, block counts and per-device results are whatever DaasAPI
        /// assigns.
        /// </summary>
        public GeneralResult ScanDevices(byte ui8DeviceNr, short[] i16PortNr, ushort[] ui16VarNr, ushort[] ui16MaxBlockSize, uint[] ui32MemAddress, ushort[] ui16Size, out byte[,] ppui8Buffers, bool[] bHighByteFirst, out ushort[] ui16DataBlocks, out GeneralResult[] Result)
        {
            return DaasAPI.ScanDevices(ui8DeviceNr, i16PortNr, ui16VarNr, ui16MaxBlockSize, ui32MemAddress, ui16Size, out ppui8Buffers, bHighByteFirst, out ui16DataBlocks, out Result);
        }

        /// <summary>
        /// The duration is passed as a uint, unchanged. The meaning of Mode is left to
        /// BreakStateCode and DaasAPI.
        /// </summary>
        public GeneralResult ChangeCommBreakState(short i16PortNr, BreakStateCode Mode, uint ui32Duration)
        {
            return DaasAPI.ChangeCommBreakState(i16PortNr, Mode, ui32Duration);
        }
    }
}
