using System;
using System.Linq;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;
using static Sytavio.Bridge.ServiceData.SDFManager;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.SRec;

namespace Sytavio.Bridge.Algorithms.BoardRecovery
{
    /// <summary>
    /// Chooses which chip a firmware image belongs to by testing the image against each candidate
    /// memory map in turn.
    /// </summary>
    public class FoodPreparationMcuRetriever
    {
        /// <summary>
        /// Foodprep F8 Anchor Length Inside HEX file
        /// </summary>
        public const int ANC_LEN = 9;

        /// <summary>
        /// Restore Start Position
        /// </summary>
        public const int REVISION_START_POS = 9;

        /// <summary>
        /// PCB REVISION Bytes Length
        /// </summary>
        public const int REVISION_LEN = 3;

        /// <summary>
        /// PLATFORM Start Position
        /// </summary>
        public const int PLATFORM_START_POS = REVISION_START_POS + REVISION_LEN;

        /// <summary>
        /// PLATFORM NAME BYTES Length
        /// </summary>
        public const int PLATFORM_NAME_LEN = 8;

        /// <summary>
        /// FILENAME Start Position
        /// </summary>
        public const int FILENAME_START_POS = PLATFORM_START_POS + PLATFORM_NAME_LEN;

        /// <summary>
        /// FILENAME BYTES Length
        /// </summary>
        public const int FILENAME_LEN = 8;

        /// <summary>
        /// HWID Start Position
        /// </summary>
        public const int HWID_START_POS = 32;


        /// <summary>
        /// Process the data and distribute it into the BoardReport
        /// </summary>
        /// <param name="actualMemoryRegions"></param>
        /// <param name="bridgeDataTableRow"></param>
        /// <param name="flashData"></param>
        /// <param name="hardwareId"></param>
        /// <returns></returns>
        internal static FoodPreparationBoardReport GetMcuReport(DataRegions actualMemoryRegions, BridgeDataSet.BridgeDataTableRow bridgeDataTableRow,
            ISRecord flashData, HardwareId hardwareId)
        {
            FoodPreparationBoardReport boardReport = new FoodPreparationBoardReport
            {
                FlashData = flashData,
                HardwareId = hardwareId,
                Mcu = Device.NOT_DEFINED
            };

            // An unknown hardware id yields a report with Mcu NOT_DEFINED and no Map.
            if (FoodPreparation_Boards.HardwareIdToDevices.ContainsKey(hardwareId))
            {
                var mcu = Device.NOT_DEFINED;
                PIFMemMap memoryMap = null;
                string boundsError = null;

                foreach (Device thisDevice in FoodPreparation_Boards.HardwareIdToDevices[hardwareId])
                {
                    // Each candidate's layout is loaded before use, so the bounds check and the
                    // match always see the current device's map.
                    memoryMap = RenesasDeviceSettings.MemoryMaps[thisDevice];
                    RenesasDeviceSettings.LoadData(memoryMap);

                    // The end address is inclusive. For example, base 0x0000 and size 0x8000 give
                    // 0x7FFF.
                    var endAddr = memoryMap.ui32BaseAddress + memoryMap.ui32Size - 1;
                    if (flashData.MinAddress < memoryMap.ui32BaseAddress || flashData.MaxAddress > endAddr)
                    {
                        // A candidate whose map cannot hold the whole data span is skipped; the
                        // error is raised only if no candidate in the list matches.
                        var str =
                            $"Data files define memory outside allowed memory map regions. \r\nMin data address:  {flashData.MinAddress:X2} Hex. \r\nMax data address:  {flashData.MaxAddress:X2} Hex. \r\nMin map address:  {memoryMap.ui32BaseAddress:X2} Hex. \r\nMax map address:  {endAddr:X2} Hex. \r\n";
                        boundsError = str;
                        continue;
                    }

                    // A match also rewrites actualMemoryRegions, so the regions left behind belong
                    // to the last map tried, not necessarily to the chosen device.
                    if (MatchMemoryMaps(actualMemoryRegions, flashData, memoryMap))
                    {
                        mcu = thisDevice;
                        break;
                    }
                }

                if (mcu == Device.NOT_DEFINED && boundsError != null)
                {
                    throw new BridgeException(bridgeDataTableRow, boundsError);
                }

                boardReport.Mcu = mcu;
                // If no candidate matched, Mcu stays NOT_DEFINED but Map still holds the last map
                // tried.
                boardReport.Map = memoryMap;
            }

            return boardReport;
        }

