/*
 * Declares a lookup of COM port numbers for the AMI device.
 */
namespace Sytavio.BoardDetector.Interfaces
{
  public interface IAmiPortFinder
  {
    short[] FindComPortsForAmiDevice();
  }
}
