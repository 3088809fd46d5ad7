/*
 * Same EraseMemoryMaps signature as IErase, but a separate type, so the two are not
 * interchangeable.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IErasingExecutor {

        void EraseMemoryMaps (MemoryArea[] areas);
    }
}
