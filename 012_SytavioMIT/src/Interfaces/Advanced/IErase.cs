/*
 * EraseMemoryMaps takes a MemoryArea array and returns nothing.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IErase {

        void EraseMemoryMaps (MemoryArea[] areas);
    }
}
