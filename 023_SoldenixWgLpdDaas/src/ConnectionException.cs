using System;

namespace Soldenix.Wg.Lpd.Daas {
    
    /// <summary>
    /// Represents a communication error.
    /// </summary>
    public class ConnectionException : Exception {
        
        /// <summary>
        /// Every message starts with this prefix. The text-based constructors then add " - " and
        /// the detail.
        /// </summary>
        private const string CommunicationMessage = "Connection Failed: ";

        /// <summary>
        /// Creates a exception with the specified message and inner exception.
        /// </summary>
        public ConnectionException(string auxMessage, Exception inner) : base(CommunicationMessage + " - " + auxMessage, inner) {}

        /// <summary>
        /// Creates a exception with the specified message.
        /// </summary>
        public ConnectionException(string auxMessage) : base(CommunicationMessage + " - " + auxMessage) {}

        /// <summary>
        /// Creates an empty ConnectionException.
        /// </summary>
        public ConnectionException() : base(CommunicationMessage) {}
    }
}
