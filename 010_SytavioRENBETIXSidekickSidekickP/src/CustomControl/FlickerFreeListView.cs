using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    /// <summary>
    /// A double-buffered ListView, so frequent updates don't flicker, with a context menu whose
    /// Copy item the owners wire to their own copy of the selected rows, and whose Auto Scroll
    /// item turns AutoScroll on and off (lists that never grow hide it).
    /// </summary>
    public class FlickerFreeListView : ListView
    {
        public ToolStripMenuItem mnuCopy;
        private ToolStripMenuItem mnuScroll;

        public FlickerFreeListView()
        {
            DoubleBuffered = true;
            mnuCopy = new ToolStripMenuItem(Resources.CopyToClipboard);
            mnuScroll = new ToolStripMenuItem("Auto Scroll") { CheckOnClick = true };
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add(mnuCopy);
            ContextMenuStrip.Items.Add(mnuScroll);
        }

        /// <summary>When set, each row added is scrolled into view.</summary>
        public bool AutoScroll
        {
            get { return mnuScroll.Checked; }
            set { mnuScroll.Checked = value; }
        }

        /// <summary>Removes the Auto Scroll item from the context menu.</summary>
        public void HideScrollMenu()
        {
            mnuScroll.Visible = false;
        }
    }
}
