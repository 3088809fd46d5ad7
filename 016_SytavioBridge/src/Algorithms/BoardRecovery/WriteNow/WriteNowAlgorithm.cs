#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sytavio.Bridge.Algorithms.BoardRecovery;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

#endregion

namespace Sytavio.Bridge.Algorithms.BoardRecovery.WriteNow
{
    /// <summary>
    /// Programming algorithm for ovens for Feeder too.
    /// </summary>
    public class WriteNowAlgorithm : AbstractAlgorithm
    {
        /// <summary>
        /// Communication protocol.
        /// </summary>
        protected WriteNowProtocol Protocol;

        /// <summary>
        /// Actual memory regions defined in firmware.
        /// </summary>
        protected DataRegions ActualMemoryRegions;

        /// <summary>
        /// Actual external flash memory regions defined in firmware.
        /// </summary>
        protected DataRegions ActualExternalFlashMemoryRegions;

        /// <summary>
        /// FLASH built from the files.
        /// </summary>
        protected ISRecord FLASHData;

        protected int mcu_count;
        protected int mcu_index;

        /// <summary>
        /// Gets or sets the hardware identifier.
        /// This is found using the firmware s-record.
        /// </summary>
        private HardwareId HardwareId { get; set; }

        /// <summary>
        /// Gets or sets the McuProgAlg containing programming settings based on RNSS_B algorithm.
        /// </summary>
        private McuProgrammingAlgorithms.RNSS_B r8c01 { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteNowAlgorithm"/> class.
        /// </summary>
        /// <param name="communicationProtocol">Communication protocol to be used.</param>
        /// <param name="settings">McuProgrammingAlgorithms.RNSS_B containing programming settings for a particular mcu.</param>
        /// <param name="sdfFactory">Service Data File.</param>
        /// <param name="mcu_index">Index of the current mcu.</param>
        /// <param name="mcu_count">Total number of mcus.</param>
        public WriteNowAlgorithm(AbstractProtocol communicationProtocol, McuProgrammingAlgorithms.RNSS_B settings, ISDFFactory sdfFactory,int mcu_index, int mcu_count)
            : base(sdfFactory)
        {
            // Check the communication protocol.
            ThrowIf(communicationProtocol == null || !(communicationProtocol is WriteNowProtocol), "Bad communication protocol.");
            Protocol = communicationProtocol as WriteNowProtocol;
            ActualMemoryRegions = new DataRegions();
            r8c01 = settings; // for checking for the right idcode.
            this.mcu_index = mcu_index;
            this.mcu_count = mcu_count;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
        }

        /// <inheritdoc />
        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
        {
            // Check the SDF file.
            if (initialSDF == null)
            {
                throw new BridgeException(SelRecord, "Bad SDF object reference.");
            }

            // Get a new record.
            SelRecord = null;
            // Only the first row of the data table is used; any further rows are ignored.
            foreach (BridgeDataSet.BridgeDataTableRow record in ds.BridgeDataTable)
            {
                SelRecord = record;
                break;
            }

            if (SelRecord == null)
            {
                throw new BridgeException(SelRecord, "Cannot find a valid record in the dataset.");
            }
            
            // A missing record stops the process before any file is loaded.
            LoadRecord();
        }

        /// <summary>
        /// Loads every record so that any record with bad files fails up front.
        /// </summary>
        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            if (initialSDF == null)
            {
                throw new BridgeException(SelRecord, "Bad SDF object reference.");
            }

            foreach (BridgeDataSet.BridgeDataTableRow record in ds.BridgeDataTable)
            {
                SelRecord = record;
                LoadRecord();
            }

            // Make sure that the selected record does not persist from now on.
            SelRecord = null;
        }

        /// <inheritdoc />
        protected override void QuickConfigurationCheck()
        {
            throw new BridgeException(SelRecord, "Cannot perform a quick configuration check in this algorithm.");
        }

        /// <inheritdoc />
        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <inheritdoc />
        public override void RestrictProgrammingToFirmware()
        {
            throw new NotImplementedException("Programming only firmware is a functionality that is not supported on this platform.");
        }

