/*
 * Builds one memory map per Device and turns a map's address regions into a mask with one byte per
 * address. The static constructor gives each map a zeroed Layout array of ui32Size bytes and a
 * Regions list, then publishes the finished dictionary through MemoryMaps. LoadData then sets
 * Layout to 1 at every address inside the regions. Until LoadData runs on a map, every Layout
 * entry reads 0.
 */
using System.Collections.Generic;
using Sytavio.Bridge.Interfaces;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;
using Sytavio.Bridge.Utilities;


namespace Sytavio.Bridge.Algorithms.FoodPreparation.Utilities
{
    /// <summary>
    /// Initialise the memory and board settings for each chip type
    /// </summary>
    public struct RenesasDeviceSettings
    {
        /// <summary>
        /// Each Device appears once, because Dictionary.Add throws ArgumentException on a duplicate
        /// key and that would make the static constructor fail.
        /// </summary>
        public static Dictionary<Device, SDFManager.PIFMemMap> MemoryMaps;

        /// <summary>
        /// Marks every offset from region start to region stop, stop included, taken relative to
        /// ui32BaseAddress. For R5F21256 with base 0, this sets 0x800 bytes (0x2400–0x2BFF) and
        /// 0x8000 bytes (0x8000–0xFFFF) to 1 and leaves the rest as they were. Marks are only
        /// added, so repeated or overlapping calls give the same result. Each stop minus base must
        /// be below Layout.Length, or the index throws IndexOutOfRangeException.
        /// </summary>
        public static void LoadData(SDFManager.PIFMemMap map)
        {
            uint j;
            // Layout is an array, so the writes reach the array the map holds even when the map
            // argument is a copied value.
            foreach (SDFManager.PIFMemRegion i in map.Regions)
            {
                // Where does this section start & stop ?
                for (j = i.ui32StartAddress - map.ui32BaseAddress; j <= i.ui32StopAddress - map.ui32BaseAddress; j++)
                    map.Layout[j] = 1;
            }
        }

        /// <summary>
        /// Runs once, before the first use of MemoryMaps or LoadData. The field is assigned only
        /// after every Add succeeds, so readers never see a half-built dictionary.
        /// </summary>
        static RenesasDeviceSettings()
        {
            // Initialise static members
            Dictionary<Device, SDFManager.PIFMemMap> memoryMaps = new Dictionary<Device, SDFManager.PIFMemMap>();

            // Entries append below here
            memoryMaps.Add(Device.R5F21256,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         // Start and stop are both inclusive: 0x2400 to 0x2BFF is
                                         // 0x800 bytes.
                                         ui32StartAddress = 0x002400,
                                         ui32StopAddress = 0x002BFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x008000,
                                         ui32StopAddress = 0x00FFFF }
                                }
                });

            // Differs from R5F21256 only in the second region's start, 0x4000 instead of 0x8000,
            // giving 0xC000 marked bytes instead of 0x8000.
            memoryMaps.Add(Device.R5F21257,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x002400,
                                         ui32StopAddress = 0x002BFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x004000,
                                         ui32StopAddress = 0x00FFFF }
                                }
                });

            // Same Layout size and regions as R5F21256.
            memoryMaps.Add(Device.R5F21276,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x002400,
                                         ui32StopAddress = 0x002BFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x008000,
                                         ui32StopAddress = 0x00FFFF }
                                }
                });

            // The second region ends at 0x13FFF, past 0xFFFF, and spans 0x10000 bytes, which still
            // fits inside the 0x20000-byte Layout.
            memoryMaps.Add(Device.R5F212B8,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x002400,
                                         ui32StopAddress = 0x002BFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x004000,
                                         ui32StopAddress = 0x013FFF }
                                }
                });

            // 0x4000 to 0x1BFFF spans 0x18000 bytes, the largest region among the 0x20000-byte
            // maps, and its stop stays below Layout.Length.
            memoryMaps.Add(Device.R5F212BA,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x002400,
                                         ui32StopAddress = 0x002BFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x004000,
                                         ui32StopAddress = 0x01BFFF }
                                }
                });

            // The first region, 0x3000–0x3FFF, ends just before the second starts at 0x4000, so
            // the marks run unbroken from 0x3000 to 0xFFFF.
            memoryMaps.Add(Device.R5F21357,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x003000,
                                         ui32StopAddress = 0x003FFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x004000,
                                         ui32StopAddress = 0x00FFFF }
                                }
                });

            // Same as R5F21357 except that the second region ends at 0x13FFF.
            memoryMaps.Add(Device.R5F21358,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x003000,
                                         ui32StopAddress = 0x003FFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x004000,
                                         ui32StopAddress = 0x013FFF }
                                }
                });

            memoryMaps.Add(Device.R5F21336,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x000000,
                    ui32Size = 0x20000,
                    Layout = new byte[0x20000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         // 0x03000 and 0x3000 are the same value, since leading
                                         // zeros don't change the address. The first region
                                         // matches R5F21357's and the second matches R5F21256's.
                                         ui32StartAddress = 0x03000,
                                         ui32StopAddress = 0x03FFF },
                                    new SDFManager.PIFMemRegion(){
                                         ui32StartAddress = 0x8000,
                                         ui32StopAddress = 0x0FFFF }
                                }
                });

            // The only map of 0x100000 bytes, with a single region covering it.
            memoryMaps.Add(Device.M25P80,
                new SDFManager.PIFMemMap()
                {
                    ui32BaseAddress = 0x00000000,
                    ui32Size = 0x100000,
                    Layout = new byte[0x100000],
                    Regions = new SDFManager.PIFMemRegions()
                                {
                                    new SDFManager.PIFMemRegion(){
                                         // Stop 0xFFFFF is the last index of the 0x100000-byte
                                         // Layout, so LoadData marks all 1,048,576 entries.
                                         ui32StartAddress = 0x000000,
                                         ui32StopAddress = 0x000FFFFF }
                                }
                });

            // Update structures
            MemoryMaps = memoryMaps;
        }
    }
}
