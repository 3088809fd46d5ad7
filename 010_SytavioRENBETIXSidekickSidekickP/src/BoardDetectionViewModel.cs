using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Board choice offered by frmConfiguration after a board-selection failure. Forcing is
    /// possible for the "HOT" platforms, the only ones whose dataset names a default board (and
    /// so the bus unit the boards to offer are taken from). Result is the chosen board's MACS
    /// address, encoded as the programmer expects its BoardIdOverride.
    /// </summary>
    public class BoardDetectionViewModel : IBoardDetectionViewModel
    {
        private readonly IMacsAddressInterpreter addressInterpreter;

        public BoardDetectionViewModel(IMacsAddressInterpreter addressInterpreter)
        {
            this.addressInterpreter = addressInterpreter;
        }

        public bool CanForceProgramming(string platform)
        {
            return !string.IsNullOrEmpty(platform) && platform.StartsWith("HOT");
        }

        public List<BoardId> BoardToConsider { get; set; }

        public byte? Result { get; private set; }

        /// <summary>Null (no choice) clears the result.</summary>
        public void Select(BoardId? board)
        {
            Result = board.HasValue ? addressInterpreter.Encode(Boards.Info[board.Value].Address) : (byte?)null;
        }
    }
}
