using System;
using System.Collections.Generic;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Utilities;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector
{
    public delegate void OnProtocolFailureHandler(Exception exception);

    /// <summary>The communication standards a board can speak.</summary>
    public enum ProtocolTypes
    {
        NOT_DEFINED_PROTOCOL,
        DAAS_PROTOCOL,
        MACS_PROTOCOL
    }

    /// <summary>
    /// The connection to the appliance that the diagnostic session works through (DAAS over the
    /// serial port, or MACS over the USB interface).
    /// </summary>
    public interface IProtocol
    {
        int CommunicationSpeed { get; set; }
        event OnProtocolFailureHandler OnProtocolFailure;
        ITableProcessor TableProcessor { get; set; }
        List<ConnectedBoard> ConnectedBoards { get; set; }
        bool IsConnected { get; set; }
        BaudRate getBaudRate();
        List<ConnectedBoard> Connect();
        void Disconnect();
        void Reset();
        /// <summary>Bus traffic logged since the connection began (MACS only).</summary>
        IEnumerable<TimestampedMessage> GetLoggedMessages();
        string GetPrintLoggedMessages();
    }
}
