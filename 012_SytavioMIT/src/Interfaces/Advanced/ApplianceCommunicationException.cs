/*
 * Defines an MITException subtype for appliance communication errors, built from a message.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class ApplianceCommunicationException : MITException
    {
        public ApplianceCommunicationException(string message) : base(message)
        {
        }
    }
}
