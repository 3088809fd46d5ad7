/*
 * Holds two settable inspection options: the bus sniffing duration in seconds and the product
 * line.
 */
namespace Sytavio.BoardDetector.Interfaces
{
  using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

  public interface IInspectionSettings
  {
    int BusSniffingDurationInSeconds { get; set; }
    ProductLine ProductLineToConsider { get; set; }
  }
}
