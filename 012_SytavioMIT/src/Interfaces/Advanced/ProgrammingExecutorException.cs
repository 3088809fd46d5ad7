/*
 * Exception for programming executor failures; it only passes its message on to MITException.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class ProgrammingExecutorException : MITException
    {
        public ProgrammingExecutorException(string message) : base(message) { }
    }
}
