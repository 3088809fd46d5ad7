/*
 * Execute and ComputePacketAndPaddingSize take the same per-sector contents and settings, the
 * latter returning a uint, while GetSelectSectorPluginProvider builds an IDependOnSelectSector
 * from settings alone.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IBurstProgram {

        void Execute (SectorContents[] contentsBySector, ISettings settings);

        uint ComputePacketAndPaddingSize (SectorContents[] contentsBySector, ISettings settings);

        IDependOnSelectSector GetSelectSectorPluginProvider (ISettings settings);
    }
}
