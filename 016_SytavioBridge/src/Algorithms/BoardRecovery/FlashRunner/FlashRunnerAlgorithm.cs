/*
 * Checks a firmware record against the first memory map of the service data file and splits its
 * filled addresses into contiguous data regions, as the shared base for FlashRunner programming
 * algorithms. VerifyDatasetRecords and RecordSelection set SelRecord and call LoadRecord, which
 * fills FLASHData and ActualMemoryRegions. Subclasses then use those fields together with Protocol
 * and FRB to erase, program and verify. Errors go out as BridgeException carrying the current
 * SelRecord, and AdditionalConfigurationCheck opens the protocol before any verification. The
 * erase-area and restriction overrides throw NotImplementedException, so callers cannot limit
 * programming to firmware or to configuration here.
 */
using System;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.Bridge.Devices;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Devices.FlashRunner;

namespace Sytavio.Bridge.Algorithms.BoardRecovery.FlashRunner
{
    public class FlashRunnerAlgorithm : AbstractAlgorithm
    {
        public IMcuProgrammingAlgorithm settings {get;set;}
        /// <summary>
        /// Header object that subclasses hand to Protocol.Program.
        /// </summary>
        protected FRBHeader FRB = new FRBHeader();
        protected DataRegions ActualExternalFlashMemoryRegions;
        /// <summary>
        /// Runs of consecutive addresses holding data, rebuilt by each LoadRecord call; each
        /// region's start and stop are inclusive physical addresses.
        /// </summary>
        protected DataRegions ActualMemoryRegions;
        /// <summary>
        /// The loaded image; its MinAddress is the physical address of buffer index 0, which later
        /// code uses to turn physical addresses into offsets into the image.
        /// </summary>
        protected ISRecord FLASHData;
        /// <summary>
        /// Set only by the two-argument constructor; the one-argument constructor leaves it null,
        /// so a subclass using that constructor must assign it itself, as HC08_Algorithm does.
        /// </summary>
        protected FlashRunnerProtocol Protocol;

        /// <summary>
        /// Leaves Protocol, ActualMemoryRegions and the base options unset for the subclass to fill
        /// in.
        /// </summary>
        public FlashRunnerAlgorithm(ISDFFactory sdfFactory)
            : base(sdfFactory)
        { }

        public FlashRunnerAlgorithm(AbstractProtocol CommunicationProtocol, ISDFFactory sdfFactory)
            : base(sdfFactory)
        {
            // Rejects any protocol other than FlashRunnerProtocol, so the cast below cannot throw
            // InvalidCastException.
            if ((CommunicationProtocol == null) || (!(CommunicationProtocol is FlashRunnerProtocol)))
                throw new BridgeException(SelRecord, "Bad communication protocol.");

            ActualMemoryRegions = new DataRegions();
            Protocol = (FlashRunnerProtocol)CommunicationProtocol;
            // settings is normally not assigned yet while this constructor runs, so the name is
            // only taken from it when present; HC08_Algorithm takes its settings as a parameter.
            if (settings != null)
                AlgorithmName = settings.Settings.Algorithm.ToString();
            // Base-class options for this algorithm family; HC08_Algorithm sets the same four
            // values in its own constructor.
            i32ExtraVerifyCoverage = 100;
            bReplaceFWAnyway = true;
            bVerifyAfterProgram = true;
            bProgramIdData = false;
        }

        private void CheckFirmwareInformation()
        {
            // Only memory bank 0 is accepted.
            if (HexFile.MemoryBank != 0)
            {
                // SelRecord is cleared first, so this exception carries no record and SelRecord
                // stays null afterwards.
                SelRecord = null;
                throw new BridgeException(SelRecord, "Bad memory bank in the Firmware File.");
            }
        }
        
