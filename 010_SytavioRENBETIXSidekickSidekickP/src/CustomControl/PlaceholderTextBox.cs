using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    /// <summary>
    /// A TextBox that shows PlaceholderText in PlaceholderForeColor while it is empty and has no
    /// focus. The placeholder is a label over the text area, so Text holds only what the user
    /// typed.
    /// </summary>
    public class PlaceholderTextBox : TextBox
    {
        private readonly Label placeholder = new Label();
        /// <summary>
        /// Holds the last reported state, so PlaceholderInsideChanged fires only on a change.
        /// </summary>
        private bool placeholderInside;

        public event EventHandler<PlaceholderInsideChangedEventArgs> PlaceholderInsideChanged;

        public PlaceholderTextBox()
        {
            placeholder.AutoSize = false;
            placeholder.Dock = DockStyle.Fill;
            placeholder.BackColor = SystemColors.Window;
            placeholder.ForeColor = SystemColors.GrayText;
            placeholder.Cursor = Cursors.IBeam;
            // Clicking the label, which covers the text area, focuses the box beneath it.
            placeholder.Click += (sender, e) => Focus();
            Controls.Add(placeholder);
            // A new empty box sets placeholderInside to true here, before any handler can be
            // attached.
            UpdatePlaceholder();
        }

        [DefaultValue("")]
        public string PlaceholderText
        {
            get { return placeholder.Text; }
            set { placeholder.Text = value; }
        }

        public Color PlaceholderForeColor
        {
            get { return placeholder.ForeColor; }
            set { placeholder.ForeColor = value; }
        }

        /// <summary>Colour of the frame drawn around the box; Color.Empty keeps the system border.</summary>
        public Color BorderColor { get; set; }

        /// <summary>True while the placeholder is shown.</summary>
        [Browsable(false)]
        public bool PlaceholderInside
        {
            get { return placeholderInside; }
        }

        private void UpdatePlaceholder()
        {
            // The placeholder shows only while the box is empty and unfocused.
            bool inside = TextLength == 0 && !Focused;
            placeholder.Visible = inside;
            placeholder.Font = Font;
            // Matches the grey background of a read-only box, so the label does not stand out.
            placeholder.BackColor = ReadOnly ? SystemColors.Control : BackColor;
            if (inside != placeholderInside)
            {
                placeholderInside = inside;
                PlaceholderInsideChanged?.Invoke(this, new PlaceholderInsideChangedEventArgs(inside));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdatePlaceholder();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            UpdatePlaceholder();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdatePlaceholder();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdatePlaceholder();
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);
            UpdatePlaceholder();
        }

        protected override void WndProc(ref Message m)
        {
            // The frame is drawn after the base paint so the native painting does not cover it.
            // Color.Empty skips the frame.
            base.WndProc(ref m);
            const int WM_PAINT = 0x000F;
            if (m.Msg == WM_PAINT && !BorderColor.IsEmpty)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                using (Pen pen = new Pen(BorderColor))
                {
                    // Minus one because DrawRectangle includes its far edges: a 100x20 client
                    // gives a frame from 0,0 to 99,19.
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }
    }
}
