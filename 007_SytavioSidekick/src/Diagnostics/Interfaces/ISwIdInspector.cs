/*
 * Declares a long operation set up either from boards to examine, with an exitAfterBoardFound flag
 * defaulting to false, or from a DetectionReport, yielding a SoftwareId per BoardId.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System.Collections.Generic;

    using CTI.Sidekick.SidekickPC.IHostInterface;

    using Utilities;

    public interface ISwIdInspector : ILongOperation
    {
        void Setup(IEnumerable<BoardId> boardsToExamine,
            bool exitAfterBoardFound=false);

        void Setup(
            DetectionReport report);

        IDictionary<BoardId, SoftwareId> Result { get; }
    }
}
