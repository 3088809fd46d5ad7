using System;
using Sytavio.MIT.Interfaces.Advanced;
using System.IO.Ports;

namespace Sytavio.MIT.Components
{
    /// <summary>
    /// Reports whether the port selected in the DaaS library is already held by another process.
    /// </summary>
    class SerialPortChecker : ISerialPortChecker
    {
        public SerialPortChecker(IDaasLibAdapter daasLib)
        {
            DaasLib = daasLib;
        }

        private IDaasLibAdapter DaasLib { get; set; }

        /// <summary>
        /// Returns true only when opening fails with UnauthorizedAccessException, the error raised
        /// for a port already in use; a port that cannot be opened at all (IOException, e.g. no
        /// such port name under Mono) counts as not open, so setup is still attempted.
        /// </summary>
        public bool CheckThatPortIsOpen()
        {
            bool portInUse = false;
            try
            {
                // The port name is built from the library's current number, for example 3 gives
                // "COM3".
                SerialPort port = new SerialPort("COM" + DaasLib.CurrentComPort);
                port.Open();
                port.Close();
            }
            catch(UnauthorizedAccessException)
            {
                portInUse = true;
            }
            catch(System.IO.IOException)
            {
            }

            return portInUse;

        }
    }
}
