using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    /// <summary>
    /// A search box with a drop-down list of several columns. Typing filters the rows of
    /// DataSource whose SourceDataString columns start with the text; Down moves into the list,
    /// Enter (or a click) takes the highlighted row as SelectedItem and raises EnterPress, Escape
    /// closes the list and raises EscapePress. The list is shown on the form that holds the box.
    /// </summary>
    public class MultiColumComboBox : UserControl
    {
        /// <summary>
        /// Any value but None turns the list's grid lines on when the list is next filled.
        /// </summary>
        public enum GridLines { None, Both }

        /// <summary>One row of the list: the values of the SourceDataString columns.</summary>
        public class ComboItem
        {
            public ComboItem(string[] itemData)
            {
                ItemData = itemData;
            }

            public string[] ItemData { get; private set; }
        }

        private readonly PlaceholderTextBox textBox = new PlaceholderTextBox();
        private readonly ListView list = new ListView();
        private object dataSource;
        /// <summary>
        /// Set while TakeSelection writes the chosen text, so TextChanged neither clears
        /// SelectedItem nor filters again.
        /// </summary>
        private bool selecting;

        public event EventHandler EnterPress;
        public event EventHandler EscapePress;

        public MultiColumComboBox()
        {
            textBox.BorderStyle = BorderStyle.None;
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += TextBox_TextChanged;
            textBox.KeyDown += TextBox_KeyDown;
            Controls.Add(textBox);

            list.View = View.Details;
            list.FullRowSelect = true;
            list.MultiSelect = false;
            list.HideSelection = false;
            list.Visible = false;
            list.KeyDown += List_KeyDown;
            // A click takes the highlighted row and raises EnterPress, the same as Enter in the
            // list.
            list.MouseClick += (sender, e) => TakeSelection(true);
            DropDownHeight = 200;
        }

        public Color BackColorEven { get; set; }
        public Color BackColorOdd { get; set; }
        public string[] ColumnWidth { get; set; }
        public string[] SourceDataString { get; set; }
        public string[] SourceDataHeader { get; set; }
        public int DisplayColumnNo { get; set; }
        public int ValueColumnNo { get; set; }
        public int DropDownHeight { get; set; }
        public bool ShowHeader { get; set; }
        public bool IsItalics { get; set; }
        public GridLines GridLine { get; set; }

        [DefaultValue("")]
        public string PlaceHolderText
        {
            get { return textBox.PlaceholderText; }
            set { textBox.PlaceholderText = value; }
        }

        public Color PlaceholderForeColor
        {
            get { return textBox.PlaceholderForeColor; }
            set { textBox.PlaceholderForeColor = value; }
        }

        /// <summary>A DataTable (or DataView) whose rows the list offers.</summary>
        [Browsable(false)]
        public object DataSource
        {
            get { return dataSource; }
            // A new source clears SelectedItem, because that item came from rows of the old
            // source.
            set { dataSource = value; SelectedItem = null; }
        }

        [Browsable(false)]
        public ComboItem SelectedItem { get; set; }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // IsItalics is read only here, so setting it after Font has no effect until the font
            // changes again.
            textBox.Font = IsItalics ? new Font(Font, FontStyle.Italic) : Font;
            list.Font = Font;
        }

        /// <summary>
        /// A DataTable is read through its DefaultView so its sort and row filter apply. Any other
        /// type gives null, and the list stays closed.
        /// </summary>
        private DataView Rows()
        {
            if (dataSource is DataTable)
                return ((DataTable)dataSource).DefaultView;
            return dataSource as DataView;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Ignores the text that TakeSelection writes.
            if (selecting)
                return;
            // Any edit drops the earlier choice, so Enter then takes the first match.
            SelectedItem = null;
            string text = textBox.Text.Trim();
            DataView rows = Rows();
            // Blank text, no source or no columns closes the list rather than listing every row.
            if (text.Length == 0 || rows == null || SourceDataString == null)
            {
                PopupClose();
                return;
            }

            list.BeginUpdate();
            list.Items.Clear();
            // Columns are rebuilt on every filter, so changes to SourceDataString,
            // SourceDataHeader or ColumnWidth apply on the next keystroke.
            list.Columns.Clear();
            for (int i = 0; i < SourceDataString.Length; i++)
            {
                string header = (SourceDataHeader != null && i < SourceDataHeader.Length) ? SourceDataHeader[i] : SourceDataString[i];
                // Each ColumnWidth entry must be an integer string, or Convert throws
                // FormatException. A null entry gives width 0.
                int width = (ColumnWidth != null && i < ColumnWidth.Length) ? Convert.ToInt32(ColumnWidth[i]) : 100;
                list.Columns.Add(header, width);
            }
            foreach (DataRowView row in rows)
            {
                // Each SourceDataString entry must name a column of the source, or the indexer
                // throws. DBNull becomes an empty string.
                string[] data = SourceDataString.Select(column => row[column].ToString()).ToArray();
                // A row matches if any of its columns starts with the text, ignoring case: "ab"
                // matches "ABC".
                if (data.Any(value => value.StartsWith(text, StringComparison.OrdinalIgnoreCase)))
                {
                    ListViewItem item = new ListViewItem(data) { Tag = new ComboItem(data) };
                    // Colours alternate by position among the matches, so the first match always
                    // gets BackColorEven.
                    item.BackColor = (list.Items.Count % 2 == 0) ? BackColorEven : BackColorOdd;
                    list.Items.Add(item);
                }
            }
            list.HeaderStyle = ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
            list.GridLines = GridLine != GridLines.None;
            list.EndUpdate();

            if (list.Items.Count > 0)
                PopupOpen();
            else
                PopupClose();
        }

        private void PopupOpen()
        {
            // The list is added to the form so it can extend past this control's bounds. If the
            // control is not on a form, nothing is shown.
            Form form = FindForm();
            if (form == null)
                return;
            if (list.Parent != form)
                form.Controls.Add(list);
            // Maps this control's bottom-left corner into form coordinates, so the list sits
            // directly under the box.
            Point location = form.PointToClient(PointToScreen(new Point(0, Height)));
            // The width is at least the control's width. Example: columns of 100 and 150 give 275
            // on a 200-wide control.
            list.Bounds = new Rectangle(location, new Size(Math.Max(Width, list.Columns.Cast<ColumnHeader>().Sum(c => c.Width) + 25), DropDownHeight));
            list.Visible = true;
            // Keeps the list above form controls added after it.
            list.BringToFront();
        }

        /// <summary>Hides the drop-down list.</summary>
        public void PopupClose()
        {
            list.Visible = false;
        }

        /// <summary>
        /// With no highlighted row, SelectedItem and the text stay as they are, but the list still
        /// closes and EnterPress can still be raised.
        /// </summary>
        private void TakeSelection(bool raiseEnter)
        {
            if (list.SelectedItems.Count > 0)
            {
                SelectedItem = (ComboItem)list.SelectedItems[0].Tag;
                selecting = true;
                // DisplayColumnNo must index into SourceDataString, or this throws
                // IndexOutOfRangeException.
                textBox.Text = SelectedItem.ItemData[DisplayColumnNo];
                selecting = false;
                textBox.SelectionStart = textBox.TextLength;
            }
            PopupClose();
            textBox.Focus();
            if (raiseEnter)
                EnterPress?.Invoke(this, EventArgs.Empty);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && list.Visible && list.Items.Count > 0)
            {
                list.Focus();
                // Down moves focus into the list and highlights the first row.
                list.Items[0].Selected = true;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter while typing with the list open takes the first match.
                if (list.Visible && list.Items.Count > 0 && SelectedItem == null)
                    list.Items[0].Selected = true;
                TakeSelection(true);
                // SuppressKeyPress keeps the key press from reaching the text box.
                e.Handled = e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                PopupClose();
                EscapePress?.Invoke(this, EventArgs.Empty);
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                TakeSelection(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                PopupClose();
                textBox.Focus();
                EscapePress?.Invoke(this, EventArgs.Empty);
                e.Handled = true;
            }
        }
    }
}
