/*
 * Programs and verifies a board through the FlashRunner protocol. RecordSelection takes the first
 * dataset row, and LoadRecord checks the firmware, parameters and service data files and merges
 * them into one MCU image and memory map. For VU1 hardware, LoadRecord also builds an external
 * flash image. BoardConfiguration then unlocks and mass-erases the MCU, blank-checks and programs
 * it, and programs the external flash when present, while VerifyBoardConfiguration reruns the
 * verify pass in AdditionalConfigurationCheck. The MCU steps try each configured ID code in turn
 * until one works. The maps, images and HardwareId set in LoadRecord are read by every later step,
 * so record selection must come first.
 */
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Services;
using Sytavio.Bridge.Utilities;
using static Sytavio.Bridge.Algorithms.BoardRecovery.McuProgrammingAlgorithms;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;
using System.Collections.Generic;
using Sytavio.MIT.Interfaces.Utilities;
using static Sytavio.Bridge.ServiceData.SDFManager;
using Device = Sytavio.Bridge.Utilities.Device;

namespace Sytavio.Bridge.Algorithms.BoardRecovery.FlashRunner
{
	public class RNSS_BAlgorithm : FlashRunnerAlgorithm
	{
		/// <summary>
		/// Expected length of the S0 header text of the firmware file; CheckFirmwareInformation
		/// rejects any other length.
		/// </summary>
		private const int FW_S0_RECORD_LENGTH = 35;
		/// <summary>
		/// Same length check for the parameters file, applied only when that file holds data
		/// records.
		/// </summary>
		private const int CCF_S0_RECORD_LENGTH = 35;
		private const int ANC_START_POS = 0;

		/// <summary>
		/// Memory map of the MCU from the firmware merge, used when setting the file, blank
		/// checking, programming and verifying.
		/// </summary>
		private PIFMemMap MCUMemoryMaps { get; set; }

		/// <summary>
		/// Set only for VU1 hardware; for other hardware it keeps its default value.
		/// </summary>
		private PIFMemMap ExternalFlashMemoryMaps { get; set; }

		private RNSS_B rnss_b { get; set; }

		/// <summary>
		/// The property shares its name with the enum type, so expressions such as HardwareId.VU1
		/// still resolve to the enum member.
		/// </summary>
		private HardwareId HardwareId { get; set; }

		/// <summary>
		/// Only a FlashRunnerProtocol is accepted; a null or different protocol throws before any
		/// field is set.
		/// </summary>
		public RNSS_BAlgorithm(AbstractProtocol communicationProtocol, RNSS_B sett, ISDFFactory sdfFactory) : base(sdfFactory)
		{
			if (communicationProtocol == null || !(communicationProtocol is FlashRunnerProtocol))
				throw new BridgeException(SelRecord, "Bad communication protocol.");

			Protocol = (FlashRunnerProtocol)communicationProtocol;
			rnss_b = sett;
			AlgorithmName = FR_Algorithm.RNSS_B.ToString();
			ActualMemoryRegions = new DataRegions();
			// These base-class options are fixed here rather than read from the RNSS_B settings.
			i32ExtraVerifyCoverage = 100;
			bReplaceFWAnyway = true;
			bVerifyAfterProgram = true;
			bProgramIdData = false;
		}

		private void CheckSDFInformation()
		{
			// Exactly one interface is required, so both zero and two interfaces throw.
			if (ServiceDataFile.Interfaces.Count != 1)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad number of interfaces in the Programming Information File.");
			}
		}

