namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces
{
    /// <summary>
    /// Declares no members, so implementing it adds no obligation.
    /// </summary>
    public interface IDetectionListener
    {
    }
}
