using System;
using System.Text;

using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Motorola;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.Algorithms.Legacy
{
	/// <summary>
	/// Programming Algorithm for a Boards with EWM06 or EWM06-2 Flashloder
	/// </summary>
	public class EWM06_2Algorithm : AbstractAlgorithm
	{
		#region Manifest Constants

		private const int FW_VERSION_NAME_LEN = 8;
		private const int BOM_CODE_LEN = 12;
		private const int DELAY_AFTER_START_PAGE = 20;
		private const int BREAK_COMM_TIME = 2000;
		/// <summary>
		/// Length of the hardware code; the character at this index of a firmware ID is also
		/// compared.
		/// </summary>
		private const int HW_ID_SIZE = 3;

		/// <summary>
		/// Upper bound for the verification baud rate.
		/// </summary>
		private const uint MAX_BR_VER = 38400;
		private const uint VERIFY_SKIP_START_ADDRESS = 0xF200;
		private const uint VERIFY_SKIP_END_ADDRESS = 0xF5C5;

		#endregion

		#region Private Data Members

		/// <summary>
		/// Null in the older single-map layout.
		/// </summary>
		private SimpleSRecord CCFFileBank1 = null;
		/// <summary>
		/// Bank 0 image: machine configuration, basic configuration and, when needed, firmware,
		/// plus optional Product Id bytes.
		/// </summary>
		private SimpleSRecord FLASHData = null;
        private DaasProtocol Protocol;

		private uint ui32MaxBRForVerify = MAX_BR_VER;

		/// <summary>
		/// Set by LoadRecord from whether a bank 1 image could be loaded; selects one or two maps.
		/// </summary>
		private bool mOldENV = false;

        #endregion

        #region Constructor

        /// <summary>
        /// EWM06_2Algorithm Constructor.
        /// </summary>
        /// <param name="CommunicationProtocol">Reference to the communication protocol object that will be used by this algorithm.</param>
        /// <param name="i32ExtraMemCheckCoverage">Optional percentage of data to verify during the extra check stage (0 for no extra verification).</param>
        /// <param name="bAlwaysReplaceFW">If true, always replace the current firmware with the one in the dataset, regardless of version.</param>
        /// <param name="bSkipVerify">If true, don't verify the integrity of the memory banks after they are programmed.</param>
        /// <param name="bStoreIdData">If true, program Product Id data, if supported by hardware.</param>
        /// <param name="sdfFactory">Reference to the Service Data File manager that should be used</param>
        public EWM06_2Algorithm(AbstractProtocol CommunicationProtocol, int i32ExtraMemCheckCoverage, bool bAlwaysReplaceFW, bool bSkipVerify, bool bStoreIdData, ISDFFactory sdfFactory)
            : base(sdfFactory)
        {
			// Only a DaasProtocol is accepted, because every board operation here uses its
			// specific calls.
			if ((null == CommunicationProtocol)
				|| (false == (CommunicationProtocol is DaasProtocol)))
			{
				throw new BridgeException(SelRecord, "Bad communication protocol.");
			}

            AlgorithmName = "EWM06_2";
			Protocol = (DaasProtocol)CommunicationProtocol;
            // Only the upper bound is clamped (150 becomes 100); zero or a negative value disables
            // the extra check.
            i32ExtraVerifyCoverage = i32ExtraMemCheckCoverage > 100 ? 100 : i32ExtraMemCheckCoverage;
            bReplaceFWAnyway = bAlwaysReplaceFW;
            bVerifyAfterProgram = !bSkipVerify;
            bProgramIdData = bStoreIdData;
        }

        #endregion

		#region Private Methods

		private void CheckSDFInformation()
		{
			// Rules for the Programming Information File: one interface, one map (older layout) or
			// two (newer), big-endian flag set, map 0 in program, page and automatic page mode,
			// map 1 in program and page mode.
			if (1 != ServiceDataFile.Interfaces.Count)
			{
				// This check might be redundant if the SDF code already does it.
				SelRecord = null;
				// SelRecord is cleared before each of these throws, so a rejected record is never
				// left selected.
				throw new BridgeException(null, "Bad number of interfaces in the Programming Information File.");
			}
			if ((mOldENV && (1 != ServiceDataFile.Maps.Count))
				|| (!mOldENV && (2 != ServiceDataFile.Maps.Count)))
			{
				// This check might be redundant if the SDF code already does it.
				SelRecord = null;
				throw new BridgeException(null, "Bad number of maps in the Programming Information File.");
			}
			if (!ServiceDataFile.Interfaces[0].bBigEndian)
			{
				SelRecord = null;
				throw new BridgeException(null, "Big-endian flag not set in the Programming Information File.");
			}
			if (!ServiceDataFile.Maps[0].bProgramMode
				|| !ServiceDataFile.Maps[0].bPageMode
				|| !ServiceDataFile.Maps[0].bAutomaticPageMode)
			{
				SelRecord = null;
				throw new BridgeException(null, "Bad flag values for the internal memory bank in the Programming Information File.");
			}
				// Check the validity of the map *after* 0.
			if (!mOldENV)
			{
				if (!ServiceDataFile.Maps[1].bProgramMode
					|| !ServiceDataFile.Maps[1].bPageMode)
				{
					SelRecord = null;
					throw new BridgeException(null, "Bad flag values for the external memory bank in the Programming Information File.");
				}
			}
		}

		private void CheckFirmwareInformation()
		{
			// The firmware image must target bank 0.
			if (0 != HexFile.MemoryBank)
			{
				SelRecord = null;
				throw new BridgeException(null, "Bad memory bank in the Firmware File.");
			}
		}
	    
		private void CheckPNCInformation()
		{
			if (0 != MCFFile.MemoryBank)
			{
                SelRecord = null;
				throw new BridgeException(null, "Bad memory bank in the Machine Configuration File.");
			}
			// The machine configuration must contain exactly its program entry count of data
			// records.
			if (MCFFile.DataRecords != MCFFile.ProgramEntry)
			{
				SelRecord = null;
				throw new BridgeException(null, "Bad number of data records in the Machine Configuration File.");
			}
		}

		private void CheckBMInformation()
		{
			// The basic configuration must be bank 0, and its optional second image bank 1; the
			// record count rule applies only to the older layout.
			if ((0 != CCFFile.MemoryBank)
				|| ((null != CCFFileBank1)
                    && (1 != CCFFileBank1.MemoryBank)))
			{
				SelRecord = null;
				throw new BridgeException(null, "Bad memory bank in the Basic Configuration File.");
			}
			if (mOldENV
				&& CCFFile.DataRecords != CCFFile.ProgramEntry)
			{
				SelRecord = null;
				throw new BridgeException(null, "Bad number of data records in the Basic Configuration File.");
			}
		}

		/// <summary>
		/// Loads and checks all files for SelRecord and builds FLASHData. With verifyOnly the
		/// Product Id addresses are reserved instead of filled.
		/// </summary>
		private void LoadRecord(bool verifyOnly)
		{
			// Load without SDF, we will do our own subset based on the
			// probe result.
			base.LoadRecord(false);
			CCFFile = new SimpleSRecord();    
			ReturnCodes rc = CCFFile.LoadData(SelRecord.BmParData, BankInfo.BANK_0);
			if (ReturnCodes.READ_DATA_OK != rc)
			{
                SelRecord = null;
				throw new BridgeException(null, CCFFile.GetErrorString(rc));
			}

            // In new versions we may have a second bank containing a built-in backup of the layout configuration
            CCFFileBank1 = new SimpleSRecord();
            rc = CCFFileBank1.LoadData(SelRecord.BmParData, BankInfo.BANK_1);
            if (ReturnCodes.READ_DATA_OK != rc)
            {   // Probably we have an old SRecord.
                CCFFileBank1 = null;
                mOldENV = true;
            }
            else
            {
                mOldENV = false;
            }
            // Must follow the mOldENV assignment, because the map count and bank checks depend on
            // it.
            CheckSDFInformation();
			CheckFirmwareInformation();
			CheckPNCInformation();
			CheckBMInformation();

			ExpectedFirmwareIDAfterProgramming = SelRecord.FirmwareCode;

			// The verify baud rate is the lower of 38400 and the maximum communication speed, e.g.
			// 115200 gives 38400 and 19200 gives 19200.
			ui32MaxBRForVerify = (MAX_BR_VER > MaximumCommunicationSpeed) ?
				MaximumCommunicationSpeed : MAX_BR_VER;

			// The configuration parts are always written; the firmware image is added only when
			// forced or when the board's current firmware ID differs from the record's code.
			FLASHData = MCFFile + CCFFile;
			if (bReplaceFWAnyway || (FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming))
			{
				FLASHData += HexFile;
			}
            // A null result from the merge is treated as a failure.
            if (FLASHData == null)
            {
                SelRecord = null;
                throw new BridgeException(null, "Error merging support files.");
            }

            bIdDataProgrammed = false;
            if (bProgramIdData 
                && (ServiceDataFile.Interfaces[0].EWM06Options != null)
                && ServiceDataFile.Interfaces[0].EWM06Options.IdDataWritable)
            {   // Product Id data programming requested from the host and supported by the hardware
                // The nine Product Id bytes sit from this address upward: PNC as four big-endian
                // bytes at +0..+3, ELC at +4, SerialNumber as four big-endian bytes at +5..+8.
                // Example: PNC 12345678 (0x00BC614E), ELC 7 and serial 1000 give 00 BC 61 4E 07 00
                // 00 03 E8.
                uint ui32IdAddress = ServiceDataFile.Interfaces[0].EWM06Options.ui32PNCAddress;
                if (verifyOnly)
                {   // For verify, create pseudo data to get the addresses checked.
                    // Covers the same nine addresses the programming branch writes, so verify and
                    // programming check the same range.
                    FLASHData.Skip(ui32IdAddress);
                    FLASHData.Skip(ui32IdAddress + 1);
                    FLASHData.Skip(ui32IdAddress + 2);
                    FLASHData.Skip(ui32IdAddress + 3);
                    FLASHData.Skip(ui32IdAddress + 4);
                    FLASHData.Skip(ui32IdAddress + 5);
                    FLASHData.Skip(ui32IdAddress + 6);
                    FLASHData.Skip(ui32IdAddress + 7);
                    FLASHData.Skip(ui32IdAddress + 8);
                }
                else
                {   // For programming, add the real bytes.
                    // Convert throws if PNC is not convertible to Int32 or ELC does not fit a byte
                    // (0..255), so a bad record fails before any byte is injected.
                    Int32 i32PNC = Convert.ToInt32(SelRecord.PNC);
                    byte ui8ELC = Convert.ToByte(SelRecord.ELC);
                    byte ui8Byte;
                    ui8Byte = (byte)(i32PNC >> 24);
                    FLASHData.Inject(ui32IdAddress, ui8Byte);
                    ui8Byte = (byte)(i32PNC >> 16);
                    FLASHData.Inject(ui32IdAddress + 1, ui8Byte);
                    ui8Byte = (byte)(i32PNC >> 8);
                    FLASHData.Inject(ui32IdAddress + 2, ui8Byte);
                    ui8Byte = (byte)i32PNC;
                    FLASHData.Inject(ui32IdAddress + 3, ui8Byte);
                    FLASHData.Inject(ui32IdAddress + 4, ui8ELC);
                    ui8Byte = (byte)(SerialNumber >> 24);
                    FLASHData.Inject(ui32IdAddress + 5, ui8Byte);
                    ui8Byte = (byte)(SerialNumber >> 16);
                    FLASHData.Inject(ui32IdAddress + 6, ui8Byte);
                    ui8Byte = (byte)(SerialNumber >> 8);
                    FLASHData.Inject(ui32IdAddress + 7, ui8Byte);
                    ui8Byte = (byte)(SerialNumber);
                    FLASHData.Inject(ui32IdAddress + 8, ui8Byte);
                    bIdDataProgrammed = true;
                }
            }
		}
		#endregion
		#region AbstractAlgorithm Method Overrides
		/// <summary>
		/// Implementation of basic initialization of whatever parameters needed for programming.
		/// </summary>
		public override void Initialize()
		{}
		/// <summary>
		/// Implementation of dataset verification.
		/// </summary>
		/// <param name="ds">Reference to the dataset to be verified</param>
        /// <param name="initialSDF">Reference to the manager that will load the data file</param>
		public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
		{
			// Every row is loaded in verify-only mode, so any invalid row stops the whole dataset
			// with an exception.
			if (null == initialSDF)
			{
                throw new BridgeException(SelRecord, "Bad SDF object reference.");
			}
			if (null == initialSDF.Interfaces[0].EWM06Options)
            {
                throw new BridgeException(SelRecord, "EWM06 or EWM06-2 options not available in the SDF data.");
			}
			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
			{
				SelRecord = row;
				LoadRecord(true);
			}
			SelRecord = null;
		}
		/// <summary>
		/// Implementation of selected record verification and file loading.
		/// </summary>
		/// <param name="ds">Reference to the current dataset.</param>
		/// <param name="boardCodeToUse">Specific board code to require for the current firmware.</param>
        /// <param name="initialSDF">Reference to the manager that will load the data file</param>
        /// <param name="verifyOnly">Flag signaling that only verification capabilities are desired</param>
		public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
		{
			// Connects to the board, derives its hardware code, picks the matching dataset row and
			// loads its files.
			ProtocolResult rc;
			string hwCode;
            bool EWM06ComparisonNeeded = true;

			if (null == initialSDF)
			{
				throw new BridgeException(SelRecord, "Bad SDF object reference.");
			}
			if (null == initialSDF.Interfaces[0].EWM06Options)
			{
				throw new BridgeException(SelRecord, "EWM06 or EWM06-2 options not available in the SDF data.");
			}
			// ui32MaxBRForVerify here is still the value from the last LoadRecord (or 38400),
			// since LoadRecord for this board runs at the end of this method.
			uint[] testArray = new uint[3] { initialSDF.Interfaces[0].ui32DefaultBaudRate,
									MaximumCommunicationSpeed,
									ui32MaxBRForVerify };
			Protocol.DefineConnectionTestBaudRates(testArray);

        	// One retry only: on failure the line is broken for BREAK_COMM_TIME and the connect is
        	// tried again; a second failure throws.
        	rc = Protocol.BoardConnect(out FirmwareIDBeforeProgramming, (byte)0, false);
        	if (ProtocolResult.OK != rc)
			{	// Try a line break and then connect again.
				rc = Protocol.BreakCommLine(BREAK_COMM_TIME);
				if (ProtocolResult.OK != rc)
				{
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
				}
				rc = Protocol.BoardConnect(out FirmwareIDBeforeProgramming, (byte)0, false);
				if (ProtocolResult.OK != rc)
				{
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
				}
			}

			// In this specific case we can read the Hardware ID from older boards in a very simple way.
			if (('B' == FirmwareIDBeforeProgramming[0])
				|| ('A' == FirmwareIDBeforeProgramming[0]))
			{
				byte[] hwData = new byte[HW_ID_SIZE];
				rc = Protocol.ReadWithAttempts(initialSDF.Interfaces[0].EWM06Options.ui32HwIDAddress,
					HW_ID_SIZE, ref hwData, CommandCode.BANK_0);
				if (ProtocolResult.OK != rc)
				{
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
				}
				// Bytes outside the ASCII range decode to '?', which then never matches a firmware
				// code.
				char[] hwCharData = new char[Encoding.ASCII.GetCharCount(hwData, 0, hwData.Length)];
				Encoding.ASCII.GetChars(hwData, 0, hwData.Length, hwCharData, 0);
				hwCode = new string(hwCharData);
                EWM06ComparisonNeeded = true;
			}
			else
			{
				hwCode = FirmwareIDBeforeProgramming.Substring(0, HW_ID_SIZE);
                // Only affects whether the hardware code is added to the error text below.
                EWM06ComparisonNeeded = false;
			}
			// With the compatibility check off, the first dataset row is the fallback when nothing
			// matches; with it on, no match ends in an error.
			if (CheckHardwareCompatibility)
			{
				SelRecord = null;
			}
			else
			{
				SelRecord = ds.BridgeDataTable[0];
			}
			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
			{
				// Skip the firmware if the user has selected a specific bomcode.
				if ((0 == boardCodeToUse.Length) || (boardCodeToUse == row.BoardCode))
				{
					// Skip the firmware if it doesn't match.
					if ((hwCode[0] == row.FirmwareCode[0])
						&& (hwCode[1] == row.FirmwareCode[1])
						&& (hwCode[2] == row.FirmwareCode[2])
						&& (FirmwareIDBeforeProgramming[HW_ID_SIZE] == row.FirmwareCode[HW_ID_SIZE]))
					{
						SelRecord = row;	// We Found It!
						break;
					}
				}
			}
			// Load if configuration is OK.
			if (null == SelRecord)
			{
				string strError = "Cannot find a compatible firmware or board in the input dataset."
									+ System.Environment.NewLine
									+ "Current firmware is: " + FirmwareIDBeforeProgramming;
                if (EWM06ComparisonNeeded)
                {
                    strError += System.Environment.NewLine
                                        + "Hardware ID code is: " + hwCode;
                }
				if (0 < boardCodeToUse.Length)
				{
					strError  += System.Environment.NewLine 
								+ "Required board code is: " + boardCodeToUse;
				}
				throw new BridgeException(SelRecord, strError);
			}
			else
			{
				if (CheckHardwareCompatibility
					&& (FirmwareIDBeforeProgramming[HW_ID_SIZE] != SelRecord.FirmwareCode[HW_ID_SIZE]))
				{
					throw new BridgeException(SelRecord, "Source board firmware (" + FirmwareIDBeforeProgramming + ") does not match the new firmware ("
						+ SelRecord.FirmwareCode + ").");
				}
				LoadRecord(verifyOnly);
			}
		}

        /// <summary>
        /// Implementation of a quick configuration check. This is normally returns faster
        /// than the post-programming verify operation and it is always executed unless
        /// post-programming verify is turned off for a particular algorithm.
        /// </summary>
        protected override void QuickConfigurationCheck()
        {
        	ProtocolResult rc;
			uint localMaxBaudRate = 500;	// Slow down for quick post-programming check.
            string actualFirmwareString;
			// The higher verify baud rate is used only when the extra check will read memory back
			// afterwards.
			if (0 < i32ExtraVerifyCoverage)
			{	// We will use the higher baud rate.
				rc = Protocol.BoardConnect(ui32MaxBRForVerify, out actualFirmwareString,
					(byte)0, true, localMaxBaudRate);
			}
			else
			{	// We will slow down to the safe baud rate.
				rc = Protocol.BoardConnect(out actualFirmwareString, 
					(byte)0, true, localMaxBaudRate);
			}

			if (ProtocolResult.OK != rc)
			{
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
			}
			// Exact string comparison with the selected record's firmware code.
			if (ExpectedFirmwareIDAfterProgramming != actualFirmwareString)
			{
				throw new BridgeException(SelRecord, "Firmware ID mismatch.");
			}
        }

        /// <summary>
        /// Implementation of an extra, long configuration check. This is usually cpu time
        /// consuming and time expensive to perform, so it was designed to be executed (or
        /// not) as an option to the host application.
        /// </summary>
        /// <param name="verifyTime">Reference to an integer to return the time required to perform the verify operation.</param>
        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {	// This are additional verifications not controlled by SDF since they depend 
			// on the probe result.

        	uint failedAddress = 0;
			int time1 = 0, time2 = 0;
			verifyTime = 0;

			// Zero or negative coverage skips the extra check and verifyTime stays 0.
			if (0 < i32ExtraVerifyCoverage)
			{
				string strError;
                // Of course i32ExtraVerifyCoverage could be zero if the user has requested
                // not to use an extra number of addresses for verification, cutting down
                // the time required, but increasing the chance for an undetected failure. 

				Protocol.ProgressDescription = "Verifying FLASH Data...";
				// Bank 0 is compared against the merged image, passing 0xF200..0xF5C5 as the skip
				// range.
				ProtocolResult rc =	Protocol.VerifyFileContents(
                                                ServiceDataFile.Maps[0],
												FLASHData,
                                                CommandCode.BANK_0,
												ref time1, 
												i32ExtraVerifyCoverage, 
												ref failedAddress,
												VERIFY_SKIP_START_ADDRESS,
												VERIFY_SKIP_END_ADDRESS);

				if (ProtocolResult.OK != rc)
				{
					strError = AbstractProtocol.GetErrorString(rc);
					if (ProtocolResult.VERIFY_ERROR == rc)
					{
						// X4 gives at least four hex digits, e.g. 0x1A3 prints as 01A3H.
						strError += System.Environment.NewLine + "Offending Memory Location: "
							+ failedAddress.ToString("X4") + "H in Memory Bank 0.";
					}
					throw new BridgeException(SelRecord, strError);
				}
				// Bank 1 is verified only in the newer layout; in the older one time2 stays 0.
				if (!mOldENV)
				{
					Protocol.ProgressDescription = "Verifying EEPROM Data...";
					rc = Protocol.VerifyFileContents(
                                                ServiceDataFile.Maps[1],
                                                CCFFileBank1,
                                                CommandCode.BANK_1, 
                                                ref time2, 
                                                i32ExtraVerifyCoverage, 
                                                ref failedAddress);
					if (ProtocolResult.OK != rc)
					{
						strError = AbstractProtocol.GetErrorString(rc);
						if (ProtocolResult.VERIFY_ERROR == rc)
						{
							strError += System.Environment.NewLine + "Offending Memory Location: "
								+ failedAddress.ToString("X4") + "H in Memory Bank 1.";
						}
						throw new BridgeException(SelRecord, strError);
					}
				}
				verifyTime = time1 + time2;
			}
        }
		/// <summary>
		/// Selects the correct record and loads all the necessary files for
		/// programming.
		/// 
		/// This method connects to the board, determines the Firmware and Hardware ID and 
		/// selects the correct record for programming.
		/// </summary>
		/// <param name="progrTime">Reference to an integer to return the time required to program the board.</param>
		/// <param name="writeTime">Reference to an integer to return the time required to write data.</param>
		/// <param name="totalVerifyTime">Reference to an integer to return the time required to perform the verification</param>
		/// <param name="extraVerifyTime">Reference to an integer to return the time required to perform the extra verification operation</param>
		public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
		{
			// Verify that the board is connected and that the configuration ID matches.
			int t1 = AbstractProtocol.GetMillisecondCount();
        	int writeTime1 = 0;
			int writeTime2 = 0;
        	progrTime = 0;
        	writeTime = 0;
        	totalVerifyTime = 0;
        	extraVerifyTime = 0;

            ProtocolResult rc;

            SDFManager.PIFMemMap map = ServiceDataFile.Maps[0];
            // Runs before the connect, which takes ui16MassEraseCode and ui16MassEraseDelay as
            // arguments.
            SetMassEraseData(map, FLASHData);
        	rc = Protocol.BoardConnect(
					MaximumCommunicationSpeed, true,
					true, map.ui32BaseAddress,
					map.ui32Size, map.ui32PageSize,
					map.ui16PageRows, CommandCode.BANK_0,
					ui16MassEraseCode, ui16MassEraseDelay,
					false);
			if (ProtocolResult.OK != rc)
			{
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
			}

			Protocol.ProgressDescription = "Programming FLASH Data...";
			writeTime1 = 0;
			rc = Protocol.WriteMemory(true, map, FLASHData, CommandCode.BANK_0, ref writeTime1);
			if (ProtocolResult.OK != rc)
			{
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
			}

            // Bank 1 is switched to, erased and written only in the newer layout, after bank 0 has
            // been written.
            if (!mOldENV)
            {   // erase EEPROM block
                map = ServiceDataFile.Maps[1];
                SetMassEraseData(map, CCFFileBank1);
                rc = Protocol.SwitchBank(
                    map.ui32BaseAddress,
                    map.ui32Size, map.ui32PageSize,
                    map.ui16PageRows, CommandCode.BANK_1,
                    ui16MassEraseCode, ui16MassEraseDelay);
                if (ProtocolResult.OK != rc)
                {
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
                }

                Protocol.ProgressDescription = "Programming EEPROM Data...";
                rc = Protocol.WriteMemory(true, map, CCFFileBank1, CommandCode.BANK_1, ref writeTime2);
                if (ProtocolResult.OK != rc)
                {
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
                }
            }

			UInt16 ui16Delay;
			// The reset delay has a floor of 200: a configured 150 becomes 200, 500 stays 500.
			if (200 > ServiceDataFile.Interfaces[0].EWM06Options.ui16ResetAfterProgrDelay)
				ui16Delay = 200;
			else
				ui16Delay = ServiceDataFile.Interfaces[0].EWM06Options.ui16ResetAfterProgrDelay;
			rc = Protocol.BoardReset(ui16Delay);
			if (ProtocolResult.OK != rc)
			{
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(rc));
			}
            // Verification runs after the reset, so it checks what the board reports after
            // restarting; progrTime below also includes this verify time.
            if (bVerifyAfterProgram)
            {
                VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
            }
			writeTime = writeTime1 + writeTime2;
			progrTime = AbstractProtocol.GetMillisecondCount() - t1;
		}
		/// <summary>
		/// Verifies that the specified firmware is matching the current configuration of the board.
		/// 
		/// This method rpovides a mechanism for verifying that a specified board is currently
		/// programmed with the specified configuration.
		/// </summary>
		/// <param name="totalVerifyTime">Reference to an integer to return the time required to perform the verification</param>
		/// <param name="extraVerifyTime">Reference to an integer to return the time required to perform the extra verification operation</param>
		public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
		{
			int t1 = AbstractProtocol.GetMillisecondCount();

			// The quick firmware ID check runs first, so a wrong firmware fails before the longer
			// memory comparison.
			QuickConfigurationCheck();
			AdditionalConfigurationCheck(ref extraVerifyTime);
			
        	totalVerifyTime = AbstractProtocol.GetMillisecondCount() - t1;
		}
		/// <summary>
        /// Is specific for algorithm that support selective programming. This method is
		/// used to restricts the programming address space that the algoritm is allowed 
		/// to use.
		/// 
		/// In this specific algorithm, we don't support selective programming.
		/// </summary>
        public override void RestrictProgrammingToFirmware()
        {
        	// Always throws; this algorithm writes firmware and configuration together.
        	throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }
		/// <summary>
		/// Is specific for algorithm that support selective programming. This method is
		/// used to restricts the programming address space that the algoritm is allowed 
		/// to use.
		/// 
		/// In this specific algorithm, we don't support selective programming.
		/// </summary>
		/// <param name="areasToErase">Restriction of address space to use while programming.</param>
		public override void SetupAreasToErase(Sytavio.MIT.Interfaces.Utilities.MemoryArea[] areasToErase)
		{
        	throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		/// <summary>
        /// Is specific for algorithm that support selective programming. This method is
		/// used to restricts the programming address space that the algoritm is allowed 
		/// to use.
		/// 
		/// In this specific algorithm, we don't support selective programming.
		/// </summary>
        public override void RestrictProgrammingToConfiguration()
        {
        	throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

		#endregion

	}	// EWM06_2Algorithm Class

}	// Sytavio.Bridge.Algorithms.Legacy Namespace
