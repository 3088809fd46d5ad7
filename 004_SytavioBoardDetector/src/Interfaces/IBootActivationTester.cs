/*
 * Declares a long operation that takes the boards to try in Setup and reports success as a boolean
 * Result.
 */
namespace Sytavio.BoardDetector.Interfaces
{
  using System.Collections.Generic;

  using CTI.Sidekick.SidekickPC.IHostInterface;

  internal interface IBootActivationTester : ILongOperation
  {
    void Setup(IEnumerable<BoardId> boardsToTry);

    bool Result { get; }
  }
}
