/*
 * Execute takes a ushort sector index and an IDependOnSelectSector, CurrentSector is read-only,
 * and Reset takes nothing.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISelectSector {

        void Execute (ushort sector_index, IDependOnSelectSector plugin_provider);

        void Reset ();

        ushort CurrentSector { get; }
    }
}
