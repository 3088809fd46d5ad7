namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>One entry of the secondary log that Logger serializes to XML.</summary>
    public class LogItem
    {
        public string text;
    }
}
