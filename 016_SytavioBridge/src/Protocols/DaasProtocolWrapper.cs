/*
 * Wraps another DaasProtocol and forwards almost every member to it, so the wrapper can stand in
 * wherever a DaasProtocol is expected. Only a few behaviours change. The Open overloads keep the
 * baud rate at or below MaximumAllowedBaudRate, and the parameterless Open refuses to run when no
 * limit is set. BoardReset reaches the board only when EnableBoardReset is true. Status events
 * from the wrapped protocol are re-raised through the wrapper's own ProtocolStatus event. All
 * other reads, writes, verifies and connects pass through unchanged, with their ref and out values
 * coming straight from the wrapped instance.
 */
using System;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.Protocols
{
    public class DaasProtocolWrapper : DaasProtocol, IDaasProtocolWrapper
    {
        /// <summary>
        /// The base part is built with fixed zero arguments. Every overridden member reads or acts
        /// on WrappedProtocol, so the wrapper's own base state is not what these members report.
        /// </summary>
        public DaasProtocolWrapper(DaasProtocol wrappedProtocol) : base(0, 0, 0)
        {
            WrappedProtocol = wrappedProtocol;
            // This subscription is what lets ProtocolStatusHandler relay events. Through the
            // handler, the wrapped instance keeps a reference to this wrapper for as long as the
            // subscription stays.
            WrappedProtocol.ProtocolStatus += new ProtocolStatusEventHandler(ProtocolStatusHandler);
        }
	    #region Properties
	    /// <summary>
	    /// Set only in the constructor. The private setter keeps callers from swapping the target
	    /// after the event subscription has been made.
	    /// </summary>
	    public DaasProtocol WrappedProtocol { get; private set; }
	    /// <summary>
	    /// Null means no limit. In that case Open(uint) and Open(uint, uint) pass the requested
	    /// rate unchanged, and Open() throws.
	    /// </summary>
	    public uint? MaximumAllowedBaudRate { get; set; }
	    #endregion
	    /// <summary>
	    /// Both accessors go to the wrapped instance, so progress text set through the wrapper or
	    /// directly on the wrapped protocol is the same value.
	    /// </summary>
	    public override string ProgressDescription 
	    {
	    	get { return WrappedProtocol.ProgressDescription; }
	    	set { WrappedProtocol.ProgressDescription = value; }
	    }
	    /// <summary>
	    /// Read-only here and taken from the wrapped instance, so the wrapper reports the port the
	    /// wrapped protocol actually uses.
	    /// </summary>
	    public override short Port 
	    {
	    	get { return WrappedProtocol.Port; }
	    }
		/// <summary>
		/// Setting the timeout on the wrapper changes the wrapped instance's timeout, which is the
		/// one that governs the real communication.
		/// </summary>
		public override uint TimeoutMs
		{
			get
			{
				return WrappedProtocol.TimeoutMs;
			}
			set
			{
				WrappedProtocol.TimeoutMs = value;
			}
		}
	    public override ProtocolResult TestPort()
        {
            return WrappedProtocol.TestPort();
        }
	    /// <summary>
	    /// Returns the smaller of the request and the limit. With a limit of 57600, a request for
	    /// 115200 gives 57600 and a request for 9600 stays 9600. With no limit, the request is
	    /// returned as is.
	    /// </summary>
	    private uint GetBaudrate(uint ui32BaudRate)
	    {
	    	uint bauds = ui32BaudRate;
	    	if (MaximumAllowedBaudRate != null)
	    	{
	    		bauds = Math.Min((uint) MaximumAllowedBaudRate, ui32BaudRate);
	    	}
	    	return bauds;
	    }
	    
	    /// <summary>
	    /// Opens at exactly the limit instead of taking a default rate, so a missing limit is
	    /// treated as an error and raises BridgeException.
	    /// </summary>
	    public override ProtocolResult Open()
	    {
	    	if (MaximumAllowedBaudRate == null)
	    	{
	    		throw new Utilities.BridgeException("Impossible to open protocol when no macimum allowed baud rate is defined");
	    	}
	    	return WrappedProtocol.Open((uint) MaximumAllowedBaudRate);
	    }
		/// <summary>
		/// Both Open overloads that take a rate pass it through GetBaudrate, so the port is never
		/// opened faster than MaximumAllowedBaudRate.
		/// </summary>
		public override ProtocolResult Open(uint ui32BaudRate)
        {
    		return WrappedProtocol.Open(GetBaudrate(ui32BaudRate));
        }

        public override ProtocolResult Open(uint ui32BaudRate, uint tOut)
        {
    		return WrappedProtocol.Open(GetBaudrate(ui32BaudRate), tOut);
        }

        public override ProtocolResult Close()
        {
    		return WrappedProtocol.Close();
        }

        /// <summary>
        /// The BoardConnect overloads forward their arguments unchanged. Any baud rate they take is
        /// not capped, because the limit is applied only in Open.
        /// </summary>
        public override ProtocolResult BoardConnect(out string sIDString, byte ui8Index, bool bRemCtrl)
        {
            return WrappedProtocol.BoardConnect(out sIDString, ui8Index, bRemCtrl);
        }

        public override ProtocolResult BoardConnect(out string sIDString, byte ui8Index, bool bRemCtrl, uint tOut)
        {
        	return WrappedProtocol.BoardConnect(out sIDString, ui8Index, bRemCtrl, tOut);
        }

        public override ProtocolResult ExecuteRoutine(uint ui32Address, ref byte pui8Result)
        {
            return WrappedProtocol.ExecuteRoutine(ui32Address, ref pui8Result);
        }

        public override ProtocolResult ReadWithAttempts(uint ui32Address, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags)
        {
            return WrappedProtocol.ReadWithAttempts(ui32Address, ui16Size, ref pui8Buffer, BankAndFlags);
        }
        public override ProtocolResult ReadWithAttempts(bool high_byte_first, uint ui32Address, ushort ui16Size, ref byte[] pui8Buffer, CommandCode BankAndFlags, bool enable_sector_select, ref ushort curr_sector_idx)
        {
            return WrappedProtocol.ReadWithAttempts(high_byte_first, ui32Address, ui16Size, ref pui8Buffer, BankAndFlags, enable_sector_select, ref curr_sector_idx);
        }
        
        public override ProtocolResult WriteWithAttempts(uint ui32Address, ushort ui16Size, byte[] pui8Buffer, uint ui32BufferIndex, CommandCode BankAndFlags)
        {
            return WrappedProtocol.WriteWithAttempts(ui32Address, ui16Size, pui8Buffer, ui32BufferIndex, BankAndFlags);
        }

        public override ProtocolResult Command(byte ui8CmdCode, ushort ui16ExtraDataLength, ref byte[] pui8ExtraData, ref ushort pui16ResBytes)
        {
            return WrappedProtocol.Command(ui8CmdCode, ui16ExtraDataLength, ref pui8ExtraData, ref pui16ResBytes);
        }
        
		public override ProtocolResult BreakCommLine(int breakTimeMs)
		{
			return WrappedProtocol.BreakCommLine(breakTimeMs);
		}
		
        /// <summary>
        /// Defaults to false, like any auto-implemented bool, so resets are skipped until a caller
        /// turns this on.
        /// </summary>
        public bool EnableBoardReset { get; set; }
		/// <summary>
		/// When resets are disabled, this returns OK so that callers' reset steps go on as if they
		/// had succeeded. ui16DelayAfterReset is then ignored, so no post-reset wait takes place.
		/// </summary>
		public override ProtocolResult BoardReset(ushort ui16DelayAfterReset)
		{
			if (EnableBoardReset)
			{
				return WrappedProtocol.BoardReset(ui16DelayAfterReset);
			}
			else
			{
				return ProtocolResult.OK;
			}
		}
        public override ProtocolResult BoardConnect(uint ui32BaudRate, bool bChangeSpeedAfterStartPage,
                                                    bool bStartPageProg, uint ui32BaseAddress, uint ui32Size,
                                                    uint ui32PageSize, ushort ui16RowsInPage,
                                                    CommandCode PageBankAndFlags, ushort MassErCode,
                                                    ushort MassErDelay, bool bRemCtrl)
        {
            return WrappedProtocol.BoardConnect(ui32BaudRate, bChangeSpeedAfterStartPage, bStartPageProg, ui32BaseAddress, ui32Size, ui32PageSize, ui16RowsInPage, PageBankAndFlags, MassErCode, MassErDelay, bRemCtrl);
        }

        public override ProtocolResult SwitchBank(uint ui32BaseAddress, uint ui32Size, uint ui32PageSize, ushort ui16RowsInPage,
            CommandCode PageBankAndFlags, ushort MassErCode, ushort MassErDelay)
        {
            return WrappedProtocol.SwitchBank(ui32BaseAddress, ui32Size, ui32PageSize, ui16RowsInPage, PageBankAndFlags, MassErCode, MassErDelay);
        }
        public override ProtocolResult BoardConnect(int baudRate)
        {
            return WrappedProtocol.BoardConnect(baudRate);
        }
        

        public override ProtocolResult BoardConnect(uint ui32BaudRate, out string sIDString, byte ui8Index, bool bRemCtrl)
        {
            return WrappedProtocol.BoardConnect(ui32BaudRate, out sIDString, ui8Index, bRemCtrl);
        }
        

        public override ProtocolResult BoardConnect(uint ui32BaudRate, out string sIDString, byte ui8Index, bool bRemCtrl, uint tOut)
        {
            return WrappedProtocol.BoardConnect(ui32BaudRate, out sIDString, ui8Index, bRemCtrl, tOut);
        }

    	/// <summary>
    	/// elapsedTime is passed by ref, so the time measured by the wrapped protocol ends up in
    	/// the caller's variable.
    	/// </summary>
    	public override ProtocolResult WriteMemory(bool bPageMode, SDFManager.PIFMemMap map, ISRecord srecord, CommandCode BankAndFlags, ref int elapsedTime)
        {
    		return WrappedProtocol.WriteMemory(bPageMode, map, srecord, BankAndFlags, ref elapsedTime);
        }

    	public override ProtocolResult WriteMemory(bool bPageMode, SDFManager.PIFMemMap map, ISRecord srecord, CommandCode BankAndFlags, ref int elapsedTime, ushort ui16WriteSize)
        {
    		return WrappedProtocol.WriteMemory(bPageMode, map, srecord, BankAndFlags, ref elapsedTime, ui16WriteSize);
        }        

        /// <summary>
        /// The VerifyFileContents overloads pass elapsedTime and ui32FailAddress by ref. The
        /// failing address found by the wrapped protocol therefore reaches the caller directly.
        /// </summary>
        public override ProtocolResult VerifyFileContents(SDFManager.PIFMemMap map, SimpleSRecord srecord, CommandCode BankAndFlags, ref int elapsedTime, int i32Coverage, ref uint ui32FailAddress)
        {
    		return WrappedProtocol.VerifyFileContents(map, srecord, BankAndFlags, ref elapsedTime,i32Coverage, ref ui32FailAddress);
		}

        public override ProtocolResult VerifyFileContents(SDFManager.PIFMemMap map, SimpleSRecord srecord, CommandCode BankAndFlags, ref int elapsedTime, int i32Coverage, ref uint ui32FailAddress, uint ui32SkipRegionStart, uint ui32SkipRegionEnd)
        {
        	return WrappedProtocol.VerifyFileContents(map, srecord, BankAndFlags, ref elapsedTime,i32Coverage, ref ui32FailAddress,ui32SkipRegionStart, ui32SkipRegionEnd);
		}

        public override ProtocolResult VerifyFileContents(SDFManager.PIFMemMap map, SimpleSRecord srecord, CommandCode BankAndFlags, ref int elapsedTime, int i32Coverage, ref uint ui32FailAddress, uint ui32SkipRegionStart, uint ui32SkipRegionEnd, bool enable_sector_select, bool high_byte_first)
        {
        	return WrappedProtocol.VerifyFileContents(map, srecord, BankAndFlags, ref elapsedTime,i32Coverage, ref ui32FailAddress,ui32SkipRegionStart, ui32SkipRegionEnd, enable_sector_select, high_byte_first);
		}		
        public override ProtocolResult VerifyFileContents(uint ui32MinCheckAddress, uint ui32MaxCheckAddress, SDFManager.PIFMemMap map, SimpleSRecord srecord, CommandCode BankAndFlags, ref int elapsedTime, int i32Coverage, ref uint ui32FailAddress)
        {
        	return WrappedProtocol.VerifyFileContents(ui32MinCheckAddress, ui32MaxCheckAddress, map, srecord, BankAndFlags, ref elapsedTime, i32Coverage, ref ui32FailAddress);
		}
		
        /// <summary>
        /// The connection test rates go to the wrapped protocol as given. MaximumAllowedBaudRate
        /// does not filter them.
        /// </summary>
        public override void DefineConnectionTestBaudRates(uint [] ConnTestRates)
        {
            WrappedProtocol.DefineConnectionTestBaudRates(ConnTestRates);
        }
        
        public override ProtocolResult ErasePageOrSector(ushort pageOrSector, CommandCode bankAndFlags)
        {
        	return WrappedProtocol.ErasePageOrSector(pageOrSector, bankAndFlags);
        }

        public override ProtocolResult VerifyFileContents(SDFManager.PIFMemMap memmap, SimpleSRecord FLASHData, 
                                                        CommandCode commandCode, ref int verifyTime, 
                                                        int i32ExtraVerifyCoverage, ref uint verifyErrorLocation,
                                                        DataRegion[] dataRegion, bool enable_sector_select,
                                                        bool high_byte_first)
        {
            return WrappedProtocol.VerifyFileContents(memmap, FLASHData, commandCode, ref verifyTime, 
                                                        i32ExtraVerifyCoverage, ref verifyErrorLocation, 
                                                        dataRegion, enable_sector_select, high_byte_first);
        }
        public override ProtocolResult VerifyFileContents(uint ui32MinCheckAddress, uint ui32MaxCheckAddress, 
                                                        SDFManager.PIFMemMap map, SimpleSRecord srecord, CommandCode BankAndFlags, 
                                                        ref int elapsedTime, int i32Coverage, ref uint ui32FailAddress, 
                                                        uint ui32SkipRegionStart, uint ui32SkipRegionEnd, 
                                                        bool enable_sector_select, bool high_byte_first)
        {
            return WrappedProtocol.VerifyFileContents(ui32MinCheckAddress, ui32MaxCheckAddress, 
                                                        map, srecord, BankAndFlags, 
                                                        ref elapsedTime, i32Coverage, ref ui32FailAddress,
                                                        ui32SkipRegionStart, ui32SkipRegionEnd,
                                                        enable_sector_select, high_byte_first);
        }

        public override ProtocolResult VerifyFileContents(uint ui32MinCheckAddress, uint ui32MaxCheckAddress, 
                                                        SDFManager.PIFMemMap map, SimpleSRecord srecord, CommandCode BankAndFlags, 
                                                        ref int elapsedTime, int i32Coverage, ref uint ui32FailAddress,
                                                        DataRegion[] dataRegion, bool enable_sector_select,
                                                        bool high_byte_first)
        {
            return WrappedProtocol.VerifyFileContents(ui32MinCheckAddress, ui32MaxCheckAddress, 
                                                        map, srecord, BankAndFlags, 
                                                        ref elapsedTime, i32Coverage, ref ui32FailAddress,
                                                        dataRegion, enable_sector_select, high_byte_first);
        }

        /// <summary>
        /// The translator is registered on the wrapped instance, which is the object that produces
        /// the programming events.
        /// </summary>
        public override void RegisterEventTranslator(Utilities.IProgrammingEventTranslator translator)
        {
            WrappedProtocol.RegisterEventTranslator(translator);
        }
		
		/// <summary>
		/// The wrapper's own event. Listeners attached here receive only what ProtocolStatusHandler
		/// relays from the wrapped instance.
		/// </summary>
		public override event ProtocolStatusEventHandler ProtocolStatus;
		
		#region Wrapped protocol event handling
        /// <summary>
        /// The sender is passed on as received, so subscribers see the wrapped protocol as the
        /// source, not the wrapper. The null check skips raising when nobody is attached.
        /// </summary>
        private void ProtocolStatusHandler(object sender, ProtocolEventArgs e)
        {
            if (ProtocolStatus != null)
            {
                ProtocolStatus(sender, e);
            }
		}
		#endregion
    }
}
