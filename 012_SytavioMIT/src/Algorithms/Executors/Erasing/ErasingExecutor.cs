/*
 * Erases the flash locations covered by a set of memory areas, one memory type at a time. For each
 * MemoryType value, taken in enum order, the areas are filtered to that type and then split and
 * grouped by sector. The groups then go through the first-erase-last-write preparer, and each
 * prepared sector set goes to the matching eraser: the internal-flash eraser or the external-flash
 * one. A memory type with neither eraser throws ErasingExecutorException only when the preparer
 * returns at least one sector set for it.
 */
using System;
using System.Linq;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.Executors.Erasing
{
    class ErasingExecutor : IErasingExecutor
    {
        /// <summary>
        /// Receives every FlashInternal sector set; sector_eraser_extflash below receives every
        /// FlashExternal one.
        /// </summary>
        private Sytavio.MIT.Components.ISectorContentsEraser sector_eraser;
        private Sytavio.MIT.Components.ISectorContentsEraser sector_eraser_extflash;
        private IAreaSectorSplitterGrouper area_splittergrouper;
        private readonly IFirstEraseLastWriteMemoryPreparer _felwMemoryPreparer;
        private IMemoryAreaFilter filter;
        private ILogger logger;

        public ErasingExecutor(Components.ISectorContentsEraser sector_eraser, Components.ISectorContentsEraser sector_eraser_extflash,
            IAreaSectorSplitterGrouper area_splittergrouper, IFirstEraseLastWriteMemoryPreparer felwMemoryPreparer,
            IMemoryAreaFilter filter, ILogger logger)
        {
            this.sector_eraser = sector_eraser;
            this.sector_eraser_extflash = sector_eraser_extflash;
            this.area_splittergrouper = area_splittergrouper;
            _felwMemoryPreparer = felwMemoryPreparer;
            this.filter = filter;
            this.logger = logger;
        }

        public void EraseMemoryMaps(MemoryArea[] areas)
        {
            logger.Log(LogLevel.Concise, "Starting procedure for erasing locations belonging to the area to program...");

            // Enum.GetValues visits every declared MemoryType, so a new enum value is also
            // filtered, grouped and prepared here before the switch decides how to handle it.
            foreach (var memory_type in (MemoryType[]) Enum.GetValues(typeof(MemoryType)))
            {
                logger.Log("Filtering areas to erase for {0}...", memory_type);

                var areas_of_interest = filter.Select(areas, new[] { memory_type });

                logger.Log("Splitting memory areas for {0} to erase and grouping them by sector...", memory_type);
 
                var areas_grouped_by_sector = area_splittergrouper.Group(areas_of_interest);
                // Erasing iterates this prepared result, while the sector count logged below is
                // taken from areas_grouped_by_sector before preparation.
                var sectorAreaSetsReadyForErasing = _felwMemoryPreparer.PrepareForErasing(areas_grouped_by_sector);

                logger.Log("Memory areas for {0} span over {1} sector(s)", memory_type, areas_grouped_by_sector.Length);

                foreach (var sec in sectorAreaSetsReadyForErasing)
                    switch (memory_type)
                    {
                        case MemoryType.FlashInternal:
                            sector_eraser.Erase(sec.sector_idx, sec.areas);
                            break;
                        case MemoryType.FlashExternal:
                            sector_eraser_extflash.Erase(sec.sector_idx, sec.areas);
                            break;
                        default:
                            throw new ErasingExecutorException(string.Format("Not Supported memory type: {0}", memory_type));
                    }
            }
        }
    }
}
