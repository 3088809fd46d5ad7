/*
 * Defines an MITException subtype for board selection failures, built from a message only.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class BoardSelectionException : MITException
    {
        public BoardSelectionException(string message)
            : base(message)
        {
        }
    }
}
