using System;
using System.IO;
using System.Threading;

using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Daas;

namespace Sytavio.Bridge.Algorithms.Legacy
{
    /// <summary>
    /// Concrete algorithm for the ERF2010 platform.
    /// </summary>
    public class ERF2010Algorithm : AbstractAlgorithm
    {
        #region Constants and fields

        /// <summary>
        /// The parameters file must span exactly this range (0x0C00..0x0CFF, 256 bytes), as
        /// enforced by CheckParametersInformation.
        /// </summary>
        private const uint MIN_PARAM_ADDRESS = 0x0c00; // 3072
        private const uint MAX_PARAM_ADDRESS = 0x0cff; // 3327

        private const uint MIN_VERIFY_ADDRESS = 0x0c00; // 3072
        /// <summary>
        /// The extra verification stops at 0x0CCF, so the last 48 bytes of the parameter range
        /// (0x0CD0..0x0CFF) are never compared against the file.
        /// </summary>
        private const uint MAX_VERIFY_ADDRESS = 0x0ccf; // 3279

        /// <summary>
        /// A single byte written here before the parameter block is what WriteWithAttempts is given
        /// to enable the parameter write. It must precede WriteMemory.
        /// </summary>
        private const uint WRITE_ENABLE_ADDRESS = 0x00ff; // 255
        private const byte WRITE_ENABLE_VALUE = 0x01;
        private const ushort WRITE_ENABLE_SIZE = 1;

        /// <summary>
        /// Bit flags in the board's critical error byte. Each set bit maps to its own failure
        /// message in QuickConfigurationCheck.
        /// </summary>
        private const byte ERR_EE_IS_BROKEN = 0x01;
        private const byte ERR_UNKNOWN_EEGEO = 0x02;
        private const byte ERR_UNKNOWN_UI = 0x04;
        private const byte ERR_EE_IS_DAMAGED = 0x08;
        private const byte ERR_WRONG_PSCODE = 0x10;
        private const byte ERR_JMP_FLOAT = 0x20;
        private const byte ERR_EE_CFG_MESSED = 0x40;
        private const byte ERR_GEN_INCOMP = 0x80;

        /// <summary>
        /// The reset delay is never shorter than this. A larger value from the SDF options replaces
        /// it, and a smaller one is ignored.
        /// </summary>
        private const ushort MIN_DELAY_AFTER_RESET = 200;
        /// <summary>
        /// With 20 attempts and a 100 ms sleep after each failure, reconnecting after reset waits
        /// at most about 2 seconds plus the connect times.
        /// </summary>
        private const ushort WAIT_ON_CONN_ATTEMPTS = 100;
        private const ushort MAX_CONN_ATTEMPTS = 20;

        DaasProtocol Protocol;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initialize class instance for the dll call
        /// </summary>
        public ERF2010Algorithm(AbstractProtocol CommunicationProtocol, int i32ExtraMemCheckCoverage, bool bSkipVerify, ISDFFactory sdfFactory) : base(sdfFactory)
        {
            if (CommunicationProtocol == null || !(CommunicationProtocol is DaasProtocol))
            {
                // SelRecord is passed as it stands, which may be null this early, before any
                // record has been chosen.
                throw new BridgeException(SelRecord, "Bad communication protocol.");
            }

            // Common variables initialization
            AlgorithmName = "ERF2010";

            Protocol = (DaasProtocol)CommunicationProtocol;
            // Coverage values above 100 are clamped to 100, so 150 becomes 100. Negative values
            // pass through unchanged, and AdditionalConfigurationCheck treats anything at or below
            // zero as "no extra verification".
            i32ExtraVerifyCoverage = (i32ExtraMemCheckCoverage > 100) ? 100 : i32ExtraMemCheckCoverage;
            bVerifyAfterProgram = !bSkipVerify;
            bProgramIdData = false;
            bIdDataProgrammed = false;
        }

        private void CheckSDFInformation()
        {
            // Only a single interface and a single memory map are accepted, because the later code
            // always reads index 0.
            if (ServiceDataFile.Interfaces.Count != 1)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Bad number of interfaces in the Programming Information File.");
            }

            if (ServiceDataFile.Maps.Count != 1)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Bad number of maps in the Programming Information File.");
            }

