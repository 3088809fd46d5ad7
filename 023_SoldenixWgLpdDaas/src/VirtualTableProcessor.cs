/*
 * Implements ITableProcessor without any device: writes and reads take a lock on each item and
 * then do nothing, and item values stay unchanged. Connect only records the port, and the
 * connection properties return fixed values.
 */
using System;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// A mock table processor used for tests
    /// </summary>
    public class VirtualTableProcessor : ITableProcessor
    {
        public bool Is32bitMicrocontroller
        {
            get { return _is32bitMicrocontroler; }
            set { _is32bitMicrocontroler = value; }
        }

        Random random = new Random();

        private int _connectionPort;
        private bool _is32bitMicrocontroler;

        public void Start()
        {
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Write every rci of the collection
        /// </summary>
        /// <param name="items"></param>
        public void Write(RciCollection items)
        {
            foreach (RemoteControlItem rci in items)
            {
                Write(rci);
            }
        }
        public void Write(RemoteControlItem item)
        {
            // Locks on the item, like the per-item locking in MacsTableProcessor, so a call here
            // runs under the same locking as on a real bus.
            lock (item)
            {
                WriteVirtual(item);            
            }
        }   
        /// <summary>
        /// Read every rci of the collection
        /// </summary>
        /// <param name="items"></param>
        public void Read(RciCollection items)

        {
            foreach (RemoteControlItem item in items)
            {
                lock (item)
                {
                    ReadVirtual(item);                
                }
            }
        }
        /// <summary>
        /// Wraps the single item in a new one-item collection and reuses the collection read, so
        /// the locking path is the same for both overloads.
        /// </summary>
        public void Read(RemoteControlItem item)
        {
            RciCollection rci = new RciCollection();
            rci.Add(item);
            Read(rci);
        }
        public void SetConnectionSpeed(BaudRate rate)
        {
            return;
        }
        public void Connect(int port)
        {
            // The port is only stored, so that ConnectionPort returns it; no connection is opened.
            _connectionPort = port;
        }
        public void Disconnect()
        {
            return;
        }
        public void SendCommand(CommandCode command)
        {
            return;
        }
        public void Reset()

        {
            return;
        }
        public int ConnectionPort
        {
            get { return _connectionPort; }
        }
        public string ConnectionID
        {
            get { return "Virtual"; }
        }
        public string ConnectionID1
        {
            get { return "Virtual"; }
        }
        public BaudRate ConnectionSpeed
        {
            get { return BaudRate.Baud1843200; }
        }

        /// <summary>
        /// Writing to the virtual device has no effect, and ReadVirtual leaves the item's value
        /// untouched.
        /// </summary>
        private void WriteVirtual(RemoteControlItem item)
        {
            return;
        }

        private void ReadVirtual( RemoteControlItem item)
        {
        }

    }
}
