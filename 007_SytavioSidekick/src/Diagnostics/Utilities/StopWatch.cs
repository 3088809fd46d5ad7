/*
 * Times an action through the injected time service: it records the start time, passes it to the
 * operation, and returns the time elapsed once the operation returns.
 */
using System;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public class StopWatch : IStopWatch
    {
        [Dependency]
        public ITimeService TimeService { get; set; }
        private DateTime StartTime { get; set; }

        public TimeSpan Watch(Action<DateTime> operation)
        {
            this.StartTime = TimeService.Now();
            operation(StartTime);
            return TimeService.TimePassedSince(StartTime);
        }
    }
}
