/*
 * Programs a board over a DaasProtocol link in three stages that share this object's state.
 * RecordSelection connects at candidate baud rates and breaks the line once on failure; unless
 * only verifying, it switches the board to a RAM bootloader and downloads and starts a flash
 * loader. It then picks the dataset row whose firmware code matches a three-character hardware ID.
 * LoadRecord validates the SDF and support files and merges them into FLASHData, optionally
 * injecting ID data. BoardConfiguration erases, writes and resets using FLASHData and
 * ui32MaxBRForProgramming, so RecordSelection must run first; VerifyBoardConfiguration checks the
 * firmware ID and can compare memory against the same image.
 */
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using System;
using System.Text;

namespace Sytavio.Bridge.Algorithms.Legacy
{
	public class Prometeo_1Algorithm : AbstractAlgorithm
	{
		/// <summary>
		/// Passed to BreakCommLine when the first connection attempt in RecordSelection fails,
		/// before the single retry.
		/// </summary>
		private const int BREAK_COMM_TIME = 2000;
		/// <summary>
		/// Number of bytes read from ui32HwIDAddress and decoded as ASCII; it matches the three
		/// characters compared against each row's firmware code.
		/// </summary>
		private const int HW_ID_SIZE = 3;
		/// <summary>
		/// Upper bound for the verify baud rate: a MaximumCommunicationSpeed of 230400 gives
		/// 115200, while 57600 stays 57600.
		/// </summary>
		private const uint MAX_BR_VER = 115200;
		/// <summary>
		/// These bounds are handed to VerifyFileContents as the address range to skip during the
		/// memory comparison.
		/// </summary>
		private const uint VERIFY_SKIP_START_ADDRESS = 0xfa00;
		private const uint VERIFY_SKIP_END_ADDRESS = 0xfdc1;

		/// <summary>
		/// Merged image of machine configuration, basic configuration and firmware data built by
		/// LoadRecord; BoardConfiguration writes it and AdditionalConfigurationCheck compares the
		/// board against it.
		/// </summary>
		private SimpleSRecord FLASHData;
		private DaasProtocol Protocol;
		private uint ui32MaxBRForVerify = MAX_BR_VER;
		/// <summary>
		/// Only recomputed in LoadAndActivateFlashLoader, so outside that path BoardConfiguration
		/// uses the last value set, starting from MAX_BR_VER.
		/// </summary>
		private uint ui32MaxBRForProgramming = MAX_BR_VER;

		public Prometeo_1Algorithm(AbstractProtocol CommunicationProtocol, int i32ExtraMemCheckCoverage,
			bool bSkipVerify, bool bStoreIdData, ISDFFactory sdfFactory)
			: base(sdfFactory)
		{
			// The constructor accepts only a DaasProtocol, because every later step calls
			// DaasProtocol members.
			if (CommunicationProtocol == null || !(CommunicationProtocol is DaasProtocol))
				throw new BridgeException(SelRecord, "Bad communication protocol.");

			AlgorithmName = "PROMETEO_1";
			Protocol = CommunicationProtocol as DaasProtocol;
			// Values above 100 are clamped to 100; values of zero or below disable the
			// connect-at-verify-rate path and the extra memory comparison, since both test for a
			// value greater than zero.
			this.i32ExtraVerifyCoverage = (i32ExtraMemCheckCoverage > 100) ? 100 : i32ExtraMemCheckCoverage;
			// This algorithm always replaces the firmware; it takes no argument for this.
			bReplaceFWAnyway = true;
			bVerifyAfterProgram = !bSkipVerify;
			bProgramIdData = bStoreIdData;
		}

		/// <summary>
		/// Enforces the SDF shape that the rest of the class indexes blindly: exactly one interface
		/// carrying PROMETEO_1 options and a flash loader, the big-endian flag, and exactly one map
		/// with program and page mode set.
		/// </summary>
		private void CheckSDFInformation()
		{
			if (ServiceDataFile.Interfaces.Count != 1)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of interfaces in the Programming Information File.");
			}

			if (ServiceDataFile.Interfaces[0].Prometeo_1Options == null)
				throw new BridgeException(SelRecord, "PROMETEO_1 options not available in the SDF data.");

