namespace Sytavio.BoardDetector.Interfaces
{
  /// <summary>
  /// Guides a technician through an inspection using a supplied inspector.
  /// </summary>
  public interface IInspectionWizard
  {
    /// <summary>
    /// Sets up the wizard with the provided inspector collaborator. 
    /// </summary>
    /// <param name="inspector">
    /// The inspector.
    /// </param>
    void Setup(IInspector inspector);

    /// <summary>
    /// Starts the inspection process.
    /// </summary>
    void Start();
  }
}
