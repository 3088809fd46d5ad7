/*
 * Signals a failure to read contents back. It passes only a message to the MITException base.
 */
namespace Sytavio.MIT.Interfaces.Advanced
{
    using Sytavio.RENBETIX.SRec;
    using Utilities;

    public class RetrieveContentsException : MITException
    {
        public RetrieveContentsException(string message) : base(message)
        {
        }
    }
}
