using System;
using System.Diagnostics;

namespace Sytavio.RENBETIX.Utils
{
    /// <summary>
    /// Monotonic high-resolution clock used by the worker threads to time their steps.
    /// </summary>
    public static class HighResClock
    {
        /// <summary>
        /// Current reading of the performance counter, in its own ticks.
        /// </summary>
        public static long NowTicks
        {
            get { return Stopwatch.GetTimestamp(); }
        }

        /// <summary>
        /// Time elapsed since a reading taken from NowTicks.
        /// </summary>
        public static TimeSpan CalcTimeSpan(long startTicks)
        {
            long elapsed = Stopwatch.GetTimestamp() - startTicks;
            return TimeSpan.FromTicks((long)(elapsed * ((double)TimeSpan.TicksPerSecond / Stopwatch.Frequency)));
        }
    }
}
