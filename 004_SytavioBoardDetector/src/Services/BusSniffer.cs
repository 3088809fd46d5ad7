/*
 * Collects the ids of the boards heard sending on the MACS bus during a fixed listening window.
 * Execute registers a listener for MacsMessage, blocks the calling thread for the configured
 * number of seconds, deactivates the listener and stores the distinct ids. Each received message
 * goes through StoreSender, which skips acknowledgements and maps the sender address to a BoardId
 * for the configured product line.
 */
using Sytavio.BoardDetector.Interfaces;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Unity;
using LogLevel = Sytavio.Sidekick.Compliance.LogLevel;

namespace Sytavio.BoardDetector.Services
{
    class BusSniffer : IBusSniffer
    {
        /// <summary>
        /// Kept as a field so that Cancel can deactivate the same registration that Execute
        /// activated.
        /// </summary>
        private RegistrationToken token;

        #region injected properties

        [Dependency]
        public IObjectFactory DiagnosticsFactory { get; set; }

        [Dependency]
        public IInspectionSettings Settings { get; set; }

        #endregion

        #region IBusSniffer implementation

        public TimeSpan Duration
        {
            get { throw new NotImplementedException(); }
        }

        public void Execute(Action<byte> progressNotifier = null)
        {
            //Reset global progress
            NotifyProgress(progressNotifier, 0);
            List<BoardId> idList = new List<BoardId>();

            var listener = this.DiagnosticsFactory.GetInstance<IMessageNotifier>();
            // Each received message is handed to StoreSender together with the local list, so ids
            // accumulate only while the token is active.
            this.token = listener.GetToken().Listen<MacsMessage>((m, t) => StoreSender(m, idList)).Activate();
            // With BusSniffingDurationInSeconds set to 5 the thread sleeps 5000 ms; Cancel stops
            // the collecting but does not shorten this wait.
            Thread.Sleep(Settings.BusSniffingDurationInSeconds * 1000);
            this.token.Deactivate();
            // A board that sends several messages is added once per message, so Distinct reduces
            // the list to one entry per board.
            this.Result = idList.Distinct().ToList();

            //Completed
            NotifyProgress(progressNotifier, 100);
        }

        public void Cancel()
        {
            if (this.token != null)
                this.token.Deactivate();
        }

        public IList<BoardId> Result { get; private set; }

        #endregion

        #region private helper methods

        private static void NotifyProgress(Action<byte> progressNotifier, byte i)
        {
            if (progressNotifier != null)
                progressNotifier(i);
        }

        private void StoreSender(MacsMessage macsMessage, IList<BoardId> result)
        {
            //Exclude acknowledge messages
            if (!(macsMessage is MessageAcknowledge))
            {
                //Get controller id from the source
                var macsAddressInterpreter = this.DiagnosticsFactory.GetInstance<IMacsAddressInterpreter>();
                var sender = macsAddressInterpreter.Decode(macsMessage.Source);
                // An address that maps to no BoardId for the configured product line is logged at
                // Low level and dropped.
                var boardId = Boards.RetrieveId(sender, Settings.ProductLineToConsider);

                if (boardId.HasValue)
                    result.Add(boardId.Value);
                else
                    this.DiagnosticsFactory.GetInstance<ILogger>().Log(
                        LogLevel.Low,
                        "The MACS address {0} cannot be translated into an item of {1} enumeration",
                        macsMessage.Source,
                        typeof(BoardId));
            }
        }

        #endregion
    }
}
