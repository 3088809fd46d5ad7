/*
 * Declares a long operation whose Result is a list of BoardIds.
 */
namespace Sytavio.BoardDetector.Interfaces
{
  using System.Collections.Generic;

  using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

  internal interface IBusSniffer : ILongOperation
  {
    IList<BoardId> Result { get; }
  }
}
