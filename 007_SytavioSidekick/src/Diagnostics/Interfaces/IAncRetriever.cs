/*
 * A long-running operation that receives a board detection report through Setup, and whose Result
 * maps each board ID to a BoardAncItem.
 */
using System.Collections.Generic;

using Sytavio.Sidekick.Diagnostics.Utilities;

using boardId = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId;
using hifAccess = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IAncRetriever : hifAccess.ILongOperation
    {
        IDictionary<boardId, BoardAncItem> Result { get; }

        void Setup(hifAccess.DetectionReport report);
    }
}