        private void LoadRecord()
        {
            // The checks below read HexFile, so this load has to come first.
            LoadRecord(false, false);
            CheckFirmwareInformation();
            FLASHData = HexFile;

            // Inclusive top of map 0; for example, base 0x8000 and size 0x8000 give 0xFFFF.
            uint maxAddress =   ServiceDataFile.Maps[0].ui32BaseAddress +
                                ServiceDataFile.Maps[0].ui32Size - 1;

            // Compatibility checking
            if ((FLASHData.MinAddress >= ServiceDataFile.Maps[0].ui32BaseAddress) &&
                (FLASHData.MaxAddress <=       maxAddress))
            {
            }
            else
            {
                // X2 pads to at least two hex digits, so wider addresses still print in full.
                String ErrMessage =
                    String.Format(
                        "Data files define memory outside allowed memory map regions. \r\n" +
                        "Min data address:  {0:X2} Hex. \r\n" +
                        "Max data address:  {1:X2} Hex. \r\n" +
                        "Min map address:  {2:X2} Hex. \r\n" +
                        "Max map address:  {3:X2} Hex. \r\n",
                            FLASHData.MinAddress,
                            FLASHData.MaxAddress,
                            ServiceDataFile.Maps[0].ui32BaseAddress,
                            maxAddress
                        );
                throw new BridgeException(SelRecord, ErrMessage);
            }
            // Compatibility checking

            uint LayoutOffset, Data; // An address in the layout table...
            bool bNewRegion = false;
            ActualMemoryRegions = new DataRegions();
            // Walks every address from MinAddress to MaxAddress inclusive, and each run of nonzero
            // FillBuffer entries becomes one region. For example, data at 0x100-0x10F and
            // 0x120-0x12F with zeros between gives the regions 0x100-0x10F and 0x120-0x12F, the
            // second closed after the loop.
            for (uint i = FLASHData.MinAddress; i <= FLASHData.MaxAddress; ++i)
            {
                
                // Two indexes for one address: LayoutOffset counts from the map base, Data from
                // the image start.
                LayoutOffset = i - ServiceDataFile.Maps[0].ui32BaseAddress;
                Data = i - FLASHData.MinAddress;
                if (FLASHData.FillBuffer[Data] != 0)
                {
                    // A layout entry of 0 means the address is outside the allowed regions; any
                    // such address with data aborts the whole record, even after regions have
                    // already been added.
                    if (ServiceDataFile.Maps[0].Layout[LayoutOffset] == 0)
                    {
                        String ErrMessage = "The firmware file specifies a memory location that is outside the allowed memory regions." +
                            Environment.NewLine + "The first physical location outside allowed regions is " +
                            String.Format ("{0:X2}", i) + " Hex.";
                        throw new BridgeException(SelRecord, ErrMessage);
                    }

                    // Opens a region only at the first data address after a gap; its stop address
                    // is filled in when the run ends.
                    if (!bNewRegion)
                    {
                        DataRegion newMemRegion = new DataRegion();
                        ActualMemoryRegions.Add(newMemRegion);

                        // Start programming in the region containing data
                        newMemRegion.ui32StartAddress = i; ;

                        bNewRegion = true;
                    }
                }
                else // (FLASHData.FillBuffer[Data] == 0)
                {
                    // The first zero entry after a run closes the open region at the previous
                    // address.
                    if (bNewRegion)
                    {
                        DataRegion currentMemoryRegion = ActualMemoryRegions[ActualMemoryRegions.Count - 1];
                        currentMemoryRegion.ui32StopAddress = i - 1;
                        bNewRegion = false;
                    }
                }
            }

            // A run that reaches MaxAddress never meets a zero entry, so it is closed here.
            if (bNewRegion)
            {
                DataRegion currentMemoryRegion = ActualMemoryRegions[ActualMemoryRegions.Count - 1];
                currentMemoryRegion.ui32StopAddress = FLASHData.MaxAddress;
            }
        }

        public override void Initialize()
        {
        }

        /// <summary>
        /// Loads every record so that any record with a bad bank or out-of-map data fails up front;
        /// each LoadRecord call rebuilds ActualMemoryRegions for that record.
        /// </summary>
        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            // A null SDF manager fails before any record is loaded.
            if (initialSDF == null)
                throw new BridgeException(SelRecord, "Bad SDF object reference.");

            foreach (BridgeDataSet.BridgeDataTableRow record in ds.BridgeDataTable)
            {
                // Set before loading so an exception from LoadRecord names the failing record;
                // after the loop, FLASHData and ActualMemoryRegions belong to the last record.
                SelRecord = record;
                LoadRecord();
            }

            // Make sure that the selected record does not persist from now on
            SelRecord = null;
        }

        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
        {
            if (initialSDF == null)
                throw new BridgeException(SelRecord, "Bad SDF object reference.");

            // Select the first record of the dataset
            SelRecord = null;
            // Takes only the first row; an empty table leaves SelRecord null and reaches the
            // exception below.
            foreach (BridgeDataSet.BridgeDataTableRow rec in ds.BridgeDataTable)
            {
                SelRecord = rec;
                break;
            }

            if (SelRecord == null)
            {
                throw new BridgeException(SelRecord, "Cannot find a valid record in the dataset.");
            }

            // Fills FLASHData and ActualMemoryRegions for the chosen record, which the programming
            // and verify steps read.
            LoadRecord();
        }

        protected override void QuickConfigurationCheck()
        {
            // Always throws, whatever the board state.
            throw new BridgeException(SelRecord, "Cannot perform a quick configuration check in this algorithm.");
        }

        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            // Reset so callers get zero when only the port is opened; HC08_Algorithm replaces it
            // with the measured verify time.
            verifyTime = 0;

            // Opening the port is the whole check; a failure adds the wrapper's last error text to
            // the message.
            ProtocolResult DONE = Protocol.Open();
            if (DONE != ProtocolResult.OK)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(DONE) + Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
            }
        }
        // END AdditionalConfigurationCheck

        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
        }
        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // totalVerifyTime covers the whole check, port opening included, while extraVerifyTime
            // receives whatever AdditionalConfigurationCheck writes.
            int startTicks = AbstractProtocol.GetMillisecondCount();

            AdditionalConfigurationCheck(ref extraVerifyTime);

            totalVerifyTime = AbstractProtocol.GetMillisecondCount() - startTicks;
        }

        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            // All three restriction hooks throw, so programming cannot be narrowed to firmware or
            // to configuration with this algorithm.
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        public override void RestrictProgrammingToFirmware()
        {
            throw new NotImplementedException("Programming only firmware is a functionality that is not supported on this platform.");
        }

        public override void RestrictProgrammingToConfiguration()
        {
            throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }
        /// <summary>
        /// Turns a non-OK result into ProtocolResultException, the type that HC08_Algorithm catches
        /// and rewraps as BridgeException.
        /// </summary>
        public void ThrowIfFailed(ProtocolResult protocolResult)
        {
            if (protocolResult != ProtocolResult.OK)
                throw new ProtocolResultException(protocolResult);
        }//END
    }
}
