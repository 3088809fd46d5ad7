/*
 * Wraps a device communication library behind one interface: boot activation, board and sector
 * selection, reads, writes, commands, erasing, burst and page programming, plugin control and link
 * speed. Every method returns a result object, and many calls take a highByteFirst flag on each
 * call.
 */
using Sytavio.RENBETIX.Daas;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public interface IDaasLibAdapter
    {
        uint CurrentBaudRate { get; }
        
        /// <summary>
        /// The only settable member; CurrentBaudRate can only be read here.
        /// </summary>
        short CurrentComPort { get; set; }
        
        BootActivationResult BootActivation (ushort requestPeriod, byte noAnswerAttempts, ushort timeout, bool suppressBusEcho, byte forceBootCode, ushort forceBootAnswerTimeout, byte forceBootAttempts, BootActivationFrameProtocol bootActivationFrameType);
        
        /// <summary>
        /// Returns its data through out parameters, which C# requires to be assigned on every
        /// normal return.
        /// </summary>
        GeneralResult GetUserData (bool highByteFirst, out uint initialAddress, out ushort len);
        
        SelectBoardResult SelectBoard (byte boardId, bool highByteFirst);
        
        /// <summary>
        /// Takes the BootActivation parameters in the same order, then SelectBoard's boardId and
        /// highByteFirst, with the frame protocol still last.
        /// </summary>
        BootActivationSelectBoard BootActivationAndSelectBoard (ushort requestPeriod, byte noAnswerAttempts, ushort timeout, bool suppressBusEcho, byte forceBootCode, ushort forceBootAnswerTimeout, byte forceBootAttempts, byte boardId, bool highByteFirst, BootActivationFrameProtocol bootActivationFrameType);
        
        GeneralResult SelectSectorAddress (ushort sectorAddress, bool highByteFirst);
        
        /// <summary>
        /// ui16Size is a ushort, so one write call can describe at most 65535 bytes.
        /// </summary>
        GeneralResult SendWrite (uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, bool highByteFirst);

        /// <summary>
        /// The external variants match SendWrite and SendRead but add a CommandCode named
        /// BankAndFlags.
        /// </summary>
        GeneralResult SendExternalWrite (uint ui32MemAddress, ushort ui16Size, byte[] pui8Buffer, bool bHighByteFirst, CommandCode BankAndFlags);
        
        SendReadResult SendRead (uint ui32MemAddress, ushort ui16Size, bool highByteFirst);

        SendReadResult SendExternalRead (uint ui32MemAddress, ushort ui16Size, bool highByteFirst, CommandCode BankAndFlags);
        
        GeneralResult SendCommand (CommandCode command);
        
        GeneralResult SendCommand (CommandCode command, byte[] extraData);
        
        SendCommandResult SendCommandAndGetAnswer (CommandCode command, byte[] extraData);
        
        /// <summary>
        /// Every argument is a byte or ushort, including highByteFirst, which is a byte here
        /// instead of the bool used elsewhere.
        /// </summary>
        GeneralResult StartBurstProg (byte provideVerify, byte verify, byte provideBaudRateDiv, ushort baudRateDiv, byte highByteFirst);

        GeneralResult ChangeComSpeed (uint baudRate);
        
        SendStreamResult SendStream (byte[] streamBuffer, uint streamSize);
        
        GeneralResult StackMove (bool provideStackBase, ushort stackBaseAddress, bool provideOldStackBase, ushort oldStackBaseAddress, bool highByteFirst);
        
        MachineConnectionResult MachineConnection ();

        MachineConnectionResult MachineConnectionIdx (byte idIndex);
        
        GeneralResult Restart ();
        
        /// <summary>
        /// Start and stop addresses are ushort, so each lies in 0 to 65535, with the page bank
        /// given apart as a byte.
        /// </summary>
        GeneralResult EraseRange (byte pageBank, ushort sddressStart, ushort sddressStop, uint eraseTimeout, bool enquire, bool highByteFirst);

        GeneralResult ChangeCommBreakState (BreakStateCode mode, uint duration);

        GeneralResult StartPAGEProgramming (uint address, ushort pages, uint pageSize, ushort rowsInPage, CommandCode bankAndFlags);

        GeneralResult EndPAGEProgramming ();

        GeneralResult SetSectorSelectionMode (SectorSelectionMode sectorMode, ushort delayTime);

        GeneralResult SealBoot ();

        GeneralResult EnablePlugin (byte[] pluginEntryPoint);
        
        GeneralResult DisablePlugin ();
    }
}
