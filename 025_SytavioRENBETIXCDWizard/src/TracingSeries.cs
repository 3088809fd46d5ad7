/*
 * Defines Series, a named, colored list of XYPoints that announces its changes through events:
 * Changed for each added or removed point, Show and Hide when visibility flips, and ChangedColor
 * when the color changes. The plot control subscribes to these events when the series joins a
 * SeriesCollection, and it keeps the series' LinePlot in LinkedObject. Points are exposed as
 * copied X and Y arrays for plotting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Sytavio.RENBETIX.CDWizard
{
    public delegate void SeriesChangedEventHandler(object sender, SeriesChangedEventArgs e);
    public delegate void SeriesShowEventHandler(object sender, System.EventArgs e);
    public delegate void SeriesHideEventHandler(object sender, System.EventArgs e);
    public delegate void SeriesChangedColorEventHandler(object sender, System.EventArgs e);

    public class SeriesChangedEventArgs : System.EventArgs 
    {
        /// <summary>
        /// Null for a removal, which lets the plot control skip axis resizing for that event.
        /// </summary>
        public readonly XYPoint? Point;
        public int Index;
        public SeriesChangedEventArgs(XYPoint? point, int index) 
        { 
            this.Point = point;
            this.Index = index;
        }
    }

    [System.Diagnostics.DebuggerDisplay("Series: Name = {m_Name} - Visible = {m_IsVisible} - Color = {m_Color}")]
    public class Series : System.ICloneable
    {
        #region MEMBER VARIABLE DECLARATIONS

        private string m_Name = "";
        private XYPoints m_Points;
        private Color m_Color = Color.Black;
        private float m_LineWidth = 1.0f;
        private object m_LinkedObject;
        /// <summary>
        /// Starts false, so the first assignment of true raises Show and the control draws the
        /// series.
        /// </summary>
        private bool m_IsVisible;
        #endregion

        #region PUBLIC INTERFACE

        public Series() { this.m_Points = new XYPoints(); }
        public Series(string name) : this() { this.m_Name = name;  }
        public Series(string name, Color color) : this(name) { this.m_Color = color;}
        public Series(string name, Color color, float lineWidth)
            : this(name, color) { this.m_LineWidth = lineWidth; }

        #region Callback Event Handlers
        public event SeriesChangedEventHandler Changed;
        public event SeriesShowEventHandler Show;
        public event SeriesHideEventHandler Hide;
        public event SeriesChangedColorEventHandler ChangedColor;
        #endregion

        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        public int Count
        {
            get { return this.m_Points.Count; }
        }
        #endregion

        /// <summary>
        /// The plot control stores the series' NPlot.LinePlot here when it draws it and sets this
        /// back to null when the series leaves the collection.
        /// </summary>
        public object LinkedObject
        {
            get { return this.m_LinkedObject; }
            set {this.m_LinkedObject = value;}
        }

        public float[] AbscissaData
        {
            get { return this.m_Points.AbscissaData; }
        }

        public float[] OrdinateData
        {
            get { return this.m_Points.OrdinateData; }
        }

        public XYPoint Last
        {
            get { return m_Points.Last; }
        }

        /// <summary>
        /// Show or Hide is raised only when the value really changes.
        /// </summary>
        public bool IsVisible
        {
           get { return this.m_IsVisible; }
           set 
           {
               // Assigning the current value returns early, so repeated Show or Hide handling,
               // such as adding the same LinePlot twice, is avoided.
               if (this.m_IsVisible == value)
                   return;
               this.m_IsVisible = value;
               if (this.m_IsVisible)
               {
                   if (this.Show != null)
                       this.Show(this, new System.EventArgs());
               }
               else
               {
                   if (this.Hide != null)
                       this.Hide(this, new System.EventArgs());
               }
           }
        }

        public Color Color
        {
           get { return this.m_Color; }
           set 
           { 
               if (this.m_Color != value)
               {
                   this.m_Color = value;
                   if (this.ChangedColor != null)
                       this.ChangedColor(this, new System.EventArgs());
               }
            }
        }

        public float LineWidth
        {
            get { return this.m_LineWidth; }
            // No event is raised, so a new width reaches the plot only when the series is next
            // drawn.
            set
            {
                if (this.m_LineWidth != value)
                {
                    this.m_LineWidth = value;
                }
            }
        }

        #region Array operator
        public XYPoint this[int index]
        {
            get
            {
                // Index 3 on a three-point series throws with the message "Out of range: 0-3",
                // which gives the count, not the last valid index.
                if (index < 0 || index >= this.m_Points.Count)
                    throw new IndexOutOfRangeException("Out of range: 0-" + this.m_Points.Count.ToString());
                return this.m_Points[index];
            }
        }
        #endregion

        public void Add(XYPoint point)
        {
            // The point is stored before Changed is raised, so the event's index Count-1 is the
            // new point's position; the first point gets index 0.
            this.m_Points.Add(point);
            if (this.Changed != null)
            {
                this.Changed(this, new SeriesChangedEventArgs(point, m_Points.Count-1));
            }
        }

        public void RemoveAt(int index)
        {
            // The event carries the removed position; an invalid index throws inside XYPoints
            // before Changed is raised.
            this.m_Points.Remove(index);
            if (this.Changed != null)
            {
                this.Changed(this, new SeriesChangedEventArgs(null, index));
            }
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies references, so the clone shares the same XYPoints, LinkedObject
        /// and event subscribers; a point added to one is also present in the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
