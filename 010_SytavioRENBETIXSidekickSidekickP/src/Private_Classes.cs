/*
 * Provides helpers for table data types and a thin wrapper around a DAAS table processor
 * connection. cCustomTypes parses enum names without regard to case and gives the byte size of a
 * value type. DAASConnector keeps a processor in daasTableProc and forwards Connect, Disconnect
 * and Reset to it, recording the negotiated speed, the two connection IDs and a connected flag.
 * daasTableProc must be assigned before any of these calls, and again after Disconnect, which
 * clears it.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Management;
using System.Net.NetworkInformation;
using Soldenix.Wg.Lpd.Daas;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Static class for helping to convert enumerator types of FW tables to strings
    /// </summary>
    internal class cCustomTypes
    {
        /// <summary>
        /// Matching is case-insensitive; a name that matches no member makes Enum.Parse throw
        /// ArgumentException.
        /// </summary>
        public static T StringToEnum<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), string.Format(CultureInfo.InvariantCulture, name), true);
        }

        /// <summary>
        /// This function determines the items sizes of variables types
        /// </summary>
        public static int GetVariableSize(IHostInterface.DataType varType, int numItem)
        {
            // Starts at 1, so a data type not listed below also counts as one byte; for BLOB the
            // size is numItem, so 16 items give 16.
            int variableSize = 1;
            switch (varType)
            {
                case IHostInterface.DataType.Char:
                case IHostInterface.DataType.BYTE:
                    {
                        variableSize = 1;
                        break;
                    }
                case IHostInterface.DataType.SHORT:
                case IHostInterface.DataType.WORD:
                    {
                        variableSize = 2;
                        break;
                    }
                case IHostInterface.DataType.DWORD:
                case IHostInterface.DataType.LONG:
                    {
                        variableSize = 4;
                        break;
                    }
                case IHostInterface.DataType.BLOB:
                    {
                        variableSize = numItem;
                        break;
                    }
            }
            return variableSize;
        }
    }

    /// <summary>
    /// This class contains the methods, properties and attribute needed for connection with DAAS-485
    /// </summary>
    internal class DAASConnector
    {
        public ITableProcessor daasTableProc { get; set; }
        public string ConnectionID { get; set; }
        public string ConnectionID1 { get; set; }
        public bool IsConnected { get; set; }

        /// <summary>
        /// Starts at the configured maximum speed and is replaced by the processor's reported speed
        /// after a successful Connect.
        /// </summary>
        public int CommunicationSpeed = ApplicationSettings.Communication_MaximumSpeed;

        /// <summary>
        /// Method to connect to a unit
        /// </summary>
        public void Connect()
        {
            try
            {
                daasTableProc.Connect(ApplicationSettings.Communication_SerialPort);
                CommunicationSpeed = Convert.ToInt32(daasTableProc.ConnectionSpeed);
                ConnectionID = daasTableProc.ConnectionID;
                ConnectionID1 = daasTableProc.ConnectionID1;
                IsConnected = true;
            }
            catch (ConnectionException ex)
            {
                // Rethrown as a new ConnectionException carrying only the message; other exception
                // types pass through unchanged, and IsConnected is left as it was.
                throw new ConnectionException(ex.Message);
            }
        }

        /// <summary>
        /// Each speed maps to its own rate.
        /// </summary>
        public BaudRate getBaudRate()
        {
            // 1200 to 19200 map to named members; any other value, including the listed higher
            // rates, is cast directly, so 57600 becomes (BaudRate)57600.
            switch (CommunicationSpeed)
            {
                case 1200:
                    return BaudRate.Baud1200;
                case 2400:
                    return BaudRate.Baud2400;
                case 4800:
                    return BaudRate.Baud4800;
                case 9600:
                    return BaudRate.Baud9600;
                case 19200:
                    return BaudRate.Baud19200;
                case 38400:
                case 57600:
                case 76800:
                case 115200:
                case 230400:
                default:
                    return (BaudRate)CommunicationSpeed;
            }
        }

        /// <summary>
        /// Method to disconnect with a unit
        /// </summary>
        public void Disconnect()
        {
            try
            {
                daasTableProc.Disconnect();
                IsConnected = false;
                // Cleared only after Disconnect succeeds; if it throws, IsConnected and the
                // processor keep their old values.
                daasTableProc = null;
            }
            catch (ConnectionException ex)
            {
                throw new ConnectionException(ex.Message);
            }
        }


        /// <summary>
        /// Method to reset the unit
        /// </summary>
        public void Reset()
        {
            try
            {
                daasTableProc.Reset();
            }
            catch (ConnectionException ex)
            {
                throw new ConnectionException(ex.Message);
            }
        }
    }


}
