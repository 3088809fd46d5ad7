/*
 * Wraps a TracingPlotControl that plots the program-wide series list and shows one series at a
 * time, with axis limits taken from the form's selected time window and selected item. Setup must
 * run first: it stores the IGraph form, builds the plot inside the given panel and subscribes to
 * the series list's update event. Each update redraws the plot unless lockGraph is set and records
 * the newest X of the selected series in lastX, which SetXLimits uses to place the end of its
 * window. The style methods switch the surface between display, print and export colours, and
 * DrawPlot and DrawToBitmap render it outside the control.
 */
using System;
using Sytavio.RENBETIX.CDWizard;
using SidekickPC.Localization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CommandAssembly.Plugin;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class GraphTime
    {
        public string Name { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// this is a helper class for the graph
    /// </summary>
    public class GraphMonitor
    {
        private TracingPlotControl Plot; 

        /// <summary>
        /// While true, updates skip the redraw but lastX still advances.
        /// </summary>
        public bool lockGraph = false;

        /// <summary>
        /// X of the newest point in the selected series; it stays 0 until the first update arrives.
        /// </summary>
        private double lastX;
        private IGraph Form;

        public GraphMonitor() { }


        public void Setup(IGraph form, Panel panelGraph)
        {
            Form = form;
            initializeChart(panelGraph);
            // Each call adds another handler that this class never removes, so calling Setup twice
            // makes every update run the handler twice.
            Program.seriesList.UpdateSeries += new UpdateSeriesHandler(this.GraphMonitor_evUpdateSeries);
        }

        private void initializeChart(Panel panelGraph)
        {
            Plot = new TracingPlotControl();
            Plot.HasAutoScrollEnabled = true;
            Plot.HasAutoSizeEnabled = false;
            Plot.HasZoomEnabled = false;
            Plot.Dock = DockStyle.Fill;
            // Every series in the shared list at setup time is added, so changing the selected
            // item only changes visibility in SetYLimits, not the plot's contents.
            foreach (Sytavio.RENBETIX.CDWizard.Series item in Program.seriesList)
            {
                Plot.Series.Add(item);
            }
            // Form has been assigned just before this, and both limits are read from its current
            // selection.
            SetXLimits(Form.SelectedTime.Value);

			SetYLimits(Form.SelectedPMR.UniqueName, Form.SelectedPMR.MinGraphLimit, Form.SelectedPMR.MaxGraphLimit, 
                Form.SelectedPMR.Units);
            panelGraph.Controls.Add(Plot);
        }

        /// <summary>
        /// set the X axis with the max and min values for empty time =  0
        /// </summary>
        /// <param name="TimeSelected"></param>
        public void SetXLimits(double TimeSelected)
        {
            if (Plot != null)
            {
                Plot.BasePlot.xAxis.Label = Resources.frmGraph_xAxisLabel;

                // The window is TimeSelected wide and ends at the newest X: with lastX 250 and 60
                // selected it spans 190 to 250, while with lastX 30 it stays at 0 to 60 until the
                // data passes the window width.
                double XMinRange, XMaxRange;
                XMaxRange = TimeSelected;
                XMinRange = lastX > XMaxRange ? lastX - XMaxRange : 0;
                XMaxRange = lastX > XMaxRange ? lastX : XMaxRange;

                Plot.BasePlot.SetAxisXLimits(XMinRange, XMaxRange);
            }
        }

        /// <summary>
        /// Sets the Y axis with the minimum and maximum values and the Units
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="minY"></param>
        /// <param name="maxY"></param>
        /// <param name="units"></param>
        public void SetYLimits(string name, double minY, double maxY, string units)
        {
            //only one curve in the graph
            double YMinRange = 0;
            double YMaxRange = 10;
            if (Plot != null)
            {
                // Every series is hidden first and only the one matching name is shown again, so
                // an unknown name leaves the plot empty while the Y range and units are still
                // applied.
                for (int i = 0; i < Plot.Series.Count; i++)
                {
                    Plot.Series[i].IsVisible = false;
                }
                Sytavio.RENBETIX.CDWizard.Series series = Plot.Series.FindByName(name);
                if (series != null)
                {
                    Plot.Series[name].IsVisible = true;
                }
                //to be sure the graph is not outside the limits even when the Graphselect is empty
                YMinRange = minY;
                YMaxRange = maxY;

                Plot.BasePlot.SetAxisYLimits(YMinRange, YMaxRange);
                Plot.BasePlot.YLabel = units;

            }
        }

        /// <summary>
        /// set to white plot area and black axix for print
        /// </summary>
        /// <param name="name"></param>
        public void SetPrintStyle(string name)
        {
            Plot.BasePlot.PlotSurface.PlotBackColor = Color.White;
            // The title fills the resource format with the running assembly's version and the
            // given name.
            Plot.BasePlot.PlotSurface.Title = string.Format(Resources.frmGraph_GraphTitle, Assembly.GetExecutingAssembly().GetName().Version.ToString(), name);
            Plot.BasePlot.xAxis.LabelColor = Color.Black;
            Plot.BasePlot.yAxis.LabelColor = Color.Black;

        }
        /// <summary>
        /// Restores the dark display look and clears any title that a print or export style set.
        /// </summary>
        public void SetDisplayStyle()
        {
            Plot.BasePlot.PlotSurface.PlotBackColor = Color.Black;
            Plot.BasePlot.PlotSurface.BackColor = Color.Black;
            Plot.BasePlot.PlotSurface.Title = "";
            Plot.BasePlot.xAxis.LabelColor = Color.DimGray;
            Plot.BasePlot.yAxis.LabelColor = Color.DimGray;

        }
        public void SetExportStyle(string name)
        {
            Plot.BasePlot.PlotSurface.TitleColor = Color.Black;
            Plot.BasePlot.PlotSurface.PlotBackColor = Color.White;
            Plot.BasePlot.PlotSurface.BackColor = Color.White;
            Plot.BasePlot.xAxis.LabelColor = Color.Black;
            Plot.BasePlot.yAxis.LabelColor = Color.Black;
            // The title is the name followed by the current local time in the current culture's
            // default format.
            Plot.BasePlot.PlotSurface.Title = string.Format(name + " - " + DateTime.Now);
        }

        public void DrawPlot(Graphics graphics, Rectangle rect)
        {
            // Draws the plot surface onto a Graphics the caller supplies, such as a print page,
            // inside the given rectangle.
            Plot.BasePlot.PlotSurface.Draw(graphics, rect);
        }
        /// <summary>
        /// The bitmap matches the surface's current size, and the caller owns it and must dispose
        /// it.
        /// </summary>
        public Bitmap DrawToBitmap(PixelFormat pixelFormat)
        {
            //size bitmap
            var sizePlotSurface = Plot.BasePlot.PlotSurface.Size;
            Bitmap image = new Bitmap(sizePlotSurface.Width,
                Plot.BasePlot.PlotSurface.Size.Height, pixelFormat);
            
            //draw in bitmap
            Plot.BasePlot.PlotSurface.DrawToBitmap(image,
                Plot.BasePlot.PlotSurface.Bounds);

            return image;
        }

        /// <summary>
        /// events when the serie is update
        /// </summary>
        public void GraphMonitor_evUpdateSeries()
        {
            // The IGraph given to Setup is cast with as, so it must also be a Windows Forms Form,
            // or the marshaler receives null.
            var marshaler = new UIThreadMarshaler(Form as Form);
            marshaler.ExecuteWithoutHandle(new MethodInvoker(() =>
            {
                if (!lockGraph)
                {
                    Plot.RedrawSeries();
                }
                // lastX is tracked even while lockGraph holds the display, and a missing or empty
                // series leaves it unchanged.
                if (Program.seriesList[Form.SelectedPMR.UniqueName] != null && Program.seriesList[Form.SelectedPMR.UniqueName].Count > 0)
                {
                    lastX = Program.seriesList[Form.SelectedPMR.UniqueName].Last.X;
                }
            }));
        }

    }
}
