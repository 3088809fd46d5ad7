namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>The kind of file a diagnostic logger writes: the variable header or the sample log.</summary>
    public enum FileType
    {
        Header,
        Logger
    }
}
