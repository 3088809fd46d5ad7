/*
 * Runs ANC retrieval as one long operation that first detects boards and then reads ANC data from
 * the boards it found. Setup stores the boards to examine. Execute creates a board detector and an
 * ANC retriever from the factory, feeds the detector's Result into the retriever and copies the
 * retriever's Result out. Progress is reported only at 0 and 100.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.BoardDetector.Interfaces;
using System;
using System.Collections.Generic;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;

namespace Sytavio.BoardDetector.Services
{
    class AncInspector : IAncInspector
    {
        #region injected properties

        [Dependency]
        public IObjectFactory DiagnosticsFactory { get; set; }

        #endregion

        #region private helper properties

        private IEnumerable<BoardId> BoardToExamine { get; set; }
        
        private IBoardDetector BoardDetector { get; set; }

        private IAncRetriever AncRetriever { get; set; }

        #endregion

        #region ILongOperation implementation

        public TimeSpan Duration
        {
            get { throw new NotImplementedException(); }
        }

        public void Execute(Action<byte> progressNotifier = null)
        {
            // Both helpers are fetched anew on each Execute, and Cancel can reach them only once
            // these assignments have run.
            BoardDetector = this.DiagnosticsFactory.GetInstance<IBoardDetector>();
            AncRetriever = this.DiagnosticsFactory.GetInstance<IAncRetriever>();

            //Global progress notification
            NotifyProgress(progressNotifier, 0);
            //Execute board detection first (ANC activation command is explicitly requested for the powerboard, 
            //only if it has been found)
            BoardDetector.Setup(BoardToExamine);
            BoardDetector.Execute();
            //Execute ANC retrieving
            AncRetriever.Setup(BoardDetector.Result);
            AncRetriever.Execute();
            Result = AncRetriever.Result;
            //Global progress notification
            NotifyProgress(progressNotifier, 100);
        }

        private static void NotifyProgress(Action<byte> progressNotifier, byte i)
        {
            if (progressNotifier != null)
                progressNotifier(i);
        }

        /// <summary>
        /// Before the first Execute both helpers are null and cancelling does nothing; afterwards
        /// the call is forwarded to each of them.
        /// </summary>
        public void Cancel()
        {
            if (BoardDetector != null)
                BoardDetector.Cancel();
            if (this.AncRetriever != null)
                AncRetriever.Cancel();
        }

        #endregion

        #region IAncInspector implementation

        /// <summary>
        /// The value is kept as given, null included, and passed unchanged to the board detector on
        /// the next Execute.
        /// </summary>
        public void Setup(IEnumerable<BoardId> boardsToExamine = null)
        {
            BoardToExamine = boardsToExamine;
        }

        public IDictionary<BoardId, BoardAncItem> Result { get; set; }

        #endregion
    }
}
