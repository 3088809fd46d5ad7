namespace Sytavio.BoardDetector.Interfaces
{
  using Sytavio.BoardDetector.Utilities;

  /// <summary>
  /// Interface for a inspectionListener that wants to be notified of inspection results.
  /// </summary>
  public interface IInspectionListener
  {
    /// <summary>
    /// Notifies the listener of a new inspection partialReport.
    /// </summary>
    /// <param name="partialReport">
    /// The inspection partialReport.
    /// </param>
    void Notify(InspectionReport partialReport);
  }
}
