/*
 * A long-running operation that receives a board detection report through Setup, clears alarm
 * history, and exposes a Boolean outcome for each board in Result.
 */
using System;
using System.Collections.Generic;

using boardId = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId;
using hifAccess = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IAlarmHistoryClearer : hifAccess.ILongOperation
    {
        IDictionary<boardId, Boolean> Result { get; }

        void Setup(hifAccess.DetectionReport report);
    }
}
