/*
 * Reads memory areas from one sector by first selecting that sector and then running the retrieval
 * command.
 */
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components
{
    internal class SectorContentsRetriever : ISectorContentsRetriever
    {
        private ISelectSector select_sector;
        private IRetrieveContents retrieve_contents;
        private IDependOnSelectSector plugin_provider;

        public SectorContentsRetriever (ISelectSector select_sector, IRetrieveContents retrieve_contents, IDependOnSelectSector plugin_provider)
        {
            this.select_sector = select_sector;
            this.retrieve_contents = retrieve_contents;
            this.plugin_provider = plugin_provider;
        }

        public SRecordChunk[] Retrieve(ushort sector_idx, MemoryArea[] areas_to_read)
        {
            // Selection must come first so that the read acts on the chosen sector; the plugin
            // provider is passed to the select command exactly as given, including null.
            select_sector.Execute(sector_idx, plugin_provider);
            return retrieve_contents.Execute(areas_to_read);
        }
    }
}
