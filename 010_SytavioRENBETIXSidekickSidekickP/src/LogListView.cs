/*
 * Shows log entries as rows of a four-column details list and lets the user copy the selected rows
 * as text. Callers on any thread pass a string array to w_Update, which hands it to UpdateText on
 * the control's thread. UpdateText turns the first element into the row text and the rest into
 * sub-items, then appends a local timestamp cell. The constructor builds the columns first, then
 * wires the copy handler that reads those same four cells back.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class LogListView : FlickerFreeListView
    {
        #region methods

        public LogListView()
        {
            CreateHeaders();
            // The copy handler writes one line per selected row, with the four cells joined by
            // single spaces. CRLF pairs are removed from sub-items 1 to 3 so each row stays on one
            // line. Nothing goes to the clipboard when no row is selected.
            mnuCopy.Click += (a, b) =>
            {
                #region copy 
                if (this.SelectedItems.Count > 0)
                {
                    StringBuilder sbUp = new StringBuilder();

                    string up_listview_0_subitem, up_listview_1_subitem, up_listview_2_subitem, up_listview_3_subitem;

                    foreach (ListViewItem up_LogMessages in this.SelectedItems)
                    {
                        up_listview_0_subitem = up_LogMessages.Text;
                        up_listview_1_subitem = up_LogMessages.SubItems[1] != null ? up_LogMessages.SubItems[1].Text.Replace("\r\n", "") : String.Empty;
                        up_listview_2_subitem = up_LogMessages.SubItems[2] != null ? up_LogMessages.SubItems[2].Text.Replace("\r\n", "") : String.Empty;
                        up_listview_3_subitem = up_LogMessages.SubItems[3] != null ? up_LogMessages.SubItems[3].Text.Replace("\r\n", "") : String.Empty;

                        sbUp.AppendLine(string.Format("{0} {1} {2} {3}", up_listview_0_subitem, up_listview_1_subitem, up_listview_2_subitem, up_listview_3_subitem));
                    }

                    // SetDataObject replaces the clipboard contents with the joined text, and
                    // every line ends in the newline added by AppendLine.
                    Clipboard.SetDataObject(sbUp.ToString());

                }
                #endregion
            };
        }

        #endregion

        #region creating headers
        /// <summary>
        /// Column order here fixes the sub-item indexes used elsewhere: 0 is the message, 1
        /// source/destination, 2 message bytes and 3 the timestamp added by UpdateText.
        /// </summary>
        private void CreateHeaders()
        {
            #region headers
            ColumnHeaderEx header1Up = new ColumnHeaderEx();
            header1Up.Text = Resources.MACSMessage;
            header1Up.Width = 120;
            //Message Type
            this.Columns.Add(header1Up);


            ColumnHeaderEx header2Up = new ColumnHeaderEx();
            header2Up.Text = Resources.MACSSourceDestination;
            header2Up.Width = 200;
            //Source/Destination
            this.Columns.Add(header2Up);

            ColumnHeaderEx header3Up = new ColumnHeaderEx();
            header3Up.Text = Resources.MACSMessageBytes;
            header3Up.Width = 200;
            //Message Bytes
            this.Columns.Add(header3Up);

            ColumnHeaderEx header4Up = new ColumnHeaderEx();
            header4Up.Text = Resources.Timestamp;
            header4Up.Width = 150;
            //Timestamp Time
            this.Columns.Add(header4Up);
            // Columns and sub-items only appear in Details view, so this setting is what makes the
            // headers above visible.
            this.View = View.Details;
            #endregion
        }
        #endregion

        public void w_Update(string[] value)
        {
            // From a worker thread the update is queued with BeginInvoke, and the call returns
            // before the row exists. On the UI thread the row is added at once unless the control
            // is already disposed.
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(() => { UpdateText(value); }));
            }
            else if (!IsDisposed)
            {
                UpdateText(value);

            }

        }


        private void UpdateText(string[] items)
        {
            if (items.Length > 0)
            {

                ListViewItem item = new ListViewItem();
                item = new ListViewItem();
                item.Text = items[0];
                // BeginUpdate holds repainting while the item is built and added; the EndUpdate
                // below resumes it.
                this.BeginUpdate();

                // Each element after the first becomes a sub-item, with trailing carriage returns
                // and line feeds trimmed. Example: {"Msg", "PC->Board", "01 02"} gives row text
                // "Msg", two sub-items, then the timestamp cell in the fourth column.
                for (int i = 1; i < items.Length; i++)
                {
                    #region SubItems
                    ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = items[i].TrimEnd(System.Environment.NewLine.ToCharArray());
                    item.SubItems.Add(subItem);
                    #endregion

                    #region Timer
                    // The timestamp is appended only after the last element. A one-element array
                    // gets no timestamp cell, because the loop never runs.
                    if (i == items.Length - 1)
                    {
                        subItem = new ListViewItem.ListViewSubItem();
                        // The format is short date, a slash, short time, a colon and the
                        // milliseconds. DateTime.Now is read separately for each of the three
                        // parts.
                        subItem.Text = string.Format("{0}/{1}:{2}", DateTime.Now.ToShortDateString(),
                                                                DateTime.Now.ToShortTimeString(),
                                                                DateTime.Now.Millisecond);
                        item.SubItems.Add(subItem);
                    }
                    #endregion
                }
                this.Items.Add(item);
                if (AutoScroll)
                    item.EnsureVisible();

            }

            this.EndUpdate();

        }
    }
}
