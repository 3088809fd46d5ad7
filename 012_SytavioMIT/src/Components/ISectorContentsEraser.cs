/*
 * Erases the given memory areas for one sector index.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components
{
    public interface ISectorContentsEraser
    {
        void Erase(ushort sector_idx, MemoryArea[] areas);
    }
}
