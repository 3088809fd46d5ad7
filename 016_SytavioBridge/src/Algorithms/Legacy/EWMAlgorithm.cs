/*
 * Programs and checks a board over a DaasProtocol link in two memory banks: firmware from HexFile
 * goes to bank 0, and EEPROM data goes to bank 1. The EEPROM data is MCFFile merged with CCFFile,
 * optionally with the PNC, ELC and serial number written in. RecordSelection must run first: it
 * connects, reads the current firmware ID and the board kind, picks a dataset row and loads it
 * through LoadRecord. BoardConfiguration then writes bank 0 only when allowed and needed, always
 * writes bank 1, and can verify afterwards. These steps share SelRecord, bFlashBoard,
 * FirmwareIDBeforeProgramming and EEPROMData.
 */
using System;
using System.IO;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.Bridge.Utilities;


namespace Sytavio.Bridge.Algorithms.Legacy {
	public class EWMAlgorithm : AbstractAlgorithm 
	{
		private const int FW_VERSION_NAME_LEN = 8;
		/// <summary>
		/// Length of the prefix in CCFFile.FirstModule that comes before the 8-character firmware
		/// code checked in CheckBMInformation.
		/// </summary>
		private const int BOM_CODE_LEN = 12;
		/// <summary>
		/// Nine bytes: a 4-byte PNC, a 1-byte ELC and a 4-byte serial number, matching the layout
		/// that LoadRecord writes at the PNC address.
		/// </summary>
		private const UInt32 PNC_ELC_SN_SIZE = 4 + 1 + 4;

		/// <summary>
		/// Built by LoadRecord and read by BoardConfiguration and AdditionalConfigurationCheck, so
		/// it stays null until a record has been loaded.
		/// </summary>
		private SimpleSRecord EEPROMData = null;
		private DaasProtocol Protocol = null;
		/// <summary>
		/// Set by RecordSelection from the reply of the second BoardConnect; it decides whether
		/// bank 0 may be rewritten and verified.
		/// </summary>
		private Boolean bFlashBoard = false;
		private Boolean bReplaceFLASH = false;

		/// <summary>
		/// Any protocol other than a DaasProtocol is rejected at once. Coverage is capped at 100,
		/// so 150 becomes 100, while a value of 0 or less turns off the extra verification in
		/// AdditionalConfigurationCheck. bSkipVerify is stored inverted.
		/// </summary>
		public EWMAlgorithm(AbstractProtocol CommunicationProtocol, Int32 i32ExtraMemCheckCoverage, 
			Boolean bChangeFLASH, Boolean bAlwaysReplaceFW, Boolean bSkipVerify, Boolean bStoreIdData, ISDFFactory sdfFactory) : base(sdfFactory) {
			if (CommunicationProtocol == null || !(CommunicationProtocol is DaasProtocol))
				throw new BridgeException(SelRecord, "Bad communication protocol.");
			AlgorithmName = "EWM/EDR";
			Protocol = (DaasProtocol)CommunicationProtocol;
			i32ExtraVerifyCoverage = i32ExtraMemCheckCoverage > 100 ? 100 : i32ExtraMemCheckCoverage;
			bReplaceFLASH = bChangeFLASH;
			bReplaceFWAnyway = bAlwaysReplaceFW;
			bVerifyAfterProgram = !bSkipVerify;
			bProgramIdData = bStoreIdData;
		}

