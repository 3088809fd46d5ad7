namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>A screen that shows the graph of one monitored variable over a time span.</summary>
    public interface IGraph
    {
        MonitoredVariable SelectedPMR { get; set; }
        GraphTime SelectedTime { get; set; }
    }
}
