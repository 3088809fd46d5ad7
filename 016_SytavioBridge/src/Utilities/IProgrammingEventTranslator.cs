using Sytavio.Bridge.Protocols;

namespace Sytavio.Bridge.Utilities
{
    /// <summary>
    /// Defines a protocol which status might be observed.
    /// </summary>
    public interface IProgrammingEventTranslator
	{
        /// <summary>
        /// Raised with status updates from the protocol while programming runs.
        /// </summary>
        event AbstractProtocol.ProtocolStatusEventHandler ProtocolStatusEvent;
	}
}
