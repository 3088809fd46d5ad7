using System;
using Sytavio.Bridge.Protocols;

namespace Sytavio.Bridge
{
    /// <summary>
    /// Progress snapshot raised by the Programmer through ProgrammingStatus: the protocol's
    /// progress values plus the firmware identification and program number of the algorithm.
    /// </summary>
    public class ProgEventArgs : ProtocolEventArgs
    {
        private string _firmwareID;
        private int _prog;

        /// <summary>
        /// All progress values are zero; only the description carries information.
        /// </summary>
        public ProgEventArgs(string description)
            : this(description, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Baud rate and program default to 0, and the firmware ID to "".
        /// </summary>
        public ProgEventArgs(string description, int percent, int startAddress, int endAddress, int currentAddress)
            : this(description, percent, startAddress, endAddress, currentAddress, 0, "", 0)
        {
        }

        public ProgEventArgs(
            string description,
            int percent,
            int startAddress,
            int endAddress,
            int currentAddress,
            int baudRate,
            string firmwareID,
            int prog
            )
            : base(description, percent, startAddress, endAddress, currentAddress, baudRate)
        {
            // A null firmwareID becomes "", so FirmwareID never returns null.
            _firmwareID = firmwareID ?? "";
            _prog = prog;
        }

        public string FirmwareID
        {
            get { return _firmwareID; }
        }

        public int Prog
        {
            get { return _prog; }
        }
    }
}