        /// <summary>
        /// Compares the candidate memory map to the flash data to ensure the data will 
        /// fit within the memory map rule set.
        /// </summary>
        /// <param name="datafile"></param>
        /// <param name="MemoryMaps"></param>
        /// <returns></returns>
        public static bool MatchMemoryMaps(DataRegions actualMemoryRegions, ISRecord datafile,
            PIFMemMap MemoryMaps)
        {
            uint ui32MapInd,
                ui32DataInd;

            var bFlaggedTrue = false;
            var bRet = false;

            // The region list is cleared on every call, so it reflects only the most recent map
            // tested.
            actualMemoryRegions.Clear();

            // The walk runs over the inclusive span from MinAddress to MaxAddress, so FillBuffer
            // must hold MaxAddress - MinAddress + 1 entries.
            for (uint i = datafile.MinAddress;
                i <= datafile.MaxAddress;
                i++)
            {
                // This is only valid because the caller has already checked that the data lies
                // inside the map. A lower address would wrap the unsigned index.
                ui32MapInd = (uint) (i - MemoryMaps.ui32BaseAddress);
                ui32DataInd = (uint) (i - datafile.MinAddress);

                // Data write required for this address in flash
                if (datafile.FillBuffer[ui32DataInd] != 0x00)
                {
                    // Data to transfer to a region not allowed by the map,
                    // therefore - discard.
                    if (MemoryMaps.Layout[ui32MapInd] == 0x0)
                    {
                        // Any non-zero byte on an address the layout forbids rejects the whole
                        // map, and the regions recorded so far are left as they are.
                        return bRet;
                    }

                    // Found the start address.
                    if (!bFlaggedTrue)
                    {
                        DataRegion NewRegion = new DataRegion();
                        actualMemoryRegions.Add(NewRegion);
                        NewRegion.ui32StartAddress = (uint) i;
                        bFlaggedTrue = true;
                    }

                    continue;
                }

                // Found the end address.
                if (bFlaggedTrue)
                {
                    DataRegion CurrentRegion =
                        actualMemoryRegions[actualMemoryRegions.Count - 1];
                    CurrentRegion.ui32StopAddress = (uint) (i - 1);
                    bFlaggedTrue = false;
                }
            }

            // The result is true only when the final address holds data. An image whose last byte
            // is zero returns false even if every region fitted.
            if (bFlaggedTrue)
            {
                DataRegion CurrentRegion =
                    actualMemoryRegions[actualMemoryRegions.Count - 1];
                // A region still open at the end is closed at MaxAddress, because no later zero
                // byte ends it.
                CurrentRegion.ui32StopAddress = datafile.MaxAddress;
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Process the firmware to check what type of data is in the firmware for 
        /// internal use
        /// </summary>
        /// <param name="hexFile"></param>
        /// <param name="mcfFile"></param>
        /// <param name="ccfFile"></param>
        /// <param name="tableRow"></param>
        /// <param name="actualMemoryRegions"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public static FoodPreparationBoardReport ProcessFirmwareForRenesasMcu(ISRecord hexFile, ISRecord mcfFile, ISRecord ccfFile, BridgeDataSet.BridgeDataTableRow tableRow, DataRegions actualMemoryRegions)
        {
            // Get the HwId
            var hanchorstr = hexFile.FirstModule.Substring(FoodPreparationMcuRetriever.HWID_START_POS, 3);
            // The three characters at HWID_START_POS must spell a HardwareId member name exactly,
            // since Enum.Parse below relies on it.
            var isDefined = Enum.IsDefined(typeof(HardwareId), hanchorstr);
            if (!isDefined)
            {
                throw new NotImplementedException($"Hardware ID: {hanchorstr} is currently not supported");
            }

            // By default assume the files are split
            var hwid = (HardwareId)Enum.Parse(typeof(HardwareId), hanchorstr);
            ISRecord flashData = null;

            switch (hwid)
            {
                // If VU1 then the hex file is the whole firmware, do not sum
                case HardwareId.VU1:
                    // For VU1 the hex image alone is used, and the MCF and CCF images are ignored.
                    flashData = hexFile;
                    break;
                default:
                    // Sum the MCF and CCF files, then determine which device has its Memory Map applied.
                    flashData = hexFile.Sum(mcfFile);
                    // A null sum stops the merge, and the method then returns the empty UNKNOWN
                    // report.
                    if (flashData != null)
                    {
                        flashData = flashData.Sum(ccfFile);
                    }

                    break;
            }
            

            if (flashData != null)
            {
                return GetMcuReport(actualMemoryRegions, tableRow, flashData, hwid);
            }
            else
            {
                // Cannot fit the data in any on chip, but not stretch to VU1, empty report to be populated
                var boardReport = new FoodPreparationBoardReport
                {
                    FlashData = null,
                    Map = null,
                    Mcu = Device.NOT_DEFINED,
                    HardwareId = HardwareId.UNKNOWN
                };
                return boardReport;
            }

        }

        /// <summary>
        /// Process the firmware to check if there is a ccf file which matches the VU1 platform for 
        /// internal use
        /// </summary>
        /// <param name="ccfFile"></param>
        /// <param name="tableRow"></param>
        /// <param name="actualMemoryRegions"></param>
        /// <returns></returns>
        public static FoodPreparationBoardReport ProcessFirmwareForExtrenalFlash(ISRecord ccfFile, BridgeDataSet.BridgeDataTableRow tableRow, DataRegions actualMemoryRegions)
        {
            ISRecord flashData = null;

            // the CCF is the firmware
            flashData = ccfFile;

            if (flashData != null)
            {
                // external flash available
                var memoryMap = RenesasDeviceSettings.MemoryMaps[Device.M25P80];
                RenesasDeviceSettings.LoadData(memoryMap);

                // will the flash fit into the external flash memory map
                if (flashData.MinAddress >= memoryMap.ui32BaseAddress &&
                    flashData.MaxAddress <= memoryMap.ui32BaseAddress + memoryMap.ui32Size - 1 &&
                    MatchMemoryMaps(actualMemoryRegions, flashData, memoryMap))
                {
                    // yes, report
                    var boardReport = new FoodPreparationBoardReport
                    {
                        FlashData = flashData,
                        Map = memoryMap,
                        Mcu = Device.M25P80,
                        HardwareId = HardwareId.VU1
                    };
                    return boardReport;
                }
            }
            
            // cannot fit the data in any on chip, not to stretch to VU1, empty report to be populated
            return new FoodPreparationBoardReport
            {
                FlashData = null,
                Map = null,
                Mcu = Device.NOT_DEFINED,
                HardwareId = HardwareId.UNKNOWN
            };
        }
    }
}