			if (ServiceDataFile.Interfaces[0].Prometeo_1Options.FlashLoader == null)
				throw new BridgeException(SelRecord, "Missing Flash Loader program for PROMETEO_1 algorithm in the SDF data.");

			if (!ServiceDataFile.Interfaces[0].bBigEndian)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Big-endian flag not set in the Programming Information File.");
			}

			if (ServiceDataFile.Maps.Count != 1)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of maps in the Programming Information File.");
			}

			if (!ServiceDataFile.Maps[0].bProgramMode || !ServiceDataFile.Maps[0].bPageMode)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
					"Bad flag values for the internal memory bank in the Programming Information File.");
			}
		}

		private void CheckFirmwareInformation()
		{
			if (HexFile.MemoryBank != 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Firmware File.");
			}
		}

		private void CheckPNCInformation()
		{
			if (MCFFile.MemoryBank != 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Machine Configuration File.");
			}
		}

		private void CheckBMInformation()
		{
			if (CCFFile.MemoryBank != 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Basic Configuration File.");
			}
			// The basic configuration file must report as many data records as its program entry
			// value, otherwise it is rejected.
			if (CCFFile.DataRecords != CCFFile.ProgramEntry)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of data records in the Basic Configuration File.");
			}
		}

		/// <summary>
		/// verifyOnly decides whether ID data is injected into the merged image or skipped; the
		/// four checks run before any merge so a bad file fails early.
		/// </summary>
		private void LoadRecord(bool verifyOnly)
		{
			base.LoadRecord(true);

			CheckSDFInformation();
			CheckFirmwareInformation();
			CheckPNCInformation();
			CheckBMInformation();

			// QuickConfigurationCheck later requires the board to report exactly this ID after
			// programming.
			ExpectedFirmwareIDAfterProgramming = SelRecord.FirmwareCode;
			ui32MaxBRForVerify = (MaximumCommunicationSpeed >= MAX_BR_VER) ? MAX_BR_VER : MaximumCommunicationSpeed;

			// Machine configuration and basic configuration are combined first, then the firmware
			// file is added; a null result is treated as a merge failure.
			FLASHData = MCFFile + CCFFile;
			FLASHData += HexFile;
			if (FLASHData == null)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Error merging support files.");
			}
			// Reset on every load so a previous record's state does not carry over.
			bIdDataProgrammed = false;
			// ID data is handled only when storage was requested and the SDF marks it writable.
			if (bProgramIdData && ServiceDataFile.Interfaces[0].Prometeo_1Options.IdDataWritable)
			{
				uint ui32Addr = ServiceDataFile.Interfaces[0].Prometeo_1Options.ui32PNCAddress;
				if (!verifyOnly)
				{
					// Layout from ui32Addr is PNC in four big-endian bytes, then the ELC byte,
					// then the serial number in four big-endian bytes; a PNC of 0x01020304 becomes
					// 01 02 03 04 at offsets 0 to 3.
					int i32PNC = Convert.ToInt32(SelRecord.PNC);
					byte ui8ELC = Convert.ToByte(SelRecord.ELC);

					byte Data = (byte)(i32PNC >> 24);
					FLASHData.Inject(ui32Addr + 0, Data);
					Data = (byte)(i32PNC >> 16);
					FLASHData.Inject(ui32Addr + 1, Data);
					Data = (byte)(i32PNC >> 8);
					FLASHData.Inject(ui32Addr + 2, Data);
					Data = (byte)i32PNC;
					FLASHData.Inject(ui32Addr + 3, Data);
					FLASHData.Inject(ui32Addr + 4, ui8ELC);

					Data = (byte)(SerialNumber >> 24);
					FLASHData.Inject(ui32Addr + 5, Data);
					Data = (byte)(SerialNumber >> 16);
					FLASHData.Inject(ui32Addr + 6, Data);
					Data = (byte)(SerialNumber >> 8);
					FLASHData.Inject(ui32Addr + 7, Data);
					Data = (byte)SerialNumber;
					FLASHData.Inject(ui32Addr + 8, Data);

					bIdDataProgrammed = true;
				}
				else
				{
					// In verify-only mode no ID values exist for the image, so the same nine
					// addresses are marked with Skip instead of being injected.
					FLASHData.Skip(ui32Addr + 0);
					FLASHData.Skip(ui32Addr + 1);
					FLASHData.Skip(ui32Addr + 2);
					FLASHData.Skip(ui32Addr + 3);
					FLASHData.Skip(ui32Addr + 4);
					FLASHData.Skip(ui32Addr + 5);
					FLASHData.Skip(ui32Addr + 6);
					FLASHData.Skip(ui32Addr + 7);
					FLASHData.Skip(ui32Addr + 8);
				}
			}
		}

		/// <summary>
		/// Nothing to prepare here; all setup happens in RecordSelection and LoadRecord.
		/// </summary>
		public override void Initialize()
		{
		}

		/// <summary>
		/// Validates every row by loading it as verify-only; the first bad row throws with
		/// SelRecord still pointing at it, otherwise SelRecord is cleared at the end.
		/// </summary>
		public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
		{
			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");

			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
			{
				SelRecord = row;
				LoadRecord(true);
			}
			SelRecord = null;
		}

		/// <summary>
		/// Writes one activation byte, reads a two-byte boot vector, executes the routine at that
		/// vector, then reconnects at the boot baud rate only and requires an ID beginning with
		/// "RBL", which it returns.
		/// </summary>
		private string ActivateRamBootloader(SDFManager thisSDF)
		{
			ushort ui16Value = 0;
			byte ui8Result = 0;
			byte[] Data = new byte[2];
			ProtocolResult result;

			// Only the low byte of the activation value is written: 0x01A5 would send 0xA5.
			Data[0] = (byte)thisSDF.Interfaces[0].Prometeo_1Options.ui16BootActivationValue;
			result = this.Protocol.WriteWithAttempts(thisSDF.Interfaces[0].Prometeo_1Options.ui32BootActivationAddress,
				1, Data);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			result = this.Protocol.ReadWithAttempts(thisSDF.Interfaces[0].Prometeo_1Options.ui32BootVectorAddress, 2, ref Data);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			// The vector is read big-endian: bytes 0x12 and 0x34 give 0x1234.
			ui16Value = Data[0];
			ui16Value <<= 8;
			ui16Value |= Data[1];
			Protocol.ExecuteRoutine(ui16Value, ref ui8Result);
			uint[] brs = new uint[1];
			brs[0] = thisSDF.Interfaces[0].Prometeo_1Options.ui32BootBaudRate;
			// Connection testing is narrowed to the single boot baud rate before reconnecting.
			Protocol.DefineConnectionTestBaudRates(brs);
			string strFirmwareID;
			result = this.Protocol.BoardConnect(out strFirmwareID, 0x00, false);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			if (!strFirmwareID.StartsWith("RBL"))
				throw new BridgeException(SelRecord, "Unable to activate the RAM Bootloader." +
					Environment.NewLine + "Firmware ID: " + strFirmwareID);
			return strFirmwareID;
		}

		/// <summary>
		/// Builds a one-region map spanning the flash loader's own address range, with every layout
		/// byte set to 1. MinAddress 0x0200 and MaxAddress 0x02FF give a size of 0x100 and 256
		/// marked bytes.
		/// </summary>
		private SDFManager.PIFMemMap CreateRAMMapForFlashLoader(ISRecord settings)
		{
			SDFManager.PIFMemMap Retval = new SDFManager.PIFMemMap();
			Retval.MapName = "Flash Loader Map";
			Retval.ui32BaseAddress = settings.MinAddress;
			Retval.ui32Size = settings.MaxAddress - settings.MinAddress + 1;
			Retval.Layout = new byte[Retval.ui32Size];
			Retval.Regions = new SDFManager.PIFMemRegions();
			SDFManager.PIFMemRegion Data = new SDFManager.PIFMemRegion();
			Retval.Regions.Add(Data);
			Data.ui32StartAddress = settings.MinAddress;
			Data.ui32StopAddress = settings.MaxAddress;
			// The loop index is an offset from the base address, so it runs from 0 to ui32Size -
			// 1.
			for (uint ui32Idx = Data.ui32StartAddress - Retval.ui32BaseAddress; ui32Idx <=
				Data.ui32StopAddress - Retval.ui32BaseAddress; ui32Idx++)
				Retval.Layout[ui32Idx] = 1;
			return Retval;
		}

		/// <summary>
		/// Writes the flash loader into RAM in blocks of at most ui16MaxDimWriteBootLoader, starts
		/// it, then reconnects at the programming baud rate and requires an ID beginning with
		/// "FLD".
		/// </summary>
		private string LoadAndActivateFlashLoader(SDFManager thisSDF)
		{
			byte ui8Result = 0;
			string strReturnString;
			int i32NumOfDataBlockSent = 0;
			ProtocolResult protRes;
			SDFManager.PIFMemMap MAPc = CreateRAMMapForFlashLoader(thisSDF.Interfaces[0].Prometeo_1Options.FlashLoader);
			Protocol.ProgressDescription = "Programming FLASH Loader..";
			protRes = Protocol.WriteMemory(false, MAPc, thisSDF.Interfaces[0].Prometeo_1Options.FlashLoader, 0x00,
				ref i32NumOfDataBlockSent, thisSDF.Interfaces[0].Prometeo_1Options.ui16MaxDimWriteBootLoader);
			if (protRes != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protRes));
			protRes = Protocol.ExecuteRoutine(thisSDF.Interfaces[0].Prometeo_1Options.ui32FlashLoaderRoutine, ref ui8Result);
			if (protRes != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protRes));
			// Programming rate is the lower of MaximumCommunicationSpeed and the interface
			// maximum: 115200 against a maximum of 57600 gives 57600.
			ui32MaxBRForProgramming = (MaximumCommunicationSpeed >= thisSDF.Interfaces[0].ui32MaxBaudRate) ?
				thisSDF.Interfaces[0].ui32MaxBaudRate : MaximumCommunicationSpeed;
			protRes = Protocol.BoardConnect(ui32MaxBRForProgramming, out strReturnString, 0x00, false);
			if (protRes != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protRes));
			if (!strReturnString.StartsWith("FLD"))
				throw new BridgeException(SelRecord, "Unable to activate the Flash Loader." +
					Environment.NewLine + "Firmware ID: " + strReturnString);
			return strReturnString;
		}

		/// <summary>
		/// An empty boardCodeToUse accepts any row; otherwise only rows with that board code are
		/// considered, and the first row whose firmware code matches the hardware ID wins.
		/// </summary>
		public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF,
			bool verifyOnly)
		{
			ProtocolResult result;
			string strHWId = string.Empty;
			bool bHwIdDefine = true;
			string strBootVer = "";
			string strFlashVer = "";

			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");
			if (initialSDF.Interfaces[0].Prometeo_1Options == null)
				throw new BridgeException(SelRecord, "PROMETEO_1 options not available in the SDF data.");
			ui32MaxBRForVerify = (MaximumCommunicationSpeed >= MAX_BR_VER) ? MAX_BR_VER : MaximumCommunicationSpeed;
			// Candidate rates are tried in this order: boot, default, then the capped verify rate.
			uint[] brs = new uint[3];
			brs[0] = initialSDF.Interfaces[0].Prometeo_1Options.ui32BootBaudRate;
			brs[1] = initialSDF.Interfaces[0].ui32DefaultBaudRate;
			brs[2] = ui32MaxBRForVerify;
			Protocol.DefineConnectionTestBaudRates(brs);
			// On failure the line is broken once and the connection retried; a second failure
			// throws.
			result = this.Protocol.BoardConnect(out FirmwareIDBeforeProgramming, 0x00, false);
			if (result != ProtocolResult.OK)
			{
				result = this.Protocol.BreakCommLine(BREAK_COMM_TIME);
				if (result != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
				result = this.Protocol.BoardConnect(out FirmwareIDBeforeProgramming, 0x00, false);
				if (result != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			}
			// An "RBL" ID means the board already runs the RAM bootloader, so the hardware ID must
			// be read from memory instead.
			if (FirmwareIDBeforeProgramming.StartsWith("RBL"))
			{
				strBootVer = FirmwareIDBeforeProgramming;
				bHwIdDefine = true;
			}
			else
			{
				// The first three characters of the firmware ID serve as the hardware ID; an ID
				// shorter than three characters makes Substring throw.
				strHWId = FirmwareIDBeforeProgramming.Substring(0, 3);
				bHwIdDefine = false;
				if (!verifyOnly)
					strBootVer = ActivateRamBootloader(initialSDF);
			}
			if (!verifyOnly)
			{
				// This runs in both branches when not verifying, so the flash loader is always
				// downloaded before programming.
				strFlashVer = LoadAndActivateFlashLoader(initialSDF);
				// Hw ID
				if (bHwIdDefine && initialSDF.Interfaces[0].Prometeo_1Options.HwIdDefined)
				{
					byte[] Data = new byte[HW_ID_SIZE];
					result = Protocol.ReadWithAttempts(initialSDF.Interfaces[0].Prometeo_1Options.ui32HwIDAddress,
						HW_ID_SIZE, ref Data);
					if (result != ProtocolResult.OK)
						throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
					var chars = new char[Encoding.ASCII.GetCharCount(Data, 0, Data.Length)];
					Encoding.ASCII.GetChars(Data, 0, Data.Length, chars, 0);
					strHWId = new string(chars);
				}
			}
			// With compatibility checking on, no default row exists and a failed match raises the
			// error below; with it off, the first row is the fallback when nothing matches.
			if (CheckHardwareCompatibility)
				SelRecord = null;
			else
				SelRecord = ds.BridgeDataTable[0];
			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
			{
				if (boardCodeToUse.Length == 0 || boardCodeToUse == row.BoardCode)
				{
					// In verify-only mode with an "RBL" board, strHWId stays empty, so no row
					// matches here.
					if (strHWId.Length >= 3 &&
						row.FirmwareCode.Length >= 3 &&

						strHWId[0] == row.FirmwareCode[0] &&
						strHWId[1] == row.FirmwareCode[1] &&
						strHWId[2] == row.FirmwareCode[2]
						)
					{
						SelRecord = row;
						break;
					}
				}
			}
			// The error lists every identifier gathered so far to help diagnose the mismatch.
			if (SelRecord == null)
			{
				string strMess = "Cannot find a compatible firmware or board in the input dataset." +
					Environment.NewLine + "Current firmware is: " + FirmwareIDBeforeProgramming;
				if (strBootVer.Length > 0)
					strMess += Environment.NewLine + "RAM Bootloader is: " + strBootVer;
				if (strFlashVer.Length > 0)
					strMess += Environment.NewLine + "FLASH Loader is: " + strFlashVer;
				if (bHwIdDefine && strHWId.Length >= 3)
					strMess += Environment.NewLine + "Hardware ID code is: " + strHWId;
				if (boardCodeToUse.Length > 0)
					strMess += Environment.NewLine + "Required board code is: " + boardCodeToUse;
				throw new BridgeException(SelRecord, strMess);
			}
			else
				LoadRecord(verifyOnly);
		}

		/// <summary>
		/// Reconnects with a 500 timeout, at the verify rate when extra coverage is enabled or by
		/// testing the listed rates otherwise, and throws if the reported ID differs from the
		/// expected one.
		/// </summary>
		protected override void QuickConfigurationCheck()
		{
			uint ui32TimeOut = 500;
			uint[] brs = new uint[3];
			string strFirmwareID;
			ProtocolResult result;

			brs[0] = ServiceDataFile.Interfaces[0].ui32DefaultBaudRate;
			brs[1] = ServiceDataFile.Interfaces[0].Prometeo_1Options.ui32BootBaudRate;
			brs[2] = ui32MaxBRForVerify;
			Protocol.DefineConnectionTestBaudRates(brs);
			if (i32ExtraVerifyCoverage > 0)
				result = this.Protocol.BoardConnect(ui32MaxBRForVerify, out strFirmwareID, 0x00, true,
					ui32TimeOut);
			else
				result = this.Protocol.BoardConnect(out strFirmwareID, 0x00, true,
					ui32TimeOut);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			if (ExpectedFirmwareIDAfterProgramming != strFirmwareID)
				throw new BridgeException(SelRecord, "Firmware ID mismatch.");
		}

		/// <summary>
		/// verifyTime is zeroed first so it reads 0 when extra coverage is disabled.
		/// </summary>
		protected override void AdditionalConfigurationCheck(ref int verifyTime)
		{
			uint ui32ErrAdd = 0;
			ProtocolResult result;
			string strReturnString;

			verifyTime = 0;
			if (i32ExtraVerifyCoverage > 0)
			{
				SDFManager.PIFMemMap MAPc = ServiceDataFile.Maps[0];
				Protocol.ProgressDescription = "Verifying FLASH Data...";
				result = Protocol.VerifyFileContents(MAPc, FLASHData, 0x00, ref verifyTime, i32ExtraVerifyCoverage,
					ref ui32ErrAdd, VERIFY_SKIP_START_ADDRESS, VERIFY_SKIP_END_ADDRESS);
				if (result != ProtocolResult.OK)
				{
					strReturnString = AbstractProtocol.GetErrorString(result);
					// Verify failures report the address as at least four hex digits: 0x1A2 is
					// shown as 01A2H.
					if (result == ProtocolResult.VERIFY_ERROR)
						strReturnString += Environment.NewLine + "Offending Memory Location: " +
							ui32ErrAdd.ToString("X4") + "H in Memory Bank 0.";
					throw new BridgeException(SelRecord, strReturnString);
				}
			}
		}

		/// <summary>
		/// progrTime is measured across the whole sequence, including any verification, while
		/// writeTime and the verify times come from their own steps.
		/// </summary>
		public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime,
			ref int extraVerifyTime)
		{
			int i32StartTick = AbstractProtocol.GetMillisecondCount();
			ProtocolResult result;
			SDFManager.PIFMemMap MAPc = ServiceDataFile.Maps[0];
			progrTime = writeTime = totalVerifyTime = extraVerifyTime = 0;
			uint[] brs = new uint[1];
			brs[0] = ui32MaxBRForProgramming;
			Protocol.DefineConnectionTestBaudRates(brs);
			// Must run before the connect call, which passes ui16MassEraseCode and
			// ui16MassEraseDelay to the board.
			SetMassEraseData(MAPc, FLASHData);
			result = Protocol.BoardConnect(ui32MaxBRForProgramming, true, true, MAPc.ui32BaseAddress, MAPc.ui32Size,
				MAPc.ui32PageSize, MAPc.ui16PageRows, 0x00, ui16MassEraseCode, ui16MassEraseDelay, false);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			Protocol.ProgressDescription = "Programming FLASH Data...";
			result = Protocol.WriteMemory(true, MAPc, FLASHData, 0x00, ref writeTime);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			// The reset delay is at least 200: a configured 150 becomes 200, while 500 stays 500.
			ushort ui16RstDelay = (200 > ServiceDataFile.Interfaces[0].Prometeo_1Options.ui16ResetAfterProgrDelay) ?
				(ushort)200 : ServiceDataFile.Interfaces[0].Prometeo_1Options.ui16ResetAfterProgrDelay;
			result = Protocol.BoardReset(ui16RstDelay);
			if (result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(result));
			if (bVerifyAfterProgram)
				VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
			progrTime = AbstractProtocol.GetMillisecondCount() - i32StartTick;
		}

		/// <summary>
		/// totalVerifyTime covers both the ID check and the memory comparison, while
		/// extraVerifyTime covers only the comparison.
		/// </summary>
		public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
		{
			int i32StartTick = AbstractProtocol.GetMillisecondCount();
			QuickConfigurationCheck();
			AdditionalConfigurationCheck(ref extraVerifyTime);
			totalVerifyTime = AbstractProtocol.GetMillisecondCount() - i32StartTick;
		}

		/// <summary>
		///     This functionality is just a dummy procedure for this legacy algorithm, it will always raise an exception.
		/// </summary>
		public override void RestrictProgrammingToFirmware()
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality " +
				"that is not supported on this platform.");
		}

		/// <summary>
		///     This functionality is just a dummy procedure for this legacy algorithm, it will always raise an exception.
		/// </summary>
		public override void SetupAreasToErase(MIT.Interfaces.Utilities.MemoryArea[] areasToErase)
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality " +
				"that is not supported on this platform.");
		}

		/// <summary>
		///     This functionality is just a dummy procedure for this legacy algorithm, it will always raise an exception.
		/// </summary>
		public override void RestrictProgrammingToConfiguration()
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality " +
				"that is not supported on this platform.");
		}
	}
}
