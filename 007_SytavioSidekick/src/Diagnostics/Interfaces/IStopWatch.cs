namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System;

    /// <summary>
    /// Runs the operation, passing its start time, and returns how long it took.
    /// </summary>
    public interface IStopWatch
    {
        TimeSpan Watch(Action<DateTime> operation);
    }
}
