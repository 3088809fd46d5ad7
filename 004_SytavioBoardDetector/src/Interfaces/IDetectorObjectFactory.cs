namespace Sytavio.BoardDetector.Interfaces
{
  /// <summary>
  /// Interface for a generic factory object.
  /// </summary>
  public interface IDetectorObjectFactory
  {
    /// <summary>
    /// Resolves a service registered with the container.
    /// </summary>
    T Instantiate<T>();

    /// <summary>
    /// Registers an existing object as the instance returned for T.
    /// </summary>
    void Register<T>(T instance);
  }
}
