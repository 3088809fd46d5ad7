/*
 * Programs contents sector by sector. An optional preparer first transforms the sector list; then
 * each resulting sector is selected by its index through the plugin provider, and its contents are
 * programmed. Without a preparer the input is used as given, and PrepareForProgramming exposes the
 * same transform without programming.
 */
using System;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components
{
    /// <summary>
    /// Concrete implementation of ISectorContentsProgrammer.
    /// </summary>
    class SectorContentsProgrammer : ISectorContentsProgrammer
    {
        private readonly IFirstEraseLastWriteMemoryPreparer _felw;

        public SectorContentsProgrammer(ILogger logger, ISelectSector select_sector, INormalProgram normal_program, IDependOnSelectSector plugin_provider, IFirstEraseLastWriteMemoryPreparer felw)
        {
            this.logger = logger;
            this.select_sector = select_sector;
            this.normal_program = normal_program;
            this.plugin_provider = plugin_provider;
            _felw = felw;
        }

        public void Execute(SectorContents[] srec_contents_by_sector)
        {
            this.logger.Log(LogLevel.Concise, "Normal programming...");

            var map = _felw == null ? srec_contents_by_sector : _felw.PrepareForProgramming(srec_contents_by_sector);

            foreach (var element in map)
            {
                var sector = element;
                // Each sector is selected before its contents are programmed; an index outside the
                // ushort range makes Convert.ToUInt16 throw.
                this.select_sector.Execute(Convert.ToUInt16(sector.info.index), this.plugin_provider);
                this.normal_program.Execute(sector.contents);
            }
        }

        public SectorContents[] PrepareForProgramming(SectorContents[] contents)
        {
            return _felw == null ? contents : _felw.PrepareForProgramming(contents);
        }

        private ILogger logger;
        private ISelectSector select_sector;
        private INormalProgram normal_program;
        private IDependOnSelectSector plugin_provider;
    }
}
