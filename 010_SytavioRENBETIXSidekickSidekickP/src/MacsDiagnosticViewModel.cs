/*
 * Runs a board diagnostic as a chain of three long operations, first IBoardDetector, then
 * IAncRetriever, then ISwIdInspector, and gathers their results into PartialReport. Callers start
 * with BoardDetectionSetup, then for each step call Execute, then RefreshReport to copy that
 * step's result into the report, then IsNextOperation to move on; IsNextOperation returns false
 * once the inspector step has run. The later two steps are set up from
 * PartialReport.DetectionReport, so RefreshReport must follow detection before the chain advances.
 */
using System;
using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class MacsDiagnosticViewModel : IMacsDiagnosticViewModel
    {
        #region Properties
        /// <summary>
        /// The step that is currently running; each advance also stores it in the matching typed
        /// property.
        /// </summary>
        public ILongOperation Operation { get; set; }
        private IEnumerable<BoardId> BoardsToExamine;
        public IBoardDetector Detector {get; set; }
        public IAncRetriever AncRetriever { get; set; }
        public ISwIdInspector SwIdInspector { get; set; }

        public BoardReport PartialReport { get; set; }
        #endregion

        #region Methods
        public void Execute(Action<Byte> progressNotifier = null)
        {
            this.Operation.Execute(progressNotifier);
        }

        public void BoardDetectionSetup(IEnumerable<BoardId> boardsToExamine)
        {
            this.BoardsToExamine = boardsToExamine;
            // Starts a fresh report, so results from an earlier run are dropped.
            this.PartialReport = new BoardReport();
            this.Operation = this.Detector = Program.factory.GetInstance<IBoardDetector>();
            (this.Operation as IBoardDetector).Setup(this.BoardsToExamine);
        }

        public bool IsNextOperation()
        {
            bool isNextOperationPossible = false;            

            if (this.Operation is IBoardDetector)
            {
                this.Operation = this.AncRetriever = Program.factory.GetInstance<IAncRetriever>();
                (this.Operation as IAncRetriever).Setup(this.PartialReport.DetectionReport);
                isNextOperationPossible = true;
            }
            else if (this.Operation is IAncRetriever)
            {
                this.Operation = this.SwIdInspector = Program.factory.GetInstance<ISwIdInspector>();
                (this.Operation as ISwIdInspector).Setup(this.PartialReport.DetectionReport);
                return isNextOperationPossible = true;
            }

            // After the inspector step, or while Operation is not one of the three step types, no
            // branch matches and the chain ends with false.
            return isNextOperationPossible;
        }

        public void RefreshReport()
        {
            if (this.Operation is IBoardDetector)
                this.PartialReport.DetectionReport = (this.Operation as IBoardDetector).Result;
            if (this.Operation is IAncRetriever)
                this.PartialReport.ANCs = (this.Operation as IAncRetriever).Result;
            if (this.Operation is ISwIdInspector)
                this.PartialReport.SwIds = (this.Operation as ISwIdInspector).Result;
        }
        public void Cancel()
        {
            // Cancels only the current step.
            this.Operation.Cancel();
        }
        #endregion
    }
}
