using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Utilities;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>What the MACS board detection has found so far, one part per step.</summary>
    public class BoardReport
    {
        public DetectionReport DetectionReport { get; set; }
        public IDictionary<BoardId, BoardAncItem> ANCs { get; set; }
        public IDictionary<BoardId, SoftwareId> SwIds { get; set; }
    }
}
