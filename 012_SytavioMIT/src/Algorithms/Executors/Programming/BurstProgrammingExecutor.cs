/*
 * Programs internal-flash content in bursts. Execute checks that every entry is internal flash and
 * splits each one into sector-sized pieces using settings.Mcu_SectorSize. ProgramBySector then
 * tunes the burst programmer with those pieces and runs it. The steps run in a fixed order: select
 * the first sector, compute the packet-and-padding size, hand that size to the preparer, and only
 * then start the burst program. The executor keeps no state between calls apart from the injected
 * collaborators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.SRecord;
namespace Sytavio.MIT.Algorithms.Executors.Programming
{
    /// <summary>
    /// The sector selector, preparer and burst program are all injected. The preparer's packet size
    /// is written on every run, so each run overwrites the value left by the previous one.
    /// </summary>
    internal class BurstProgrammingExecutor : IProgrammingExecutor
    {
        private readonly ILogger logger;
        private readonly IBurstProgram burst_program;
        private readonly ISelectSector select_sector;
        private readonly ISettings settings;
        private readonly IBurstPreparer preparer;
        private readonly ISRecordSectorSplitter sector_splitter;

        public BurstProgrammingExecutor(
            ILogger logger, 
            ISettings settings, 
            ISelectSector select_sector,
            IBurstPreparer preparer, 
            IBurstProgram burst_program, 
            ISRecordSectorSplitter sector_splitter)
        {
            this.logger = logger;
            this.settings = settings;
            this.select_sector = select_sector;
            this.preparer = preparer;
            this.burst_program = burst_program;
            this.sector_splitter = sector_splitter;
        }


        /// <summary>
        /// Collects the sectors of all entries, in the order the entries and the splitter give
        /// them, before any programming begins. An unsupported entry therefore aborts the call
        /// before anything reaches the device.
        /// </summary>
        public void Execute(ContentAndType[] contentsToProgram)
        {
            List<SectorContents> srecContentsBySector = new List<SectorContents>();

            foreach (var srecContent in contentsToProgram)
            {
                // Any type other than internal flash throws MITException right away, even if
                // earlier entries were already split.
                if (srecContent.MemType == MemoryType.FlashInternal)
                {
                    logger.Log("Splitting s-record contents by sector...");
                    // The splitter's output is appended as-is. Index 0 of the combined list is the
                    // first sector of the first entry.
                    var sectors = sector_splitter.Split(srecContent.Contents, settings.Mcu_SectorSize);

                    foreach (var sector in sectors)
                        srecContentsBySector.Add(sector);
                }
                else
                    throw new MITException("Memory type " + srecContent.MemType + " not supported.");

            }


            // An empty input array, or entries whose contents split into no sectors, ends with a
            // concise warning and no device calls.
            if (srecContentsBySector.Count > 0)
                ProgramBySector(srecContentsBySector.ToArray());
            else
                logger.Log(LogLevel.Concise, "WARNING: it seems like the s-record content for memory type {0} is empty!", MemoryType.FlashInternal);
        }

        /// <summary>
        /// Expects at least one sector, which Execute guarantees before calling.
        /// </summary>
        private void ProgramBySector(SectorContents[] srecContentsBySector)
        {
            logger.Log(LogLevel.Concise, "Tuning...");
            // Only the first sector's index is selected, and it is converted with
            // Convert.ToUInt16, which throws OverflowException if the value falls outside the
            // UInt16 range.
            select_sector.Execute(Convert.ToUInt16(srecContentsBySector[0].info.index), burst_program.GetSelectSectorPluginProvider(settings));
            var computedPacketAndPaddingSize = burst_program.ComputePacketAndPaddingSize(srecContentsBySector, settings);
            logger.Log("Setting packet-and-padding size to {0}.", computedPacketAndPaddingSize);
            // Set before burst_program.Execute, so the size computed from these same sectors is in
            // place when the burst run starts.
            preparer.PacketAndPaddingSize = computedPacketAndPaddingSize;
            logger.Log(LogLevel.Concise, "Burst Programming...");

            //Burst Programming
            burst_program.Execute(srecContentsBySector, settings);
        }
    }
}
