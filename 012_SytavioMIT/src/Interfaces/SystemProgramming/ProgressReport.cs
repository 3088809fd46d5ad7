/*
 * Carries per-entry progress data as state and message maps keyed by byte, plus two private
 * percentage values that outside code cannot read.
 */
using System.Collections.Generic;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Interfaces.SystemProgramming
{
    public class ProgressReport
    {
        #region Progress70

        #region Properties

        public IDictionary<byte, BoardState> BoardState { get; set; }
        #endregion
        #region Properties

        public IDictionary<byte, string> BoardMessage { get; set; }
        private byte PercentageCompletedSystem { get; set; }
        private byte PercentageCompleted { get; set; }
        #endregion
        #endregion Progress70
    }
}
