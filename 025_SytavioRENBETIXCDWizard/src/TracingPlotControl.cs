/*
 * Builds a WinForms control that shows a SeriesCollection as NPlot line plots on a surface built
 * by BaseTracingPlot, with toolbar buttons for rubber-band zoom and printing. Adding a series to
 * the collection wires the control to that series' events. Showing a series creates or re-adds its
 * LinePlot, kept in Series.LinkedObject, and hiding it takes the LinePlot off the surface. Each
 * new point can widen or slide the X axis by a fifth of its span when auto-size or auto-scroll is
 * on. Point data reaches the plots only as array snapshots, so RedrawSeries must be called to push
 * the current points and repaint.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Sytavio.RENBETIX.CDWizard
{
    public delegate void SeriesAddedEventHandler(object sender, SeriesCollectionChangedEventArgs e);
    public delegate void SeriesRemovedEventHandler(object sender, SeriesCollectionChangedEventArgs e);

    #region BaseTracingPlotControl
    /// <summary>
    /// Class: TracingPlotControl
    /// Purpose: External wrapper plotable plot between the external 
    /// object and the BaseTracingPlot layer
    /// </summary>
    /// 
    /// 
    public class TracingPlotControl : System.Windows.Forms.UserControl
    {
        #region MEMBER VARIABLE DECLARATIONS

        /// <summary>
        /// Owns the NPlot surface; the constructor docks that surface into the lower split panel.
        /// </summary>
        private BaseTracingPlot m_BaseTracingPlot;
        /// <summary>
        /// The rubber-band interaction last added by the zoom button, kept so that the next click
        /// removes that same instance from the surface.
        /// </summary>
        private NPlot.Windows.PlotSurface2D.Interactions.Interaction m_CurrentInteraction;
        /// <summary>
        /// Zoom state that the zoom button reads and flips on each click.
        /// </summary>
        private bool m_IsZoomEnabled;
        private SeriesCollection m_Series;
        private bool m_HasAutoSize;
        private bool m_HasAutoScroll;
        private PrintDocument printDocument;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer;
        private Button btnPrint;
        private Button btnZoomOut;
        private Button btnZoomIn;
        private ImageList imageListIcons;

        #endregion

        #region PUBLIC INTERFACE

        //////////////////////////////////////////////////////////////////
        // Constructor/Destructor
        //////////////////////////////////////////////////////////////////
        public TracingPlotControl() : base()
        {
            // Runs first so splitContainer exists before the plot surface is added to its second
            // panel.
            InitializeComponent();

            this.m_BaseTracingPlot = new BaseTracingPlot("");
            this.m_Series = new SeriesCollection();

            // From here on, every series added through Add or Insert gets its Changed, Show, Hide
            // and ChangedColor events routed to this control.
            this.m_Series.SeriesAdded += new SeriesAddedEventHandler(this.m_Series_SeriesAdded);
            this.m_Series.SeriesRemoved += new SeriesRemovedEventHandler(this.m_Series_SeriesRemoved);

            this.splitContainer.Panel2.Controls.Add(this.m_BaseTracingPlot.PlotSurface);

            //Create the print document
            this.printDocument = new PrintDocument();
            this.printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
        }

        /// <summary>
        /// Renders the whole plot into the page's margin rectangle and ends the job after that
        /// single page.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draw the graphics
            this.m_BaseTracingPlot.PlotSurface.Draw(e.Graphics, e.MarginBounds);

            // Inform the printing system no more pages
            e.HasMorePages = false;
        }
        //////////////////////////////////////////////////////////////////
        // Properties Access
        //////////////////////////////////////////////////////////////////
        public BaseTracingPlot BasePlot
        {
            get { return this.m_BaseTracingPlot; }
        }

        public SeriesCollection Series
        {
            get { return this.m_Series; }
        }
        public virtual bool HasAutoSizeEnabled
        {
            get { return this.m_HasAutoSize; }
            set
            {
                this.m_HasAutoSize = value;
            }
        }
        public virtual bool HasAutoScrollEnabled
        {
            get { return this.m_HasAutoScroll; }
            set
            {
                this.m_HasAutoScroll = value;
            }
        }
        /// <summary>
        /// Setting this only changes the flag and adds or removes no interaction, so it decides
        /// what the next zoom click does: true makes that click turn zoom off.
        /// </summary>
        public virtual bool HasZoomEnabled
        {
            get { return this.m_IsZoomEnabled; }
            set
            {
                this.m_IsZoomEnabled = value;
            }
        }
        #endregion

        #region MANAGEMENT METHODS

        /// <summary>
        /// Toggles rubber-band zoom: when on, it removes the stored interaction if there is one and
        /// sets the button back to Standard; when off, it creates and adds a new
        /// RubberBandSelection and sets the button Flat to mark the active state.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            if (this.m_IsZoomEnabled)
            {
                // already on, remove the Interaction
                if (this.m_CurrentInteraction != null)
                {
                    this.m_BaseTracingPlot.PlotSurface.RemoveInteraction(this.m_CurrentInteraction);
                }
                this.m_IsZoomEnabled = false;
                this.btnZoomIn.FlatStyle = FlatStyle.Standard;
            }
            else
            {
                this.m_CurrentInteraction = new NPlot.Windows.PlotSurface2D.Interactions.RubberBandSelection();
                this.m_BaseTracingPlot.PlotSurface.AddInteraction(this.m_CurrentInteraction);
                this.btnZoomIn.FlatStyle = FlatStyle.Flat;
                this.m_IsZoomEnabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Takes the series' LinePlot off the surface and drops the link, so a later Show builds a
        /// new LinePlot from scratch.
        /// </summary>
        private void m_Series_SeriesRemoved(object sender, SeriesCollectionChangedEventArgs e)
        {
            if (e.Series != null)
            {
                // Must run before LinkedObject is cleared, because HideSeries uses the link to
                // find the plot to remove.
                this.HideSeries(e.Series);
                e.Series.LinkedObject = null;
            }
        }

        /// <summary>
        /// Routes the new series' events to this control so that point additions, visibility
        /// changes and color changes reach the plot.
        /// </summary>
        private void m_Series_SeriesAdded(object sender, SeriesCollectionChangedEventArgs e)
        {
            e.Series.Changed += new SeriesChangedEventHandler(this.TracingPlotControl_SeriesChanged);
            e.Series.Hide += new SeriesHideEventHandler(this.TracingPlotControl_Hide);
            e.Series.Show += new SeriesShowEventHandler(this.TracingPlotControl_Show);
            e.Series.ChangedColor+= new SeriesChangedColorEventHandler(TracingPlotControl_ChangedColor);
        }

        /// <summary>
        /// Applies a new color to an existing LinePlot at once; a series without one keeps the
        /// color and uses it when DrawSeries runs on Show.
        /// </summary>
        private void TracingPlotControl_ChangedColor(object sender, EventArgs e)
        {
            Series s = (Series)sender;
            NPlot.LinePlot l = (NPlot.LinePlot)s.LinkedObject;
            if (l == null)
                return;

            l.Color = s.Color;
        }

        private void TracingPlotControl_Show(object sender, EventArgs e)
        {
            Series s = (Series)sender;
            // Show draws with the series' own color and width, so a LineWidth change takes effect
            // only at the next Show.
            this.DrawSeries(s, s.Color, s.LineWidth);
        }

        private void TracingPlotControl_Hide(object sender, EventArgs e)
        {
            HideSeries((Series)sender);
        }

        /// <summary>
        /// Both checks act only on added points (removals pass a null point) at or beyond the
        /// current X maximum. Auto-size grows the maximum by 20% of the span: min 0, max 10 and a
        /// point at X=10 give max 12. Auto-scroll moves both ends by 20%, so 0–10 becomes 2–12.
        /// With both on, auto-size runs first and raises the maximum to 12, so the scroll test 10
        /// &gt;= 12 fails and only auto-size applies.
        /// </summary>
        private void TracingPlotControl_SeriesChanged(object sender, SeriesChangedEventArgs e)
        {
            // Check if the new point requires resizing
            if (this.m_HasAutoSize && 
                e.Point.HasValue && e.Point.Value.X >= this.m_BaseTracingPlot.AbscissaMaxValue)
            {
                double max = this.m_BaseTracingPlot.AbscissaMaxValue + 
                    (this.m_BaseTracingPlot.AbscissaMaxValue - this.m_BaseTracingPlot.AbscissaMinValue) * 0.2;                
                // The minimum is kept, so the visible window only grows.
                this.m_BaseTracingPlot.SetAxisXLimits(this.m_BaseTracingPlot.AbscissaMinValue, max);
            }
            if (this.m_HasAutoScroll &&
                e.Point.HasValue && e.Point.Value.X >= this.m_BaseTracingPlot.AbscissaMaxValue)
            {
                // Both ends shift by the same amount based on the old span, so the window width
                // stays the same while it slides right.
                double min = this.m_BaseTracingPlot.AbscissaMinValue +
                   (this.m_BaseTracingPlot.AbscissaMaxValue - this.m_BaseTracingPlot.AbscissaMinValue) * 0.2;
                double max = this.m_BaseTracingPlot.AbscissaMaxValue +
                   (this.m_BaseTracingPlot.AbscissaMaxValue - this.m_BaseTracingPlot.AbscissaMinValue) * 0.2;
                this.m_BaseTracingPlot.SetAxisXLimits(min, max);
            }
        }

        /// <summary>
        /// Copies fresh point arrays into the LinePlot of each visible, linked series and then
        /// repaints once; hidden or never-drawn series are skipped.
        /// </summary>
        public void RedrawSeries()
        {
            foreach(Series s in this.m_Series)
            {
                if (s.IsVisible && s.LinkedObject != null)
                {
                    ((NPlot.LinePlot)s.LinkedObject).OrdinateData = s.OrdinateData;
                    ((NPlot.LinePlot)s.LinkedObject).AbscissaData = s.AbscissaData;
                }
            }
            // The new arrays become visible only when the surface repaints.
            this.m_BaseTracingPlot.PlotSurface.Refresh();
        }

        /// <summary>
        /// On first use, creates a LinePlot from snapshots of the series' points and stores it in
        /// LinkedObject; later calls reuse that plot with a new pen and add it back to the surface.
        /// </summary>
        public void DrawSeries(Series series, Color color, float width)
        {
            if (series.LinkedObject == null)
            {
                NPlot.LinePlot lp = new NPlot.LinePlot(series.OrdinateData, series.AbscissaData);
                lp.Pen = new Pen(color, width);
                // The series name becomes the plot's label.
                lp.Label = series.Name;
                m_BaseTracingPlot.PlotSurface.Add(lp);
                series.LinkedObject = lp;
            }
            else
            {
                ((NPlot.LinePlot)series.LinkedObject).Pen = new Pen(color, width);
                // HideSeries took it off the surface earlier, so adding it again restores the same
                // plot with its existing data.
                m_BaseTracingPlot.PlotSurface.Add((NPlot.LinePlot)series.LinkedObject);
            }
        }
        /// <summary>
        /// Removes the linked LinePlot from the surface but leaves the link in place, so a later
        /// Show re-adds the same object.
        /// </summary>
        public void HideSeries(Series series)
        {
            this.m_BaseTracingPlot.PlotSurface.Remove((NPlot.LinePlot)series.LinkedObject, false);
        }
        #endregion

        #region Print Button Control Handling
        //----------------------------------------------------------------------------------
        // Design/Code separation
        //----------------------------------------------------------------------------------
        private void splitContainer_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            //----------------------------------------------------
            // Method: btnPrint_Click
            // Arguments: sender, e
            // Return: nothing
            // Purpose: prints the current document

            // Create the print dialog and assign the document to it
            PrintDialog dialog = new PrintDialog();
            // The dialog's printer choices apply to this document, whose PrintPage handler draws
            // the plot.
            dialog.Document = this.printDocument;

            // Show the Print dialog
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The plot background switches to white only while printing.
                    this.m_BaseTracingPlot.PlotSurface.PlotBackColor = Color.White;
                    this.printDocument.Print();
                }
                catch (Exception ex)
                {
                    // Print failed, show an error message
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Restored to black on every path, including a cancelled dialog and a failed print,
            // matching the black set in InitPlotSurface.
            this.m_BaseTracingPlot.PlotSurface.PlotBackColor = Color.Black;

        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are released here when called from Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TracingPlotControl));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.btnPrint = new System.Windows.Forms.Button();
            this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.btnPrint);
            this.splitContainer.Panel1.Controls.Add(this.btnZoomOut);
            this.splitContainer.Panel1.Controls.Add(this.btnZoomIn);
            this.splitContainer.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer_Panel1_Paint);
            this.splitContainer.Size = new System.Drawing.Size(623, 544);
            this.splitContainer.SplitterDistance = 30;
            this.splitContainer.TabIndex = 1;
            // 
            // btnPrint
            // 
            this.btnPrint.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPrint.ImageIndex = 4;
            this.btnPrint.ImageList = this.imageListIcons;
            this.btnPrint.Location = new System.Drawing.Point(64, 0);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(32, 30);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Visible = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // imageListIcons
            // 
            this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
            this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListIcons.Images.SetKeyName(0, "zoom.ico");
            this.imageListIcons.Images.SetKeyName(1, "zoom_in.ico");
            this.imageListIcons.Images.SetKeyName(2, "zoom_out.ico");
            this.imageListIcons.Images.SetKeyName(3, "wizard.ico");
            this.imageListIcons.Images.SetKeyName(4, "print.ico");
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnZoomOut.ImageIndex = 2;
            this.btnZoomOut.ImageList = this.imageListIcons;
            this.btnZoomOut.Location = new System.Drawing.Point(32, 0);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(32, 30);
            this.btnZoomOut.TabIndex = 4;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Visible = false;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnZoomIn.ImageIndex = 1;
            this.btnZoomIn.ImageList = this.imageListIcons;
            this.btnZoomIn.Location = new System.Drawing.Point(0, 0);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(32, 30);
            this.btnZoomIn.TabIndex = 3;
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Visible = false;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // TracingPlotControl
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "TracingPlotControl";
            this.Size = new System.Drawing.Size(623, 544);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Class: BaseTracingPlot 
    /// Purpose: Base class for generic NPlot usage
    /// </summary>
    /// 
    /// 
    public class BaseTracingPlot
    {
        #region MEMBER VARIABLE DECLARATIONS

        /// <summary>
        /// Created by InitPlotSurface; the grid, axes and any line plots are added to this surface.
        /// </summary>
        protected NPlot.Windows.PlotSurface2D m_PlotSurface;
        protected NPlot.Grid m_Grid;

        protected NPlot.Axis m_xAxis;
        protected NPlot.Axis m_yAxis;

        #endregion

        #region PUBLIC INTERFACE

        //////////////////////////////////////////////////////////////////
        // Constructor/Destructor
        //////////////////////////////////////////////////////////////////
        public BaseTracingPlot(string title) : base()
        {
            // The steps run in this order because the grid and axes are added to m_PlotSurface,
            // which InitPlotSurface creates first; an override of any step must leave a surface in
            // place for the steps after it.
            this.InitPlotSurface();
            this.InitPlotGrid();
            this.InitPlotAxis();
            this.InitPlotMiscPreferences();
            this.InitPlotInteractions();

            // Set callbacks
            this.m_PlotSurface.InteractionOccured += new NPlot.Windows.PlotSurface2D.InteractionHandler(this.m_PlotSurface_InteractionOccured);
        }


        //////////////////////////////////////////////////////////////////
        // Initialization Helper Methods
        //////////////////////////////////////////////////////////////////
        protected virtual void InitPlotSurface()
        {
            // Black background colors here match the black that btnPrint_Click restores after
            // printing.
            this.m_PlotSurface = new NPlot.Windows.PlotSurface2D();
            this.m_PlotSurface.Dock = DockStyle.Fill;
            this.m_PlotSurface.BackColor = Color.Black;
            this.m_PlotSurface.PlotBackColor = Color.Black;

        }
        protected virtual void InitPlotGrid()
        {
            this.m_Grid = new NPlot.Grid();
            this.m_Grid.VerticalGridType = NPlot.Grid.GridType.Both;
            this.m_Grid.HorizontalGridType = NPlot.Grid.GridType.Both;
            this.m_Grid.MinorGridPen.Color = Color.DimGray;
            this.m_Grid.MinorGridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.m_Grid.MajorGridPen.Color = Color.DimGray;
            this.m_Grid.MajorGridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // The grid is a drawable on the surface like the line plots, so Clear skips it because
            // it is not a LinePlot.
            this.m_PlotSurface.Add(this.m_Grid);
        }
        protected virtual void InitPlotAxis()
        {
            // The X axis is linear and labelled as time in seconds; the Y axis gets no label until
            // YLabel is set.
            this.m_xAxis = new NPlot.LinearAxis();
            this.m_xAxis.Color = Color.DimGray;
            this.m_xAxis.Label = "Time (s)";
            this.m_xAxis.LabelColor = Color.DimGray;
            this.m_xAxis.LabelFont = new Font("Verdana", 8);
            this.m_xAxis.LargeTickSize = 10;
            this.m_xAxis.SmallTickSize = 5;
            this.m_xAxis.AutoScaleTicks = true;
            this.m_xAxis.TickTextNextToAxis = false;
            this.m_xAxis.HideTickText = false;

            this.m_yAxis = new NPlot.LinearAxis();
            this.m_yAxis.Color = Color.DimGray;
            this.m_yAxis.LabelColor = Color.DimGray;
            this.m_yAxis.LabelFont = new Font("Verdana", 8);

            // Assigning the axes here makes SetAxisXLimits and SetAxisYLimits change what the
            // surface shows.
            this.m_PlotSurface.XAxis1 = this.m_xAxis;
            this.m_PlotSurface.YAxis1 = this.m_yAxis;
        }
        protected virtual void InitPlotMiscPreferences()
        {
            this.m_PlotSurface.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_PlotSurface.ShowCoordinates = false;
            this.m_PlotSurface.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

        }
        /// <summary>
        /// Empty hook for subclasses; runs last in the constructor.
        /// </summary>
        protected virtual void InitPlotInteractions() { }
        private void m_PlotSurface_InteractionOccured(object sender)
        {
            NPlot.Windows.PlotSurface2D.Interactions.Interaction inter = (NPlot.Windows.PlotSurface2D.Interactions.Interaction)sender;
        }

        //////////////////////////////////////////////////////////////////
        // Access Properties
        //////////////////////////////////////////////////////////////////
        public virtual NPlot.Windows.PlotSurface2D PlotSurface
        {
            get { return this.m_PlotSurface; }
        }
        public virtual NPlot.Axis xAxis
        {
            get { return this.m_xAxis; }
        }
        public virtual NPlot.Axis yAxis
        {
            get { return this.m_yAxis; }
        }

        /// <summary>
        /// Reads the X axis' current world range, which SetAxisXLimits changes and the auto-size
        /// and auto-scroll logic in TracingPlotControl reads.
        /// </summary>
        public double AbscissaMaxValue
        {
            get { return m_xAxis.WorldMax; }
        }

        public double AbscissaMinValue
        {
            get { return m_xAxis.WorldMin; }
        }

        public double OrdinateMaxValue
        {
            get { return m_yAxis.WorldMax; }
        }

        public double OrdinateMinValue
        {
            get { return m_yAxis.WorldMin; }
        }

        public string YLabel
        {
            get { return this.m_yAxis.Label; }
            set { this.m_yAxis.Label = value; }
        }

        //////////////////////////////////////////////////////////////////
        // Public Methods
        //////////////////////////////////////////////////////////////////
        public virtual void SetAxisXLimits(double minValue, double maxValue) 
        {
            // Sets both bounds directly, fixing the visible X range until the next call.
            this.m_xAxis.WorldMin = minValue;
            this.m_xAxis.WorldMax = maxValue; 
        }
        public virtual void SetAxisYLimits(double minValue, double maxValue) 
        { 
            this.m_yAxis.WorldMin = minValue;
            this.m_yAxis.WorldMax = maxValue;
        }

        /// <summary>
        /// Blanks every LinePlot on the surface by dropping its data and making it transparent,
        /// repainting after each one. The plots stay in Drawables and in any Series.LinkedObject,
        /// so they are blanked rather than removed.
        /// </summary>
        public void Clear()
        {
            foreach (object o in this.m_PlotSurface.Drawables)
            {
                if (o is NPlot.LinePlot)
                {
                    NPlot.LinePlot lp = (NPlot.LinePlot)o;
                    lp.DataSource = null;
                    lp.Color = Color.Transparent;
                    this.m_PlotSurface.Refresh();
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Class: SeriesCollectionChangedEventArgs
    /// </summary>
    ///
    public class SeriesCollectionChangedEventArgs : System.EventArgs
    {
        public readonly string Name;
        public readonly Series Series;
        public SeriesCollectionChangedEventArgs(string name, Series series) 
        {
            // The name is copied from the series when the event is built.
            this.Name = name;
            this.Series = series;
        }
    }

    /// <summary>
    /// Class: SeriesCollection
    /// </summary>
    ///
    public class SeriesCollection : System.Collections.CollectionBase
    {
        #region PUBLIC INTERFACE

        public event SeriesAddedEventHandler SeriesAdded;
        public event SeriesRemovedEventHandler SeriesRemoved;

        public Series this[int index]
        {
            // Assigning through this indexer raises neither event, so a series stored this way is
            // not wired to the plot control.
            get { return ((Series)this.List[index]); }
            set { this.List[index] = value; }
        }

        public Series this[string key]
        {
            get 
            {
                return this.FindByName(key);
            }
        }
        public int Add(Series item)
        {
            // The event fires after the item is in the list, so handlers can already find it by
            // index or name.
            int result =  this.List.Add(item);
            if (this.SeriesAdded != null)
                this.SeriesAdded(this, new SeriesCollectionChangedEventArgs(item.Name, item));
            return result;
        }
        public void Insert(int index, Series item)
        {
            this.List.Insert(index, item);
            if (this.SeriesAdded != null)
                this.SeriesAdded(this, new SeriesCollectionChangedEventArgs(item.Name, item));
        }
        public void Remove(Series item)
        {
            // CollectionBase throws ArgumentException when the item is absent, so SeriesRemoved is
            // raised only after an actual removal.
            this.List.Remove(item);
            if (this.SeriesRemoved != null)
                this.SeriesRemoved(this, new SeriesCollectionChangedEventArgs(item.Name, item));

        }
        public bool Contains(Series item)
        {
            return this.List.Contains(item);
        }
        public int IndexOf(Series item)
        {
            return this.List.IndexOf(item);
        }
        public void CopyTo(Series[] array, int index)
        {
            this.List.CopyTo(array, index);
        }

        /// <summary>
        /// Returns the first series whose name matches exactly, so with duplicate names the later
        /// ones cannot be reached by name; returns null when nothing matches.
        /// </summary>
        public Series FindByName(string Name)
        {
            foreach (Series s in this.List)
            {
                if (s.Name == Name)
                    return s;
            }
            return null;
        }
        #endregion
    }
}
