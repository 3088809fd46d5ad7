/*
 * Holds the outcome of board activation as one communication buffer size.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class BoardActivationResult
    {
        public ushort CommunicationBufferSize { get; set; }
    }
}
