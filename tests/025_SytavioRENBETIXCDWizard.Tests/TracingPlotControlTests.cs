using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Sytavio.RENBETIX.CDWizard;
using Xunit;

namespace Sytavio.RENBETIX.CDWizard.Tests
{
    public class TracingPlotControlTests
    {
        /// <summary>
        /// Eleven points, x 0..10, y = slope * x. Slope 8 ends at 80, inside the 0..100 Y range
        /// below.
        /// </summary>
        private static Series Ramp(string name, Color color, float slope)
        {
            Series s = new Series(name, color, 3f);
            for (int x = 0; x <= 10; x++)
                s.Add(new XYPoint(x, slope * x));
            return s;
        }

        /// <summary>
        /// An exact ARGB match skips blended edge pixels, hence the loose "over 100" checks.
        /// </summary>
        private static int Count(Bitmap bmp, Color c)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) n++;
            return n;
        }

        [Fact]
        public void ShownSeriesAreDrawnOnThePlotSurface()
        {
            using (Form form = new Form { Size = new Size(640, 480) })
            {
                TracingPlotControl plot = new TracingPlotControl { Dock = DockStyle.Fill };
                form.Controls.Add(plot);
                plot.Series.Add(Ramp("up", Color.Red, 8f));
                plot.Series.Add(Ramp("down", Color.Lime, 4f));
                plot.BasePlot.SetAxisXLimits(0, 10);
                plot.BasePlot.SetAxisYLimits(0, 100);
                plot.BasePlot.YLabel = "Temperature";
                // Series start hidden, so "down" must leave no lime pixel yet.
                plot.Series["up"].IsVisible = true;
                form.Show();
                // Lets the form lay out and paint before the surface is captured.
                Application.DoEvents();

                Control surface = plot.BasePlot.PlotSurface;
                Bitmap bmp = new Bitmap(surface.Width, surface.Height, PixelFormat.Format32bppArgb);
                surface.DrawToBitmap(bmp, new Rectangle(Point.Empty, surface.Size));
                Assert.True(Count(bmp, Color.Red) > 100);
                Assert.Equal(0, Count(bmp, Color.Lime));

                plot.Series["down"].IsVisible = true;
                surface.DrawToBitmap(bmp, new Rectangle(Point.Empty, surface.Size));
                bmp.Save("/tmp/025_TracingPlotControl.png", ImageFormat.Png);
                Assert.True(Count(bmp, Color.Red) > 100);
                Assert.True(Count(bmp, Color.Lime) > 100);
            }
        }

        [Fact]
        public void PointsPastTheAxisEndGrowOrScrollTheTimeWindow()
        {
            TracingPlotControl grow = new TracingPlotControl { HasAutoSizeEnabled = true };
            TracingPlotControl scroll = new TracingPlotControl { HasAutoScrollEnabled = true };
            foreach (TracingPlotControl p in new[] { grow, scroll })
            {
                p.BasePlot.SetAxisXLimits(0, 10);
                p.Series.Add(new Series("s"));
                p.Series["s"].Add(new XYPoint(5, 1));
                p.Series["s"].Add(new XYPoint(10, 1));
                // Limits are checked after this removal, so dropping a point must not shrink the
                // window back.
                p.Series["s"].RemoveAt(0);
            }
            // The point at x = 10 hits the axis end. Auto-size widens 0..10 to 0..12, and
            // auto-scroll shifts it to 2..12.
            Assert.Equal(0, grow.BasePlot.AbscissaMinValue, 6);
            Assert.Equal(12, grow.BasePlot.AbscissaMaxValue, 6);
            Assert.Equal(2, scroll.BasePlot.AbscissaMinValue, 6);
            Assert.Equal(12, scroll.BasePlot.AbscissaMaxValue, 6);
        }

        [Fact]
        public void HiddenOrRemovedSeriesLeaveTheSurfaceAndRedrawSkipsThem()
        {
            TracingPlotControl plot = new TracingPlotControl();
            Series s = Ramp("s", Color.Red, 1f);
            plot.Series.Add(s);
            s.IsVisible = true;
            object line = s.LinkedObject;
            // A second show must not add the line to the surface twice.
            s.IsVisible = true;
            Assert.Single(plot.BasePlot.PlotSurface.Drawables.ToArray(), d => d == line);

            s.Add(new XYPoint(11, 11));
            plot.RedrawSeries();
            // Eleven ramp points plus the one just added.
            Assert.Equal(12, ((float[])((NPlot.LinePlot)line).OrdinateData).Length);

            s.IsVisible = false;
            Assert.DoesNotContain(line, plot.BasePlot.PlotSurface.Drawables.ToArray());
            s.Add(new XYPoint(12, 12));
            plot.RedrawSeries();
            // Redraw skips the hidden series, so the line keeps 12 values while the series holds
            // 13.
            Assert.Equal(12, ((float[])((NPlot.LinePlot)line).OrdinateData).Length);

            s.IsVisible = true;
            Assert.Same(line, s.LinkedObject);
            plot.Series.Remove(s);
            Assert.Null(s.LinkedObject);
            Assert.DoesNotContain(line, plot.BasePlot.PlotSurface.Drawables.ToArray());
        }
    }
}
