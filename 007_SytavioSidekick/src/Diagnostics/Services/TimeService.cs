/*
 * Wraps local wall-clock time and thread sleeping behind ITimeService, so other services measure
 * time-outs and pause their polling through one object.
 */
using System;
using System.Threading;

using Sytavio.Sidekick.Diagnostics.Interfaces;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class TimeService : ITimeService
    {
        #region ITimeService Members

        public DateTime Now()
        {
            return DateTime.Now;
        }

        public TimeSpan TimePassedSince(DateTime time)
        {
            return Now() - time;
        }

        public void Sleep(TimeSpan span)
        {
            Thread.Sleep(span);
        }

        #endregion

    }
}
