/*
 * Puts the clock behind an interface: current time, time passed since a given moment, and sleeping
 * for a span.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System;

    public interface ITimeService
    {
        DateTime Now();

        TimeSpan TimePassedSince(DateTime time);

        void Sleep(TimeSpan span);
    }
}