		/// <summary>
		/// Requires exactly one interface and two maps (map 0 for the internal bank, map 1 for the
		/// external bank), a big-endian interface, and both maps in program and page mode without
		/// automatic page mode.
		/// </summary>
		private void CheckSDFInformation() {
			if (ServiceDataFile.Interfaces.Count != 1) {
				// Each check clears SelRecord before throwing, so the exception carries no record;
				// later checks in LoadRecord therefore never run on a cleared selection.
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of interfaces in the Programming Information File.");
			}
			if (ServiceDataFile.Maps.Count != 2) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of maps in the Programming Information File.");
			}
			if (!ServiceDataFile.Interfaces[0].bBigEndian) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Big-endian flag not set in the Programming Information File.");
			}
			if (!ServiceDataFile.Maps[0].bProgramMode ||
				!ServiceDataFile.Maps[0].bPageMode ||
				ServiceDataFile.Maps[0].bAutomaticPageMode) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad flag values for the internal memory bank in the Programming Information File.");
			}
			if (!ServiceDataFile.Maps[1].bProgramMode ||
				!ServiceDataFile.Maps[1].bPageMode ||
				ServiceDataFile.Maps[1].bAutomaticPageMode) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad flag values for the external memory bank in the Programming Information File.");
			}
		}

		private void CheckFirmwareInformation() {
			// The firmware must target bank 0, the bank that BoardConfiguration writes with
			// HexFile.
			if (HexFile.MemoryBank != 0) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Firmware File.");
			}
		}

		private void CheckPNCInformation() {
			// The machine configuration must target bank 1, where the merged EEPROM data is
			// written.
			if (MCFFile.MemoryBank != 1) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Machine Configuration File.");
			}
			if (MCFFile.DataRecords != MCFFile.ProgramEntry) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of data records in the Machine Configuration File.");
			}
		}

		private void CheckBMInformation() {
			String Firmware = "";
			// The code is taken only when the module text is long enough; for example, a
			// 20-character text yields characters 12 through 19.
			if (CCFFile.FirstModule.Length >= BOM_CODE_LEN + 8)
				Firmware = CCFFile.FirstModule.Substring(BOM_CODE_LEN, 8);
			if (CCFFile.MemoryBank != 1) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Basic Configuration File.");
			}
			if (CCFFile.DataRecords != CCFFile.ProgramEntry) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of data records in the Basic Configuration File.");
			}
			// Reads SelRecord.FirmwareCode, so a record must already be selected when this runs.
			if (Firmware != SelRecord.FirmwareCode) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Firmware mismatch in the Basic Configuration File.");
			}
		}		

		/// <summary>
		/// The order matters: the base LoadRecord(true) overload runs first, then the checks on the
		/// interface, the firmware and both configuration files, then the merge into EEPROMData.
		/// </summary>
		private void LoadRecord() {
			LoadRecord(true);
			CheckSDFInformation();
			CheckFirmwareInformation();
			CheckPNCInformation();
			CheckBMInformation();
			// QuickConfigurationCheck later compares the board's reported firmware ID against this
			// value.
			ExpectedFirmwareIDAfterProgramming = SelRecord.FirmwareCode;
			// The two configuration files are combined with the + operator; a null result is
			// treated as a failed merge.
			EEPROMData = MCFFile + CCFFile;
			if (EEPROMData == null) {
				SelRecord = null;
				throw new BridgeException(SelRecord, "Error merging support files.");
			}
			// Reset for each record, so the flag reflects only the record that was loaded last.
			bIdDataProgrammed = false;
			// The identification data is written only when the constructor asked for it and the
			// SDF marks it writable.
			if (bProgramIdData && ServiceDataFile.Interfaces[0].EWMOptions != null &&
				  ServiceDataFile.Interfaces[0].EWMOptions.IdDataWritable) {
				UInt32 Address = ServiceDataFile.Interfaces[0].EWMOptions.ui32PNCAddress;
				Int32 PNC = Convert.ToInt32(SelRecord.PNC);
				Byte ELC = Convert.ToByte(SelRecord.ELC);
				Byte Data;
				// Big-endian layout: a PNC of 0x12345678 puts 12, 34, 56, 78 at Address to
				// Address+3, the ELC at Address+4, and the serial number the same way at Address+5
				// to Address+8.
				Data = (Byte)(PNC >> 24);
				EEPROMData.Inject(Address, Data);
				Data = (Byte)(PNC >> 16);
				EEPROMData.Inject(Address + 1, Data);
				Data = (Byte)(PNC >> 8);
				EEPROMData.Inject(Address + 2, Data);
				Data = (Byte)(PNC);
				EEPROMData.Inject(Address + 3, Data);
				EEPROMData.Inject(Address + 4, ELC);

				Data = (Byte)(SerialNumber >> 24);
				EEPROMData.Inject(Address + 5, Data);
				Data = (Byte)(SerialNumber >> 16);
				EEPROMData.Inject(Address + 6, Data);
				Data = (Byte)(SerialNumber >> 8);
				EEPROMData.Inject(Address + 7, Data);
				Data = (Byte)(SerialNumber);
				EEPROMData.Inject(Address + 8, Data);
				bIdDataProgrammed = true;
			}
		}

		/// <summary>
		/// Nothing to prepare for this board family.
		/// </summary>
		public override void Initialize() {
		}

		/// <summary>
		/// Loads every row in turn, so the first invalid row throws with that row still selected;
		/// the selection is cleared once all rows pass.
		/// </summary>
		public override void VerifyDatasetRecords(BridgeDataSet ds, ServiceData.SDFManager initialSDF) {
			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");
			if (initialSDF.Interfaces[0].EWMOptions == null)
				throw new BridgeException(SelRecord, "EWM options not available in the SDF data.");
			foreach (BridgeDataSet.BridgeDataTableRow Record in ds.BridgeDataTable) {
				SelRecord = Record;
				LoadRecord();
			}
			SelRecord = null;
		}

		public override void RecordSelection(BridgeDataSet ds, String boardCodeToUse, ServiceData.SDFManager initialSDF, Boolean verifyOnly) {
			String tempResult;
			ProtocolResult Result;
			String CurrentFamily = "???";

			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");
			if (initialSDF.Interfaces[0].EWMOptions == null)
				throw new BridgeException(SelRecord, "EWM options not available in the SDF data.");
			// Connection is tried first at the interface's default baud rate, then at the maximum
			// speed.
			UInt32[] AvailableBaudRates = new UInt32[] {
				initialSDF.Interfaces[0].ui32DefaultBaudRate,
				MaximumCommunicationSpeed
			};
			Protocol.DefineConnectionTestBaudRates(AvailableBaudRates);
			// Channel 0 returns the firmware ID currently on the board.
			Result = Protocol.BoardConnect(out FirmwareIDBeforeProgramming, 0);
			if (Result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			// Channel 1 returns a string whose first character, F or f, marks a FLASH board; an
			// empty reply counts as MASKED.
			Result = Protocol.BoardConnect(out tempResult, 1);
			if (Result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			if (tempResult.Length > 0) {
				if (tempResult[0] == 'F' || tempResult[0] == 'f') {
					// The first three characters of the current firmware ID form the family; this
					// family is compared only on the FLASH path.
					CurrentFamily = FirmwareIDBeforeProgramming.Substring(0, 3);
					bFlashBoard = true;
				} else
					bFlashBoard = false;
			} else
				bFlashBoard = false;
			// Set when the current firmware is one of the three listed codes; such a board may
			// move only to one of those same three codes.
			Boolean Is710 = false;
			if(FirmwareIDBeforeProgramming == "W1D00107" ||
				  FirmwareIDBeforeProgramming == "W1D00108" || 
				  FirmwareIDBeforeProgramming == "W1D00109") {
				Is710 = true;
			}
			SelRecord = null;
			foreach(BridgeDataSet.BridgeDataTableRow Record in ds.BridgeDataTable) {
				// An empty board code accepts every row. Rows are scanned in table order and the
				// first match wins.
				if (boardCodeToUse.Length == 0 || boardCodeToUse == Record.BoardCode) {
					// A FLASH board with replacement enabled may take the same family or switch
					// between W1E and W1D; for example, a current W1E firmware accepts a W1D row.
					// Any other board needs an exact firmware match.
					if (bFlashBoard && bReplaceFLASH) {
                        if (Is710) {
                            if (!(Record.FirmwareCode == "W1D00107" || Record.FirmwareCode == "W1D00108" || Record.FirmwareCode == "W1D00109")) continue;
                            SelRecord = Record;
							break;
						}	
						
						if (CurrentFamily[0] == Record.FirmwareCode[0] && CurrentFamily[1] == Record.FirmwareCode[1] && CurrentFamily[2] == Record.FirmwareCode[2]) {
							// Can always change family
							SelRecord = Record;
							break;
						} else if (CurrentFamily[0] == 'W' && CurrentFamily[1] == '1' && CurrentFamily[2] == 'E' &&
							Record.FirmwareCode[0] == 'W' && Record.FirmwareCode[1] == '1' && Record.FirmwareCode[2] == 'D') {
								// Promote family
								SelRecord = Record;
								break;
						} else if (CurrentFamily[0] == 'W' && CurrentFamily[1] == '1' && CurrentFamily[2] == 'D' &&
							Record.FirmwareCode[0] == 'W' && Record.FirmwareCode[1] == '1' && Record.FirmwareCode[2] == 'E') {
								// Demote family
								SelRecord = Record;
								break;
						}
					} else {
						if (FirmwareIDBeforeProgramming == Record.FirmwareCode) {
							SelRecord = Record;
							break;
						}
					}
				}
			}
			// The error reports the current firmware, the board kind and any required board code.
			if (SelRecord == null) {
				String error = "Cannot find a compatible firmware or board in the input dataset." + Environment.NewLine +
					"Current firmware is: " + FirmwareIDBeforeProgramming;
				if (bFlashBoard)
					error += Environment.NewLine + "Current board is FLASH.";
				else
					error += Environment.NewLine + "Current board is MASKED.";
				if(boardCodeToUse.Length > 0) {
					error += Environment.NewLine + "Required board code is: " + boardCodeToUse;
				}
				throw new BridgeException(SelRecord, error);
			}
			// Loading the chosen row also fixes the expected firmware ID and builds the EEPROM
			// image.
			LoadRecord();
		}
	
		/// <summary>
		/// Reconnects at maximum speed when extra verification follows, and otherwise at the
		/// default rate. It then requires the reported firmware ID to equal the one expected after
		/// programming.
		/// </summary>
		protected override void QuickConfigurationCheck() {
			ProtocolResult Result;
			String currentFirmware;

			if (i32ExtraVerifyCoverage > 0)
				Result = Protocol.BoardConnect(MaximumCommunicationSpeed, out currentFirmware, 0);
			else
				Result = Protocol.BoardConnect(out currentFirmware, 0);
			if(Result != ProtocolResult.OK) {
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			}
			if(currentFirmware == ExpectedFirmwareIDAfterProgramming)
				return;
			else
				throw new BridgeException(SelRecord, "Firmware ID mismatch.");
		}
		/// <summary>
		/// Runs only when coverage is above 0; otherwise verifyTime stays 0.
		/// </summary>
		protected override void AdditionalConfigurationCheck(ref Int32 verifyTime) {
			UInt32 ui32FawVerifyErrorAddress = 0;
			Int32 i32FirstWriteTime = 0;
			Int32 i32DataWriteTime = 0;
			verifyTime = 0;
			if (i32ExtraVerifyCoverage > 0) {
				// Same condition as in BoardConfiguration, so bank 0 is checked only when it was
				// rewritten in this run.
				if (bFlashBoard && bReplaceFLASH && 
					(bReplaceFWAnyway || FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming)) {
					// Verify FLASH only if we've already rewritten it
					SDFManager.PIFMemMap SubMap = ServiceDataFile.Maps[0];
					Protocol.ProgressDescription = "Verifying FLASH Data...";
					ProtocolResult Result = Protocol.VerifyFileContents(
										SubMap, HexFile,
										CommandCode.BANK_0,
										ref i32FirstWriteTime,
										i32ExtraVerifyCoverage,
										ref ui32FawVerifyErrorAddress);
					if (Result != ProtocolResult.OK) {
						String desc = AbstractProtocol.GetErrorString(Result);
						if (Result == ProtocolResult.VERIFY_ERROR)
							desc += Environment.NewLine + "Offending Memory Location: " + ui32FawVerifyErrorAddress.ToString("X4") + "H in Memory Bank 0.";
						throw new BridgeException(SelRecord, desc);
					}
				}
				SDFManager.PIFMemMap DataMap = ServiceDataFile.Maps[1];
				// Nine bytes past the PNC address is passed with EEPROMData.MaxAddress as the
				// range for the bank 1 verification.
				UInt32 ui32EndEEPROMCheckAddress = ServiceDataFile.Interfaces[0].EWMOptions.ui32PNCAddress + PNC_ELC_SN_SIZE;
				Protocol.ProgressDescription = "Verifying EEPROM Data...";
				ProtocolResult Result2 = Protocol.VerifyFileContents(
									ui32EndEEPROMCheckAddress, EEPROMData.MaxAddress,
									DataMap, EEPROMData,
									CommandCode.BANK_1,
									ref i32DataWriteTime,
									i32ExtraVerifyCoverage,
									ref ui32FawVerifyErrorAddress);
				if (Result2 != ProtocolResult.OK) {
					String desc = AbstractProtocol.GetErrorString(Result2);
					if (Result2 == ProtocolResult.VERIFY_ERROR)
						desc += Environment.NewLine + "Offending Memory Location: " + ui32FawVerifyErrorAddress.ToString("X4") + "H in Memory Bank 1.";
					throw new BridgeException(SelRecord, desc);
				}
				// Sums the two verification times; the bank 0 part stays 0 when FLASH was not
				// checked.
				verifyTime = i32FirstWriteTime + i32DataWriteTime;
			}
		}
	
		/// <summary>
		/// progrTime covers the whole call, including any verification, because it is measured
		/// after VerifyBoardConfiguration returns.
		/// </summary>
		public override void BoardConfiguration(ref Int32 progrTime, ref Int32 writeTime, ref Int32 totalVerifyTime, ref Int32 extraVerifyTime) {
			Int32 startTime = AbstractProtocol.GetMillisecondCount();
			ProtocolResult Result;
			Int32 WriteTimeInternal = 0, WriteTimeExternal = 0;
			progrTime = writeTime = totalVerifyTime = extraVerifyTime = 0;

			SDFManager.PIFMemMap SubMap;
			// Bank 0 is written only on a FLASH board with replacement enabled, and only when
			// forced or when the firmware differs from the one expected.
			if (bFlashBoard && bReplaceFLASH && 
				(bReplaceFWAnyway || FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming)) {
				// Program only if different or if forced

				// Program internal memory bank
				SubMap = ServiceDataFile.Maps[0];
				// Sets ui16MassEraseCode and ui16MassEraseDelay for this map, so it must run
				// before the BoardConnect call that passes them.
				SetMassEraseData(SubMap, HexFile);
				Result = Protocol.BoardConnect(
					MaximumCommunicationSpeed, // Input
					false, // Don't reset before establishing connection
					true, // Assume 16-bit base addresses
					SubMap.ui32BaseAddress, // Base address
					SubMap.ui32Size, // Size in bytes of internal memory bank 
					SubMap.ui32PageSize, // Page size in bytes 
					SubMap.ui16PageRows, // Number of rows per page 
					CommandCode.BANK_0, // Write access ready command 
					ui16MassEraseCode, // signature command code (0x0000 = none)
					ui16MassEraseDelay, // Delay between executing commands (milliseconds)
					true); // skipSellCommands
				if (Result != ProtocolResult.OK) {
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
				}
				Protocol.ProgressDescription = "Programming FLASH Data...";
				Result = Protocol.WriteMemory(true, SubMap, HexFile, CommandCode.BANK_0, ref WriteTimeInternal);
				if(Result != ProtocolResult.OK) {
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
				}
				// Resets the board, waiting for the delay given in the SDF, before bank 1 is
				// connected.
				Result = Protocol.BoardReset(ServiceDataFile.Interfaces[0].EWMOptions.ui16ResetAfterProgrDelay);
				if(Result != ProtocolResult.OK)
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			}

			// Program external memory bank
			SubMap = ServiceDataFile.Maps[1];
			SetMassEraseData(SubMap, EEPROMData);
			Result = Protocol.BoardConnect(
				MaximumCommunicationSpeed, // Input
				false, // Don't reset before establishing connection
				true, // Assume 16-bit base addresses
				SubMap.ui32BaseAddress, // Base address
				SubMap.ui32Size, // Size in bytes of external memory bank 
				SubMap.ui32PageSize, // Page size in bytes 
				SubMap.ui16PageRows, // Number of rows per page 
				CommandCode.BANK_1, // Write access ready command 
				ui16MassEraseCode, // signature command code (0x0000 = none)
				ui16MassEraseDelay, // Delay between executing commands (milliseconds)
				true); // skipSellCommands
			if(Result != ProtocolResult.OK) {
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			}
			
			Protocol.ProgressDescription = "Programming EEPROM Data...";
			Result = Protocol.WriteMemory(true, SubMap, EEPROMData, CommandCode.BANK_1, ref WriteTimeExternal);
			if (Result != ProtocolResult.OK) {
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			} 
			Result = Protocol.BoardReset(ServiceDataFile.Interfaces[0].EWMOptions.ui16ResetAfterProgrDelay);
			if(Result != ProtocolResult.OK)
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(Result));
			// WriteTimeInternal stays 0 when FLASH writing was skipped.
			writeTime = WriteTimeInternal + WriteTimeExternal;

			if(bVerifyAfterProgram) {
				VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
			}
			progrTime = AbstractProtocol.GetMillisecondCount() - startTime;
		}

		/// <summary>
		/// totalVerifyTime includes the extra verification time, which is also returned on its own
		/// through extraVerifyTime.
		/// </summary>
		public override void VerifyBoardConfiguration(ref Int32 totalVerifyTime, ref Int32 extraVerifyTime) {
			Int32 startTime = AbstractProtocol.GetMillisecondCount();
			QuickConfigurationCheck();
			AdditionalConfigurationCheck(ref extraVerifyTime);
			totalVerifyTime = AbstractProtocol.GetMillisecondCount() - startTime;
		}

		/// <summary>
		/// Partial programming is not supported here; this method and the two below always throw.
		/// </summary>
		public override void RestrictProgrammingToFirmware() {
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		public override void SetupAreasToErase(Sytavio.MIT.Interfaces.Utilities.MemoryArea[] areasToErase) {
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		public override void RestrictProgrammingToConfiguration() {
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
	}
}
