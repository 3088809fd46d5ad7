using System;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// Represents the exception used when one RemoteControlItem of a RciCollection is invalid.
    /// </summary>
    public class InvalidRciException : Exception
    {
        /// <summary>
        /// With an auxiliary message, the text reads "Read/Write Failed:  - timeout" for an aux of
        /// "timeout". Without one, the text is only the constant. The failing item stays reachable
        /// through Rci.
        /// </summary>
        private const string communicationMessage = "Read/Write Failed: ";

        private RemoteControlItem m_item;

        public RemoteControlItem Rci
        {
            get { return m_item; }
        }

        /// <summary>
        /// Creates a new InvalidRciException.
        /// </summary>
        /// <param name="item"> The exception's RemoteControlItem.</param>
        /// <param name="auxMessage">An auxiliary message to be added to ReadWriteException message.</param> 
        /// <param name="inner">The inner exception reference.</param>
        public InvalidRciException(RemoteControlItem item, string auxMessage, Exception inner) : base(string.Format("{0} - {1}", communicationMessage, auxMessage), inner)
        {
            m_item = item;
        }

        /// <summary>
        /// Creates a new InvalidRciException.
        /// </summary>
        /// <param name="item"> The exception's RemoteControlItem.</param>
        /// <param name="auxMessage">An auxiliary message to be added to ReadWriteException message.</param>
        public InvalidRciException(RemoteControlItem item, string auxMessage) : base(string.Format("{0} - {1}", communicationMessage, auxMessage))
        {
            m_item = item;
        }

        /// <summary>
        /// Creates a new InvalidRciException.
        /// </summary>
        /// <param name="item"> The exception's RemoteControlItem.</param>
        public InvalidRciException(RemoteControlItem item) : base(communicationMessage)
        {
            m_item = item;
        }
    }
}
