/*
 * Keeps the last inspection report passed to Notify. On request, it merges that report's talking
 * boards, software-ID keys and ANC keys, and returns the first board found, or UNKNOWN when all
 * three are empty.
 */
using System;
using System.Linq;
using Sytavio.BoardDetector.Interfaces;
using Sytavio.BoardDetector.Utilities;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Services
{
    class DetectionListener : IDetectionListener, IInspectionListener
    {
        private InspectionReport LastReport { get; set; }

        public void Notify(InspectionReport partialReport)
        {
            LastReport = partialReport;
        }

        public IHostInterface.BoardId GetDetectedBoardId()
        {
            var boards = LastReport.TalkingBoards.Union(LastReport.SoftwareIds.Keys).Union(LastReport.ANCs.Keys).Distinct();
            
            if (boards.Count() > 0)
            {
                return boards.First();
            }
            
            return IHostInterface.BoardId.UNKNOWN;
        }
    }
}
