/*
 * Holds a progress report for a protocol run: a text description, a percent value, start, end and
 * current addresses, and a baud rate. All are fixed at construction and exposed only through
 * read-only getters.
 */
using System;

namespace Sytavio.Bridge.Protocols
{
    public class ProtocolEventArgs : System.EventArgs
    {
        private string _description;
        private int _percent;
        private int _startAddress;
        private int _endAddress;
        private int _currentAddress;
        private int _baudRate;

        /// <summary>
        /// Arguments are stored as given with no checks, so percent is not clamped and addresses
        /// need not be in order. BridgeLogger passes zero for the addresses and baud rate when it
        /// reports only text and percent.
        /// </summary>
        public ProtocolEventArgs(
            string description,
            int percent,
            int startAddress,
            int endAddress,
            int currentAddress,
            int baudRate
            )
        {
            _description = description;
            _percent = percent;
            _startAddress = startAddress;
            _endAddress = endAddress;
            _currentAddress = currentAddress;
            _baudRate = baudRate;
        } // ProtocolEventArgs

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
    } // ProtocolEventArgs
}