        /// <inheritdoc />
        public override void RestrictProgrammingToConfiguration()
        {
            throw new NotImplementedException("Programming only configuration is a functionality that is not supported on this platform.");
        }

        /// <inheritdoc />
        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            AbstractProtocol.GetMillisecondCount();

            try
            {
                // Set the project.
                Protocol.SendFileToProgram(FLASHData);
                // ExtractProject is keyed on the device name that LoadRecord stored from the
                // firmware analysis. This call therefore depends on RecordSelection having run
                // first.
                string wnproject = Protocol.ExtractProject(r8c01.Settings.DeviceName);
                Protocol.SetFileInOutProject(wnproject);
                // The project is switched to verify-only mode before it is executed, so this path
                // reads and compares without writing.
                Protocol.SetVerifyOnly(wnproject);
                verifyTime = this.ExecuteMcuProject(wnproject);

                // External flash
                if (HardwareId == HardwareId.VU1)
                {
                    // Set the project.
                    Protocol.SendFileToProgram(CCFFile);
                    // The external flash project is always built for the M25P80 device, whatever
                    // mcu was detected.
                    wnproject = Protocol.ExtractProject(Device.M25P80);
                    Protocol.SetFileInOutProject(wnproject);
                    Protocol.SetVerifyOnly(wnproject);

                    // Send the project. 
                    Protocol.SendProject(wnproject);

                    // Execute...
                    int startTime = AbstractProtocol.GetMillisecondCount();
                    // The external flash does not go through the ID code loop; it is executed once
                    // with a single attempt.
                    Protocol.ExecuteProject(wnproject);

                    // Add the extra verify time.
                    verifyTime += AbstractProtocol.GetMillisecondCount() - startTime;
                }
            }
            finally
            {
                // Delete the generated project.
                Protocol.CleanFile();

                // Close the connection.
                Protocol.Close();
            }
        }

        /// <summary>
        /// Executes the project.
        /// </summary>
        /// <param name="wnproject">The wnproject.</param>
        /// <returns>Returns the execution time.</returns>
        private int ExecuteMcuProject(string wnproject)
        {
            int verifyTime = 0;
            int priorityParamsIndex = 0;
            int execTime;

            // The ID codes are tried in the order given in the settings, and the loop stops at the
            // first one that executes without error. Only an "ID code error" moves on to the next
            // code, and only while another code is left. Any other failure, or an ID code error on
            // the last code, ends the attempt.
            foreach (string idCode in r8c01.Settings.PossibleIDCodes)
            {
                try
                {
                    // Modify the project file.
                    Protocol.Open();
                    // The ID code is written into the project file itself, so the project has to
                    // be re-sent after every change of code.
                    Protocol.SetIdcode(wnproject, idCode);

                    // Send the project. 
                    Protocol.SendProject(wnproject);

                    // Execute...
                    execTime = AbstractProtocol.GetMillisecondCount();
                    Protocol.ExecuteProject(wnproject);

                    // Deduce verification time.
                    verifyTime = AbstractProtocol.GetMillisecondCount() - execTime;
                }
                catch (Exception ex)
                {
                    // This match is on the text of the exception message, so a change to the
                    // protocol's error wording would turn a retry into a hard failure.
                    if (ex.Message.Contains("ID code error") && priorityParamsIndex < r8c01.Settings.PossibleIDCodes.Length - 1)
                    {
                        // Setup next programming params.
                        ++priorityParamsIndex;

                        // Close communication.
                        Protocol.Close();
                    }
                    else
                    {
                        // Still cannot program.
                        throw new Exception(ex.Message);
                    }

                    // try the next idcode...
                    continue;
                }

                // No error
                break;
            }

            // Only the time of the successful attempt is returned. Failed attempts with other ID
            // codes are not counted.
            return verifyTime;
        }

        /// <inheritdoc />
        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // Check if it is possible.
            if (!IsSupportedByWriteNow(r8c01.Settings.DeviceName))
            {
                throw new BridgeException(SelRecord, "It is not possible to use WriteNow for programming this board. Please, choose a different programming device.");
            }

            // Initializations.
            int startTime = AbstractProtocol.GetMillisecondCount();
            int endTime;

