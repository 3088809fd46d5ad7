namespace Sytavio.BoardDetector.Services
{
  using Sytavio.BoardDetector.Interfaces;
  using Sytavio.Sidekick.Compliance;

  using Unity;

  /// <summary>
  /// Default inspection inspectionListener.
  /// </summary>
  internal class DefaultListener : IInspectionListener
  {
    /// <summary>
    /// Filled in by Unity property injection; Notify fails if the listener was created outside the
    /// container.
    /// </summary>
    [Dependency]
    public Sytavio.Sidekick.Diagnostics.Interfaces.IObjectFactory DiagnosticsFactory { get; set; }

    /// <summary>
    /// Processes the inspection report partialReport.
    /// </summary>
    /// <param name="partialReport">
    /// The inspection partialReport.
    /// </param>
    public void Notify(Sytavio.BoardDetector.Utilities.InspectionReport partialReport)
    {
      // The logger is fetched on every call rather than cached.
      var logger = this.DiagnosticsFactory.GetInstance<ILogger>();
      logger.Log(LogLevel.Medium, partialReport.ToString());
    }
  }
}
