/*
 * Declares a long operation that is set up with optional boards to examine and exposes one
 * BoardAncItem per BoardId as its Result.
 */
namespace Sytavio.BoardDetector.Interfaces
{
  using System.Collections.Generic;

  using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
  using Sytavio.Sidekick.Diagnostics.Utilities;

  public interface IAncInspector : ILongOperation
  {
    void Setup(IEnumerable<BoardId> boardsToExamine = null);

    IDictionary<BoardId, BoardAncItem> Result { get; }
  }
}
