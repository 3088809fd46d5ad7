using System;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// Represents the exception used when a read or a write on a remote control item fails.
    /// </summary>
    public class ReadWriteException : Exception
    {
        /// <summary>
        /// This exception is for a failed read or write, and for a MACS item that has no board id.
        /// With an auxiliary message the text reads "Read/Write Failed:  - x" for an aux of "x".
        /// </summary>
        private const string communicationMessage = "Read/Write Failed: ";

        /// <summary>
        /// Creates a new ReadWriteException.
        /// </summary>
        /// <param name="auxMessage">An auxiliary message to be added to ReadWriteException message.</param> 
        /// <param name="inner">The inner exception reference.</param>
        public ReadWriteException(string auxMessage, Exception inner) : base(string.Format("{0} - {1}", communicationMessage, auxMessage), inner)
        {

        }

        /// <summary>
        /// Creates a new ReadWriteException.
        /// </summary>
        /// <param name="auxMessage">An auxiliary message to be added to ReadWriteException message.</param>
        public ReadWriteException(string auxMessage) : base(string.Format("{0} - {1}", communicationMessage, auxMessage))
        {
        }

        /// <summary>
        /// Creates a new ReadWriteException.
        /// </summary>
        public ReadWriteException() : base(communicationMessage)
        {

        }
    }
}
