/*
 * Erases memory areas of one sector by first selecting that sector, using the plugin provider, and
 * then passing the areas to the erase component.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components
{
    class SectorContentsEraser : ISectorContentsEraser
    {
        private ISelectSector select_sector;
        private IErase erase;
        private IDependOnSelectSector plugin_provider;

        private ILogger logger;

        public SectorContentsEraser(IErase erase, ISelectSector select_sector, IDependOnSelectSector plugin_provider, ILogger logger)
        {
            this.select_sector = select_sector;
            this.erase = erase;
            this.plugin_provider = plugin_provider;
            this.logger = logger;
        }

        public void Erase(ushort sector_idx, MemoryArea[] areas)
        {
            logger.Log(LogLevel.Concise, "Erasing memory areas on sector {0}...", sector_idx);

            // Selection runs before the erase, and the sector index is used only here; the areas
            // are handed on unchanged.
            this.select_sector.Execute(sector_idx, this.plugin_provider);
            this.erase.EraseMemoryMaps(areas);
        }
    }
}