		private void CheckFirmwareInformation()
		{
			if (HexFile.MemoryBank != 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Firmware File.");
			}
			if (HexFile.FirstModule.Length != FW_S0_RECORD_LENGTH)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Invalid S0 record length in the Firmware File.");
			}
		}

		private void CheckPNCInformation()
		{
		}

		private void CheckBMInformation()
		{
			//FF_PASS SELF CHECK - FIRST BINARY MODULE (BOARD MODULE)
			if (CCFFile.MemoryBank != 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Bad memory bank in the Parameters File.");
			}

			//FF_PASS SELF CHECK - FIRST BINARY MODULE (BOARD MODULE)
			if (CCFFile.DataRecords != 0 && CCFFile.FirstModule.Length != CCF_S0_RECORD_LENGTH)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Invalid S0 record length in the Parameters File.");
			}

		}

		private void LoadRecord()
		{
			// The checks below read HexFile, CCFFile and ServiceDataFile, so they run after the
			// base load.
			base.LoadRecord(true);
			CheckSDFInformation();
			CheckFirmwareInformation();
			CheckPNCInformation();
			CheckBMInformation();

			// Merges firmware, machine configuration and parameters into one MCU image;
			// ActualMemoryRegions is passed in and later decides which regions are verified and
			// programmed.
			FoodPreparationBoardReport retrieved = FoodPreparationMcuRetriever.ProcessFirmwareForRenesasMcu(HexFile, MCFFile, CCFFile,
				SelRecord, ActualMemoryRegions);

			if (retrieved.HardwareId == Bridge.Algorithms.FoodPreparation.Utilities.HardwareId.UNKNOWN)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Impossible to recognize the mcu on the base of firmware.");
			}

			if (retrieved.FlashData == null)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord, "Error merging support files.");
			}
			if (retrieved.Mcu == Device.NOT_DEFINED)
				throw new BridgeException(SelRecord, "There is at least one data file that specifies a memory location that is outside the allowed memory regions.");

			// The recognised MCU overwrites the configured device name, so SetMCUDevice and
			// IsSupportedByFlashRunner use the device found in the firmware.
			rnss_b.Settings.DeviceName = retrieved.Mcu;
			MCUMemoryMaps = retrieved.Map;
			FLASHData = retrieved.FlashData;
			HardwareId = retrieved.HardwareId;
			// Only VU1 boards get an external flash image, and it is built from the parameters
			// file alone.
			if (HardwareId == HardwareId.VU1)
			{
				ActualExternalFlashMemoryRegions = new DataRegions();
				FoodPreparationBoardReport retrievedEx = FoodPreparationMcuRetriever.ProcessFirmwareForExtrenalFlash(CCFFile,
					SelRecord, ActualExternalFlashMemoryRegions);

				if (retrievedEx.FlashData == null)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord, "Error merging support files.");
				}
				// The external flash map is taken from the external flash report.
				ExternalFlashMemoryMaps = retrievedEx.Map;
			}
		}

		public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
		{
			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");

			foreach (var row in ds.BridgeDataTable)
				SelRecord = row;

			SelRecord = null;
		}

		public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
		{
			if (initialSDF == null)
				throw new BridgeException(SelRecord, "Bad SDF object reference.");

			// Cleared first, so an empty table leaves it null and triggers the error below.
			SelRecord = null;
			foreach (var row in ds.BridgeDataTable) //take the first SelRecord
			{
				SelRecord = row;
				break;
			}

			if (SelRecord == null)
				throw new BridgeException(SelRecord, "Cannot find a valid record in the dataset.");

			LoadRecord();
		}

		protected override void QuickConfigurationCheck()
		{
			// Throws unconditionally because this algorithm has no quick check.
			throw new BridgeException(SelRecord, string.Format("Cannot perform a quick configuration check in this algorithm: {0}",
				AlgorithmName));
		}

		protected override void AdditionalConfigurationCheck(ref int verifyTime)
		{
			base.AdditionalConfigurationCheck(ref verifyTime);
			// Timing starts after the base check, so verifyTime covers only the verify work below.
			int t0 = AbstractProtocol.GetMillisecondCount();
			try
			{
				SetMCUDevice();

				Protocol.SetFileToProgram(FLASHData.Buffer.ToArray(), MCUMemoryMaps);

				// idc_index follows the position of s, so the last code is detected when it
				// reaches Length - 1. With three codes, failures on the first two move it to 1 and
				// then 2, and a failure on the third throws.
				int idc_index = 0;
				bool restart;
				foreach (string s in rnss_b.Settings.PossibleIDCodes)
				{
					restart = false;
					Protocol.SetIDCode(FR_KeyWord.CONST, s);

					// Each ID-code attempt opens its own programming block.
					Protocol.StartProgrammingBlock();
					try
					{
						foreach (DataRegion r in ActualMemoryRegions) //verify with valid regions only
							Protocol.VerifyDataRegion(FLASHData.MinAddress, MCUMemoryMaps, r);
					}
					catch (ProtocolResultException e)
					{
						// A failure closes the block before the next code is tried; an exception
						// carrying OK is ignored and ends the loop like a success.
						if (e.Result != ProtocolResult.OK)
						{
							Protocol.EndProgrammingBlock();
							if (idc_index >= rnss_b.Settings.PossibleIDCodes.Length - 1)
								throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(e.Result) + System.Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
							idc_index++;
							restart = true;
						}
					}

					// The first code whose verify passes ends the search.
					if (!restart)
						break;
				}
				// For VU1 the device is switched to the external flash and the parameters image is
				// verified there; a failure at this stage is not retried with other codes.
				if (HardwareId == HardwareId.VU1)
				{
					Protocol.EndProgrammingBlock();
					SetExternalMemoryDevice();
					Protocol.SetFileToProgram(CCFFile.Buffer.ToArray(), ExternalFlashMemoryMaps);
					Protocol.StartProgrammingBlock();
					foreach (DataRegion r in ActualExternalFlashMemoryRegions) //verify with valid regions only
						Protocol.VerifyDataRegion(CCFFile.MinAddress, ExternalFlashMemoryMaps, r);
				}
			}
			catch (ProtocolResultException e)
			{
				// Protocol failures leave as a BridgeException carrying the result text and the
				// wrapper's last error.
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(e.Result) + System.Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
			}
			finally
			{
				// Runs on every path, so the last open block is closed even after an exception.
				Protocol.EndProgrammingBlock();
			}

			verifyTime = AbstractProtocol.GetMillisecondCount() - t0;
		}

		public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
		{
			// Checks the device name set by LoadRecord, so the listed devices are refused before
			// any hardware step.
			if (!IsSupportedByFlashRunner(rnss_b.Settings.DeviceName))
				throw new BridgeException(SelRecord,
					"It is not possible to use FlashRunner for programming this board. Please, choose a different programming device.");

			int t0 = AbstractProtocol.GetMillisecondCount();
			try
			{
				// Erasing first lets the blank check that follows find an empty MCU.
				UnlockAndEraseMcuDevice();

				try
				{
					Protocol.BlankCheckFlash(MCUMemoryMaps);
					Protocol.Program(FRB, FLASHData.MinAddress, MCUMemoryMaps, ActualMemoryRegions,
						ref progrTime, ref writeTime, ref totalVerifyTime);
				}
				finally
				{
					// The block opened during the erase is closed whether programming succeeds or
					// fails, before the device is switched to external flash.
					Protocol.EndProgrammingBlock();
				}

				ProgramExternalFlashMemoryIfPresent(ref progrTime, ref writeTime, ref totalVerifyTime, ref extraVerifyTime);
			}
			catch (ProtocolResultException e)
			{
				throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(e.Result) + System.Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
			}

			// Replaces the progrTime value set by Program with the elapsed time of the whole
			// sequence, external flash included.
			progrTime = AbstractProtocol.GetMillisecondCount() - t0;
		}

		private void UnlockAndEraseMcuDevice()
		{
			//Unlock device/step1 - setdevice
			SetMCUDevice();
			//Unlock device/step2 - unlock
			Protocol.SetFileToProgram(FLASHData.Buffer.ToArray(), ServiceDataFile.Maps[0]);

			// Same ID-code search as in AdditionalConfigurationCheck, with a mass erase as the
			// test step and a 500 ms pause after each failed attempt.
			int idc_index = 0;
			bool restart;
			foreach (string s in rnss_b.Settings.PossibleIDCodes)
			{
				restart = false;
				Protocol.SetIDCode(FR_KeyWord.CONST, s);

				Protocol.StartProgrammingBlock();
				try
				{
					Protocol.MassErase(MemType.F);
				}
				catch (ProtocolResultException e)
				{
					if (e.Result != ProtocolResult.OK)
					{
						Protocol.EndProgrammingBlock();
						System.Threading.Thread.Sleep(500);
						if (idc_index >= rnss_b.Settings.PossibleIDCodes.Length - 1)
							throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(e.Result) + System.Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
						idc_index++;
						restart = true;
					}
				}

				if (!restart)
					break;
			}
		}

		private void ProgramExternalFlashMemoryIfPresent(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
		{
			if (HardwareId == HardwareId.VU1)
			{
				SetExternalMemoryDevice();

				Protocol.StartProgrammingBlock();
				try
				{
					Protocol.ReadRegistry(Registry.S);
					Protocol.ChipErase();
					// The blank check covers a fixed 1048576 bytes (1 MiB) from address 0 after
					// the whole chip is erased.
					Protocol.BlankCheck(MemType.F, 0u, 1048576u);
					// Here the file is set after the erase, whereas on the MCU it is set before
					// the erase.
					Protocol.SetFileToProgram(CCFFile.Buffer.ToArray(), ExternalFlashMemoryMaps);
					Protocol.Program(FRB, CCFFile.MinAddress, ExternalFlashMemoryMaps, ActualExternalFlashMemoryRegions,
						ref progrTime, ref writeTime, ref totalVerifyTime);
				}
				catch (ProtocolResultException e)
				{
					// The block is closed here on failure; on success it is closed after the try.
					Protocol.EndProgrammingBlock();
					throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(e.Result) + System.Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
				}
				Protocol.EndProgrammingBlock();
			}
		}

		internal static bool IsSupportedByFlashRunner(Device device)
		{
			// A new list is built on each call; NOT_DEFINED is included so that an unrecognised
			// device is also refused.
			List<Device> foreignDevices = new List<Device>
			{
				Device.NOT_DEFINED,
				Device.R5F21357,
				Device.R5F21336
			};

			return !foreignDevices.Contains(device);
		}

		private void SetMCUDevice()
		{
			// AlgorithmName holds the text of FR_Algorithm.RNSS_B from the constructor, so this
			// parse turns it back into that value.
			FR_Algorithm class_ID = (FR_Algorithm)System.Enum.Parse(typeof(FR_Algorithm), AlgorithmName);
			// The electrical and timing values come from the RNSS_B settings; only the
			// communication mode is fixed to single wire.
			Protocol.SetDevice(rnss_b.Settings.DeviceName, new List<Command>
				{
					new TCSETDEV(rnss_b.Settings.Manufacturer, rnss_b.Settings.DeviceName, class_ID),
					new TCSETPAR(FR_ParName.VDD, rnss_b.Settings.ui32TargetVoltage),
					new TCSETPAR(FR_ParName.CLKOUT, rnss_b.Settings.ui32ClkOut),
					new TCSETPAR(FR_ParName.RSTUP, rnss_b.Settings.ui32RstUp),
					new TCSETPAR(FR_ParName.RSTDOWN, rnss_b.Settings.ui32RstDown),
					new TCSETPAR(FR_ParName.PWDOWN, rnss_b.Settings.ui32PwDown),
					new TCSETPAR(FR_ParName.PWUP, rnss_b.Settings.ui32PwUp),
					new TCSETPAR(FR_ParName.CMODE, FR_CMode.SINGLE_WIRE),
					new TCSETPAR(FR_ParName.BAUDRATE, rnss_b.Settings.ui32BaudRate)
				}
			);
		}

		private void SetExternalMemoryDevice()
		{
			// Unlike the MCU, the external memory uses fixed parameter values passed as strings.
			Protocol.SetDevice(Device.M25P80, new List<Command>
				{
					new TCSETDEV(Manufacturer.STMICROELECTRONICS, Device.M25P80, FR_Algorithm.SERMEM),
					new TCSETPAR(FR_ParName.VDD, "3300"),
					new TCSETPAR(FR_ParName.PWDOWN, "100"),
					new TCSETPAR(FR_ParName.PWUP, "20"),
					new TCSETPAR(FR_ParName.SCLK, "10000000")
				}
			);
		}

		/// <summary>
		/// Verify already programmed board via a serial communication protocol.
		/// </summary>
		public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
		{
			if (!IsSupportedByFlashRunner(rnss_b.Settings.DeviceName))
				throw new BridgeException(SelRecord,
					"It is not possible to use FlashRunner for programming this board. Please, choose a different programming device.");

			int t0 = AbstractProtocol.GetMillisecondCount();

			// extraVerifyTime receives the verify-only time, while totalVerifyTime also counts the
			// base check run inside AdditionalConfigurationCheck.
			AdditionalConfigurationCheck(ref extraVerifyTime);

			totalVerifyTime = AbstractProtocol.GetMillisecondCount() - t0;
		}

		public override void RestrictProgrammingToFirmware()
		{
			// This method and the two below throw unconditionally, so only the full erase, program
			// and verify sequence is available.
			throw new System.NotImplementedException(
				"Programming only firmware is a functionality that is not supported on this platform.");
		}

		public override void SetupAreasToErase(MemoryArea[] areasToErase)
		{
			throw new System.NotImplementedException(
				"Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}

		public override void RestrictProgrammingToConfiguration()
		{
			throw new System.NotImplementedException(
				"Programming only firmware is a functionality that is not supported on this platform.");

		}
	}
}
