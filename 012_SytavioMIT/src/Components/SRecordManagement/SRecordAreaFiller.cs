/*
 * Builds an S-record chunk covering an address range, with every byte set to the configured
 * blank-check character. Before filling, it logs a warning when maps are not erased before
 * programming and another when the memory is not internal flash. It still returns the filled chunk
 * in both cases.
 */
using System.Diagnostics;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Components.SRecordManagement
{
    public class SRecordAreaFiller : ISRecordAreaFiller
    {
        public SRecordAreaFiller(ISettings settings, ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
        }

        #region ISRecordAreaFiller Members
        public SRecordChunk GetFilledArea(uint min_addr, uint max_addr, MemoryType mem_type)
        {
            // Both bounds are inclusive, so min 0x100 and max 0x10F give a 16-byte buffer. An
            // inverted range fails this assertion before the unsigned length computation could
            // wrap.
            Trace.Assert(max_addr >= min_addr);
            WarnAboutPossibleIssues(mem_type);
            byte[] buffer = new byte[max_addr - min_addr + 1];
            for (int i = 0; i < buffer.Length; i++)
            {
                   buffer[i] = settings.Reading_BlankCheckCharacter;
            }
            return new SRecordChunk(min_addr, buffer);
        }
        #endregion

        #region helpers
        private void WarnAboutPossibleIssues(MemoryType mem_type)
        {
            if (!settings.General_EraseMapsBeforeProgramming)
            {
                logger.Log(LogLevel.Concise, "WARNING: completing s-record rows with blank character without erasing before programming; this can make the programming procedure fail.");
            }
            if (mem_type != MemoryType.FlashInternal)
            {
                   logger.Log(LogLevel.Concise, "WARNING: completing rows with blank character for an external flash s-record. Currently, external flash has no specific blank character so it's not completely supported!");
            }
        }
        #endregion

        #region private data members
        private ISettings settings;
        private ILogger logger;
        #endregion
    }
}
