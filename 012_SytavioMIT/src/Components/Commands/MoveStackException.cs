/*
 * Exception raised by MoveStack when the stack-move Daas command returns anything other than
 * DAAS_OK.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Components.Commands
{
    internal class MoveStackException : MITException
    {
        public MoveStackException (string msg)
            : base (msg)
        {
        }
    }
}
