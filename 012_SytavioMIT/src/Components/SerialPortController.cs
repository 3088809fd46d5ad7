/*
 * Opens and closes a serial port through the static DaasAPI and remembers the port and baud rate
 * of the last successful Open. ChosenPort and ChosenBaudRate are null before any Open, after a
 * failed Open and after Close. Only the SetupCom result decides whether Open succeeds.
 */
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Components
{
    internal class SerialPortController : ISerialPortController
    {
        /// <summary>
        /// The static constructor runs once, before the first instance is created, and sets the
        /// library's COM relaxing time to zero for every later call.
        /// </summary>
        static SerialPortController()
        {
            DaasAPI.COM_RELAXING_TIME = 0;
        }

        public SerialPortController(ILogger logger)
        {
            Logger = logger;
        }

        private ILogger Logger
        { get; set; }

        
        #region ISerialPortController Members
        public void Open(short portNumber, uint baudRate, uint timeOut)
        {
            // The stored values are cleared first, so an exception from a failed setup leaves them
            // null rather than describing an earlier port.
            StoreChosenParameters(null, null);

            Logger.Log(LogLevel.Concise, "Opening port...");
            GeneralResult port_resetting = DaasAPI.ResetCom(portNumber);
            GeneralResult port_setting = DaasAPI.SetupCom(portNumber, baudRate, timeOut);

            // Any non-zero GeneralResult from SetupCom counts as failure and throws an
            // MITException naming the port and baud rate.
            if (port_setting != 0)
                throw new MITException("Cannot open port COM{0} at baud rate {1}.", portNumber, baudRate);

            StoreChosenParameters(portNumber, baudRate);
        }

        public void Close(short portNumber)
        {
            Logger.Log(LogLevel.Concise, "Resetting port...");
            GeneralResult port_resetting = DaasAPI.ResetCom(portNumber);

            // Clearing happens after the reset, so Close leaves no chosen port or baud rate
            // recorded.
            StoreChosenParameters(null, null);
        }

        public short? ChosenPort { get; set; }

        public uint? ChosenBaudRate { get; set; }


        #endregion

        private void StoreChosenParameters(short? portNumber, uint? baudRate)
        {
            ChosenPort = portNumber;
            ChosenBaudRate = baudRate;
        }
    }
}
