// Stand-in for NPlot's axes (the library is not served by any registry). Written from its callers in
// 025 and 010: a linear world range, tick marks at "nice" steps, tick text and a label.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NPlot
{
    public abstract class Axis
    {
        public Color Color { get; set; } = Color.Black;
        public string Label { get; set; } = "";
        public Color LabelColor { get; set; } = Color.Black;
        public Font LabelFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8);
        /// <summary>Lengths in pixels of the major and minor tick marks.</summary>
        public int LargeTickSize { get; set; } = 6;
        public int SmallTickSize { get; set; } = 3;
        public bool AutoScaleTicks { get; set; } = true;
        public bool TickTextNextToAxis { get; set; } = true;
        public bool HideTickText { get; set; }
        /// <summary>World range shown; while WorldMax &lt;= WorldMin the range is not set yet.</summary>
        public double WorldMin { get; set; }
        public double WorldMax { get; set; }

        internal bool IsRangeSet { get { return WorldMax > WorldMin; } }

        /// <summary>Maps a world value into the pixel interval [p0, p1] (p1 may be below p0).</summary>
        internal abstract float WorldToPhysical(double v, double min, double max, float p0, float p1);
        internal abstract double PhysicalToWorld(float p, double min, double max, float p0, float p1);
        internal abstract void Ticks(double min, double max, List<double> large, List<double> small);
    }

    public class LinearAxis : Axis
    {
        internal override float WorldToPhysical(double v, double min, double max, float p0, float p1)
        {
            double p = p0 + (v - min) / (max - min) * (p1 - p0);
            return (float)Math.Max(-1e6, Math.Min(1e6, p));
        }

        internal override double PhysicalToWorld(float p, double min, double max, float p0, float p1)
        {
            return min + (p - p0) / (double)(p1 - p0) * (max - min);
        }

        /// <summary>Major ticks at 1, 2 or 5 times a power of ten, about five over the range;
        /// minor ticks split each major step in five (two for a step of 2).</summary>
        internal override void Ticks(double min, double max, List<double> large, List<double> small)
        {
            double range = max - min;
            if (!(range > 0) || double.IsInfinity(range))
                return;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(range / 5)));
            double norm = range / 5 / mag;
            double step = (norm < 1.5 ? 1 : norm < 3.5 ? 2 : norm < 7.5 ? 5 : 10) * mag;
            double minor = step / (step / mag == 2 ? 2 : 5);
            double eps = step * 1e-9;
            for (double t = Math.Ceiling(min / minor - 1e-9) * minor; t <= max + eps; t += minor)
            {
                double major = Math.Round(t / step) * step;
                if (Math.Abs(t - major) < eps)
                    large.Add(Math.Abs(major) < eps ? 0 : major);
                else
                    small.Add(t);
            }
        }
    }
}
