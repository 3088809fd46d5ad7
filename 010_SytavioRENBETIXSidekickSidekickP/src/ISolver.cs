using Sytavio.RENBETIX.Symbol;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Turns a monitored RCI 2.0 entry into the Variable (name, size, address) that is read from
    /// the board; SolverFactory picks the solver for the entry's reference type.
    /// </summary>
    public interface ISolver
    {
        Variable Prepare(MonitoredVariable pmr);
    }
}
