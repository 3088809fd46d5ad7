/*
 * Exception raised by the erasing executor, for example for a memory type with no matching eraser;
 * its constructor just passes the message on to MITException.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Algorithms;
using Sytavio.MIT.Utilities;


namespace Sytavio.MIT.Interfaces.Advanced
{
    public class ErasingExecutorException : MITException
    {
        public ErasingExecutorException(string message) : base(message)
        {
            ;
        }
    }
}
