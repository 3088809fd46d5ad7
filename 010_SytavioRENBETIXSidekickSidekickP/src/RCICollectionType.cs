namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The two shared groups of remote-control items: read once (Static) or polled (Dynamic).
    /// </summary>
    public enum RCICollectionType
    {
        Static,
        Dynamic
    }
}
