using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces
{
    /// <summary>
    /// Board choice after a board-selection failure while programming: the boards to offer, and
    /// the encoded board id the user picked (null when none).
    /// </summary>
    public interface IBoardDetectionViewModel
    {
        bool CanForceProgramming(string platform);

        List<BoardId> BoardToConsider { get; set; }

        byte? Result { get; }
    }
}
