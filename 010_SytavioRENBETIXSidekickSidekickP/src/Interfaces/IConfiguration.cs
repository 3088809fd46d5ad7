namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces
{
    /// <summary>
    /// Marks the board configuration windows (programming, network unit). MainForm refuses to
    /// change speed, language, update or licence while one of them is open.
    /// </summary>
    public interface IConfiguration
    {
    }
}
