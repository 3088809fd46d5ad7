/*
 * Treats two ListView items as equal when every column of the first item's ListView has the same
 * subitem text in both; hashing uses only the item text, so equal items hash alike.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms
{
    class ListViewItemComparer : IEqualityComparer<ListViewItem>
    {
        public bool Equals(ListViewItem x, ListViewItem y)
        {
            bool result = true;
            foreach (ColumnHeader column in x.ListView.Columns)
            {
                if (!x.SubItems[column.Index].Text.Equals(y.SubItems[column.Index].Text))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        public int GetHashCode(ListViewItem obj)
        {
            return obj.Text.GetHashCode();
        }
    }
}
