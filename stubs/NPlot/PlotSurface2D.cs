// Stand-in for NPlot's Windows Forms plot surface (the library is not served by any registry).
// Written from its callers in 025 and 010: it holds the grid and line plots, draws them with their
// axes, tick text, labels and title through System.Drawing, and offers rubber-band zooming.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NPlot.Windows
{
    public class PlotSurface2D : Control
    {
        public delegate void InteractionHandler(object sender);
        public event InteractionHandler InteractionOccured;

        private readonly ArrayList m_Drawables = new ArrayList();
        private readonly List<Interactions.Interaction> m_Interactions = new List<Interactions.Interaction>();
        private Color m_PlotBackColor = Color.White;
        private string m_Title = "";
        // Where the last drawing put the plot area and which world ranges it showed.
        private RectangleF m_Area;
        private double m_XMin, m_XMax, m_YMin, m_YMax;
        private PointF? m_Mouse;
        internal Rectangle? Band;

        public PlotSurface2D()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public ArrayList Drawables { get { return m_Drawables; } }
        public Axis XAxis1 { get; set; } = new LinearAxis();
        public Axis YAxis1 { get; set; } = new LinearAxis();
        public bool ShowCoordinates { get; set; }
        public SmoothingMode SmoothingMode { get; set; } = SmoothingMode.None;
        public Color TitleColor { get; set; } = Color.Black;

        public Color PlotBackColor
        {
            get { return m_PlotBackColor; }
            set { m_PlotBackColor = value; Invalidate(); }
        }

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value ?? ""; Invalidate(); }
        }

        /// <summary>Adds a Grid or a LinePlot; the same object may be added more than once.</summary>
        public void Add(object drawable)
        {
            m_Drawables.Add(drawable);
            Invalidate();
        }

        /// <summary>Takes the first occurrence off the surface. Axes whose range is not set follow
        /// the data at every drawing, so there is nothing further to update.</summary>
        public void Remove(object drawable, bool updateAxes)
        {
            m_Drawables.Remove(drawable);
            Invalidate();
        }

        public void AddInteraction(Interactions.Interaction i) { m_Interactions.Add(i); }
        public void RemoveInteraction(Interactions.Interaction i) { m_Interactions.Remove(i); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        private void Range(Axis axis, bool x, out double min, out double max)
        {
            min = axis.WorldMin; max = axis.WorldMax;
            if (axis.IsRangeSet)
                return;
            min = double.MaxValue; max = double.MinValue;
            foreach (object o in m_Drawables)
                if (o is LinePlot)
                    foreach (PointF p in ((LinePlot)o).Points())
                    {
                        min = Math.Min(min, x ? p.X : p.Y);
                        max = Math.Max(max, x ? p.X : p.Y);
                    }
            if (min > max) { min = 0; max = 1; }
            else if (min == max) { min -= 0.5; max += 0.5; }
        }

        public void Draw(Graphics g, Rectangle bounds)
        {
            Axis xa = XAxis1, ya = YAxis1;
            g.SmoothingMode = SmoothingMode;
            using (Brush b = new SolidBrush(BackColor))
                g.FillRectangle(b, bounds);
            Range(xa, true, out m_XMin, out m_XMax);
            Range(ya, false, out m_YMin, out m_YMax);
            List<double> xl = new List<double>(), xs = new List<double>(), yl = new List<double>(), ys = new List<double>();
            xa.Ticks(m_XMin, m_XMax, xl, xs);
            ya.Ticks(m_YMin, m_YMax, yl, ys);

            // Margins: tick marks, tick text and labels below and left of the plot area, title above.
            float textH = ya.LabelFont.GetHeight(g), yTextW = 0, xLastW = 0;
            if (!ya.HideTickText)
                foreach (double t in yl) yTextW = Math.Max(yTextW, g.MeasureString(t.ToString("G6"), ya.LabelFont).Width);
            if (!xa.HideTickText && xl.Count > 0)
                xLastW = g.MeasureString(xl[xl.Count - 1].ToString("G6"), xa.LabelFont).Width;
            float titleH = m_Title.Length > 0 ? Font.GetHeight(g) * 1.2f + 4 : 0;
            float left = bounds.Left + 6 + ya.LargeTickSize + yTextW + (string.IsNullOrEmpty(ya.Label) ? 0 : ya.LabelFont.GetHeight(g) + 4);
            float bottom = bounds.Bottom - 6 - xa.LargeTickSize - (xa.HideTickText ? 0 : xa.LabelFont.GetHeight(g)) -
                (string.IsNullOrEmpty(xa.Label) ? 0 : xa.LabelFont.GetHeight(g) + 4);
            float right = bounds.Right - Math.Max(10, xLastW / 2 + 6), top = bounds.Top + titleH + textH / 2 + 4;
            m_Area = new RectangleF(left, top, Math.Max(1, right - left), Math.Max(1, bottom - top));
            RectangleF a = m_Area;

            using (Brush b = new SolidBrush(m_PlotBackColor))
                g.FillRectangle(b, a);
            List<float> pxl = XPixels(xa, xl), pxs = XPixels(xa, xs), pyl = YPixels(ya, yl), pys = YPixels(ya, ys);

            GraphicsState state = g.Save();
            g.SetClip(a);
            foreach (object o in m_Drawables)
                if (o is Grid)
                    ((Grid)o).Draw(g, a, pxl, pxs, pyl, pys);
            foreach (object o in m_Drawables)
            {
                LinePlot lp = o as LinePlot;
                if (lp == null) continue;
                List<PointF> pts = lp.Points();
                if (pts.Count < 2) continue;
                PointF[] px = new PointF[pts.Count];
                for (int i = 0; i < px.Length; i++)
                    px[i] = new PointF(xa.WorldToPhysical(pts[i].X, m_XMin, m_XMax, a.Left, a.Right),
                        ya.WorldToPhysical(pts[i].Y, m_YMin, m_YMax, a.Bottom, a.Top));
                g.DrawLines(lp.Pen, px);
            }
            g.Restore(state);

            // Axes along the bottom and the left of the plot area, with ticks outward.
            using (Pen ap = new Pen(xa.Color))
            using (Brush tb = new SolidBrush(xa.LabelColor))
            {
                g.DrawLine(ap, a.Left, a.Bottom, a.Right, a.Bottom);
                for (int i = 0; i < pxl.Count; i++)
                {
                    g.DrawLine(ap, pxl[i], a.Bottom, pxl[i], a.Bottom + xa.LargeTickSize);
                    if (!xa.HideTickText)
                    {
                        string s = xl[i].ToString("G6");
                        g.DrawString(s, xa.LabelFont, tb, pxl[i] - g.MeasureString(s, xa.LabelFont).Width / 2, a.Bottom + xa.LargeTickSize + 2);
                    }
                }
                foreach (float x in pxs) g.DrawLine(ap, x, a.Bottom, x, a.Bottom + xa.SmallTickSize);
                if (!string.IsNullOrEmpty(xa.Label))
                {
                    SizeF ls = g.MeasureString(xa.Label, xa.LabelFont);
                    g.DrawString(xa.Label, xa.LabelFont, tb, a.Left + (a.Width - ls.Width) / 2, bounds.Bottom - 4 - ls.Height);
                }
            }
            using (Pen ap = new Pen(ya.Color))
            using (Brush tb = new SolidBrush(ya.LabelColor))
            {
                g.DrawLine(ap, a.Left, a.Top, a.Left, a.Bottom);
                for (int i = 0; i < pyl.Count; i++)
                {
                    g.DrawLine(ap, a.Left - ya.LargeTickSize, pyl[i], a.Left, pyl[i]);
                    if (!ya.HideTickText)
                    {
                        string s = yl[i].ToString("G6");
                        SizeF ts = g.MeasureString(s, ya.LabelFont);
                        g.DrawString(s, ya.LabelFont, tb, a.Left - ya.LargeTickSize - 2 - ts.Width, pyl[i] - ts.Height / 2);
                    }
                }
                foreach (float y in pys) g.DrawLine(ap, a.Left - ya.SmallTickSize, y, a.Left, y);
                if (!string.IsNullOrEmpty(ya.Label))
                {
                    SizeF ls = g.MeasureString(ya.Label, ya.LabelFont);
                    GraphicsState st = g.Save();
                    g.TranslateTransform(bounds.Left + 4, a.Top + (a.Height + ls.Width) / 2);
                    g.RotateTransform(-90);
                    g.DrawString(ya.Label, ya.LabelFont, tb, 0, 0);
                    g.Restore(st);
                }
            }
            if (m_Title.Length > 0)
                using (Font tf = new Font(Font.FontFamily, Font.Size * 1.2f))
                using (Brush b = new SolidBrush(TitleColor))
                    g.DrawString(m_Title, tf, b, bounds.Left + (bounds.Width - g.MeasureString(m_Title, tf).Width) / 2, bounds.Top + 2);
            if (ShowCoordinates && m_Mouse.HasValue)
                using (Brush b = new SolidBrush(xa.LabelColor))
                    g.DrawString(string.Format("({0:G5}, {1:G5})", m_Mouse.Value.X, m_Mouse.Value.Y), xa.LabelFont, b, a.Left + 2, a.Top + 2);
            if (Band.HasValue)
                using (Pen bp = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(bp, Band.Value);
        }

        private List<float> XPixels(Axis axis, List<double> world)
        {
            List<float> r = new List<float>();
            foreach (double v in world) r.Add(axis.WorldToPhysical(v, m_XMin, m_XMax, m_Area.Left, m_Area.Right));
            return r;
        }

        private List<float> YPixels(Axis axis, List<double> world)
        {
            List<float> r = new List<float>();
            foreach (double v in world) r.Add(axis.WorldToPhysical(v, m_YMin, m_YMax, m_Area.Bottom, m_Area.Top));
            return r;
        }

        /// <summary>Sets both axes to the world range under a rectangle of the last drawing.</summary>
        internal void ZoomTo(Rectangle r)
        {
            double x0 = XAxis1.PhysicalToWorld(r.Left, m_XMin, m_XMax, m_Area.Left, m_Area.Right);
            double x1 = XAxis1.PhysicalToWorld(r.Right, m_XMin, m_XMax, m_Area.Left, m_Area.Right);
            double y0 = YAxis1.PhysicalToWorld(r.Bottom, m_YMin, m_YMax, m_Area.Bottom, m_Area.Top);
            double y1 = YAxis1.PhysicalToWorld(r.Top, m_YMin, m_YMax, m_Area.Bottom, m_Area.Top);
            XAxis1.WorldMin = x0; XAxis1.WorldMax = x1;
            YAxis1.WorldMin = y0; YAxis1.WorldMax = y1;
        }

        private void Dispatch(Func<Interactions.Interaction, bool> handler)
        {
            foreach (Interactions.Interaction i in m_Interactions.ToArray())
                if (handler(i))
                {
                    if (InteractionOccured != null)
                        InteractionOccured(i);
                    Refresh();
                }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Dispatch(i => i.DoMouseDown(e, this));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (ShowCoordinates && m_Area.Contains(e.Location))
            {
                m_Mouse = new PointF((float)XAxis1.PhysicalToWorld(e.X, m_XMin, m_XMax, m_Area.Left, m_Area.Right),
                    (float)YAxis1.PhysicalToWorld(e.Y, m_YMin, m_YMax, m_Area.Bottom, m_Area.Top));
                Invalidate();
            }
            Dispatch(i => i.DoMouseMove(e, this));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Dispatch(i => i.DoMouseUp(e, this));
        }

        public class Interactions
        {
            /// <summary>Gets the surface's mouse events; returns true when it changed the plot.</summary>
            public abstract class Interaction
            {
                public virtual bool DoMouseDown(MouseEventArgs e, Control ctr) { return false; }
                public virtual bool DoMouseMove(MouseEventArgs e, Control ctr) { return false; }
                public virtual bool DoMouseUp(MouseEventArgs e, Control ctr) { return false; }
            }

            /// <summary>Dragging with the left button draws a rectangle; on release the axes
            /// zoom to the world range under it.</summary>
            public class RubberBandSelection : Interaction
            {
                private Point? m_Start;

                public override bool DoMouseDown(MouseEventArgs e, Control ctr)
                {
                    if (e.Button == MouseButtons.Left)
                        m_Start = e.Location;
                    return false;
                }

                public override bool DoMouseMove(MouseEventArgs e, Control ctr)
                {
                    if (m_Start.HasValue)
                    {
                        ((PlotSurface2D)ctr).Band = Normalize(m_Start.Value, e.Location);
                        ctr.Invalidate();
                    }
                    return false;
                }

                public override bool DoMouseUp(MouseEventArgs e, Control ctr)
                {
                    if (!m_Start.HasValue)
                        return false;
                    PlotSurface2D ps = (PlotSurface2D)ctr;
                    Rectangle r = Normalize(m_Start.Value, e.Location);
                    m_Start = null;
                    ps.Band = null;
                    ps.Invalidate();
                    if (r.Width < 3 || r.Height < 3)
                        return false;
                    ps.ZoomTo(r);
                    return true;
                }

                private static Rectangle Normalize(Point a, Point b)
                {
                    return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
                }
            }
        }
    }
}
