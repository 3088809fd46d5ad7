using System.Drawing;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    /// <summary>
    /// A progress bar that paints itself, so its ForeColor is used for the bar.
    /// </summary>
    public class NewProgressBar : ProgressBar
    {
        public NewProgressBar()
        {
            // UserPaint makes OnPaint replace the native drawing, which ignores ForeColor.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rect);
            int span = this.Maximum - this.Minimum;
            if (span > 0)
            {
                rect.Inflate(-2, -2);
                // Example: Minimum 0, Maximum 100, Value 25 and an inner width of 196 give a
                // 49-pixel bar.
                rect.Width = (int)(rect.Width * ((double)(this.Value - this.Minimum) / span));
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    e.Graphics.FillRectangle(brush, rect);
            }
        }
    }
}
