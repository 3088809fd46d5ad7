using System;
using System.Globalization;
using System.Threading;

using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Utilities;
using Sytavio.Bridge.ServiceData;
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.SRec;
using PIFMemMap = Sytavio.Bridge.ServiceData.SDFManager.PIFMemMap;

namespace Sytavio.Bridge.Algorithms.Legacy
{
    /// <summary>
    /// Programming class for ERF2001x and ERF2500.
    /// </summary>
    public class ERF2500Algorithm : AbstractAlgorithm
    {
        #region Constants

        // DAAS command codes
        private const byte DAASCC_INFO_BLK_PTR   = 0xF0;
        private const byte DAASCC_REBUILD_PRF    = 0xF1;
        private const byte DAASCC_CHG_MACS_ADDRESS       = 0xF2;
        private const byte DAASCC_GET_MACS_ADDRESS       = 0xF3;

        // Taken from SettingData.cs in DaasManager code.
        private const int DELAY_AFTER_RESET = 0;

        // This is not related to any per-SDF parameter.  RebuildAfterProgram just times
        // the anticipated delay experienced by board in regenerating its PRF.  The DaasManager
        // protocol determines this delay on a per-board basis by using the baud rate construct
        // -- finding the last baud rate that the board responds to and has a timeout value to
        // go along with it.  This value is to be hard-coded.  One of these numbers come from
        // this last Freescale-related piece of documentation:
        // CHECK_BOARD_NOT_SENDING_PRF_SPEC_SPEED_NO_YIELD_VALUES_DO_NOT_TOUCH
        // Set at 0 to remove DAAS dependance on overriden fw behaviour
        private const ushort WAIT_AFTER_PRF_REBL_ERF500L = 0;
        private const ushort WAIT_ON_CONN_ATTEMPTS = 100;
        private const ushort MAX_CONN_ATTEMPTS = 20;

        /// <summary>
        /// DAAS maximum command size.
        /// </summary>
        private const ushort DAAS_COMMAND_BUFFER_SIZE = 100;

        private const uint MAX_BR_VER       = 115200;
        private const uint MAX_STORAGE_SPACE_ADDR = 0xFFFF;
        private const ushort MIN_PARAMETERS_SIZE = 4;

        // Addtitional constant(s)
        private const int FW_NAME0_LEN      = 8;  // length of firmware name in file for S0 start record
        private const int FW_NAME1_LEN      = 8;  // length of firmware name in file for S0 start record

        // Constants used to verify target is ERF500L
        private const uint MIN_COMM_TIMEOUT_ERF500L = 1000; // ms

        #endregion

        #region Private members

        /// <summary>
        /// Protocol object (DAAS) used by this class to issue commands and read their results.
        /// </summary>
        private DaasProtocol Protocol;

        // Block descriptor info
        private uint        ui32StorageSpaceAddress;
        private uint        ui32MaximumStorageSpaceSize;
        private uint        ui32TotalStorageSpaceSize;
        private bool        bERF500L    = false;
        private bool        bstorageSpaceAddressApplied = false;
        private uint        ui32MaxBRForVerify          = MAX_BR_VER;

        #endregion

        /// <summary>
        /// Constructor implementing the ERF2500 configured download algorithm.
        /// </summary>
        /// <param name="CommunicationProtocol">A reference to the protocol object used to
        /// communicate with the target (must be an instance of the DaasProtocol class).</param>
        /// <param name="i32ExtraMemCheckCoverage">Integer that specifies the additonal
        /// coverage macro check to perform after programming.  It should be in the range of
        /// 0 to 100.  If a table is requested but none is available the entire macros area
        /// is checked (100%).</param>
        /// <param name="bAlwaysReplaceFW">A Boolean that indicates if the firmware is being
        /// programmed together with the configuration parameters even if the proper firmware
        /// has been detected in the board.</param>
        /// <param name="bSkipVerify">Boolean flag that indicates if verification is to be skipped after
        /// programming (true) or not (false).</param>
        /// <param name="bTargetIsERF500L">Boolean flag that indicates if target is ERF500L (true)
        /// or not (false).</param>
        /// <param name="sdfFactory">A reference to an SDF factory that can be used by the algorithm
        /// to obtain the SDF manager that will be used for the target board.</param>
        public ERF2500Algorithm(AbstractProtocol CommunicationProtocol,
            int i32ExtraMemCheckCoverage,
            bool bAlwaysReplaceFW,
            bool bSkipVerify,
            bool bTargetIsERF500L,
            ISDFFactory sdfFactory)
            :
            base(sdfFactory)
        {
            // Check that the protocol object is of the correct type and assign it locally
            if (CommunicationProtocol == null ||
                !(CommunicationProtocol is DaasProtocol))
                throw new BridgeException(SelRecord, "Bad communication protocol.");

            this.AlgorithmName = "ERF2001/ERF2500/ERF500L";
            this.Protocol = (DaasProtocol)CommunicationProtocol;
            this.i32ExtraVerifyCoverage = (i32ExtraMemCheckCoverage > 100) ? 100 : i32ExtraMemCheckCoverage;
            this.bReplaceFWAnyway = bAlwaysReplaceFW;
            this.bVerifyAfterProgram = !bSkipVerify;
            this.bProgramIdData = false;
            this.bIdDataProgrammed = false;
            this.bERF500L = bTargetIsERF500L;

            if (this.bERF500L)
            {
                if (this.Protocol.TimeoutMs < MIN_COMM_TIMEOUT_ERF500L)
                    this.Protocol.TimeoutMs = MIN_COMM_TIMEOUT_ERF500L;
            }
        }

        /// <summary>
        /// Check that the service data file (SDF manager object) has the required data.
        /// </summary>
        private void CheckSDFInformation()
        {
            // Code in this file always takes Interfaces[0] and Maps[0], so each list must hold
            // exactly one entry.
            if (this.ServiceDataFile.Interfaces.Count != 1)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad number of interfaces in the Programming Information File.");
            }

            if (this.ServiceDataFile.Maps.Count != 1)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad number of maps in the Programming Information File.");
            }

