/*
 * Exception raised for failures in first-erase-last-write memory preparation; it carries only a
 * message, passed to the MITException base.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    /// <summary>
    /// Class to encapsulate FirstEraseLastWriteMemoryPreparerException exceptions.
    /// </summary>
    public class FirstEraseLastWriteMemoryPreparerException : MITException
    {
        public FirstEraseLastWriteMemoryPreparerException(string message)
            : base(message)
        {
        }
    }
}