            try
            {
                // Set the project.
                Protocol.SendFileToProgram(FLASHData);
                string wnproject = Protocol.ExtractProject(r8c01.Settings.DeviceName);
                Protocol.SetFileInOutProject(wnproject);

                // The time returned by the ID code loop is used as the write time for the mcu
                // flash.
                writeTime = ExecuteMcuProject(wnproject);

                // External flash.
                if (HardwareId == HardwareId.VU1)
                {
                    // Set the project.
                    Protocol.SendFileToProgram(CCFFile);
                    wnproject = Protocol.ExtractProject(Device.M25P80);
                    Protocol.SetFileInOutProject(wnproject);

                    // Send the project. 
                    Protocol.SendProject(wnproject);

                    // Write the firmware.
                    endTime = AbstractProtocol.GetMillisecondCount();
                    Protocol.ExecuteProject(wnproject);

                    // Add to write time.
                    writeTime += AbstractProtocol.GetMillisecondCount() - endTime;
                }
            }
            finally
            {
                // Delete the generated project.
                Protocol.CleanFile();

                // Close the connection.
                Protocol.Close();
            }

            // The whole time.
            progrTime = AbstractProtocol.GetMillisecondCount() - startTime;
        }

        /// <inheritdoc />
        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // Initializations.
            int startTime = AbstractProtocol.GetMillisecondCount();

            // Check if it is possible.
            if (!IsSupportedByWriteNow(r8c01.Settings.DeviceName))
            {
                throw new BridgeException(SelRecord, "It is not possible to use WriteNow for programming this board. Please, choose a different programming device.");
            }

            // Go...
            AdditionalConfigurationCheck(ref extraVerifyTime);

            // The whole time.
            totalVerifyTime = AbstractProtocol.GetMillisecondCount() - startTime;
        }

        /// <summary>
        /// Helper to get reusable code.
        /// </summary>
        /// <returns>Firmware s-record.</returns>
        private SimpleSRecord GetFirmware()
        {
            int L = HexFileList.Count;
            if (mcu_index < L)
            {
                // Files are taken from the end of the list, so the first mcu gets the last file.
                // With three files, mcu_index 0 reads HexFileList[2] and mcu_index 2 reads
                // HexFileList[0].
                Trace.Assert(mcu_index < mcu_count); // or something is really wrong: meddling with the files.
                return HexFileList[L - mcu_index - 1];
            }
            else
            {
                Trace.WriteLine("Getting Firmware s-record but the correspondent list has no file for the current mcu_index. Yielding empty s-record... ");
                // An empty s-record is returned instead of throwing when there are fewer files
                // than mcus. The firmware checks that follow then decide whether it is acceptable.
                return new SimpleSRecord(); // to avoid errors when the actual count is less than mcu_count and mcu_index is already too big.
            }
        }

        /// <summary>
        /// Load the record information.
        /// </summary>
        private void LoadRecord()
        {
            // Loads the record, firmware, bmfile
            LoadRecord(true);

            // Get the application data from SDF file.
            CheckSDFInformation();

            // Read the firmware file.
            HexFile = GetFirmware();
            // The firmware has to be assigned before the mcu can be retrieved, because the
            // retriever reads HexFile.
            CheckFirmwareInformation();

            // Read the basic configuration file.
            CheckBMInformation();

            // Get the mcu name.
            FoodPreparationBoardReport fbr = FoodPreparationMcuRetriever.ProcessFirmwareForRenesasMcu(HexFile, MCFFile, CCFFile, SelRecord, ActualMemoryRegions);

            // Check if all set...
            if (fbr.HardwareId == HardwareId.UNKNOWN)
            {
                // SelRecord is cleared before throwing, so a failed load never leaves a
                // half-checked record selected.
                SelRecord = null;
                throw new BridgeException(SelRecord, "Impossible to recognize the mcu on the base of firmware.");
            }

            if (fbr.FlashData == null)
            {
                SelRecord = null;
                throw new BridgeException(SelRecord, "Error merging support files.");
            }

            // NOT_DEFINED here means that some data file falls outside the allowed memory regions.
            // It is distinct from the case where the hardware id could not be recognized.
            if (fbr.Mcu == Device.NOT_DEFINED)
            {
                throw new BridgeException(SelRecord, "There is at least one data file that specifies a memory location that is outside the allowed memory regions.");
            }

            // This overwrites the device name in the shared RNSS_B settings, and every later step
            // reads it from there.
            r8c01.Settings.DeviceName = fbr.Mcu;
            FLASHData = fbr.FlashData;
            HardwareId = fbr.HardwareId;

            // External flash.
            ActualExternalFlashMemoryRegions = new DataRegions();

            if (HardwareId == HardwareId.VU1)
            {
                // The external flash regions are filled from the CCF file only for VU1. For any
                // other board they stay empty.
                fbr = FoodPreparationMcuRetriever.ProcessFirmwareForExtrenalFlash(CCFFile, SelRecord, ActualExternalFlashMemoryRegions);
                if (fbr.FlashData == null)
                {
                    SelRecord = null;
                    throw new BridgeException(SelRecord, "Error merging support files.");
                }
            }
        }

        /// <summary>
        /// Checks the SDF information.
        /// </summary>
        private void CheckSDFInformation()
        {
            // Exactly one interface is required; the checks below index Interfaces[0] and Maps[0]
            // directly.
            ThrowIf(ServiceDataFile.Interfaces.Count != 1, "Bad number of interfaces in the Programming Information File.");
            ThrowIf(ServiceDataFile.Interfaces[0].CustomSettings == null, "Mit.Algorithm options not available in the SDF data.");
            ThrowIf(!ServiceDataFile.Interfaces[0].bBigEndian, "Big-endian flag not set in the Programming Information File.");
            ThrowIf(ServiceDataFile.Maps.Count < 0 || ServiceDataFile.Maps.Count > 2, "Bad number of maps in the Programming Information File.");
            ThrowIf(!ServiceDataFile.Maps[0].bProgramMode || !ServiceDataFile.Maps[0].bPageMode, "Bad flag values for the internal memory bank in the Programming Information File.");
            // A second map is optional, but when it is present it must carry the same program and
            // page mode flags as the first map.
            ThrowIf(ServiceDataFile.Maps.Count == 2 && (!ServiceDataFile.Maps[1].bProgramMode || !ServiceDataFile.Maps[1].bPageMode), "Bad flag values for the internal memory bank in the Programming Information File.");
        }

        /// <summary>
        /// Checks the firmware information.
        /// </summary>
        private void CheckFirmwareInformation()
        {
            ThrowIf(HexFile.MemoryBank != 0, "Bad memory bank in the Firmware File.");
            // The S0 header of the firmware must be exactly 35 long.
            ThrowIf(HexFile.FirstModule.Length != 35, "Invalid S0 record length in the Firmware File.");
        }

        /// <summary>
        /// Checks the base mcu configuration information.
        /// </summary>
        private void CheckBMInformation()
        {
            ThrowIf(MCFFile.MemoryLocations > 0 && MCFFile.MemoryBank != 1, "Bad memory bank in the Configuration File.");
            // An empty configuration file passes these checks. When the file has locations, their
            // count must equal ProgramEntry.
            ThrowIf(MCFFile.MemoryLocations > 0 && MCFFile.MemoryLocations != MCFFile.ProgramEntry, "Bad number of data records in the Basic Configuration File.");
        }

        /// <summary>
        /// Throws if a condition is met.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="message">The message.</param>
        /// <exception cref="BridgeException">Limit exception.</exception>
        private void ThrowIf(bool condition, string message)
        {
            if (condition)
            {
                // Every validation failure clears the selected record before throwing.
                SelRecord = null;
                throw new BridgeException(SelRecord, message);
            }
        }

        /// <summary>
        /// Checks whether the given device is supported by the WriteNow algorithm.
        /// </summary>
        /// <param name="device">The device to be checked.</param>
        /// <returns>True if WriteNow algorithm supports it, false otherwise.</returns>
        internal static bool IsSupportedByWriteNow(Device device)
        {
            // NOT_DEFINED is the only device excluded, so any mcu the firmware resolves to is
            // accepted.
            List<Device> negList = new List<Device>(){Device.NOT_DEFINED};

            return !negList.Contains(device);
        }
    }
}
