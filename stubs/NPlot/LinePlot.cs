// Stand-in for NPlot's plots and grid (the library is not served by any registry). Written from the
// callers in 025: a line through (abscissa, ordinate) pairs, and a grid at the axes' ticks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NPlot
{
    public class LinePlot
    {
        private object m_DataSource;

        public LinePlot(object ordinateData, object abscissaData)
        {
            OrdinateData = ordinateData;
            AbscissaData = abscissaData;
        }

        /// <summary>Y values (any IList of numbers).</summary>
        public object OrdinateData { get; set; }
        /// <summary>X values (any IList of numbers); without them the index is used.</summary>
        public object AbscissaData { get; set; }
        public Pen Pen { get; set; } = new Pen(Color.Black);
        public string Label { get; set; } = "";

        public Color Color
        {
            get { return Pen.Color; }
            set { Pen.Color = value; }
        }

        /// <summary>A list of Y values the plot takes its data from. Setting it replaces the
        /// ordinate and abscissa data, so null leaves the plot without data.</summary>
        public object DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; OrdinateData = null; AbscissaData = null; }
        }

        internal List<PointF> Points()
        {
            List<PointF> pts = new List<PointF>();
            IList ys = (OrdinateData ?? m_DataSource) as IList;
            IList xs = AbscissaData as IList;
            if (ys == null)
                return pts;
            for (int i = 0; i < ys.Count; i++)
            {
                if (xs != null && i >= xs.Count)
                    break;
                double x = xs != null ? Convert.ToDouble(xs[i]) : i;
                double y = Convert.ToDouble(ys[i]);
                if (!double.IsNaN(x) && !double.IsNaN(y))
                    pts.Add(new PointF((float)x, (float)y));
            }
            return pts;
        }
    }

    public class Grid
    {
        public enum GridType { None, Coarse, Both }

        /// <summary>Vertical lines, at the X axis ticks.</summary>
        public GridType VerticalGridType { get; set; } = GridType.Coarse;
        /// <summary>Horizontal lines, at the Y axis ticks.</summary>
        public GridType HorizontalGridType { get; set; } = GridType.Coarse;
        public Pen MajorGridPen { get; set; } = new Pen(Color.LightGray);
        public Pen MinorGridPen { get; set; } = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot };

        internal void Draw(Graphics g, RectangleF area, List<float> xLarge, List<float> xSmall,
            List<float> yLarge, List<float> ySmall)
        {
            if (VerticalGridType == GridType.Both)
                foreach (float x in xSmall) g.DrawLine(MinorGridPen, x, area.Top, x, area.Bottom);
            if (HorizontalGridType == GridType.Both)
                foreach (float y in ySmall) g.DrawLine(MinorGridPen, area.Left, y, area.Right, y);
            if (VerticalGridType != GridType.None)
                foreach (float x in xLarge) g.DrawLine(MajorGridPen, x, area.Top, x, area.Bottom);
            if (HorizontalGridType != GridType.None)
                foreach (float y in yLarge) g.DrawLine(MajorGridPen, area.Left, y, area.Right, y);
        }
    }
}
