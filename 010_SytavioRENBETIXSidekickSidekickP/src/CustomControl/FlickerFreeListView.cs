using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    /// <summary>
    /// A double-buffered ListView, so frequent updates don't flicker, with a context menu whose
    /// Copy item the owners wire to their own copy of the selected rows.
    /// </summary>
    public class FlickerFreeListView : ListView
    {
        public ToolStripMenuItem mnuCopy;

        public FlickerFreeListView()
        {
            DoubleBuffered = true;
            mnuCopy = new ToolStripMenuItem(Resources.CopyToClipboard);
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add(mnuCopy);
        }
    }
}
