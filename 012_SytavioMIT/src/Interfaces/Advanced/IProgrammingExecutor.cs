/*
 * Execute takes a params array, so callers may pass zero, one or several ContentAndType values.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IProgrammingExecutor {

        void Execute (params ContentAndType[] contentsToProgram);
    }
}
