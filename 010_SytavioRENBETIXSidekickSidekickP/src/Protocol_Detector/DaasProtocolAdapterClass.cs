/*
 * Implements IProtocol over a DAAS serial connection. Connect creates a DaasTableProcessor when
 * none is set, connects it on the configured serial port, reads back the speed it reports and
 * updates the shared status. It then calls PrepareBoards, which detects platform and service data
 * and returns a single connected board, also writing the results to static fields on Program.
 * Disconnect discards the table processor, so the next Connect builds a fresh one. The
 * logged-message calls always return empty results.
 */
using System;
using System.Collections.Generic;
using Soldenix.Wg.Lpd.Daas;
using Soldenix.Wg.Lpd;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics;
using SidekickPC.Localization;
using Sytavio.Sidekick.Diagnostics.Utilities;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;


namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector
{
    public class DaasProtocolAdapterClass : IProtocol
    {

        private bool scanSpeed = true;
        /// <summary>
        /// Starts at the configured maximum speed and is replaced by the speed the table processor
        /// reports once Connect has run.
        /// </summary>
        private int _communicationSpeed = ApplicationSettings.Communication_MaximumSpeed;
        public int CommunicationSpeed { get { return _communicationSpeed; } set { _communicationSpeed = value; } }
        private bool writeFeature = false;

        private DAASConnector connector { get; set; }        

        public event OnProtocolFailureHandler OnProtocolFailure;

        public ITableProcessor TableProcessor { get; set; }

        public List<ConnectedBoard> ConnectedBoards { get; set; }

        public bool IsConnected { get; set; }

        /// <summary>
        /// Return BaudRate enum converted from Communication_Speed (int)
        /// </summary>
        /// <returns></returns>
        public BaudRate getBaudRate()
        {
            // Known rates map to their named members, e.g. 19200 gives Baud19200. Any other number
            // is cast straight to BaudRate, giving the member with that underlying value if one
            // exists, or an unnamed value otherwise.
            switch (CommunicationSpeed)
            {
                case 1200:
                    {
                        return BaudRate.Baud1200;
                    }
                case 2400:
                    {
                        return BaudRate.Baud2400;
                    }
                case 4800:
                    {
                        return BaudRate.Baud4800;
                    }
                case 9600:
                    {
                        return BaudRate.Baud9600;
                    }
                case 19200:
                    {
                        return BaudRate.Baud19200;
                    }
                case 38400:
                    {
                        return BaudRate.Baud38400;
                    }
                case 57600:
                    {
                        return BaudRate.Baud57600;
                    }
                case 76800:
                    {
                        return BaudRate.Baud76800;
                    }
                case 115200:
                    {
                        return BaudRate.Baud115200;
                    }
                case 230400:
                    {
                        return BaudRate.Baud230400;
                    }
                default:
                    {
                        return (BaudRate)CommunicationSpeed;
                    }

            }
        }

        /// <summary>
        /// Exceptions from TableProcessor.Connect or PrepareBoards pass to the caller. IsConnected
        /// and the status are set before PrepareBoards runs. Status-bar example: with port COM3 and
        /// a reported speed of 9600, the text is the COM-port label, COM3, a space, the at-label, a
        /// space and "9600 bps".
        /// </summary>
        public List<ConnectedBoard> Connect()
        {
            #region 4576061_EPA - Mito A3 & Robot Workbox 
            //Instantiating adapter with the default values
            if (TableProcessor == null)
                TableProcessor = new DaasTableProcessor(scanSpeed, true, writeFeature);

            //Starting the protocol.		
            TableProcessor.Connect(ApplicationSettings.Communication_SerialPort);

            //Get COM Port speed selected
            CommunicationSpeed = Convert.ToInt32(TableProcessor.ConnectionSpeed);

            //enable menu
            IsConnected = true;

            //Update COM Port in status bar
            Program.currentStatus.COMPort = String.Concat(Resources.StatusBar_COMPort, ApplicationSettings.Communication_SerialPort,
                                                            " ", Resources.StatusBar_COMPortAt, " ", CommunicationSpeed.ToString(), " bps");
            Program.currentStatus.Connection = StatusTypes.Connected;

            // Board detection comes last because it reads the ConnectionID that the connected
            // table processor provides.
            return PrepareBoards();
            #endregion
        }

        #region OnMacsControllerFailure
        /// <summary>
        /// Prints the message, then raises OnProtocolFailure. An exception thrown by a subscriber
        /// is caught and written to the console, so it does not leave this handler.
        /// </summary>
        void OnMacsControllerFailure(Exception exception)
        {
            Print(exception.Message);
            try
            {
                if (OnProtocolFailure != null)
                {
                    OnProtocolFailure(exception);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Does nothing when no table processor is set. Otherwise it disconnects the processor,
        /// marks the status disconnected and clears it, so a later Connect creates a new one.
        /// </summary>
        public void Disconnect()
        {
            if (TableProcessor != null)
            {
                TableProcessor.Disconnect();
                Program.currentStatus.Connection = StatusTypes.Disconnected;
                IsConnected = false;
                TableProcessor = null;
            }
        }
        /// <summary>
        /// Forwards to the table processor's Reset only when one exists; IsConnected and the status
        /// are left unchanged.
        /// </summary>
        public void Reset()
        {
            if (TableProcessor != null)
            {
                TableProcessor.Reset();
            }
        }

        #region PrepareBoards
        /// <summary>
        /// Sets the current event to READ_PLATFORM, builds the platform candidate list from the
        /// connection ID and asks ServiceDataDetector to match it. An empty candidate platform or
        /// empty service data aborts with a SideKickException naming the connection ID.
        /// </summary>
        private List<ConnectedBoard> PrepareBoards()
        {
            List<ConnectedBoard> connectedBoards = new List<ConnectedBoard>();

            Program.currentEvent = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.EventType.READ_PLATFORM;

            PlatformDetector platformDetector = new PlatformDetector(TableProcessor.ConnectionID);

            ServiceDataDetector db = new ServiceDataDetector();
            db.get(platformDetector.getList(), TableProcessor.ConnectionID);

            if (string.IsNullOrEmpty(db.CandidatePlatform) || string.IsNullOrEmpty(db.ServiceDataFound))
            {
                throw new cDiagnostic.SideKickException(TableProcessor.ConnectionID + ": " + Resources.frmIdentification_ServiceDataNotFound);
            }

            // Builds one board with product line FoodPreparation, whose identity holds both
            // connection IDs plus the detected platform and service data.
            connectedBoards = new List<ConnectedBoard>()
            {
                new ConnectedBoard() {SWIdentity = new Identification()
                {
                     Firmware = TableProcessor.ConnectionID, 
                     Firmware1 = TableProcessor.ConnectionID1,
                     Platform = db.CandidatePlatform,
                     ServiceData = db.ServiceDataFound
                }, 
                    ProductL = ProductLine.FoodPreparation
                }
            };

            Program.serviceDataName = db.ServiceDataFound;
            Program.firmware = TableProcessor.ConnectionID;
            Program.platform = db.CandidatePlatform;
           
            // The list is stored in ConnectedBoards and also returned.
            return ConnectedBoards = connectedBoards;
        }
        #endregion

        // DAAS logs no bus traffic: only the MACS adapter has messages to give.
        public IEnumerable<TimestampedMessage> GetLoggedMessages() { return new TimestampedMessage[0]; }
        /// <summary>
        /// Returns an empty string, in line with the empty message list above.
        /// </summary>
        public string GetPrintLoggedMessages() { return string.Empty; }

        /// <summary>
        /// The body is empty, so text passed here produces no output.
        /// </summary>
        private void Print(string text, params object[] parameters)
        {
        }
    }
}
