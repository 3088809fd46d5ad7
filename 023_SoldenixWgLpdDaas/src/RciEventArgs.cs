using System;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// Represents the data sent to subscribers by the table manager.
    /// </summary>
    public class RciEventArgs : EventArgs
    {
        /// <summary>
        /// The fields are internal so code in this assembly fills them. Subscribers get only the
        /// read-only properties.
        /// </summary>
        internal RemoteControlItem _rci;
        internal string _sequenceId;
        /// <summary>
        /// Remote Control Item read from or written to the device
        /// </summary>
        public RemoteControlItem Rci
        {
            get { return _rci; }
        }
        /// <summary>
        /// RciCollection.Id of the collection that contains the RCI
        /// </summary>
        public string SequenceId
        {
            get { return _sequenceId; }
        }
    }
}
