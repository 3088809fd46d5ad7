using System;

namespace Sytavio.Bridge
{
    /// <summary>
    /// Progress snapshot raised by the Programmer through ProgrammingStatus: the protocol's
    /// progress values plus the firmware identification and program number of the algorithm.
    /// </summary>
    public class ProgEventArgs : System.EventArgs
    {
        private string _description;
        private int _percent;
        private int _startAddress;
        private int _endAddress;
        private int _currentAddress;
        private int _baudRate;
        private string _firmwareID;
        private int _prog;

        public ProgEventArgs(string description)
            : this(description, 0, 0, 0, 0)
        {
        }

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
        {
            _description = description;
            _percent = percent;
            _startAddress = startAddress;
            _endAddress = endAddress;
            _currentAddress = currentAddress;
            _baudRate = baudRate;
            _firmwareID = firmwareID ?? "";
            _prog = prog;
        }

        public string Description
        {
            get { return _description; }
        }

        public int PercentDone
        {
            get { return _percent; }
        }

        public int StartAddress
        {
            get { return _startAddress; }
        }

        public int EndAddress
        {
            get { return _endAddress; }
        }

        public int CurrentAddress
        {
            get { return _currentAddress; }
        }

        public int BaudRate
        {
            get { return _baudRate; }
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
