/*
 * Declares the top-level inspection operation, which reports whether a device is connected and
 * offers TearDown. Setup takes the listener that receives InspectionReports, plus optional flags
 * and a board list.
 */
namespace Sytavio.BoardDetector.Interfaces
{
  using System.Collections.Generic;

  using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

  public interface IInspector : ILongOperation
  {
    bool IsDeviceConnected { get; }

    void Setup(
      IInspectionListener listener,
      bool multipleBoards = true,
      bool enableConsoleLogging = true,
      IList<BoardId> boardsToConsider = null,
      bool testBoot = true);

    void TearDown();
  }
}
