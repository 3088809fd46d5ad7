namespace Sytavio.BoardDetector.Interfaces
{
  /// <summary>
  /// The MIT logging interface, as the detector's own service: what the programming algorithms log
  /// goes to the diagnostics logger.
  /// </summary>
  public interface IRedirectingLogger : Sytavio.MIT.Interfaces.ILogger
  {
  }
}
