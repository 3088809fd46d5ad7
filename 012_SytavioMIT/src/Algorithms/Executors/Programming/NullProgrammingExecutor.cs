/*
 * Rejects every programming request: Execute ignores the contents it is given and always throws an
 * MITException.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Algorithms.Executors.Programming
{
    class NullProgrammingExecutor : IProgrammingExecutor
    {
        public void Execute(ContentAndType[] contentsToProgram)
        {
            throw new MITException("This programming is not supported!");
        }
    }
}