            // The multi-byte fields read from the board below are assembled most significant byte
            // first.
            if (!this.ServiceDataFile.Interfaces[0].bBigEndian)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Big-endian flag not set in the Programming Information File.");
            }

            // The memory map flags must be set to program in page mode and the page size must
            // not be zero if we are going to program the memory.
            if (!this.ServiceDataFile.Maps[0].bProgramMode || !this.ServiceDataFile.Maps[0].bPageMode)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad flag values for the internal memory bank in the Programming Information File.");
            }

            // The parameters storage area must always be programmed right after the firmware so that
            // we can use mass erase to dispose of the entire firmware storage region when the firmware
            // needs to be updated.  This is only possible since we chose to have no internal flash in
            // our boards.
            if (this.ServiceDataFile.Interfaces[0].ERF2500Options == null)
                throw new BridgeException(this.SelRecord, "ERF2500 options not available in the SDF data.");

            // Things are fine if we made it to here
        }

        /// <summary>
        /// Check that the firmware file (Hex file object) has the required data.
        /// </summary>
        private void CheckFirmwareInformation()
        {
            // Make sure that the firmware is meant for flash memory bank 0
            if (this.HexFile.MemoryBank != 0)
            {
                this.SelRecord = null;
                throw new BridgeException(this.SelRecord, "Bad memory bank in the Firmware File.");
            }

            // Check to make sure that the S0 record is there giving the name of the firmware we
            // need to program.  The S0 record is always at the beginning of the Hex file.
            if (this.HexFile.FirstModule.Length == FW_NAME0_LEN)
            {
                this.ExpectedFirmwareID1AfterProgramming = "";
                this.ExpectedFirmwareIDAfterProgramming = "";
            }
            else
            {
                // We expect FirmwareIDAfterProgramming then "*" then FirmwareID1AfterProgramming
                if (this.HexFile.FirstModule.Length < (FW_NAME0_LEN + 1 + 1))
                {
                    this.SelRecord = null;
                    throw new BridgeException(this.SelRecord, "Bad S0 record length in the Firmware File.");
                }
                String szFirmwareNameSep = this.HexFile.FirstModule.Substring(FW_NAME0_LEN, 1);
                if (szFirmwareNameSep != "*")
                {
                    this.SelRecord = null;
                    throw new BridgeException(this.SelRecord, "Bad firmware name separator in S0 record of Firmware File: " +
                                szFirmwareNameSep);
                }
                // Get the 8-character firmware ID for Core from the S0 record.
                this.ExpectedFirmwareID1AfterProgramming = HexFile.FirstModule.Substring(0, FW_NAME0_LEN);

                // Get the firmware ID define from the S0 record.
                this.ExpectedFirmwareIDAfterProgramming = HexFile.FirstModule.Substring(FW_NAME1_LEN + 1,
                                    HexFile.FirstModule.Length - (FW_NAME1_LEN + 1));
            }

            // Things are fine if we made it to here
        }

        /// <summary>
        /// Get the size of storage content within the storage file as version 1 or 2 is used.
        /// </summary>
        /// <param name="storageFile">object of the parameters file.</param>
        /// <param name="fileIndex">Index (offset) of one storage entity within the parameters file.</param>
        /// <param name="maxIndex">maximum index value of parameters file.</param>
        /// <returns>size of storage space</returns>
        private UInt32 GetStorageSize(SimpleSRecord storageFile, ulong fileIndex, ulong maxIndex)
        {
            // Returns 0 when fewer than MIN_PARAMETERS_SIZE + 3 bytes remain from fileIndex, and
            // CheckParametersInformation treats a 0 size as a bad storage entry. Example: with
            // fileIndex 10 and maxIndex 15, 10 + 4 + 2 = 16 exceeds 15, so 0 is returned.
            UInt32  ui32StorageSpaceSize = 0;

            // don't check anything beyond '0xFF' or empty space area, then 
            // there's no storage with version flag within the passed index position
            if ((fileIndex + MIN_PARAMETERS_SIZE + 2) <= maxIndex)
            {
                // retrieve size of storage entity
                ui32StorageSpaceSize = storageFile.Buffer[fileIndex + 0];
                // The first two bytes of an entry hold its total size, most significant byte
                // first. For example, 0x01 then 0x2C gives 0x012C, which is 300 bytes.
                ui32StorageSpaceSize <<= 8;
                ui32StorageSpaceSize |= storageFile.Buffer[fileIndex + 1];

                // This check must detect if 'version' is the new 'version 2' or not.
                // (Don't check minor version, even if it can be greater than 0). 
                if (storageFile.Buffer[fileIndex + MIN_PARAMETERS_SIZE + 2] == 0)
                {
                    // Check for 'end of a parameter file' as 'FFFF'
                    if ((fileIndex + MIN_PARAMETERS_SIZE + 3) > maxIndex)
                    {
                        // 'version' is zero and thus signals end of parameters file
                        // check failed
                        this.SelRecord = null;
                        throw new BridgeException(this.SelRecord,
                            "Cannot read storage version version in Parameters File (end of file detected).");
                    }

                    // A zero at offset +6 marks a version 2 entry, and then the byte at offset +7
                    // must be exactly 2.
                    if (storageFile.Buffer[fileIndex + MIN_PARAMETERS_SIZE + 3] != 2)
                    {
                        this.SelRecord = null;
                        throw new BridgeException(this.SelRecord,
                            "Bad storage version in Parameters File: " + storageFile.Buffer[fileIndex + MIN_PARAMETERS_SIZE + 3].ToString());
                    }
                    // A version 2 entry must be at least MIN_PARAMETERS_SIZE + 4 = 8 bytes long,
                    // so that it covers the two version bytes at offsets +6 and +7.
                    if (ui32StorageSpaceSize < (MIN_PARAMETERS_SIZE + 4))
                    {
                        // not enough data in version 2 storage entity
                        this.SelRecord = null;

                        throw new BridgeException(this.SelRecord,
                            "Bad size for storage version 2 in Parameters File: " + ui32StorageSpaceSize.ToString() + " bytes.");
                    }
                }
                else
                {
                    // A version 1 entry must be at least MIN_PARAMETERS_SIZE + 3 = 7 bytes long,
                    // so that it covers the byte at offset +6 that was just read.
                    if (ui32StorageSpaceSize < (MIN_PARAMETERS_SIZE + 3))
                    {
                        this.SelRecord = null;

                        throw new BridgeException(this.SelRecord,
                            "Bad size for storage version 1 in Parameters File: " + ui32StorageSpaceSize.ToString() + " bytes.");
                    }
                }
            }

            // The size is used as the step to the next entry, so a nonzero result always moves the
            // caller's index forward.
            return ui32StorageSpaceSize;
        }

        /// <summary>
        /// Check that the parameters file (MCF file object) has the required data.
        /// </summary>
        /// <remarks>Based on UpdateDataFieldValue just storing everything starting at address
        /// 0x0000 in the target. So it calculates the total storage space length needed in the
        /// storage area.</remarks>
        private void CheckParametersInformation()
        {
            ulong   lastIndex = 0;
            UInt32  ui32StorageSpaceSize = 0;

            // Check if we are doing a hardware test.  If we are, some restrictions are relaxed on
            // the parameters file (for example to avoid assuming the proper consumer code has been
            // set or deciding on a parameters storage area address).
            lastIndex = MCFFile.MaxAddress - MCFFile.MinAddress;
            // A hardware test with a single-address parameters file skips every check below. In
            // that case ui32TotalStorageSpaceSize keeps its earlier value and the file range is
            // not trimmed.
            if (!HardwareTest || (MCFFile.MinAddress != MCFFile.MaxAddress))
            {
                // The parameters file cannot have been located in the Hex file.  The hex file is memory bank 0,
                // the parameters file needs to be on memory bank 1.
                if (MCFFile.MemoryBank != 0)
                {
                    this.SelRecord = null;
                    throw new BridgeException(this.SelRecord, "Bad memory bank in the Parameters File.");
                }

                // At least MIN_PARAMETERS_SIZE + 2 bytes are required, so that the first
                // GetStorageSize call can read the version byte.
                if (MCFFile.MaxAddress <= (MCFFile.MinAddress + MIN_PARAMETERS_SIZE))
                {
                    this.SelRecord = null;
                    throw new BridgeException(this.SelRecord, "Bad address boundaries in the Parameters File.");
                }

                // Verify that all bytes have been set in the file.
                for (ulong index = 0; index <= lastIndex; index++)
                {
                    // A zero in FillBuffer means no record set that byte. Every offset from 0 to
                    // lastIndex must be filled, because the entry walk below reads Buffer
                    // directly.
                    if (MCFFile.FillBuffer[index] == 0)
                    {
                        this.SelRecord = null;
                        throw new BridgeException(this.SelRecord, "Data hole detected in the Parameters File at offset: ." +
                            index.ToString());
                    }
                }

                // Ensure that what is being programmed in the parameters storage area corresponds
                // to the desired file current contents (storage elements the default values are
                // not to be considered).
                // Loop until either end of file '0xFFFF' or ramainder of file is empty are detected;
                // then the remainder of available storage space can be calculated
                Boolean bEndOfFileDetected      = false;
                Boolean bEmptySpaceDetected     = false;
                Boolean bEmptySpaceNotDetectedAfterEOF = false;

                // Walk the storage entries by adding each entry's size to the index. Stop when a
                // size is 0, the index passes the last byte, or the next entry starts with 0xFF.
                lastIndex = 0;
                do
                {
                    ui32StorageSpaceSize = GetStorageSize(MCFFile, lastIndex, MCFFile.MaxAddress - MCFFile.MinAddress);
                    lastIndex += ui32StorageSpaceSize; // Jump to next storage space within storage file

                    // The bound check comes first so that Buffer is never indexed past the last
                    // byte. A 0xFF where the next entry's size would start is taken as
                    // unprogrammed space.
                    if ((lastIndex <= (MCFFile.MaxAddress - MCFFile.MinAddress)) && (MCFFile.Buffer[lastIndex] == 0xFF)) // Deafult value in EEPROM
                    {
                        bEmptySpaceDetected = true;
                    }

                    // Landing exactly one past the last byte means the entries fill the file with
                    // no slack, and that also counts as a clean end.
                    if (lastIndex == ((MCFFile.MaxAddress - MCFFile.MinAddress) + 1))
                    {
                        bEmptySpaceNotDetectedAfterEOF = true;
                    }
                }
                while ((ui32StorageSpaceSize != 0) && (lastIndex <= (MCFFile.MaxAddress - MCFFile.MinAddress)) && !bEmptySpaceDetected);

                // This fails when an entry was too short to read, or when the walk overshot the
                // end of the file without hitting 0xFF or ending exactly on it. For example, with
                // 100 bytes and entries of 60 and 50, the index reaches 110 and this throws.
                if ((ui32StorageSpaceSize == 0) || (!bEmptySpaceDetected && !bEmptySpaceNotDetectedAfterEOF))
                {
                    this.SelRecord = null;
                    throw new BridgeException(this.SelRecord, "The Parameters File contains one bad storage at offset: ." +
                        (lastIndex - ui32StorageSpaceSize).ToString());
                }

                // Update state of Parameters File to End of the storage file content
                // no necessarity to check beyond
                lastIndex = this.ui32TotalStorageSpaceSize = (UInt32)lastIndex;
                // Mark every byte after the last entry as unused, so only the real entries are
                // written and verified. For example, with a minimum address of 0x0000 and a total
                // of 0x40, the range from 0x0040 to MaxAddress is excluded.
                MCFFile.ChangeRangeState(MCFFile.MinAddress + (UInt32)lastIndex, MCFFile.MaxAddress, false);
            }

            // Things are fine if we made it to here
        }

        /// <summary>
        /// Method used to load and check all the records of the current dataset and selected sdf file.
        /// </summary>
        private void LoadRecord()
        {
            // The base load must come first, because the checks below read ServiceDataFile,
            // HexFile and MCFFile.
            LoadRecord(false);

            // Check the service data, the firmware and the parameters
            this.CheckSDFInformation();
            this.CheckFirmwareInformation();
            // The parameters are checked before this code reads ERF2500Options, and
            // CheckSDFInformation has already made sure that options object exists.
            this.CheckParametersInformation();

            // ERF2500/ERF2001/ERF500L; Overide firmwareId when generic target is detected.
            if (ExpectedFirmwareIDAfterProgramming.Length == 0)
            {
                // If the firmware to program does not specify what the firmware ID to compare after
                // programming should be, use what is in the SDF.
                if (this.ServiceDataFile.Interfaces[0].ERF2500Options.FirmwareID.Length == 0)
                {
                    // Not defined in either the HEX file or the SDF.
                    this.SelRecord = null;
                    throw new BridgeException(SelRecord, "Undefined FirmwareID entry in the Programming Information File.");
                }
                // An ID from the S0 record takes priority, and the SDF value is used only when the
                // firmware file gives none.
                this.ExpectedFirmwareIDAfterProgramming = this.ServiceDataFile.Interfaces[0].ERF2500Options.FirmwareID;
            }

            // Verification speed is capped at MAX_BR_VER. For example, a maximum of 230400 gives
            // 115200, and a maximum of 57600 stays 57600.
            this.ui32MaxBRForVerify = (MaximumCommunicationSpeed >= MAX_BR_VER) ? MAX_BR_VER : MaximumCommunicationSpeed; 
        }

        /// <summary>
        /// Verify that there is no overlap between the firmware and the parameters storage area locations.
        /// </summary>
        private void VerifyThatThereIsNoMemoryOverlap()
        {
            // Verify that the map validation value is actually the one set in the 
            // firmware.
            UInt32  checkValueOffset = 0;
            // Any firmware byte that falls inside the parameters range must already hold the map's
            // CheckValue. Bytes with a zero FillBuffer entry, meaning they are not in the file,
            // are ignored.
            UInt32  checkValue = DetectIfDefinedActualMapCheckValue(HexFile.MinAddress, HexFile.MaxAddress - HexFile.MinAddress + 1);
            for (UInt32 index = MCFFile.MinAddress; index <= MCFFile.MaxAddress; index++)
            {
                if ((index >= HexFile.MinAddress) && (index <= HexFile.MaxAddress))
                {
                    // The range check above keeps this offset inside the firmware buffer.
                    checkValueOffset = index - HexFile.MinAddress;
                    if (this.HexFile.FillBuffer[checkValueOffset] != 0 && this.HexFile.Buffer[checkValueOffset] != checkValue)
                    {
                        SelRecord = null;
                        String szError = String.Format(
                            CultureInfo.CurrentCulture,
                            "Parameters location in firmware file not set to 0x{0:X2} as expected from CheckValue param.",
                            checkValue) + 
                            Environment.NewLine + 
                            "Offending Memory Location: " +
                            index.ToString("X4") + "H in Memory Bank 0.";
                        throw new BridgeException(SelRecord, szError);
                    }
                }
            }
        }

        /// <summary>
        /// Detect map CheckValue from firmware values
        /// </summary>
        /// <param name="minAddress">Start location</param>
        /// <param name="size">Size of memmap</param>
        /// <returns>Return CheckValue, throws exception is undefined.</returns>
        private UInt32 DetectIfDefinedActualMapCheckValue(UInt32 minAddress, UInt32 size)
        {
            UInt32  mapCheckValue = 0;
            bool bMapFound = false;

            foreach( PIFMemMap map in ServiceDataFile.Maps)
            {
                // The first map that fully contains the range from minAddress to minAddress + size
                // wins. For example, a map at 0x8000 of size 0x8000 covers a request for 0x9000
                // with size 0x100.
                if(map.ui32BaseAddress <= minAddress &&
                    (map.ui32BaseAddress + map.ui32Size) >= (minAddress + size))
                {
                    mapCheckValue = map.ui16CheckValue;
                    bMapFound = true;
                    break;
                }
            }
            // This exception carries no selected record, unlike the other throws in this class.
            if (!bMapFound)
            {
                // Bail if we don't have a matching map
                throw new BridgeException(String.Format(
                                            CultureInfo.CurrentCulture,
                                            "Mismatching between memory maps definitions and actual address range [0x{0:X4}, 0x{1:X4}].",
                                            minAddress,
                                            minAddress + size
                                            ));
            }

            return mapCheckValue;
        }

        /// <summary>
        /// Reads the attributes of the firmware storage space from the content of the
        /// description block version 1.
        /// </summary>
        /// <param name="descriptorBlockAddress">The address location where the description
        /// block has been located.</param>
        /// <param name="storageSpaceAddress">An output variable where the parameters
        /// storage area address is to be stored.</param>
        /// <param name="storageSpaceSize">An output variable where the parameters
        /// storage area size is to be stored.</param>
        private void GetStorageSpaceAttributesFromDecriptorBlock1(UInt32 descriptorBlockAddress, out UInt32 storageSpaceAddress,
            out UInt32 storageSpaceSize)
        {
            bool bINF_BLK_BASE_ADDR_found = false;
            bool bINF_BLK_BASE_LEN_found = false;
            bool bPRF_ERF2500_BASE_PAGE_found = false;
            bool bPRF_ERF2500_SIZE_found = false;
            byte ui16InfBlockBaseAddressMSB = 0;
            byte ui16InfBlockBaseAddressLSB = 0;
            byte ui16InfBlockSizeMSB = 0;
            byte ui16InfBlockSizeLSB = 0;

            UInt16 ui16AttributeTag = 0;
            byte[] dataBuffer = new byte[DAAS_COMMAND_BUFFER_SIZE];
            ProtocolResult protocolResult;

            storageSpaceAddress = storageSpaceSize = 0;

            // The scan stops when all four tags have been seen, when tag 0xFFE0 is read, or when
            // the address passes 0xFFFD, which is the last address where a 3-byte read still fits
            // in 16 bits.
            while ((!bINF_BLK_BASE_ADDR_found || !bINF_BLK_BASE_LEN_found ||
                !bPRF_ERF2500_BASE_PAGE_found || !bPRF_ERF2500_SIZE_found) &&
                (ui16AttributeTag != 0xFFE0) && (descriptorBlockAddress <= 0xFFFD))
            {
                // read Tag1 with a size of three-bytes (Tag1 = 2 bytes + Data = 1 bytes)
                protocolResult = Protocol.ReadWithAttempts(descriptorBlockAddress, 3, ref dataBuffer, 0);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
                // start address of next tag -> Tag2
                descriptorBlockAddress += 3;
                // Each version 1 entry is a 2-byte tag, most significant byte first, followed by
                // one data byte. Unknown tags are skipped 3 bytes at a time.
                ui16AttributeTag  =  dataBuffer[0];
                ui16AttributeTag <<= 8;
                ui16AttributeTag |=  dataBuffer[1];

                // Check for register symbol in tag
                if (ui16AttributeTag == 0x7F00)
                {
                    // Tags 0x7F00 and 0x7F01 give the high and low bytes of the storage address.
                    // Tags 0x7F02 and 0x7F03 give the high and low bytes of its size.
                    bINF_BLK_BASE_ADDR_found = true;
                    ui16InfBlockBaseAddressMSB = dataBuffer[2];
                }
                else if (ui16AttributeTag == 0x7F01)
                {
                    bINF_BLK_BASE_LEN_found = true;
                    ui16InfBlockBaseAddressLSB = dataBuffer[2];
                }
                else if (ui16AttributeTag == 0x7F02)
                {
                    bPRF_ERF2500_BASE_PAGE_found = true;
                    ui16InfBlockSizeMSB = dataBuffer[2];
                }
                else if (ui16AttributeTag == 0x7F03)
                {
                    bPRF_ERF2500_SIZE_found = true;
                    ui16InfBlockSizeLSB = dataBuffer[2];
                }
            }

            if (!bINF_BLK_BASE_ADDR_found || !bINF_BLK_BASE_LEN_found ||
                !bPRF_ERF2500_BASE_PAGE_found || !bPRF_ERF2500_SIZE_found)
            {
                throw new BridgeException(SelRecord, "At least one storage space description tag is missing from the description block version 1.");
            }

            // Build-up storage space address out of INF_BLK_BASE_ADDR (2 bytes)
            storageSpaceAddress = ui16InfBlockBaseAddressMSB;
            // For example, tags 0x7F00 with 0x1C and 0x7F01 with 0x00 give the address 0x1C00.
            storageSpaceAddress = storageSpaceAddress << 8;
            storageSpaceAddress = storageSpaceAddress | ui16InfBlockBaseAddressLSB;
              
            // Build-up storage space size out of INF_BLK_BASE_ADDR (2 bytes)
            storageSpaceSize = ui16InfBlockSizeMSB;
            storageSpaceSize = storageSpaceSize << 8;
            storageSpaceSize = storageSpaceSize | ui16InfBlockSizeLSB;
        }

        /// <summary>
        /// Reads the attributes of the firmware storage space and the flash page size and the tag map starting address from the content of the 
        /// description block version 2.
        /// </summary>
        /// <param name="descriptorBlockAddress">The address location where the description
        /// block has been located.</param>
        /// <param name="storageSpaceAddress">An output variable where the parameters
        /// storage area address is to be stored.</param>
        /// <param name="storageSpaceSize">An output variable where the parameters
        /// storage area size is to be stored.</param>
        private void GetStorageSpaceAttributesFromDecriptorBlock2(UInt32 descriptorBlockAddress, out UInt32 storageSpaceAddress,
            out UInt32 storageSpaceSize, OptionalData<UInt32> flashPageSize,
            OptionalData<UInt32> tagMapStartingAddress)
        {
            bool bINF_BLK_BASE_ADDR_found = false;
            bool bINF_BLK_BASE_LEN_found = false;
            bool bPageSize_found = false;
            bool bTagMapStartingAddress_found = false;

            UInt16 ui16AttributeTag = 0;
            byte[] dataBuffer = new byte[DAAS_COMMAND_BUFFER_SIZE];
            UInt16 ui16AttributeSize = 0;
            ProtocolResult protocolResult;
            UInt32 remainingInfoValue = 0;

            storageSpaceAddress = storageSpaceSize = 0;

            // skip the two-byte descriptor block version.
            descriptorBlockAddress += 2;

            // If flashPageSize and tagMapStartingAddress are null, we don't care why we find 
            // these keys.  If they are non-null, we are asking to validate that they are in the firmware.
            if (flashPageSize == null)
                bPageSize_found = true;
            if (tagMapStartingAddress == null)
                bTagMapStartingAddress_found = true;

            while ((!bINF_BLK_BASE_ADDR_found || !bINF_BLK_BASE_LEN_found ||
                !bPageSize_found || !bTagMapStartingAddress_found) &&
                (descriptorBlockAddress <= 0xFFFE))
            {
                // read at least the key and the length of the value that follows (2 bytes)
                protocolResult = Protocol.ReadWithAttempts(descriptorBlockAddress, 2, ref dataBuffer, 0);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord,AbstractProtocol.GetErrorString(protocolResult));

                // Each version 2 entry is a one-byte key, a one-byte length, and then that many
                // value bytes.
                ui16AttributeTag = dataBuffer[0];
                ui16AttributeSize = dataBuffer[1];

                // start processing the value referred to by the key
                descriptorBlockAddress += 2;

                // Check if the key is 0xFF, in which case we are at the end of the data description block.
                if (ui16AttributeTag == 0xFF || (descriptorBlockAddress > (0xFFFF - ui16AttributeSize + 1)))
                    break;

                // The value is expected to be either one byte or two bytes.
                if ((ui16AttributeSize != 1) && (ui16AttributeSize != 2))
                {
                    throw new BridgeException(SelRecord, "Invalid length for storage space address key in the description block version 2.");
                }

                // Read the value of the key
                protocolResult = Protocol.ReadWithAttempts(descriptorBlockAddress, (ushort)ui16AttributeSize, ref dataBuffer, 0);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

                // Save the value corresponding to the key.
                switch(ui16AttributeSize)
                {
                    // Two-byte values are read most significant byte first. For example, 0x02 then
                    // 0x00 gives 512.
                    case 1:
                        remainingInfoValue = dataBuffer[0];
                        break;
                    case 2:
                        remainingInfoValue = dataBuffer[0];
                        remainingInfoValue <<= 8;
                        remainingInfoValue |= dataBuffer[1];
                        break;
                }
                // Check for register symbol in tag
                switch(ui16AttributeTag)
                {
                    case 0x01:
                        storageSpaceAddress = remainingInfoValue;
                        bINF_BLK_BASE_ADDR_found = true;
                        break;
                    case 0x02:
                        storageSpaceSize = remainingInfoValue;
                        bINF_BLK_BASE_LEN_found = true;
                        break;
                    case 0x06:
                        if (flashPageSize != null)
                        {
                            flashPageSize.IsDefined = true;
                            flashPageSize.Value = remainingInfoValue;
                        }
                        bPageSize_found = true;
                        break;
                    case 0x08:
                        if (tagMapStartingAddress != null)
                        {
                            tagMapStartingAddress.IsDefined = true;
                            tagMapStartingAddress.Value = remainingInfoValue;
                        }
                        bTagMapStartingAddress_found = true;
                        break;
                    case 0x07:
                        // flash guard; don't care.
                        break;
                }

                // Start of next tag
                descriptorBlockAddress += ui16AttributeSize;
            }

            // The address and size keys are always required, and the page size and tag map keys
            // only when the caller passed objects for them.
            if (!bINF_BLK_BASE_ADDR_found || !bINF_BLK_BASE_LEN_found || 
                !bPageSize_found || !bTagMapStartingAddress_found)
            {
                throw new BridgeException(SelRecord, "At least one storage space description key is missing from the description block version 2.");
            }
        }

        /// <summary>
        /// Wrapper type method that will connect to the J-Boot loader of the target board and retry the connection attempt
        /// up to MAX_CONN_ATTEMPTS times until we have succeeded in establishing the desired connection.
        /// </summary>
        /// <param name="baudRate">The baud rate to use while attempting the connection (if zero, the last good one is used).</param>
        /// <param name="firmwareID">[out] A string to receive the firmware ID after
        /// a successful connection was made.</param>
        /// <returns>A value from the ProtocolResult enumerated type to indicate the connection results.</returns>
        private ProtocolResult ConnectWithAttempts(uint baudRate, out string firmwareID)
        {
            ProtocolResult protocolResult = ProtocolResult.NO_CONNECT_ERROR;
            firmwareID = "";

            // Up to MAX_CONN_ATTEMPTS tries are made, with WAIT_ON_CONN_ATTEMPTS ms between them,
            // which adds up to about 20 × 100 ms = 2 s of waiting. The last failing result is
            // returned.
            for (int i = 0; i < MAX_CONN_ATTEMPTS; i++)
            {
                // A baud rate of 0 selects the overload without a rate, which uses the last rate
                // that worked.
                if (baudRate > 0)
                    protocolResult = Protocol.BoardConnect(baudRate, out firmwareID, 0, false);
                else
                    protocolResult = Protocol.BoardConnect(out firmwareID, 0, false);
                if (protocolResult == ProtocolResult.OK)
                    break;
                Thread.Sleep(WAIT_ON_CONN_ATTEMPTS);
            }

            return protocolResult;
        }

        /// <summary>
        /// Wrapper method that will reset the board using the DAAS protocol.
        /// </summary>
        private void BoardReset()
        {
            ProtocolResult protocolResult = Protocol.BoardReset(0);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
        }

        /// <summary>
        /// Get the address location of the firmware storage space description block.
        /// </summary>
        /// <returns>The address location of the storage space description block.</returns>
        private UInt32 GetAddressDescriptionBlock()
        {
            UInt32 descriptorBlockAddress = 0;
            byte[] dataBuffer = new byte[DAAS_COMMAND_BUFFER_SIZE];
            UInt16 resultBytes = 0;

            Func<ProtocolResult> protocolCommandDelegate = delegate()
            { return Protocol.Command(DAASCC_INFO_BLK_PTR, 0, ref dataBuffer, ref resultBytes); };

            ProtocolResult protocolResult = new ProtocolCommandRepeater().Execute(protocolCommandDelegate);

            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // Note that the firmware wants us to ignore the JLD_BLK_PTR resulting value.

            // The INFBLK_PTR should be two-bytes long
            if (resultBytes != 2)
            {
                throw new BridgeException(SelRecord, "Invalid response length for the description block.");
            }

            descriptorBlockAddress  = dataBuffer[0];
            descriptorBlockAddress <<= 8;
            descriptorBlockAddress |= dataBuffer[1];

            return descriptorBlockAddress;
        }


        /// <summary>
        /// Gets information from the firmware storage area description block.  We use this to
        /// locate where we have to store the persistent parameters and determine the maximum
        /// number of bytes that we can store there.
        /// </summary>
        /// <param name="descBlockAddress">The address location where the description
        /// block has been located.</param>
        /// <param name="ui32StorageSpaceAddress">[out] The parameters storage area address
        /// read from the storage area description block.</param>
        /// <param name="ui32MaximumStorageSpaceSize">[out] The parameters storage area
        /// size read from the storage area description block.</param>
        /// <param name="flashPageSize">[out] The optional flash page size. If the optional data is undefined, no flash page size was found in the description
        /// block.</param>
        /// <param name="tagMapStartingAddress">[out] The optional tag map starting size. If the optional data is undefined, 
        /// no tag map starting address was found in the description block.</param>
        private void GetDescriptionBlockInfo(UInt32 descBlockAddress, out UInt32 ui32StorageSpaceAddress,
            out UInt32 ui32MaximumStorageSpaceSize, OptionalData<UInt32> flashPageSize,
            OptionalData<UInt32> tagMapStartingAddress)
        {
            ProtocolResult protocolResult;
            byte[] dataBuffer = new byte[DAAS_COMMAND_BUFFER_SIZE];

            ui32StorageSpaceAddress = ui32MaximumStorageSpaceSize = 0;

            // Read the two bytes at the beginning of the block (it is expected to be of
            // type unsigned word, or 2 bytes long) and distinguish between a description block
            // version 1 <key code='00'... and description block version 2 <key code='8E'...
            protocolResult = Protocol.ReadWithAttempts(descBlockAddress, 2, ref dataBuffer, 0);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // A first byte of 0 means a version 2 block, whose second byte must be 2. Any other
            // first byte is parsed as a version 1 tag list.
            if (dataBuffer[0] == 0)
            {
                if (dataBuffer[1] != 2)
                {
                    throw new BridgeException(SelRecord, "Invalid descriptor block version found: " + dataBuffer[1].ToString());
                }

                this.GetStorageSpaceAttributesFromDecriptorBlock2(descBlockAddress, out ui32StorageSpaceAddress,
                    out ui32MaximumStorageSpaceSize, flashPageSize, tagMapStartingAddress);
            }
            else
            {
                this.GetStorageSpaceAttributesFromDecriptorBlock1(descBlockAddress, out ui32StorageSpaceAddress,
                    out ui32MaximumStorageSpaceSize);
            }

            // Ensure that the prospective parameters storage area address does not overrun the address boundary
            if ((ui32StorageSpaceAddress + (ui32MaximumStorageSpaceSize - 1)) > MAX_STORAGE_SPACE_ADDR)
            {
                throw new BridgeException(SelRecord, "Maximum storage space address beyond memory limits.");
            }
        }

        /// <summary>
        /// Reads the description block to option the allowed storage space area within the target to use.
        /// </summary>
        /// <param name="boardReset">A boolean indicating if a rest command and some delay is required in order
        /// for us to be able to connect to J-Boot.  If it is set to false, we already know that we are connected
        /// to J-Boot.</param>
        private bool GetDescriptionBlock(bool boardReset)
        {
            ProtocolResult protocolResult;
            UInt32 descriptorBlockAddress;
            UInt32 ui32ParametersFileSize;

            if (boardReset)
                BoardReset();

            string CurrentIDString;
            protocolResult = ConnectWithAttempts(ui32MaxBRForVerify, out CurrentIDString);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // We already know that we are connected to J-Boot from the function calling us, so no reason to check
            // if this is not the case.  The initial assumption, however, is that we have the right firmware in the
            // board.  At this point, if the firmware ID found in the board does not match what we need, this is an
            // error.  We could load the firmware, but for DaaS this would mean restarting the algorithm taking it
            // from the beginning.  We can leave it up to the application to force firmware reprogramming if we don't
            // find the proper firmware.  Whatever this means, you can force reprogramming in the UI itself.
            if (ExpectedFirmwareIDAfterProgramming != CurrentIDString)
                throw new BridgeException(SelRecord, "Firmware ID mismatch.");

            // If we are also supposed to consider the secondary firmware ID, check that too.
            if (ExpectedFirmwareID1AfterProgramming.Length > 0)
            {
                ProtocolCommandRepeater commandRepeater = new ProtocolCommandRepeater();
                Func<ProtocolResult> protocolCommandDelegate = delegate()
                { return Protocol.BoardConnect(out CurrentIDString, 1, false); };
                protocolResult = commandRepeater.Execute(protocolCommandDelegate);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
                if (ExpectedFirmwareID1AfterProgramming != CurrentIDString)
                    throw new BridgeException(SelRecord, "Firmware ID 1 mismatch.");
            }

            // The firmware storage area should not be one single contiguous range because we
            // need to leave in-tact the address description area.  So at this point we need
            // to read the storage space address description block that tells us where the
            // firmware storage area is supposed to start and what is the maximum size that we
            // are allowed to use there.
            descriptorBlockAddress = GetAddressDescriptionBlock();

            // Get the attributes of the storage space area that the board allows to be programmed.
            GetDescriptionBlockInfo(descriptorBlockAddress, out ui32StorageSpaceAddress,
                out ui32MaximumStorageSpaceSize, null, null);

            ui32ParametersFileSize = (MCFFile.MaxAddress - MCFFile.MinAddress) + 1;
            // The storage space must be at least one byte larger than the parameters file. For
            // example, a 256-byte file needs a maximum of 257 or more.
            if (ui32MaximumStorageSpaceSize < (ui32ParametersFileSize + 1))
            {
                // Note that as there is nothing in the Hex file for a hardware test, we would be here as well.
                throw new BridgeException(SelRecord, "Not enough storage space for the selected parameters.");
            }

            // Update the MinAddress value for the Programming Data File object.
            MCFFile.MinAddress = ui32StorageSpaceAddress;
            // Verify that the firmware and the parameters locations do not overlap.
            VerifyThatThereIsNoMemoryOverlap();
            // Firmware bytes inside the parameters range are excluded, so writing and verifying
            // the firmware does not touch that range.
            HexFile.ChangeRangeState(MCFFile.MinAddress, MCFFile.MaxAddress, false);

            // Always returns true, and a failure throws instead. Callers use this to set
            // bstorageSpaceAddressApplied so the block is read only once.
            return true;
        }

        #region Implementation of ploymorphic members

        /// <summary>
        /// Gets information from the firmware storage area description block.  We use this to
        /// locate where we have to store the persistent parameters and determine the maximum
        /// number of bytes that we can store there.
        /// </summary>
        /// <param name="storageAddress">[out] The storage space address read from the description
        /// block.</param>
        /// <param name="maximumStorageSpace">[out] The maximum storage space read from the description
        ///  block.</param>
        /// <param name="flashPageSize">[out] The optional flash page size. If the optional data is undefined, no flash page size was found in the description
        /// block.</param>
        /// <param name="tagMapStartingAddress">[out] The optional tag map starting size. If the optional data is undefined, 
        /// no tag map starting address was found in the description block.</param>
        public void GetDescriptionBlockInfo(out UInt32 storageAddress, out UInt32 maximumStorageSpace, 
            OptionalData<UInt32> flashPageSize, OptionalData<UInt32> tagMapStartingAddress)
        {
            // This public overload resets the board first and does not connect or check firmware
            // IDs before it reads the block.
            BoardReset();

            UInt32 descriptorBlockAddress = GetAddressDescriptionBlock();

            GetDescriptionBlockInfo(descriptorBlockAddress, out storageAddress, out maximumStorageSpace,
                flashPageSize, tagMapStartingAddress);
        }

		/// <summary>
		/// This method will erase in page mode from the beginning of the firmware storage space
        /// to the end of this storage space.  This should be followed by a programming operation
        /// and VerifyBoardConfiguration to ensure that all contents are meaningful.
		/// </summary>
		private void StorageSpaceErasing()
        {
            // Compute the first page that needs to be erased and the number of pages involved.
            UInt32 ui32FirstPageToErase = ui32StorageSpaceAddress / ServiceDataFile.Maps[0].ui32PageSize;
            UInt32 ui32NumberToPagesToErase = ui32MaximumStorageSpaceSize / ServiceDataFile.Maps[0].ui32PageSize;

            // Do a few sanity checks before we actually effect the erasing, so that we bail early
            // if the data is incorrect.
            if ((ui32StorageSpaceAddress % ServiceDataFile.Maps[0].ui32PageSize) != 0)
            {
                throw new BridgeException(SelRecord, "The storage space does not begin at the start of a page.");
            }

            // The pages are erased whole, so the storage space must cover an exact number of pages.
            if ((ui32MaximumStorageSpaceSize % ServiceDataFile.Maps[0].ui32PageSize) != 0)
            {
                throw new BridgeException(SelRecord, "The size of the storage space is not a multiple of the page size.");
            }

            // Erase the pages corresponding to the firmware storage space
            for (UInt32 pageNumber = ui32FirstPageToErase; pageNumber < (ui32FirstPageToErase + ui32NumberToPagesToErase); pageNumber++)
            {
                ProtocolResult protocolResult;

                // The page number is cut to 16 bits when it is passed to the protocol.
                protocolResult = Protocol.ErasePageOrSector((ushort)pageNumber, 0);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
            }
        }


        /// <summary>
        /// This method sends a command to the board to have it rebuild its parameters
        /// file record (PRF).  It is necessary to call this after our parameters
        /// are stored in flash memory.
        /// </summary>
        /// <param name="waitTimeAfterCommand">The delay to wait after we sent the
        /// command to rebuild the PRF, so that the board can actually finish the job.</param>
        private void SendPRFRebuildCommand(int waitTimeAfterCommand)
        {
            byte[] dataBuffer = new byte[DAAS_COMMAND_BUFFER_SIZE];
            UInt16 resultBytes = 0;
            ProtocolResult protocolResult;

            Func<ProtocolResult> protocolCommandDelegate = delegate()
            { return Protocol.Command(DAASCC_REBUILD_PRF, 0, ref dataBuffer, ref resultBytes); };

            protocolResult = new ProtocolCommandRepeater().Execute(protocolCommandDelegate);

            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, "Rebuild PRF command error." +
                    Environment.NewLine + protocolResult);

            // The rebuild command must answer with no data bytes.
            if (resultBytes != 0)
            {
                throw new BridgeException(SelRecord, "Invalid response length for the rebuild PRF command.");
            }

            if (waitTimeAfterCommand > 0)
                Thread.Sleep(waitTimeAfterCommand);
        }
		
        /// <summary>
        /// Programs the database for the ERF2001/2500 board (which is in page mode).
        /// </summary>
        private void
        StorageSpaceProgramming(PIFMemMap MemoryMap, ref int storageWriteTime)
        {
            Int32 lastSectionTime = AbstractProtocol.GetMillisecondCount();

            // Initialize the returned values
            int writeTime = 0;      // Set to zero as the WriteMemory method doesn not return time information
            storageWriteTime = 0;   // Set to zero as this will be set after all operations

            // Program the data
            this.Protocol.ProgressDescription = "Programming Storage Space Data...";
            // Parameters are written without a mass erase, relying on the erase done by
            // StorageSpaceErasing.
            ProtocolResult protocolResult = Protocol.WriteMemory(false, MemoryMap, MCFFile,
                0, ref writeTime);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // We have to rebuild the parameters file record -- see ReadPRFData.
            SendPRFRebuildCommand(0);

            if (this.ServiceDataFile.Interfaces[0].ERF2500Options.bMACSAddressDefined)
            {
                byte[] buffer = new byte[100];
                UInt16 bufferLength = 0;

                // The MACS address goes in byte 1 of the buffer, and the command is sent with a
                // length of 1.
                buffer[1] = this.ServiceDataFile.Interfaces[0].ERF2500Options.ui8MACSAddress;
                protocolResult = Protocol.Command(DAASCC_CHG_MACS_ADDRESS, 1, ref buffer, ref bufferLength);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, "Error setting the MACS address.");
                if (bufferLength != 0) throw new BridgeException(SelRecord, "Invalid response length for set MACS address command.");

                // The wait is 0 ms, so this sleep gives no delay.
                Thread.Sleep(WAIT_AFTER_PRF_REBL_ERF500L);

                // When MACS address has been defined OK.
            }
            else
            {
                // Reset the board
                protocolResult = Protocol.BoardReset(0);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
            }

            storageWriteTime = AbstractProtocol.GetMillisecondCount() - lastSectionTime;
        }



		/// <summary>
		/// Method used to program the ERF500L config
		/// </summary>
        private void
        StorageSpaceProgrammingERF500L(PIFMemMap MemoryMap, ref int storageWriteTime)
        {
            Int32 lastSectionTime = AbstractProtocol.GetMillisecondCount();

            // Initialize the returned values
            int writeTime = 0;      // Set to zero as the WriteMemory method doesn not return time information
            storageWriteTime = 0;   // Set to zero as this will be set after all operations

            // We have to rebuild the parameters file record -- see ReadPRFData.
            SendPRFRebuildCommand(0);

            Func<ProtocolResult> protocolCommandDelegate = delegate()
            {
                // Connect with the J-Boot loader causing the parameters storage area address within the target to be
                // updated.  From here, regular storage space programming procedure continues.
                return Protocol.BoardConnect(MaximumCommunicationSpeed, false, true,
                    MemoryMap.ui32BaseAddress, MemoryMap.ui32Size, MemoryMap.ui32PageSize,
                    MemoryMap.ui16PageRows, 0, ui16MassEraseCode, ui16MassEraseDelay, false);
            };

            ProtocolResult protocolResult = new ProtocolCommandRepeater().Execute(protocolCommandDelegate);

            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // Program the data
            this.Protocol.ProgressDescription = "Programming Storage Space Data...";
            // This write uses the erase mode, true, instead of StorageSpaceErasing.
            protocolResult = Protocol.WriteMemory(true, MemoryMap, MCFFile,
                0, ref writeTime);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // Reset the board
            protocolResult = Protocol.BoardReset(0);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            storageWriteTime = AbstractProtocol.GetMillisecondCount() - lastSectionTime;
        }
        #endregion

        #region  Implementation of abstract members

        /// <summary>
        /// Initializes the protocol object, if needed.
        /// </summary>
        public override void Initialize()
        {
            // No need to initialize the DAAS protocol manager.
        }

        /// <summary>
        /// Used to go through every record of a dataset to extract all the record and board codes.
        /// This is used only in verify only mode (when the firmware is not to be programmed) as programming multiple
        /// boards in a row is supported when the algorithm allows this.
        /// </summary>
        /// <param name="ds">A reference to the dataset to verify.</param>
        /// <param name="initialSDF">A reference to the SDF manager to get the ERF2500 info from (used when
        /// both the input data and the service data are available).</param>
        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            // Only the SDF passed in is checked for options. LoadRecord then checks each record's
            // own SDF.
            if (initialSDF == null)
                throw new BridgeException(SelRecord, "Bad SDF object reference.");

            if (initialSDF.Interfaces[0].ERF2500Options == null)
                throw new BridgeException(SelRecord, "ERF2500 options not available in the SDF data.");

            foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
            {
                // Load all the records just to verify
                SelRecord = row;
                this.LoadRecord();
            }

            SelRecord = null;
        }

        /// <summary>
        /// Identify the proper BridgeDataSet record to program to the board, check that it is
        /// compatible with the firmware that is already in the board, and load all the required data.
        /// </summary>
        /// <param name="ds">The dataset to pick the record from.</param>
        /// <param name="initialSDF">Reference to the SDF manager the record will refer to once it has been
        /// determined that we have the right firmware in the board.</param>
        /// <param name="boardCodeToUse">A string that will specify which is the board code to use.  If
        /// this is an empty string the record to use will be determined based on the firmware in the board.</param>
        /// <param name="verifyOnly">Boolean value indicating if we are in verify only mode because the board
        /// already has the firmware set.</param>
        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, 
            bool verifyOnly)
        {
            if (initialSDF == null)
                throw new BridgeException(SelRecord, "Bad reference SDF object.");

            if (initialSDF.Interfaces[0].ERF2500Options == null)
                throw new BridgeException(SelRecord, "ERF2500 options not available in the SDF data.");

            ProtocolResult protocolResult;
            // Start searching for the right record to use.  Start by connecting to J-Boot and getting
            // the firmware ID to find out what firmware we are already using.
            uint[] baudRates = new uint[] { initialSDF.Interfaces[0].ui32DefaultBaudRate,
                                                MaximumCommunicationSpeed, ui32MaxBRForVerify };

            // Define the baud rates to try when connecting to the board.
            Protocol.DefineConnectionTestBaudRates(baudRates);

            // Both firmware IDs are read before any record is picked, and BoardConfiguration
            // compares against them later.
            protocolResult = Protocol.BoardConnect(out this.FirmwareIDBeforeProgramming, 0, false);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
            protocolResult = Protocol.BoardConnect(out this.FirmwareID1BeforeProgramming, 1, false);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            // Scan through the records in the input dataset until we find a match based on the firmware
            // found in the board.  Note that we may have to identify the data for hardware test
            // records which would have already been processed by the algorithm objects that verify
            // the dataset, but have provided no firmware to program with (HardwareTest property is
            // set to TRUE).
            this.SelRecord = null;
            foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
            {
                // If there is a pre-existing board code to match, it will be used together with the firmware ID.
                if ((boardCodeToUse.Length == 0) || (boardCodeToUse == row.BoardCode))
                {
                    // Load all the records to see if we find a match.
                    SelRecord = row;
                    this.LoadRecord();
                    // Check if we have found a match between our hex file and the one specified in the row.
                    // And that is: the FirmwareIDBeforeProgramming and the ExpectedFirmwareIDAfterProgramming found in the 
                    // service data file must at least match for the first two characters, to allow a new development version
                    // to be used.
                    if ((HardwareTest) || !this.CheckHardwareCompatibility ||
                        ((ExpectedFirmwareIDAfterProgramming.Length >= 2) &&
                        (FirmwareIDBeforeProgramming[0] == ExpectedFirmwareIDAfterProgramming[0]) &&
                        (FirmwareIDBeforeProgramming[1] == ExpectedFirmwareIDAfterProgramming[1])))
                        // The >= 2 check in the second bracketted condition prevents the packager from
                        // erroneously including empty firmware that would lead us to always mach the
                        // first record that goes through here which would have the memory banks of zero
                        // length (the algorithm would still work, but would not program nor verify
                        // anything).
                    {
                        break;
                    }

                    // Otherwise, the record we've tactically chosen was not the right one. We go on
                    // and overwrite it by selRecord until we find the good one or until we reach
                    // the end of the file.
                    this.SelRecord = null;
                }
            }

            if (this.SelRecord == null)
            {
                String szErrorMsg = "Cannot find a compatible firmware or board in the input dataset." +
                    Environment.NewLine +
                    "Current firmware is: " + FirmwareIDBeforeProgramming +
                    Environment.NewLine +
                    "The firmware to program is: " + ExpectedFirmwareIDAfterProgramming;

                if (boardCodeToUse.Length > 0)
                    szErrorMsg = szErrorMsg + Environment.NewLine +
                        "Required board code is: " + boardCodeToUse;

                throw new BridgeException(SelRecord, szErrorMsg);
            }
        }

        #region Hardware configuration delegates
        // Method that configures the board by programming the firmware and then the parameters.
        //

        /// <summary>
        /// Method that performs a quick verify at the beginning to determine in a few bytes if the board is
        /// ready to be programmed or is already OK (both in page mode).
        /// </summary>
        protected override void QuickConfigurationCheck()
        {
            ProtocolResult protocolResult;
            string CurrentIDString;

            // Extra verification uses the capped verify rate, and otherwise the last rate that
            // worked is used.
            if (i32ExtraVerifyCoverage > 0)
                protocolResult = ConnectWithAttempts(ui32MaxBRForVerify, out CurrentIDString);
            else
                // Use the last good baud rate.
                protocolResult = ConnectWithAttempts(0, out CurrentIDString);

            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

            if (ExpectedFirmwareIDAfterProgramming == CurrentIDString)
            {
                // Hardware test firmware, with IDs starting "HT" or "HH", skips the parameter
                // checks below.
                if (!HardwareTest || IsProductionFirmware(ExpectedFirmwareIDAfterProgramming))
                {
                    // The FW AND FW ID MATCH.  BUT THAT DOES NOT MEAN THERE IS ANY PARAMETERS IN
                    // THE PARAMETERS STORAGE AREA AND IT CERTAINLY DOES NOT MEAN THAT THERE ARE
                    // VALID PARAMETERS.  WE NEED TO FIRST READ THE DESCRIPTION BLOCK TO DETERMINE
                    // WHERE THE PARAMETERS STORAGE AREA IS SUPPOSED TO BE LOCATED IN ORDER TO MAKE
                    // SURE THAT WE ARE VERIFYING THE CORRECT LOCATIONS (OR THAT WE ARE PROGRAMMING
                    // THEM IF THIS IS THE CASE).
                    if (!bstorageSpaceAddressApplied)
                        bstorageSpaceAddressApplied = GetDescriptionBlock(false);

                    // This is using similar strategy to ERF3000 which uses last byte within storage space
                    // for StorageFile termination. Use get map CheckValue
                    byte[] lastByteInProgrammedSpace = new byte[5];
                    // The byte just after the last parameter entry must equal the map's
                    // CheckValue, which was kept unprogrammed by the range trim in
                    // CheckParametersInformation.
                    UInt32 storageTerminationCharacter = DetectIfDefinedActualMapCheckValue(
                        this.MCFFile.MinAddress + ui32TotalStorageSpaceSize, 1);
                    protocolResult = Protocol.ReadWithAttempts(
                        this.MCFFile.MinAddress + ui32TotalStorageSpaceSize,
                        1, ref lastByteInProgrammedSpace, 0);
                    if (protocolResult != ProtocolResult.OK)
                        throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

                    if (lastByteInProgrammedSpace[0] != storageTerminationCharacter)
                        throw new BridgeException(SelRecord,
                            String.Format(
                                 CultureInfo.CurrentCulture,
                                 "End of storage space does not end with 0x{0:X2} as expected from CheckValue param.",
                                 storageTerminationCharacter));

                    // Check the MACS address only if we needed to select it to program
                    // and the firmware actually supports the command to check (it should).
                    if (this.ServiceDataFile.Interfaces[0].ERF2500Options.bMACSAddressDefined)
                    {
                        byte[] dataBuffer = new byte[DAAS_COMMAND_BUFFER_SIZE];
                        UInt16 resultBytes = 0;

                        protocolResult = Protocol.Command(DAASCC_GET_MACS_ADDRESS, 0, ref dataBuffer, ref resultBytes);
                        // Firmware that does not support the read command skips the MACS check
                        // without failing. Any other error fails.
                        if (protocolResult == ProtocolResult.OK)
                        {
                            if (resultBytes != 1)
                            {
                                throw new BridgeException(SelRecord, "Invalid response length for MACS address information.");
                            }
                            if (this.ServiceDataFile.Interfaces[0].ERF2500Options.ui8MACSAddress != dataBuffer[0])
                            {
                                throw new BridgeException(SelRecord, "MACS address mismatch.");
                            }
                        }
                        else if (protocolResult != ProtocolResult.COMMAND_NOT_SUPPORTED_ERROR)
                        {
                            throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
                        }
                    }
                }
            }
            else
            {
                // In any other case, we need to bail earlier or reprogram the firmware, there is no other alternative
                // at this point.
                throw new BridgeException(SelRecord, "Firmware ID mismatch.");
            }

            // Finally, we need to check the alternative firmware ID if this is required.  It is good to check
            // this at the very end o the QuickConfigurationCheck, just to make sure that we are talking to the
            // firmware we expect to be talking to, as opposed to checking the parameters before that.
            protocolResult = Protocol.BoardConnect(out CurrentIDString, 1, false);
            if (protocolResult != ProtocolResult.OK)
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
            if (ExpectedFirmwareID1AfterProgramming.Length > 0)
            {
                if (ExpectedFirmwareID1AfterProgramming != CurrentIDString)
                {
                    throw new BridgeException(SelRecord, "Firmware ID 1 mismatch.");
                }
            }
            else
                // Retain the FW1 found when connected to the board instead of clearing it out.
                ExpectedFirmwareID1AfterProgramming = CurrentIDString;

        }

        /// <summary>
        /// Method that performs a complete verification of the contents of the board.
        /// </summary>
        /// <param name="verifyTime">[out] Refernce to the variable that receives the verification time.</param>
        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            int firmwareVerifyTime, paramsVerifyTime;
            UInt32 firstAddressWithError = 0;
            firmwareVerifyTime = paramsVerifyTime = 0;

            verifyTime = 0;

            if (i32ExtraVerifyCoverage > 0)
            {
                // Call upon the read mamory method to compare all the data of the board
                // to the target (the memory map is the same for verification and for
                // for programming).
                string szExtraVerifyFailureInfo;
                PIFMemMap memoryMap = ServiceDataFile.Maps[0];

                // First verify the firmware (if the firmware was still used before we started
                // or we've just programmed it).
                if ((FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming) ||
                    (FirmwareID1BeforeProgramming != ExpectedFirmwareID1AfterProgramming) ||
                    bReplaceFWAnyway)
                {
                    if (ServiceDataFile.Interfaces[0].ERF2500Options.ui16SkipCheckSize > 0)
                    {
                        // The skip range is excluded only for this verification and is restored
                        // right after, before a failure is reported, so HexFile keeps its full
                        // range afterwards.
                        HexFile.ChangeRangeState(ServiceDataFile.Interfaces[0].ERF2500Options.ui32SkipCheckAddress,
                            (ServiceDataFile.Interfaces[0].ERF2500Options.ui32SkipCheckAddress +
                            ServiceDataFile.Interfaces[0].ERF2500Options.ui16SkipCheckSize - 1), false);
                    }
                    Protocol.ProgressDescription = "Verifying Firmware...";
                    ProtocolResult protocolResult = Protocol.VerifyFileContents(memoryMap, HexFile, 0, ref firmwareVerifyTime,
                        i32ExtraVerifyCoverage, ref firstAddressWithError);

                    if (ServiceDataFile.Interfaces[0].ERF2500Options.ui16SkipCheckSize > 0)
                    {
                        HexFile.ChangeRangeState(ServiceDataFile.Interfaces[0].ERF2500Options.ui32SkipCheckAddress,
                            (ServiceDataFile.Interfaces[0].ERF2500Options.ui32SkipCheckAddress +
                            ServiceDataFile.Interfaces[0].ERF2500Options.ui16SkipCheckSize - 1), true);
                    }
                    if (protocolResult != ProtocolResult.OK)
                    {
                        szExtraVerifyFailureInfo = AbstractProtocol.GetErrorString(protocolResult);

                        if (protocolResult == ProtocolResult.VERIFY_ERROR)
                            szExtraVerifyFailureInfo += Environment.NewLine + "Offending Memory Location: " +
                            firstAddressWithError.ToString("X4") + "H in Memory Bank 0.";

                        throw new BridgeException(SelRecord, szExtraVerifyFailureInfo);
                    }
                }

                // Second, verify the parameters storage area (the one that matches the one we have in the
                // parameters file).
                Protocol.ProgressDescription = "Verifying Parameters...";
                ProtocolResult paramVerifyProtocolResult = Protocol.VerifyFileContents(memoryMap, this.MCFFile, 0, ref paramsVerifyTime,
                    i32ExtraVerifyCoverage, ref firstAddressWithError);

                // The parameters are always verified when coverage is above 0.
                if (paramVerifyProtocolResult != ProtocolResult.OK)
                {
                    szExtraVerifyFailureInfo = AbstractProtocol.GetErrorString(paramVerifyProtocolResult);

                    if (paramVerifyProtocolResult == ProtocolResult.VERIFY_ERROR)
                        szExtraVerifyFailureInfo += Environment.NewLine + "Offending Memory Location: " +
                            firstAddressWithError.ToString("X4") + "H in Memory Bank 0.";

                    throw new BridgeException(SelRecord, szExtraVerifyFailureInfo);
                }

                verifyTime = firmwareVerifyTime + paramsVerifyTime;
            }
        }
        #endregion

        /// <summary>
        /// Board configuration method that downloads the firmware (if it is not there already)
        /// and then programs the parameters file.
        /// </summary>
        /// <param name="progrTime">[out] A reference to the integer where the total programming
        /// time is to be stored in milliseconds (zero if no programming was attemted).</param>
        /// <param name="writeTime">[out] A reference to the integer where the time required to program the parameters located
        /// through the firmware storage space Programming() method is to be stored in milliseconds.</param>
        /// <param name="totalVerifyTime">[out] A reference to the integer where the complete verification time
        /// is to be stored in milliseconds.  This includes all verification methods, both after programming
        /// as well as verification only method.</param>
        /// <param name="extraVerifyTime">[out] A reference to the integer where the executed part of the additional verification
        /// time is to be stored in milliseconds.  This includes the amount of extra coverage selected by the
        /// user.</param>
        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, 
            ref int extraVerifyTime)
        {
            // Let's measure the time taken here
            int lastSectionTime = AbstractProtocol.GetMillisecondCount();
            ProtocolResult protocolResult;
            PIFMemMap memoryMap = ServiceDataFile.Maps[0];
            int flashProgramTime = 0;
            int hardwareStorageProgramTime = 0;

            // Initialize return values
            progrTime = writeTime = totalVerifyTime = extraVerifyTime = 0;

            // The firmware is programmed with a mass erase when either ID differs from the
            // expected one or when replacement is forced.
            if ((FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming) ||
                (FirmwareID1BeforeProgramming != ExpectedFirmwareID1AfterProgramming) || bReplaceFWAnyway)
            {
                // First program the firmware contents (if any)
                // Use Mass Erase to Erase Entire Flash Capacity
                SetMassEraseData(memoryMap, HexFile);
                protocolResult = Protocol.BoardConnect(MaximumCommunicationSpeed, false, true,
                    memoryMap.ui32BaseAddress, memoryMap.ui32Size, memoryMap.ui32PageSize,
                    (ushort)memoryMap.ui16PageRows, 0, ui16MassEraseCode, ui16MassEraseDelay, false);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));

                this.Protocol.ProgressDescription = "Programming Firmware Data...";
                protocolResult = Protocol.WriteMemory(true, memoryMap, HexFile, 0,
                    ref flashProgramTime);
                if (protocolResult != ProtocolResult.OK)
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(protocolResult));
            }

            if (!HardwareTest || IsProductionFirmware(ExpectedFirmwareIDAfterProgramming))
            {
                // This is an if statment rather than an else to the preceding one because the ERF500L
                // algorithm uses the same base methods and its previous verifying could cause the storage space
                // to be set, preventing us from performing the things here.
                if (!bstorageSpaceAddressApplied)
                    bstorageSpaceAddressApplied = GetDescriptionBlock(true);

                // Program storage space
                if (bERF500L)
                {
                    this.StorageSpaceProgrammingERF500L(memoryMap, ref hardwareStorageProgramTime);
                }
                else
                {
                    // Erase the storage area (for this we need the GetDescriptionBlock above).
                    this.StorageSpaceErasing();
                    this.StorageSpaceProgramming(memoryMap, ref hardwareStorageProgramTime);
                }
            }
            else
            {
                // Reset the board so that the firmware rebuilds its PRF.
                BoardReset();
            }

            // Finally, verify the board contents if specified by the user (no Verify Config option
            // can be available in the GUI if HardwareTest is selected.
            if (this.bVerifyAfterProgram)
                VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);

            // Calculate the time spent writing and the progrmming time for this operation
            writeTime = flashProgramTime + hardwareStorageProgramTime;
            progrTime = AbstractProtocol.GetMillisecondCount() - lastSectionTime;
        }

        /// <summary>
        /// IDs starting with "HT" or "HH" count as hardware test firmware.
        /// </summary>
        private static bool IsProductionFirmware(String idAfterProgramming)
        {
            return !idAfterProgramming.StartsWith("HT") &&
                !idAfterProgramming.StartsWith("HH");
        }

        /// <summary>
        /// Method that performs (elsewhere as part of an algorithm) a complete verify to make sure
        /// that the firmware and programming parameters are properly set on the board.
        /// </summary>
        /// <param name="totalVerifyTime">[out] A reference to the integer where the complete verification time
        /// is to be stored in milliseconds.  This includes all verification methods.</param>
        /// <param name="extraVerifyTime">[out] A reference to the integer where the executed part of the additional
        /// verification time is to be stored in milliseconds.  This includes the amount of extra coverage
        /// selected by the user.</param>
        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            int lastSectionTime = AbstractProtocol.GetMillisecondCount();

            // First perform a quick verify at the beginning to determine in a few bytes if the board is
            // ready to be programmed or is already OK (both in page mode).
            this.QuickConfigurationCheck();

            // Now perform an additional check (if selected) to compare the contents of the board
            // to the hex file or the parameters file to make sure that the board is programmed
            // with what it is supposed to.
            this.AdditionalConfigurationCheck(ref extraVerifyTime);

            // Calculate the time spent programming and verifying
            totalVerifyTime = AbstractProtocol.GetMillisecondCount() - lastSectionTime;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public override void RestrictProgrammingToFirmware()
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public override void RestrictProgrammingToConfiguration()
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }
		#endregion
    }
}
