using System;
using System.Collections.Generic;
using System.Linq;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector
{
    /// <summary>
    /// The MACS bus connection (through the USB interface): the boards are the ones that the
    /// board detection found; bus traffic is logged for the diagnostic log.
    /// </summary>
    public class MacsProtocolAdapterClass : IProtocol
    {
        private IMacsBusController controller;
        private IMessageLogger messageLogger;

        public int CommunicationSpeed { get; set; }
        public event OnProtocolFailureHandler OnProtocolFailure;
        /// <summary>MACS has no DAAS table processor: this stays null.</summary>
        public ITableProcessor TableProcessor { get; set; }
        public List<ConnectedBoard> ConnectedBoards { get; set; } = new List<ConnectedBoard>();
        public bool IsConnected { get; set; }
        /// <summary>The software ids that the board detection read, by board.</summary>
        public IDictionary<BoardId, SoftwareId> SoftwareIds { get; set; }

        public BaudRate getBaudRate()
        {
            // The speed is cast without a check; it must hold a BaudRate value.
            return (BaudRate)CommunicationSpeed;
        }

        public List<ConnectedBoard> Connect()
        {
            // The factory is created once and shared through Program by later calls.
            if (Program.factory == null)
            {
                Program.factory = new Sytavio.Sidekick.Diagnostics.Services.ObjectFactory();
                Program.factory.Setup();
            }
            controller = Program.factory.GetInstance<IMacsBusController>();
            // Subscribed before Setup, so failures raised during Setup are forwarded.
            controller.OnFailure += this.OnMacsControllerFailure;
            controller.Setup();
            messageLogger = Program.factory.GetInstance<IMessageLogger>();
            messageLogger.SetupMessageNotification();
            IsConnected = true;
            Program.currentStatus.Connection = StatusTypes.Connected;

            // The list is rebuilt on each Connect; without a detection report it stays empty.
            ConnectedBoards = new List<ConnectedBoard>();
            if (Program.DetectionReport != null)
            {
                foreach (var board in Program.DetectionReport.Detection.Where(d => d.Value == BoardDetectionState.Detected))
                {
                    // The bus unit names the board's service data and platform; a board without one,
                    // or without a software id, keeps those parts empty.
                    BusUnit unit = Program.BusUnits == null ? null : Program.BusUnits.LastOrDefault(u => u.ID == board.Key);
                    SoftwareId swId = null;
                    // With no software id table, swId stays null.
                    SoftwareIds?.TryGetValue(board.Key, out swId);
                    ConnectedBoards.Add(new ConnectedBoard()
                    {
                        Id = board.Key,
                        ProductL = Program.DetectionReport.ProductLine,
                        SWIdentity = new Identification()
                        {
                            ServiceData = unit == null ? string.Empty : unit.BoardName,
                            Platform = unit == null ? string.Empty : unit.Platform,
                            HwId = unit == null ? string.Empty : unit.HwId,
                            Firmware = swId == null ? string.Empty : swId.Fw,
                            Firmware1 = swId == null ? string.Empty : swId.Eeprom
                        }
                    });
                }
            }
            return ConnectedBoards;
        }

        private void OnMacsControllerFailure(Exception exception)
        {
            OnProtocolFailure?.Invoke(exception);
        }

        public void Disconnect()
        {
            if (controller != null)
            {
                controller.OnFailure -= this.OnMacsControllerFailure;
                controller.Teardown();
                // Clearing the controller makes a second Disconnect skip the teardown. The message
                // logger is kept, so logged messages stay readable.
                controller = null;
            }
            IsConnected = false;
            Program.currentStatus.Connection = StatusTypes.Disconnected;
        }

        public void Reset()
        {
            // Before Connect this does nothing.
            if (controller != null)
            {
                controller.Teardown();
                controller.Setup();
            }
        }

        public IEnumerable<TimestampedMessage> GetLoggedMessages()
        {
            return messageLogger == null ? Enumerable.Empty<TimestampedMessage>() : messageLogger.GetLoggedMessages();
        }

        public string GetPrintLoggedMessages()
        {
            // Before any Connect has created the factory, this returns an empty string.
            return Program.factory == null ? string.Empty : Program.factory.GetInstance<IMessageLogPrinter>().PrintLoggedMessages();
        }
    }
}
