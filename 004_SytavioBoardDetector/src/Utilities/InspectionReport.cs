/*
 * Holds the results of one inspection: the boards heard on the bus, the software ids and ANC items
 * per board, and the boot activation outcome. The collections start empty, so readers see empty
 * data rather than null until a stage replaces them.
 */
using Sytavio.Sidekick.Diagnostics.Utilities;
using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using System.Text;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using System.Collections;

namespace Sytavio.BoardDetector.Utilities
{
    public class InspectionReport
    {
        public InspectionReport()
        {
            TalkingBoards = new List<BoardId>();
            SoftwareIds = new Dictionary<BoardId, SoftwareId>();
            ANCs = new Dictionary<BoardId, BoardAncItem>();
        }

        public IList<BoardId> TalkingBoards { get; set; }

        public IDictionary<BoardId, SoftwareId> SoftwareIds { get; set; }

        public IDictionary<BoardId, BoardAncItem> ANCs { get; set; }

        /// <summary>
        /// Null until the boot activation stage assigns a result.
        /// </summary>
        public bool? BootActivationSuccesfull { get; set; }

        #region Private helper methods

        /// <summary>
        /// Writes the title, then each item indented by three spaces, "[N/A]" for a null item or in
        /// place of a null or empty collection, and a closing blank line; title "Boards" with items
        /// A and null gives "Boards", "   A", "   [N/A]", "".
        /// </summary>
        private static void PrintCollection(StringBuilder sb, string title, IList collection)
        {
            sb.AppendLine(title);
            if (collection != null && collection.Count > 0)
                foreach (var id in collection)
                    if (id == null)
                        sb.AppendLine("   [N/A]");
                    else
                        sb.AppendLine("   " + id);
            else
                sb.AppendLine("   [N/A]");
            sb.AppendLine();
        }

        #endregion
    }
}
