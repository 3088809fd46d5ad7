/*
 * ReadContents maps a MemoryArea array to a ContentAndType array.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IReadingExecutor {

        ContentAndType[] ReadContents (MemoryArea[] areas);
    }
}
