/*
 * A long-running board detection whose Result is the DetectionReport that the alarm and ANC
 * operations take in Setup. The board list passed to Setup defaults to null when omitted.
 */
using System.Collections.Generic;

using boardId = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId;
using hifAccess = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IBoardDetector : hifAccess.ILongOperation
    {
        hifAccess.DetectionReport Result { get; }

        void Setup(IEnumerable<boardId> boardsToExamine = null);
    }
}
