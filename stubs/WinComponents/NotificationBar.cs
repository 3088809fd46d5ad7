// Stand-in for the WinComponents NotificationBar (the library is not served by any registry),
// written from 010's main window: a strip that shows a message, with an optional image from its
// image list, drawn with System.Drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinComponents.Controls
{
    public class NotificationBar : Control
    {
        private const int Gap = 6;
        private const int AutoHideMilliseconds = 10000;

        private ImageList smallImageList;
        private int imageIndex = -1;
        private Timer hideTimer;

        public NotificationBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>The images the bar may show; ImageIndex picks one.</summary>
        public ImageList SmallImageList
        {
            get { return smallImageList; }
            set { smallImageList = value; Invalidate(); }
        }

        /// <summary>The image shown before the text, or -1 for none.</summary>
        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Invalidate(); }
        }

        /// <summary>Shows the bar in front of its siblings; with autoHide it goes away again after a few seconds.</summary>
        public void Show(bool autoHide)
        {
            if (hideTimer != null)
            {
                hideTimer.Dispose();
                hideTimer = null;
            }
            Visible = true;
            BringToFront();
            Invalidate();
            if (autoHide)
            {
                hideTimer = new Timer { Interval = AutoHideMilliseconds };
                hideTimer.Tick += delegate
                {
                    hideTimer.Dispose();
                    hideTimer = null;
                    Visible = false;
                };
                hideTimer.Start();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush back = new SolidBrush(BackColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);

            int textLeft = Gap;
            if (smallImageList != null && imageIndex >= 0 && imageIndex < smallImageList.Images.Count)
            {
                smallImageList.Draw(g, Gap, Gap, imageIndex);
                textLeft += smallImageList.ImageSize.Width + Gap;
            }
            Rectangle textBounds = new Rectangle(textLeft, Gap, Math.Max(0, Width - textLeft - Gap), Math.Max(0, Height - 2 * Gap));
            TextRenderer.DrawText(g, Text, Font, textBounds, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && hideTimer != null)
            {
                hideTimer.Dispose();
                hideTimer = null;
            }
            base.Dispose(disposing);
        }
    }
}
