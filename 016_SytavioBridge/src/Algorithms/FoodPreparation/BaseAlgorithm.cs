/*
 * Programs one MCU of a board that may hold several, by writing a firmware s-record and a
 * configuration s-record into internal or external flash through a programmer object and a
 * settings object that are reached only by string method and property names via an IMethodCaller.
 * RecordSelection opens the port, builds the settings and programmer from the SDF, reads the
 * board's hardware and firmware IDs with a "Setup" call, picks a compatible dataset row and splits
 * its s-records between the two flash banks. BoardConfiguration must follow it, since it relies on
 * the caller, settings and flash data set there; it programs and then optionally verifies by
 * read-back. mcu_index and mcu_count make boot activation happen only for the first MCU and
 * teardown only for the last.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Utilities;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components.DynamicLoading;
using Sytavio.MIT.Components.SRecordManagement;


namespace Sytavio.Bridge.Algorithms.FoodPreparation
{
	/// <summary>
	/// Generic Algorithm
	/// </summary>
	public class BaseAlgorithm : AbstractAlgorithm
	{
		private const uint MAX_BR_VER = 115200;
		private readonly string LogFileName;
		/// <summary>
		/// Only a DaasProtocol is accepted by the full constructor; its Port feeds
		/// General_DefaultComPort, its ProgressDescription is updated per phase, and it receives
		/// the event translator.
		/// </summary>
		protected DaasProtocol Protocol;
		/// <summary>
		/// Kept nullable and handed unchanged to SDFSettingsMapper.Map, so a null value reaches the
		/// mapper as is.
		/// </summary>
		private readonly bool? bEraseMemoryBeforeProgramming;
		private readonly bool bLogOperations;
		/// <summary>
		/// Together with mcu_index, decides which list entries belong to this MCU; the properties
		/// below assert mcu_count &gt; 0 and mcu_index &lt; mcu_count.
		/// </summary>
		protected int mcu_count;
		protected int mcu_index;
		/// <summary>
		/// Filled by SelectContentsToProgram; an empty SimpleSRecord (MemoryLocations 0) means
		/// nothing goes to that bank, and programming and verification skip it.
		/// </summary>
		SimpleSRecord FlashExternalData;
		SimpleSRecord FlashInternalData;
		/// <summary>
		/// Stays null until CreateAnInitializeProgrammingItems runs; SelectContentsToProgram checks
		/// it to decide whether the programming items still need building.
		/// </summary>
		private IMethodCaller caller = null;
		private IAssemblyCollector collector = null;
		private ITypeInstantiator typeInstantiator = null;
		string hardwareID = null;
		ILogger logger = null;
		/// <summary>
		/// Both objects are untyped and used only through caller by name; SetupCompleted requires
		/// both to be non-null.
		/// </summary>
		protected object mit_programmer = null;
		protected object settings = null;

		public BaseAlgorithm()
			: base(null)
		{
		}

		public BaseAlgorithm(ISDFFactory sdfFactory)
			: base(sdfFactory)
		{
		}

		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="CommunicationProtocol"></param>
		/// <param name="i32ExtraMemCheckCoverage"></param>
		/// <param name="bStoreIdData"></param>
		/// <param name="bEraseMemory"></param>
		/// <param name="bLog"></param>
		/// <param name="logFileName"></param>
		/// <param name="algorithmName"></param>
		/// <param name="mcu_index"></param>
		/// <param name="mcu_count"></param>
		/// <param name="sdfFactory"></param>
		public BaseAlgorithm(AbstractProtocol CommunicationProtocol, int i32ExtraMemCheckCoverage, bool bSkipVerify, bool bStoreIdData, bool? bEraseMemory, bool bLog, string logFileName, string algorithmName, int mcu_index, int mcu_count, ISDFFactory sdfFactory)
			: base(sdfFactory)
		{
			//check validity of input parameters
			if (CommunicationProtocol == null || !(CommunicationProtocol is DaasProtocol))
			{
				throw new BridgeException(this.SelRecord, "Bad communication protocol.");
			}

			//arm algorithm with information
			this.AlgorithmName = algorithmName;
			this.Protocol = (DaasProtocol)CommunicationProtocol;
			// Coverage is capped at 100, e.g. 250 becomes 100; values of zero or below are kept
			// and make AdditionalConfigurationCheck skip the read-back.
			this.i32ExtraVerifyCoverage = i32ExtraMemCheckCoverage > 100 ? 100 : i32ExtraMemCheckCoverage;
			this.bReplaceFWAnyway = true;

			this.bVerifyAfterProgram = !bSkipVerify;
			this.bProgramIdData = bStoreIdData;
			this.bLogOperations = bLog;
			this.LogFileName = logFileName;
			this.bEraseMemoryBeforeProgramming = bEraseMemory;
			// An empty array means SetAreas computes the areas from the s-record itself, until
			// SetupAreasToErase supplies some.
			this.AreasToErase = new MemoryArea[] {  };
			this.mcu_index = mcu_index;
			this.mcu_count = mcu_count;

			//done
		}

		bool ProgramOnlyFirmware { get; set; }

		bool ProgramOnlyConfiguration { get; set; }

		MemoryArea[] AreasToErase { get; set; }

		/// <summary>
		/// True only for the last MCU, e.g. mcu_count 3 gives true only at index 2;
		/// DisableTearDownIfNeeded uses it so teardown stays enabled only there.
		/// </summary>
		bool ResetAfterProgrammingEnabled
		{
			get
			{
				System.Diagnostics.Trace.Assert(mcu_count > 0);
				System.Diagnostics.Trace.Assert(mcu_index < mcu_count);

				return (mcu_index == mcu_count - 1);
			}
		}

		/// <summary>
		/// True only for index 0; CreateAnInitializeProgrammingItems writes its negation into
		/// General_DisableBootActivation.
		/// </summary>
		bool BootActivationEnabled
		{
			get
			{
				System.Diagnostics.Trace.Assert(mcu_count > 0);
				System.Diagnostics.Trace.Assert(mcu_index < mcu_count);

				return (mcu_index == 0);
			}
		}

		void LoadRecord(bool verifyOnly)
		{
			this.LoadRecord();
		}

		/// <summary>
		/// The SDF, firmware and configuration checks run after the base load and before content
		/// selection, so a record failing them throws before any flash data is chosen;
		/// bIdDataProgrammed is reset for each loaded record.
		/// </summary>
		protected virtual void LoadRecord()
		{
			base.LoadRecord(true);

			this.CheckSDFInformation();
			this.CheckFirmwareInformation();
			this.CheckBMInformation();

			this.ExpectedFirmwareIDAfterProgramming = this.SelRecord.FirmwareCode;

			this.SelectContentsToProgram();

			this.bIdDataProgrammed = false;
		}

		/// <summary>
		/// Picks one of three modes. Firmware-only puts the firmware's internal areas into the
		/// memory map. Configuration-only places the configuration by the map already in settings.
		/// The full mode keeps the map from the SDF and merges both records when no external areas
		/// are mapped.
		/// </summary>
		void SelectContentsToProgram()
		{
			// The caller is null when LoadRecord is reached from VerifyDatasetRecords without a
			// prior RecordSelection; the items are then built from ServiceDataFile.
			if (this.caller == null)
				this.CreateAnInitializeProgrammingItems(this.ServiceDataFile);

			if (this.ProgramOnlyFirmware)
			{
				this.SetAreas(this.GetFirmware(), MemoryType.FlashInternal);

				this.FlashInternalData = GetFirmware();
				this.FlashExternalData = new SimpleSRecord();
			}
			else if (this.ProgramOnlyConfiguration)
			{
				// The check runs before SetAreas, so it reads the memory map as left by the SDF
				// mapping rather than one derived from the configuration.
				if (this.FirmwareAndConfigurationOnInternalFlash())
				{
					this.SetAreas(this.GetBaseModelParameters(), MemoryType.FlashInternal);

					this.FlashInternalData = this.GetBaseModelParameters();
					this.FlashExternalData = new SimpleSRecord();
				}
				else
				{
					this.SetAreas(this.GetBaseModelParameters(), MemoryType.FlashExternal);

					this.FlashInternalData = new SimpleSRecord();
					this.FlashExternalData = this.GetBaseModelParameters();
				}
			}
			else
			{
				if (this.FirmwareAndConfigurationOnInternalFlash())
				{
					// A null result from the + operator is treated as overlapping records and
					// rejected.
					this.FlashInternalData = this.GetFirmware() + this.GetBaseModelParameters();
                    if (this.FlashInternalData == null)
					{
						throw new BridgeException(this.SelRecord, "Error merging firmware and configuration (check that firmware and configuration do not overlap!)");
					}
					this.FlashExternalData = new SimpleSRecord();
				}
				else
				{
					this.FlashInternalData = this.GetFirmware();
					this.FlashExternalData = this.GetBaseModelParameters();
				}
			}
		}

		/// <summary>
		/// Returns this MCU's entry of CCFFileList, or an empty record when the list is shorter;
		/// e.g. with two MCUs and one file, index 1 gets an empty record and so nothing is written
		/// to that bank.
		/// </summary>
		SimpleSRecord GetBaseModelParameters()
		{
			if (mcu_index < CCFFileList.Count)
			{
				System.Diagnostics.Trace.Assert(mcu_index < mcu_count);

				return CCFFileList[mcu_index];
			}
            
            System.Diagnostics.Trace.WriteLine("Getting BaseModelParameters s-record but the correspondent list has file for the current mcu_index. Yielding empty s-record...");

			return new SimpleSRecord();
		}

		/// <summary>
		/// Same lookup as GetBaseModelParameters, over HexFileList.
		/// </summary>
		SimpleSRecord GetFirmware()
		{
			if (mcu_index < HexFileList.Count)
			{
				System.Diagnostics.Trace.Assert(mcu_index < mcu_count);

				return HexFileList[mcu_index];
			}

			System.Diagnostics.Trace.WriteLine("Getting Firmware s-record but the correspondent list has no file for the current mcu_index. Yielding empty s-record... ");

			return new SimpleSRecord();
		}

		void SetAreas(SimpleSRecord srec, MemoryType type)
		{
			// Areas passed in through SetupAreasToErase take precedence. The occupied areas of the
			// s-record are computed only when none are set. They are computed afresh for each
			// record and are not kept in AreasToErase.
			MemoryArea[] areas = this.AreasToErase;
			if (areas.Length == 0)
				areas = new SRecordAreaRetriever().RetrieveOccupiedAreas(srec, type);

			// The result overwrites Firmware_MemoryMaps, which
			// FirmwareAndConfigurationOnInternalFlash reads back.
			this.caller.SetProperty(settings, "Firmware_MemoryMaps", areas);
		}

		/// <summary>
		/// Reads the current memory map from settings and reports true when it has no FlashExternal
		/// area.
		/// </summary>
		bool FirmwareAndConfigurationOnInternalFlash()
		{
            MemoryArea[] areas = this.caller.GetProperty(this.settings, "Firmware_MemoryMaps") as MemoryArea[];
            MemoryArea[] areasOnExternalFlash = ObjectFactory.Instance().Instantiate<IMemoryAreaFilter>().Select(areas,  MemoryType.FlashExternal);

			return (areasOnExternalFlash.Length == 0);
		}

		/// <summary>
		/// Initialize
		/// </summary>
		public override void Initialize()
		{
		}

		/// <summary>
		/// VerifyDatasetRecords
		/// </summary>
		/// <param name="ds"></param>
		public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
		{
			//arg contorl
			ThrowIf((initialSDF == null), "Bad SDF object reference.");

			// Each row is loaded in turn as SelRecord, so the first invalid row throws; SelRecord
			// is then cleared so no row stays selected.
			this.TryLoadingEachRecordToCheckValidity(ds);
			this.SelRecord = null;
		}

		/// <summary>
		/// RecordSelection
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="boardCodeToUse"></param>
		/// <returns></returns>

		public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
		{
			//setup parts affected by SDF
			CheckSdfValidity(initialSDF);

			//setup not affected by SDF
			StreamWriter fs = null;

			// The order matters: the port is opened before the settings take Protocol.Port, the
			// programmer exists before "Setup" is called, and the board IDs are known before
			// ChooseRecord compares hardware.
			try
			{
				fs = OpenLoggingFacilities();
				SetupProtocolPort(initialSDF);
				CreateAnInitializeProgrammingItems(initialSDF);
				RetrieveBoardInformation();
				ChooseRecord(ds, boardCodeToUse);
				LoadRecord(verifyOnly);

				LogRecordSelectionSuccess();
			}
			catch (Sytavio.MIT.Interfaces.Advanced.BoardSelectionException exception)
			{
				LogException(exception, fs, "RecordSelection");
				// The new exception carries the inner exception of the caught one, not the caught
				// exception itself, and is flagged BoardSelection.
				throw new BridgeException(exception.Message, exception.InnerException) { BoardSelection = true };
			}
			catch (Exception exception)
			{
				LogException(exception, fs, "RecordSelection");
				throw new BridgeException(exception.Message, exception.InnerException) { };
			}
			finally
			{
				// On success only the start banner reaches the file; the logger's contents are
				// written to it only by LogException.
				CloseLoggingFacilities(fs);
			}
		}

		protected virtual void LogRecordSelectionSuccess()
		{
			// The invariant culture keeps the timestamp format the same whatever the machine's
			// locale.
			logger.Log(this.AlgorithmName + " - RecordSelection SUCCESS: " + DateTime.Now.ToString((IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
		}

		protected virtual void CheckSdfValidity(SDFManager initialSDF)
		{
			ThrowIf((initialSDF == null), "Bad SDF object reference.");
			// Only the first interface is checked here; CheckSDFInformation later requires exactly
			// one.
			ThrowIf((initialSDF.Interfaces[0].CustomSettings == null), "CustomSettings options not available in the SDF data.");
		}

		protected virtual void CloseLoggingFacilities(StreamWriter fs)
		{
			if (fs != null)
			{
				fs.Close();
			}   
		}

		protected virtual void RetrieveBoardInformation()
		{
			this.Protocol.ProgressDescription = "Getting Board Information...";
			// The "Setup" call's SetupInfo supplies the hardware ID used by HardwareIsCompatible
			// and the current firmware ID shown in ChooseRecord's error text.
			SetupInfo setup_info = this.caller.Call(this.mit_programmer, "Setup") as SetupInfo;

            this.hardwareID  = setup_info.HardwareId;
			this.FirmwareIDBeforeProgramming = setup_info.FirmwareId;
		}

		/// <summary>
		/// Quick Configuration Check (no read-back of firmware)
		/// </summary>
		protected override void QuickConfigurationCheck()
		{
			System.Diagnostics.Trace.TraceWarning("WARNING! QuickConfigurationCheck not available");
		}


		/// <summary>
		/// Additional Configuration Check
		/// </summary>
		/// <param name="verifyTime"></param>
		protected override void AdditionalConfigurationCheck(ref int verifyTime)
		{
			// Here the coverage value acts only as a switch: any positive value triggers a full
			// read-back comparison.
			if (this.i32ExtraVerifyCoverage > 0)
			{
				byte blank_check_value = (byte) this.caller.GetProperty(settings, "Reading_BlankCheckCharacter");
				MemoryArea[] regions_to_ignore = (MemoryArea[])this.caller.GetProperty(this.settings, "Firmware_NoVerificationAreas");

				// retrieve only the areas containing firmware and update areas to verify
				SetupAreasToVerify();

				ISRecordInspector inspector = ObjectFactory.Instance().Instantiate<ISRecordInspector>().Setup(blank_check_value);
				ISRecordFileFilter filter = ObjectFactory.Instance().Instantiate<ISRecordFileFilter>();
				IMemoryAreaFilter area_filter = ObjectFactory.Instance().Instantiate<IMemoryAreaFilter>();
                ContentAndType[] read_back = this.caller.Call(this.mit_programmer, "ExecuteRead") as ContentAndType[];

                // Read-back is split by memory type, and only the first entry of each type is
                // compared below.
                ContentAndType[] internal_flash_content_read_back = filter.Select(read_back, MemoryType.FlashInternal);
                ContentAndType[] external_flash_content_read_back = filter.Select(read_back, MemoryType.FlashExternal);

                ThrowIf(internal_flash_content_read_back.Length == 0, "Read contents don't cover the firmware");
                ThrowIf(this.FlashExternalData.MemoryLocations > 0 && external_flash_content_read_back.Length == 0, "Read contents don't cover the external flash configuration");

                // Compares only the addresses present in both the expected record and the
                // read-back, ignoring the no-verification areas of internal flash.
                ThrowIf(  ! inspector.CheckIntersectionContentsAreEqual(this.FlashInternalData, internal_flash_content_read_back[0].Contents, area_filter.Select(regions_to_ignore, MemoryType.FlashInternal)), "Firmware contents are not the same");
				if(this.FlashExternalData.MemoryLocations > 0)
					ThrowIf( ! inspector.CheckIntersectionContentsAreEqual(this.FlashExternalData, external_flash_content_read_back[0].Contents, area_filter.Select(regions_to_ignore, MemoryType.FlashExternal)), "Configuration contents are not the same");
			}
		}

		void SetupAreasToVerify()
		{
			
			// When this setting is false the memory map is left as is.
			bool limit_verification_to_contents = 
				(bool) this.caller.GetProperty( this.settings, "Verifying_ReadOnlyPartsCoveredByContents");

			if (limit_verification_to_contents)
			{
				var retriever = new SRecordAreaRetriever();

				// Requires internal flash data to be non-empty whenever verification is limited to
				// contents.
				System.Diagnostics.Trace.Assert(this.FlashInternalData.MemoryLocations != 0);
				// retrieve the firmware areas
				var firmware_areas = retriever.RetrieveOccupiedAreas(this.FlashInternalData);

				//retrieve the base model areas
				var base_model_areas = new MemoryArea[] { };

				if(this.FlashExternalData.MemoryLocations > 0)
					base_model_areas = retriever.RetrieveOccupiedAreas(this.FlashExternalData, MemoryType.FlashExternal);

				// concatenate the areas into a list
				var joint_list = new List<MemoryArea>();
				joint_list.AddRange(firmware_areas);
				joint_list.AddRange(base_model_areas);

				// update settings
				this.caller.SetProperty(this.settings, "Firmware_MemoryMaps", joint_list.ToArray());
			}
		}


		/// <summary>
		/// writeTime covers only ExecuteProgramming, while progrTime also includes logging and
		/// verification; neither is assigned when an exception escapes.
		/// </summary>
		public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
		{
			int startProgram = AbstractProtocol.GetMillisecondCount();
			StreamWriter fs = null;
			try
			{
				fs = OpenLoggingFacilities();

				int startWrite = AbstractProtocol.GetMillisecondCount();
				// With verification on, teardown is switched off before programming;
				// ExecuteVerification later restores the per-MCU choice and calls TearDown itself.
				DisableAutomaticTearDownForVerification();
				ExecuteProgramming();
				writeTime = AbstractProtocol.GetMillisecondCount() - startWrite;
				ExecuteVerification(ref totalVerifyTime, ref extraVerifyTime);
				
				logger.Log(this.AlgorithmName + " - BoardConfiguration SUCCESS: " + DateTime.Now.ToString((IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
			}
			catch (Exception exception)
			{
				LogException(exception, fs, "BoardConfiguration");
				throw new BridgeException(exception.Message, exception.InnerException) { };
			}
			finally
			{
				if (fs != null)
				{
					// Logger contents are flushed to the file on both success and failure.
					fs.WriteLine(this.logger.GetContents());
					fs.Close();
				}
			}
			progrTime = AbstractProtocol.GetMillisecondCount() - startProgram;
		}

		public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
		{
			int startVerify = AbstractProtocol.GetMillisecondCount();
			// QuickConfigurationCheck only traces a warning, so the read-back check does the
			// actual work.
			this.QuickConfigurationCheck();
			this.AdditionalConfigurationCheck(ref extraVerifyTime);
			totalVerifyTime = AbstractProtocol.GetMillisecondCount() - startVerify;
		}

		void CheckSDFInformation()
		{
			// The SDF must have exactly one interface with custom settings and the big-endian
			// flag, and map 0, plus map 1 when there are exactly two maps, must have both program
			// and page mode set.
			ThrowIf((this.ServiceDataFile.Interfaces.Count != 1), "Bad number of interfaces in the Programming Information File.");
			ThrowIf((this.ServiceDataFile.Interfaces[0].CustomSettings == null), "Mit.Algorithm options not available in the SDF data.");
			ThrowIf((!this.ServiceDataFile.Interfaces[0].bBigEndian), "Big-endian flag not set in the Programming Information File.");
			ThrowIf((this.ServiceDataFile.Maps.Count > 0 && (!this.ServiceDataFile.Maps[0].bProgramMode || !this.ServiceDataFile.Maps[0].bPageMode)), "Bad flag values for the internal memory bank in the Programming Information File.");
			ThrowIf((this.ServiceDataFile.Maps.Count == 2 && (!this.ServiceDataFile.Maps[1].bProgramMode || !this.ServiceDataFile.Maps[1].bPageMode)), "Bad flag values for the internal memory bank in the Programming Information File.");
		}

		void CheckFirmwareInformation()
		{
			ThrowIf((this.GetFirmware().MemoryBank != (int)MemoryType.FlashInternal), "Bad memory bank in the Firmware File.");
		}

		void CheckBMInformation()
		{
			// Both rules apply only when the configuration record has data; its location count
			// must then equal its ProgramEntry value.
			ThrowIf((this.MCFFile.MemoryLocations > 0 && (this.MCFFile.MemoryBank != (int) MemoryType.FlashExternal)), "Bad memory bank in the Configuration File.");
			ThrowIf((this.MCFFile.MemoryLocations > 0 && (this.MCFFile.MemoryLocations != this.MCFFile.ProgramEntry)), "Bad number of data records in the Basic Configuration File.");
		}

		/// <summary>
		/// Clears SelRecord before throwing, so a failed check leaves no row selected.
		/// </summary>
		void ThrowIf(bool condition, string message)
		{
			if (condition == true)
			{
				this.SelRecord = null;
				throw new BridgeException(this.SelRecord, message);
			}
		}

		void TryLoadingEachRecordToCheckValidity(BridgeDataSet ds)
		{
			//check FirmwareCodes
			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable.Rows)
			{
				this.SelRecord = row;
				this.LoadRecord(true);
			}
		}


		/// <summary>
		/// Appends to the log file and returns null when logging is off, which every caller
		/// accepts; {0,2} pads the hour with a space, e.g. " 9:05:03:007".
		/// </summary>
		protected virtual StreamWriter OpenLoggingFacilities()
		{
			StreamWriter fs = null;
			if (this.bLogOperations)
			{
				fs = new StreamWriter(this.LogFileName, true);
				fs.WriteLine();
				fs.WriteLine("----------");
				DateTime now = DateTime.Now;
				fs.WriteLine(string.Format("{0,2}:{1:00}:{2:00}:{3:000} - {4}: RecordSelection START", now.Hour, now.Minute, now.Second, now.Millisecond, this.AlgorithmName));
			}
			return fs;
		}

		/// <summary>
		/// Builds the caller and objects first, then sets the port, boot activation, optional board
		/// ID and teardown before the SDF mapping runs and the event translator is registered.
		/// </summary>
		void CreateAnInitializeProgrammingItems(SDFManager thisSDF)
		{
			InitializeBasicItems(thisSDF);

			caller.SetProperty(settings, "General_DefaultComPort", Protocol.Port);
			caller.SetProperty(settings, "General_DisableBootActivation", ! BootActivationEnabled);

			//check for override of board id
			if (this.BoardIdOverride != null)
			{
				// The override is written as a one-byte array.
				caller.SetProperty(this.settings, "General_BoardIdForFirstActivation", new byte[] { (byte)this.BoardIdOverride });
			}

			DisableTearDownIfNeeded();
			this.MapServiceDataFileToSettings(thisSDF);
			this.Protocol.RegisterEventTranslator(new ProgrammingEventTranslator(this.mit_programmer));
		}

		protected virtual void MapServiceDataFileToSettings(SDFManager thisSDF)
		{
			SDFSettingsMapper mapper = new SDFSettingsMapper(ObjectFactory.Instance().Instantiate<IArgumentsParser>());
			mapper.Map(thisSDF, this.bEraseMemoryBeforeProgramming, this.settings);
		}

		private void DisableTearDownIfNeeded()
		{
			// Teardown is left enabled only for the last MCU, e.g. with mcu_count 2 index 0
			// disables it and index 1 keeps it.
			if (this.ResetAfterProgrammingEnabled)
				caller.SetProperty(settings, "General_DisableTearDown", false);
			else
				caller.SetProperty(settings, "General_DisableTearDown", true);
		}

		private void InitializeBasicItems(SDFManager thisSDF)
		{
			// A new MethodCaller replaces any earlier one on every call.
			caller = new Sytavio.MIT.Components.DynamicLoading.MethodCaller();

			this.InitializeObjectsForMcuInteraction(thisSDF);
		}

		protected virtual void InitializeObjectsForMcuInteraction(SDFManager thisSDF)
		{
			logger = ObjectFactory.Instance().Instantiate<ILogger>();
			collector = new AssemblyCollector(new TypeCollector(), new TypeGrouper(), new TypeMatcher());
			typeInstantiator = InstantiatorFactory.GetInstance();

			// The platform name is derived from the product line and this algorithm's name and
			// chooses the settings and programmer types.
			string platform = Info.GetMitPlatform(ProductLine.FoodPreparation, this.AlgorithmName);
			string settings_serialization = null;
			
            try
			{
				settings_serialization = thisSDF.GetMitDllSerialization();
			}
			catch (IniFileException ex)
			{
				throw new BridgeException("Failure while getting Burst Programming DLL serialization", ex);
			}

			this.settings = null;
			this.mit_programmer = null;

			// A serialized DLL string is only logged; the local DLLs are used either way.
			if (!String.IsNullOrEmpty(settings_serialization))
			{
                logger.Log(LogLevel.Concise, "WARNING: Serialized DLLs are no more supported.");
            }

			// Because both fields were cleared just above, instantiation always runs here; its
			// exceptions are logged and swallowed, and the ThrowIf below reports the failure with
			// the platform name.
			try
			{
				if (!this.SetupCompleted())
				{
					logger.Log(LogLevel.Concise, "Using Settings and DefaultProgramming from local DLLs with platform {0}...", platform);
					IObjectFactory factory = ObjectFactory.Instance();
                    this.settings = factory.InstantiateSettings(platform);
					this.mit_programmer = factory.InstantiateAlgorithm( this.settings as ISettings, ProgrammingMode.Burst);
					
				}
			}
			catch (Exception e)
			{
				logger.Log(LogLevel.Concise, "Failure while instantiating classes from the local DLLs");
				logger.Log(LogLevel.Concise, "Exception Message: {0}", e.Message);
			}

            ThrowIf(!this.SetupCompleted(), string.Format("Impossible to find programming algorithm and settings for platform {0}. Check platform name!", platform));
		}

		bool SetupCompleted()
		{
			return (this.settings != null && this.mit_programmer != null);
		}

		private void Instantiate(string platform)
		{
			// Asks the collector for a burst-mode type pair and leaves both fields unchanged when
			// none is found.
			TypePair pair = this.collector.GetAlgorithmAndSettings(platform, ProgrammingMode.Burst);

			if (pair != null)
			{
				this.settings = this.typeInstantiator.Instantiate(pair.sett_type);
				this.mit_programmer = this.typeInstantiator.Instantiate(pair.algo_type, this.settings, this.logger);
			}
		}

		protected virtual void SetupProtocolPort(SDFManager initialSDF)
		{
			ProtocolResult res = ProtocolResult.OK;
			try
			{
				// The connection test uses only the SDF interface's default baud rate.
				Protocol.DefineConnectionTestBaudRates(new uint[] { initialSDF.Interfaces[0].ui32DefaultBaudRate });
				res = Protocol.Open();
			}
			catch (Exception ioe)
			{	
				throw new BridgeException("Protocol.Open failed!", ioe);
			}

			// A non-OK result closes the protocol before throwing, whereas an exception from Open
			// is wrapped without closing.
			if (res != ProtocolResult.OK)
			{
				Protocol.Close();
				throw new BridgeException(string.Format("Protocol.Open failed returnin code {0}", res));
			}
		}

		protected virtual void ChooseRecord(BridgeDataSet ds, string BoardCodeToUse)
		{
			// With compatibility checking on no row is preselected, so failing every row throws;
			// with it off, row 0 is the fallback.
			if (this.CheckHardwareCompatibility)
				this.SelRecord = null;
			else
				this.SelRecord = ds.BridgeDataTable[0];

			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable.Rows)
			{
				// An empty board code matches every row; the first row passing both tests wins and
				// ends the loop.
				if (BoardCodeToUse.Length <= 0 || BoardCodeToUse == row.BoardCode)
				{
					if (this.HardwareIsCompatible(row))
					{
						this.SelRecord = row;
						break;
					}
				}
			}
			if (this.SelRecord == null)
			{
				string text = "Cannot find a compatible firmware or board in the input dataset.";
				if (this.FirmwareIDBeforeProgramming != null)
				{
					if (this.FirmwareIDBeforeProgramming.Length > 0) 
						text = text + "\r\nCurrent firmware is: " + this.FirmwareIDBeforeProgramming;
				}
				else
				{
					text = text + "\r\nNo firmware is currently programmed.";
				}

				// The hardware ID is added to the message only when it has at least three
				// characters.
				if (this.hardwareID.Length >= 3)
				{
					text = text + "\r\nHardware ID code is: " + this.hardwareID;
				}
				if (BoardCodeToUse.Length > 0)
				{
					text = text + "\r\nRequired board code is: " + BoardCodeToUse;
				}
				throw new BridgeException(this.SelRecord, text);
			}
		}

		/// <summary>
		/// Takes this MCU's entry when the firmware field is an XML list, reads the hardware ID
		/// from the S0 record, and accepts "***" as a match for any board; otherwise the first
		/// three characters must match, e.g. board "ABC" against firmware "ABX" fails.
		/// </summary>
		bool HardwareIsCompatible(BridgeDataSet.BridgeDataTableRow dr)
		{
			string firmwareValue = String.Empty;
			if (XmlTextField.IsTextXML(dr.Firmware))
			{
				XmlTextField itemlist = ExtractItemList(dr.Firmware, dr);
				firmwareValue = itemlist.TextFields[this.mcu_index];
			}
			else
			{
				firmwareValue = dr.Firmware;
			}

			string hardwareIDforFirmware = String.Empty;
			try
			{
				hardwareIDforFirmware = new FileInfoFoodPreparation(firmwareValue).fileHwID;
			}
			catch (Exception e)
			{
				string message = String.Format("The S0 record of the firmware {0} s-record file is not in the valid format containing the hardware id.", dr.FirmwareCode);
				throw new BridgeException(dr, message, e);
			}

			if (hardwareIDforFirmware == "***")
			{
				return true;
			}
			return (
				(this.hardwareID[0] == hardwareIDforFirmware[0]) &&
				(this.hardwareID[1] == hardwareIDforFirmware[1]) &&
				(this.hardwareID[2] == hardwareIDforFirmware[2]));
		}



		/// <summary>
		/// Wraps XML parse errors with the row and rejects a list without items.
		/// </summary>
		static XmlTextField ExtractItemList(String textField, BridgeDataSet.BridgeDataTableRow DBRecord)
		{
			XmlTextField itemList = null;
			try
			{
				itemList = new XmlTextField(textField);
			}
			catch (Exception ex)
			{
				throw new BridgeException(DBRecord, "The XML structure for the S-Record file list is not valid.", ex);
			}
			if (itemList.TextFields.Length <= 0)
			{
				throw new BridgeException(DBRecord, "The XML structure for the S-Record file list does not contain any items.");
			}
			return itemList;
		}


		/// <summary>
		/// Repeats the "Setup" call of RetrieveBoardInformation and returns only the hardware ID.
		/// </summary>
		string GetHardwareId(bool verifyOnly, ProtocolResult res)
		{
			Protocol.ProgressDescription = "Getting Board Information...";
			SetupInfo setup_info = this.caller.Call(this.mit_programmer, "Setup") as SetupInfo;
			
			return setup_info.HardwareId;
		}


		/// <summary>
		/// Nothing is logged while logger is still null, e.g. when opening the port fails before
		/// any logger has been created.
		/// </summary>
		protected virtual void LogException(Exception ex, StreamWriter fs, string phase)
		{
			if (logger != null)
			{
				logger.Log(AlgorithmName + " - " + phase + " ERROR: " + DateTime.Now.ToString((IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
				logger.Log("EXCEPTION INFO:");
				logger.Log(ex.ToString());
				if (fs != null)
				{
					fs.WriteLine(logger.GetContents());
				}
			}
		}

        /// <summary>
        /// Internal data goes first and external second, and an empty record is left out; with both
        /// records empty an empty array is still passed to "ExecuteProgram".
        /// </summary>
        private void ExecuteProgramming()
        {
            Protocol.ProgressDescription = "Programming FLASH Data...";

            List<ContentAndType> contents_to_program = new List<ContentAndType>();

            if (FlashInternalData.MemoryLocations > 0)
                contents_to_program.Add(new ContentAndType(FlashInternalData));

            if (FlashExternalData.MemoryLocations > 0)
                contents_to_program.Add(new ContentAndType(FlashExternalData, MemoryType.FlashExternal));

            ContentAndType[] parameter_array = contents_to_program.ToArray();

            caller.Call(mit_programmer, "ExecuteProgram", new Parameters(parameter_array));
        }

		private void DisableAutomaticTearDownForVerification()
		{
			if (this.bVerifyAfterProgram == true)
			{
				caller.SetProperty(settings, "General_DisableTearDown", true);
			}
		}

        /// <summary>
        /// Verification happens before the teardown setting is restored and TearDown is called, so
        /// the read-back runs before teardown.
        /// </summary>
        private void ExecuteVerification(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            if (this.bVerifyAfterProgram == true)
            {
                VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
                
                DisableTearDownIfNeeded();
                this.caller.Call(this.mit_programmer, "TearDown");
            }
        }

        public override void RestrictProgrammingToFirmware()
        {
            this.ProgramOnlyFirmware = true;

            // The assert requires the two restriction flags to differ, so only one of the two
            // Restrict calls may be made on an instance.
            System.Diagnostics.Trace.Assert(!(this.ProgramOnlyFirmware == this.ProgramOnlyConfiguration));
        }

        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            // Non-empty areas stored here take precedence in SetAreas over the areas computed from
            // the s-record.
            this.AreasToErase = areasToErase;
        }

        public override void RestrictProgrammingToConfiguration()
        {
            this.ProgramOnlyConfiguration = true;

            System.Diagnostics.Trace.Assert(!(this.ProgramOnlyFirmware == this.ProgramOnlyConfiguration));
        }
    }
}