            if (!ServiceDataFile.Interfaces[0].bBigEndian)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Big-endian flag not set in the Programming Information File.");
            }

            // The internal bank must be in program mode and must not use page mode.
            if (!ServiceDataFile.Maps[0].bProgramMode || ServiceDataFile.Maps[0].bPageMode)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Bad flag values for the internal memory bank in the Programming Information File.");
            }

            if (ServiceDataFile.Interfaces[0].ERF2010Options == null)
            {
                throw new BridgeException(SelRecord, "ERF2010 options not available in the SDF data.");
            }
        }

        private void CheckFirmwareInformation()
        {
            if (HexFile.MemoryBank != 0)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Bad memory bank in the Firmware File.");
            }

            // This platform programs parameters only, so any data records in the firmware file are
            // rejected.
            if (HexFile.DataRecords != 0)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "The Firmware File is not empty.");
            }

            // The platform does not change firmware. Both expected IDs are reset here and later
            // filled from the board when it reconnects.
            ExpectedFirmwareID1AfterProgramming = "";
            ExpectedFirmwareIDAfterProgramming = "";
        }

        private void CheckParametersInformation()
        {
            if (MCFFile.MemoryBank != 0)
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Bad memory bank in the Parameters File.");
            }

            // Both bounds must match exactly. A file that is merely inside the range is still
            // rejected.
            if ((MCFFile.MaxAddress != MAX_PARAM_ADDRESS) ||
                (MCFFile.MinAddress != MIN_PARAM_ADDRESS))
            {
                SelRecord = null;

                throw new BridgeException(SelRecord, "Bad address boundaries in the Parameters File.");
            }
        }

        /// <summary>
        /// Loads data for one record
        /// </summary>
        private void LoadRecord()
        {
            // Load the record and prepare everything in the data files
            LoadRecord(false);

            // Check the data files
            CheckSDFInformation();
            // These checks run after LoadRecord(false) has filled ServiceDataFile, HexFile and
            // MCFFile for the current SelRecord.
            CheckFirmwareInformation();
            CheckParametersInformation();
        }
        
        #endregion

        #region Overridden methods

        /// <summary>
        /// Initialize the communication and verify all the dependencies
        /// </summary>
        /// <remarks>No operation needed</remarks>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Verify the dataset records and load the service data information for them
        /// </summary>
        /// <param name="ds">The dataset to verify</param>
        /// <param name="initialSDF">Current SDF object built from the data in the dataet</param>
        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            if (initialSDF == null)
            {
                throw new BridgeException(SelRecord, "Bad SDF object reference.");
            }

            // Only index 0 is read here, so an SDF with no interfaces fails with an index
            // exception rather than this message.
            if (initialSDF.Interfaces[0].ERF2010Options == null)
            {
                throw new BridgeException(SelRecord, "ERF2010 options not available in the SDF data.");
            }

            // Load all the files in memory for all the records
            foreach (BridgeDataSet.BridgeDataTableRow dr in ds.BridgeDataTable)
            {
                // SelRecord is set before each load so that errors raised by LoadRecord carry the
                // offending row.
                SelRecord = dr;

                LoadRecord();
            }

            // Clear the record selection
            SelRecord = null;
        }

        /// <summary>
        /// Automatically selects the board information, verifies that only one record is going be used and loads the service data information for it
        /// </summary>
        /// <param name="ds">The dataset to verify</param>
        /// <param name="boardCodeToUse">Requires an optional specific board code from the table</param>
        /// <param name="initialSDF">Current SDF object built from the data in the dataet</param>
        /// <param name="verifyOnly">LEGACY PARAMETER - IGNORED</param>
        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
        {
            ProtocolResult eRes;
            uint[] OwnBaudRates = new uint[1];

            if (initialSDF == null)
            {
                throw new BridgeException(SelRecord, "Bad reference SDF object.");
            }

            if (initialSDF.Interfaces[0].ERF2010Options == null)
            {
                throw new BridgeException(SelRecord, "ERF2010 options not available in the SDF data.");
            }

            // Connect, read firmware info and find a suitable record
            OwnBaudRates[0] = initialSDF.Interfaces[0].ui32DefaultBaudRate;

            // Only the SDF default baud rate is offered for the connection test.
            Protocol.DefineConnectionTestBaudRates(OwnBaudRates);

            // Index 0 reads the main firmware ID. This value is compared after programming to
            // confirm the firmware did not change.
            eRes = Protocol.BoardConnect(out FirmwareIDBeforeProgramming, 0, false);
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            // Read the first part of the second firmware ID
            eRes = Protocol.BoardConnect(out FirmwareID1BeforeProgramming, 1, false);
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            // Clear all additional board and firmware info in order to make the subsequent checks work
            SelRecord = null;

            // Select the proper record from the dataset
            foreach (BridgeDataSet.BridgeDataTableRow dr in ds.BridgeDataTable)
            {
                // An empty board code accepts any row. The firmware condition does not depend on
                // the row, so the first matching row is taken only when the ID starts with 'P' or
                // 'Q'.
                if (boardCodeToUse.Length == 0 || boardCodeToUse == dr.BoardCode)
                {
                    if (FirmwareIDBeforeProgramming[0] == 'P' || FirmwareIDBeforeProgramming[0] == 'Q')
                    {
                        SelRecord = dr;

                        break;
                    }
                }
            }

            // Check if the record is compatible with the board and the firmware and load it if possible
            if (SelRecord == null)
            {
                string sErrMessage;
                sErrMessage = "Cannot find a compatible firmware or board in the input dataset." + Environment.NewLine +
                    "Current firmware is: " + FirmwareIDBeforeProgramming;

                if (boardCodeToUse.Length > 0)
                {
                    sErrMessage += Environment.NewLine + "Required board code is: " + boardCodeToUse;
                }

                throw new BridgeException(SelRecord, sErrMessage);
            }
            else
            {
                LoadRecord();
            }
        }

        private ProtocolResult ConnectWithAttempts()
        {
            ProtocolResult eRes = ProtocolResult.NO_CONNECT_ERROR;

            for (int i = 0; i < MAX_CONN_ATTEMPTS; i++)
            {
                // Each attempt overwrites ExpectedFirmwareIDAfterProgramming, so after a success
                // it holds the ID read from the rebooted board.
                eRes = Protocol.BoardConnect(out ExpectedFirmwareIDAfterProgramming, 0, false);
                if (eRes == ProtocolResult.OK)
                {
                    break;
                }

                // The sleep runs only after a failed attempt. A success breaks out of the loop
                // without waiting.
                Thread.Sleep(WAIT_ON_CONN_ATTEMPTS);
            }

            return eRes;
        }

        /// <summary>
        /// Quickly checks if a configuration has been written to the board
        /// </summary>
        protected override void QuickConfigurationCheck()
        {
            ProtocolResult eRes;

            // Reconnect to verify that BOOT was put back in execution
            eRes = ConnectWithAttempts();

            // Check if the connection was successful
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            // Read the first part of the second firmware ID
            eRes = Protocol.BoardConnect(out ExpectedFirmwareID1AfterProgramming, 1, false);
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            // Check if the firmware ID did not change and the critical error variable is valid
            if (ExpectedFirmwareIDAfterProgramming != FirmwareIDBeforeProgramming || ExpectedFirmwareID1AfterProgramming != FirmwareID1BeforeProgramming)
            {
                throw new BridgeException(SelRecord, "Firmware ID mismatch.");
            }
            else if (ServiceDataFile.Interfaces[0].ERF2010Options.bCriticalErrDefined)
            {
                // Check the critical error variable in EEPROM
                byte[] ui8CriticalErr = new byte[1];

                eRes = Protocol.ReadWithAttempts(ServiceDataFile.Interfaces[0].ERF2010Options.ui32CriticalErrAddress, 1, ref ui8CriticalErr, default(CommandCode));
                if (eRes != ProtocolResult.OK)
                {
                    throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
                }

                // The bits are tested from lowest to highest and the first set bit throws, so with
                // 0x09 only the "not working at all" message is reported.
                if ((ui8CriticalErr[0] & ERR_EE_IS_BROKEN) != 0)
                {
                    throw new BridgeException(SelRecord, "The EEPROM is not working at all.");
                }

                if ((ui8CriticalErr[0] & ERR_UNKNOWN_EEGEO) != 0)
                {
                    throw new BridgeException(SelRecord, "The EEPROM geometry code is unknown, parameters cannot be read.");
                }

                if ((ui8CriticalErr[0] & ERR_UNKNOWN_UI) != 0)
                {
                    throw new BridgeException(SelRecord, "The UI index is not supported in this software (it cannot be correctly driven).");
                }

                if ((ui8CriticalErr[0] & ERR_EE_IS_DAMAGED) != 0)
                {
                    throw new BridgeException(SelRecord, "At least one byte of EEPROM in the configuration zone is damaged.");
                }

                if ((ui8CriticalErr[0] & ERR_WRONG_PSCODE) != 0)
                {
                    throw new BridgeException(SelRecord, "The parameters structure code is wrong.");
                }

                if ((ui8CriticalErr[0] & ERR_JMP_FLOAT) != 0)
                {
                    throw new BridgeException(SelRecord, "The UI jumper value (DATA and CLOCK) or the PB jumper value are floating.");
                }

                if ((ui8CriticalErr[0] & ERR_EE_CFG_MESSED) != 0)
                {
                    throw new BridgeException(SelRecord, "The EEPROM configuration is completely wrong.");
                }

                if ((ui8CriticalErr[0] & ERR_GEN_INCOMP) != 0)
                {
                    throw new BridgeException(SelRecord, "General incompatibility issue.");
                }
            }
        }

        /// <summary>
        /// Checks if additional memory checks have been requested and performs it
        /// </summary>
        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            uint ui32ErrorAddr = 0;

            // The time is reported as zero when the extra verification is skipped.
            verifyTime = 0;

            if (i32ExtraVerifyCoverage > 0)
            {
                string sErrorMsg;

                // Verify the Configuration data
                SDFManager.PIFMemMap PIFMap = ServiceDataFile.Maps[0];

                Protocol.ProgressDescription = "Verifying Parameters...";

                // The verified span starts at the parameter minimum but ends at
                // MAX_VERIFY_ADDRESS, not at MAX_PARAM_ADDRESS.
                ProtocolResult eRes = Protocol.VerifyFileContents(MIN_PARAM_ADDRESS, MAX_VERIFY_ADDRESS, PIFMap, MCFFile, default(CommandCode), ref verifyTime, i32ExtraVerifyCoverage, ref ui32ErrorAddr);
                if (eRes != ProtocolResult.OK)
                {
                    sErrorMsg = AbstractProtocol.GetErrorString(eRes);
                    if (eRes == ProtocolResult.VERIFY_ERROR)
                    {
                        // The failing address is printed as four hex digits, for example 0x0C10
                        // becomes "0C10H".
                        sErrorMsg += Environment.NewLine + "Offending Memory Location: " + ui32ErrorAddr.ToString("X4") + "H in Memory Bank 0.";
                    }

                    throw new BridgeException(SelRecord, sErrorMsg);
                }
            }
        }

        /// <summary>
        /// Writes all parameters to the board and verifies the operation
        /// </summary>
        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
            Int32 i32StartTimer;
            ProtocolResult eRes;
            SDFManager.PIFMemMap PIFMap = ServiceDataFile.Maps[0];
            ushort ui16DelayAfterReset;

            // Start the timer
            i32StartTimer = AbstractProtocol.GetMillisecondCount();

            // All outputs are zeroed first, so the time values read zero if an exception leaves
            // the method early.
            progrTime = writeTime = totalVerifyTime = extraVerifyTime = 0;

            // Program the Parameters section
            Protocol.ProgressDescription = "Programming Parameters...";

            // Write the parameters write enable byte
            byte[] WrEnableVal = { WRITE_ENABLE_VALUE };

            // This write must come before WriteMemory. The board is reset only after both writes
            // succeed.
            eRes = Protocol.WriteWithAttempts(WRITE_ENABLE_ADDRESS, WRITE_ENABLE_SIZE, WrEnableVal, 0, default(CommandCode));
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            // Write the actual parameters
            eRes = Protocol.WriteMemory(false, PIFMap, MCFFile, default(CommandCode), ref writeTime);
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            ui16DelayAfterReset = MIN_DELAY_AFTER_RESET;
            if (ServiceDataFile.Interfaces[0].ERF2010Options.ui16ResetAfterProgrDelay > MIN_DELAY_AFTER_RESET)
            {
                ui16DelayAfterReset = ServiceDataFile.Interfaces[0].ERF2010Options.ui16ResetAfterProgrDelay;
            }

            // Execute a reset command
            eRes = Protocol.BoardReset(ui16DelayAfterReset);
            if (eRes != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(eRes));
            }

            // Verify the board contents if requested
            if (bVerifyAfterProgram)
            {
                // The verification reconnects to the board, which is why it runs after the reset
                // and its delay.
                VerifyBoardConfiguration(ref totalVerifyTime, ref extraVerifyTime);
            }

            // Stop the timer
            progrTime = AbstractProtocol.GetMillisecondCount() - i32StartTimer;
        }

        /// <summary>
        /// Verifies that the parameters have been written on board. Sole purpose is to support verify only mode.
        /// </summary>
        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            Int32 i32StartTimer;

            // Start the timer
            i32StartTimer = AbstractProtocol.GetMillisecondCount();

            // Check whether the configuration data has been successfully written and verify it
            QuickConfigurationCheck();

            // The quick check runs first, so the extra verification only runs on a board that
            // reconnected with matching IDs and a clean error byte.
            AdditionalConfigurationCheck(ref extraVerifyTime);

            // Stop the timer
            totalVerifyTime = AbstractProtocol.GetMillisecondCount() - i32StartTimer;
        }

        /// <summary>
        /// NOT IMPLEMENTED in this algorithm
        /// </summary>
        public override void RestrictProgrammingToFirmware()
        {
            throw new System.NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <summary>
        /// NOT IMPLEMENTED in this algorithm
        /// </summary>
        public override void SetupAreasToErase(Sytavio.MIT.Interfaces.Utilities.MemoryArea[] areasToErase)
        {
            throw new System.NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        /// <summary>
        /// NOT IMPLEMENTED in this algorithm
        /// </summary>
        public override void RestrictProgrammingToConfiguration()
        {
            throw new System.NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        #endregion
    }
}
