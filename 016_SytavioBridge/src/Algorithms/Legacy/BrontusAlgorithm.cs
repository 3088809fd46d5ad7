using System;
using System.Data;
using System.IO;
using System.Resources;
using System.Text;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge.Algorithms.Legacy
{
	public class BrontusAlgorithm : AbstractAlgorithm
	{
		private const int FW_VERSION_NAME_LEN = 8;
		private const int BOM_CODE_LEN	= 12;
		private const int DELAY_AFTER_START_PAGE = 20;
		private const int BREAK_COMM_TIME = 2000;
		private const int HW_ID_SIZE = 3;
		private const uint MAX_BR_VER	= 38400;

		private const uint VERIFY_SKIP_START_ADDRESS = 60416;
		private const uint VERIFY_SKIP_END_ADDRESS = 61439;
		
		private SimpleSRecord		CCFFileBank1;
		private SimpleSRecord		FLASHData;

		private DaasProtocol		Protocol;
		private bool				mOldENV;

		private uint				ui32MaxBRForVerify;


		public BrontusAlgorithm(AbstractProtocol CommunicationProtocol, int i32ExtraMemCheckCoverage, bool bAlwaysReplaceFW, bool bSkipVerify, bool bStoreIdData, ISDFFactory sdfFactory)
		: base(sdfFactory)
		{
			ui32MaxBRForVerify = MAX_BR_VER;

			// Only a DaasProtocol is accepted, because every board operation below goes through
			// it.
			if (CommunicationProtocol == null || (!(CommunicationProtocol is DaasProtocol)))
				throw new BridgeException(SelRecord, "Bad communication protocol.");
				
			AlgorithmName = "EWM06_2";
			Protocol = (DaasProtocol)CommunicationProtocol;
			// Coverage is capped at 100 (for example, 150 becomes 100). Zero or negative values
			// pass through and disable the extra memory check.
			i32ExtraVerifyCoverage = (i32ExtraMemCheckCoverage > 100) ? 100 : i32ExtraMemCheckCoverage;
			bReplaceFWAnyway = bAlwaysReplaceFW;
			bVerifyAfterProgram = !bSkipVerify;
			bProgramIdData = bStoreIdData;
		}

		private void CheckSDFInformation()
		{
			if (ServiceDataFile.Interfaces.Count != 1)
			{
				// SelRecord is cleared before throwing, so the exception carries no record and a
				// later step cannot reuse the rejected one.
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of interfaces in the Programming Information File.");
			}
			
			if (mOldENV)
			{
				if (ServiceDataFile.Maps.Count != 1)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord, "Bad number of maps in the Programming Information File.");
				}
			}
			else
			{
				if (ServiceDataFile.Maps.Count != 2)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord, "Bad number of maps in the Programming Information File.");
				}
			}

			if (!ServiceDataFile.Interfaces[0].bBigEndian)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Big-endian flag not set in the Programming Information File.");
			}

			// Bank 0 must allow program, page and automatic page modes. Bank 1 only needs program
			// and page modes.
			if (!ServiceDataFile.Maps[0].bProgramMode || !ServiceDataFile.Maps[0].bPageMode || !ServiceDataFile.Maps[0].bAutomaticPageMode)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad flag values for the internal memory bank in the Programming Information File.");
			}
			
			if (!mOldENV)
			{
				if (!ServiceDataFile.Maps[1].bProgramMode || !ServiceDataFile.Maps[1].bPageMode)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord, "Bad flag values for the external memory bank in the Programming Information File.");
				}
			}
		}

		private void CheckFirmwareInformation()
		{
			if (HexFile.MemoryBank != (int)BankInfo.BANK_0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Firmware File.");
			}
		}

		private void CheckPNCInformation()
		{
			if (MCFFile.MemoryBank != (int)BankInfo.BANK_0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Machine Configuration File.");
			}
			
			// The machine configuration image must have as many data records as its program entry
			// count.
			if (MCFFile.DataRecords != MCFFile.ProgramEntry)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of data records in the Machine Configuration File.");
			}
		}

		private void CheckBMInformation()
		{
			if (CCFFile.MemoryBank != (int)BankInfo.BANK_0 || (CCFFileBank1 != null && CCFFileBank1.MemoryBank != (int)BankInfo.BANK_1))
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Basic Configuration File.");
			}

			// The record-count rule for the basic configuration applies only in the old
			// environment.
			if (mOldENV && CCFFile.DataRecords != CCFFile.ProgramEntry)
			{				
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of data records in the Basic Configuration File.");
			}
		}

		private void LoadRecord(bool verifyOnly)
		{			
			// Here we have to load the information from the Dataset record into memory.
			// The items to be loaded are the firmware files to be used on a per board basis ...
			base.LoadRecord(false);

			// Bank 0 contains the configuration data.
			CCFFile = new SimpleSRecord();
			ReturnCodes res = CCFFile.LoadData(SelRecord.BmParData, BankInfo.BANK_0);
			if (res != ReturnCodes.READ_DATA_OK)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, CCFFile.GetErrorString(res));
			}

			// Bank 1 contains the configuration data. If the bank is not present, then we're using the old configuration method.
			CCFFileBank1 = new SimpleSRecord();
			// A failed load of bank 1 is not an error. It selects the old environment, which then
			// expects one map instead of two and skips all EEPROM steps.
			res = CCFFileBank1.LoadData(SelRecord.BmParData, BankInfo.BANK_1);
			if (res != ReturnCodes.READ_DATA_OK)
			{
				CCFFileBank1 = null;
				mOldENV = true;
			}
			else
			{
				mOldENV = false;
			}
			
			// Check if the input information is suitable for this algorithm.
			CheckSDFInformation();
			CheckFirmwareInformation();
			CheckPNCInformation();
			CheckBMInformation();

			// The firmware ID the current record should produce.
			ExpectedFirmwareIDAfterProgramming = SelRecord.FirmwareCode;

			// We are calculating the maximum BR for reading verification.
			ui32MaxBRForVerify = (MaximumCommunicationSpeed >= MAX_BR_VER) ? MAX_BR_VER : MaximumCommunicationSpeed;

			// We are creating the file that contains the data to be written and verified.
			FLASHData = MCFFile + CCFFile;
			// Firmware is appended only when forced or when the board's current ID differs from
			// the record's. Otherwise just the machine and basic configuration are written to
			// flash. FirmwareIDBeforeProgramming must already be set, as RecordSelection does
			// before calling here.
			if (bReplaceFWAnyway || FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming)
				FLASHData = FLASHData + HexFile;

			if (FLASHData == null)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Error merging support files.");
			}
			
			// We are writing ID data (pnc, elc, serial number) only if flagged and allowed to do so.
			bIdDataProgrammed = false;
			// ID data is written only when the caller asks for it and the SDF options mark it
			// writable. Otherwise bIdDataProgrammed stays false.
			if (bProgramIdData && ServiceDataFile.Interfaces[0].EWM06Options != null && ServiceDataFile.Interfaces[0].EWM06Options.IdDataWritable)
			{
				uint pncAddress = ServiceDataFile.Interfaces[0].EWM06Options.ui32PNCAddress;
				
				if (!verifyOnly)
				{
					// Stamped layout from pncAddress, big-endian: PNC in bytes 0-3, ELC in byte 4,
					// serial number in bytes 5-8. For example, PNC 0x12345678 gives 12 34 56 78 at
					// pncAddress..+3. Convert throws if PNC or ELC is not numeric or is out of
					// range.
					int pncInt = Convert.ToInt32(SelRecord.PNC);
					byte pncByte, elcByte;

					elcByte = Convert.ToByte(SelRecord.ELC);

					pncByte = (byte)((pncInt >> 24) & 0xFF);
					FLASHData.Inject(pncAddress, pncByte);
					pncByte = (byte)((pncInt >> 16) & 0xFF);
					FLASHData.Inject(pncAddress + 1, pncByte);
					pncByte = (byte)((pncInt >> 8) & 0xFF);
					FLASHData.Inject(pncAddress + 2, pncByte);
					pncByte = (byte)((pncInt >> 0) & 0xFF);
					FLASHData.Inject(pncAddress + 3, pncByte);

					FLASHData.Inject(pncAddress + 4, (byte)elcByte);

					pncByte = (byte)((SerialNumber >> 24) & 0xFF);
					FLASHData.Inject(pncAddress + 5, pncByte);
					pncByte = (byte)((SerialNumber >> 16) & 0xFF);
					FLASHData.Inject(pncAddress + 6, pncByte);
					pncByte = (byte)((SerialNumber >> 8) & 0xFF);
					FLASHData.Inject(pncAddress + 7, pncByte);
					pncByte = (byte)((SerialNumber >> 0) & 0xFF);
					FLASHData.Inject(pncAddress + 8, pncByte);

					bIdDataProgrammed = true;
				}
				else
				{
					// In verify-only mode the same nine addresses are skipped rather than stamped,
					// so unit-specific ID bytes do not make the comparison fail.
					FLASHData.Skip(pncAddress);
					FLASHData.Skip(pncAddress + 1);
					FLASHData.Skip(pncAddress + 2);
					FLASHData.Skip(pncAddress + 3);
					FLASHData.Skip(pncAddress + 4);
					FLASHData.Skip(pncAddress + 5);
					FLASHData.Skip(pncAddress + 6);
					FLASHData.Skip(pncAddress + 7);
					FLASHData.Skip(pncAddress + 8);
				}
			}
		}

		public override void Initialize()
		{
		}

		public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
		{
			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");
			
			if (initialSDF.Interfaces[0].EWM06Options == null)
				throw new BridgeException(SelRecord, "EWM06 or EWM06-2 options not available in the SDF data.");
			
			foreach (BridgeDataSet.BridgeDataTableRow dsRow in ds.BridgeDataTable)
			{
				SelRecord = dsRow;
				// Each row is loaded in verify-only mode, so its files and flags are checked
				// without stamping ID data. Any bad row throws and stops the loop.
				LoadRecord(true);
			}

			// SelRecord is cleared so that no row from the checking pass remains selected.
			SelRecord = null;
		}

		public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
		{
			ProtocolResult res;
			string firmware;
			bool retValue = true;
			
			// Here we have to load the information from the Dataset record into memory.
			// The items to be loaded are the firmware files to be used on a per board basis ...
			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");
			
			if (initialSDF.Interfaces[0].EWM06Options == null)
				throw new BridgeException(SelRecord, "EWM06 or EWM06-2 options not available in the SDF data.");
						
			// Getting the communication line state and the current firmware version if possible ...
			uint[] speeds = { initialSDF.Interfaces[0].ui32DefaultBaudRate, MaximumCommunicationSpeed, ui32MaxBRForVerify };
			Protocol.DefineConnectionTestBaudRates(speeds);

			// On a failed connect the line is broken for BREAK_COMM_TIME (2000 ms) and the connect
			// is retried once. A second failure throws.
			res = Protocol.BoardConnect(out FirmwareIDBeforeProgramming, (byte)BrontusConnectionCode.EWM06_2, false);
			if (res != ProtocolResult.OK)
			{
				res = Protocol.BreakCommLine(BREAK_COMM_TIME);
				if (res != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

				res = Protocol.BoardConnect(out FirmwareIDBeforeProgramming, (byte)BrontusConnectionCode.EWM06_2, false);
				if (res != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));
			}

			// Boards whose firmware ID starts with 'B' or 'A' are matched on the 3-byte hardware
			// ID read from the board. Any other board is matched on the first three characters of
			// its firmware ID. In both cases the fourth character of the board's firmware ID must
			// also match the row.
			if (FirmwareIDBeforeProgramming[0] == 'B' || FirmwareIDBeforeProgramming[0] == 'A')
			{
				// If the board contains a serviceable firmware (-A), we should read the HW ID code from the board
				byte[] buf = new byte[HW_ID_SIZE];
				res = Protocol.ReadWithAttempts(initialSDF.Interfaces[0].EWM06Options.ui32HwIDAddress, HW_ID_SIZE, ref buf);
				if (res != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

				// Each ASCII byte becomes one char, so the 3 bytes give a 3-character string for
				// the comparison below.
				char[] hwid = new char[System.Text.Encoding.ASCII.GetCharCount(buf, 0, buf.Length)];
				Encoding.ASCII.GetChars(buf, 0, buf.Length, hwid, 0);
				firmware = new string(hwid);
				retValue = true;
			}
			else
			{
				// If the board contains an ENV other than Blue (-C), we should read the firmware code from the board
				firmware = FirmwareIDBeforeProgramming.Substring(0, HW_ID_SIZE);
				retValue = false;
			}

			// With the compatibility check on, SelRecord stays null unless a row matches, so no
			// match throws below. With it off, the first row is the fallback when nothing matches.
			if (CheckHardwareCompatibility)
			{
				SelRecord = null;
			}
			else
			{
				// If asked (as it should always be, this is just an optimization), we check the firmware
				// against the database rows. The SelRecord variable is set only if a compatible firmware
				// is found.
				SelRecord = ds.BridgeDataTable[0];
			}
			
			foreach (BridgeDataSet.BridgeDataTableRow dsRow in ds.BridgeDataTable)
			{				
				// An empty board code accepts every row. The first matching row wins, so row order
				// in the dataset decides ties.
				if ((boardCodeToUse.Length == 0) || (boardCodeToUse == dsRow.BoardCode))
				{
					// FirmwareIDBeforeProgramming must hold at least four characters and each
					// FirmwareCode at least four, or indexing throws.
					if (firmware[0] == dsRow.FirmwareCode[0]		// always used
						&& firmware[1] == dsRow.FirmwareCode[1]		// always used
						&& firmware[2] == dsRow.FirmwareCode[2]		// always used
						&& FirmwareIDBeforeProgramming[3] == dsRow.FirmwareCode[3]
						)
					{
						SelRecord = dsRow;
						break;
					}
				}
			}

			if (SelRecord == null)
			{
				string excText;

				excText = "Cannot find a compatible firmware or board in the input dataset." + Environment.NewLine
					+ "Current firmware is: " + FirmwareIDBeforeProgramming;
				// retValue is true only when the first three characters came from the hardware ID,
				// so that ID is reported only then.
				if (retValue)
					excText += Environment.NewLine + "Hardware ID code is: " + firmware;
				if (boardCodeToUse.Length > 0)
					excText += Environment.NewLine + "Required board code is: " + boardCodeToUse;
				throw new BridgeException(SelRecord, excText);
			}
			else
			{
				// The fourth firmware character must be the same on the board and in the selected
				// row when the compatibility check is on.
				if (CheckHardwareCompatibility && FirmwareIDBeforeProgramming[3] != SelRecord.FirmwareCode[3])
				{
					throw new BridgeException(SelRecord, "Source board firmware (" + FirmwareIDBeforeProgramming + ") does not match the new firmware (" + SelRecord.FirmwareCode + ").");
				}
				
				LoadRecord(verifyOnly);
			}
		}

		protected override void QuickConfigurationCheck()
		{
			uint whileCount = 500;
			string actualFirmwareID;

			// Getting the current firmware version ...
			ProtocolResult res;
			// With extra coverage enabled, the link is brought up at the capped verify speed so
			// the reads that follow run at that rate.
			if (i32ExtraVerifyCoverage > 0)
				res = Protocol.BoardConnect(ui32MaxBRForVerify, out actualFirmwareID, (byte)BrontusConnectionCode.EWM06_2, true, whileCount);
			else
				res = Protocol.BoardConnect(out actualFirmwareID, (byte)BrontusConnectionCode.EWM06_2, true, whileCount);
			if (res != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

			// The board must report exactly the firmware code of the selected record after reset.
			if (ExpectedFirmwareIDAfterProgramming != actualFirmwareID)
				throw new BridgeException(SelRecord, "Firmware ID mismatch.");
		}

		protected override void AdditionalConfigurationCheck(ref int verifyTime)
		{
			uint	ui32FailAddress = 0;
			int		i32VerifyCells1;
			int		i32VerifyCells2;

			SDFManager.PIFMemMap BmMap;
			ProtocolResult res;
			string s;
			
			i32VerifyCells1 = 0;
			i32VerifyCells2 = 0;
			verifyTime = 0;
			
			if (i32ExtraVerifyCoverage > 0)
			{
				BmMap = ServiceDataFile.Maps[0];
				Protocol.ProgressDescription = "Verifying FLASH Data...";
				// Addresses 60416..61439 (0xEC00..0xEFFF, 1024 bytes) are excluded from the flash
				// comparison.
				res = Protocol.VerifyFileContents(BmMap, FLASHData, CommandCode.BANK_0, ref i32VerifyCells1, 
					i32ExtraVerifyCoverage, ref ui32FailAddress, VERIFY_SKIP_START_ADDRESS, VERIFY_SKIP_END_ADDRESS);
				if (res != ProtocolResult.OK)
				{
					s = AbstractProtocol.GetErrorString(res);
					if (res == ProtocolResult.VERIFY_ERROR)
						s += Environment.NewLine + "Offending Memory Location: " + ui32FailAddress.ToString("X4") + "H in Memory Bank 0.";
					throw new BridgeException(SelRecord, s);
				}

				// Bank 1 contains the configuration data. If this bank has not been read during the Dataset verification,
				// then we're using the old configuration method and this bank is not needed.
				if (!mOldENV)
				{
					BmMap = ServiceDataFile.Maps[1];
					Protocol.ProgressDescription = "Verifying EEPROM Data...";
					res = Protocol.VerifyFileContents(BmMap, CCFFileBank1, CommandCode.BANK_1, ref i32VerifyCells2, 
						i32ExtraVerifyCoverage, ref ui32FailAddress);
					if (res != ProtocolResult.OK)
					{
						s = AbstractProtocol.GetErrorString(res);
						if (res == ProtocolResult.VERIFY_ERROR)
							s += Environment.NewLine + "Offending Memory Location: " + ui32FailAddress.ToString("X4") + "H in Memory Bank 1.";
						throw new BridgeException(SelRecord, s);
					}
				}

				// Stuffing the overall verification time ...
				verifyTime = (int)(i32VerifyCells1 + i32VerifyCells2);
			}
		}

		public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
		{
			int startTickCount = AbstractProtocol.GetMillisecondCount();

			int i32WriteCells1;
			int i32WriteCells2;

			SDFManager.PIFMemMap BmMap;
			ProtocolResult res;
			
			progrTime = 0;
			writeTime = 0;
			totalVerifyTime = 0;
			extraVerifyTime = 0;
			i32WriteCells1 = 0;
			i32WriteCells2 = 0;

			// BANK 0 (internal Flash)
			BmMap = ServiceDataFile.Maps[0];
			// Preparing erase parameters. This must stay before call to BoardConnect.
			SetMassEraseData(BmMap, FLASHData);
			// Determining maximum communication rate and stepping up.
			res = Protocol.BoardConnect(MaximumCommunicationSpeed, false, true, BmMap.ui32BaseAddress, BmMap.ui32Size, 
				BmMap.ui32PageSize, BmMap.ui16PageRows, CommandCode.BANK_0, ui16MassEraseCode, 
				ui16MassEraseDelay, false);
			if (res != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

			// Mass erasing the memory bank ...
			Protocol.ProgressDescription = "Programming FLASH Data...";
			res = Protocol.WriteMemory(true, BmMap, FLASHData, CommandCode.BANK_0, ref i32WriteCells1);
			if (res != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

			// Bank 1 contains the configuration data. If the bank is not present, then we're using the old configuration method.
			if (!mOldENV)
			{
				BmMap = ServiceDataFile.Maps[1];
				// Preparing erase parameters. This must stay before call to SwitchBank.
				SetMassEraseData(BmMap, CCFFileBank1);
				res = Protocol.SwitchBank(
					BmMap.ui32BaseAddress, 
					BmMap.ui32Size, 
					BmMap.ui32PageSize, 
					BmMap.ui16PageRows, 
					CommandCode.BANK_1,
					ui16MassEraseCode,
					ui16MassEraseDelay);
				if (res != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

				// Mass erasing the memory bank ...
				Protocol.ProgressDescription = "Programming EEPROM Data...";
				res = Protocol.WriteMemory(true, BmMap, CCFFileBank1, CommandCode.BANK_1, ref i32WriteCells2);
				if (res != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));
			}

			// Restarting the controller ...
			ushort delay = (200 > ServiceDataFile.Interfaces[0].EWM06Options.ui16ResetAfterProgrDelay) ? (ushort)200 : ServiceDataFile.Interfaces[0].EWM06Options.ui16ResetAfterProgrDelay;
			res = Protocol.BoardReset(delay);
			if (res != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(res));

			// Verification runs after the reset, so it checks the firmware as the restarted board
			// reports it.
			if (bVerifyAfterProgram)
				VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);

			// Refreshing program time, write & verify counters and returning ...
			writeTime = (int)(i32WriteCells1 + i32WriteCells2);
			// progrTime covers connect, write, reset and any verification. writeTime is only the
			// summed write cell counts.
			progrTime = AbstractProtocol.GetMillisecondCount() - startTickCount;
		}

		public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
		{
			int startTickCount = AbstractProtocol.GetMillisecondCount();

			QuickConfigurationCheck();
			AdditionalConfigurationCheck(ref extraVerifyTime);
						
			totalVerifyTime = AbstractProtocol.GetMillisecondCount() - startTickCount;
		}

		// The next three functions exist only for legacy support. There was a customer request that some Bridge
		// version programmes only firmware only. The implementation here only throws an exception.
		public override void RestrictProgrammingToFirmware()
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		public override void SetupAreasToErase(Sytavio.MIT.Interfaces.Utilities.MemoryArea[] areasToErase)
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		public override void RestrictProgrammingToConfiguration()
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		
	}
}
