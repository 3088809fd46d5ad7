/*
 * Stores plot points as float X/Y pairs in an ordered list and hands them out as separate X and Y
 * arrays, the form the NPlot line plots take. XYPoints raises PointsChanged with the affected
 * point on each Add and Remove. It raises the event before the list changes, so a handler still
 * sees the old contents and count.
 */
using System;
using System.Collections.ObjectModel;

namespace Sytavio.RENBETIX.CDWizard
{
    public delegate void PointsChangedEventHandler(object sender, PointsChangedEventArgs e);

    public class PointsChangedEventArgs : System.EventArgs 
    {
        public readonly XYPoint Point;

        public PointsChangedEventArgs(XYPoint point) { this.Point = point; }
    }
    
    /// <summary>
    /// Class: XYPoint
    /// </summary>
    public struct XYPoint
    {
        #region MEMBER VARIABLE DECLARATIONS
        public float X;
        public float Y;
        #endregion

        #region PUBLIC INTERFACE

        public XYPoint(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        #endregion
    }

    /// <summary>
    /// Class: XYPoints
    /// </summary>
    public class XYPoints
    {
        #region MEMBER VARIABLE DECLARATIONS

        private Collection<XYPoint> m_Points;

 		#endregion

        #region PUBLIC INTERFACE

        public XYPoints()
		{
            this.m_Points = new Collection<XYPoint>();
		}

        public event PointsChangedEventHandler PointsChanged;
        public void Add(XYPoint point)
        {
            // The handler runs before the point is stored, so Count read inside it does not yet
            // include the new point.
            if (this.PointsChanged != null)
            {
                this.PointsChanged(this, new PointsChangedEventArgs(point));
            }
            this.m_Points.Add(point);
        }

        public void Remove(int index)
        {
            if (this.PointsChanged != null)
            {
                // The point is read before removal so the event can carry it; an out-of-range
                // index throws here, before anything is removed.
                this.PointsChanged(this, new PointsChangedEventArgs(this.m_Points[index]));
            }         
            this.m_Points.RemoveAt(index);
        }

        public XYPoint this [int index]
        {
            get  { return this.m_Points[index];}
        }

        public int Count
        {
            get { return this.m_Points.Count; }
        }

        /// <summary>
        /// On an empty list this reads index -1 and the collection throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public XYPoint Last
        {
            get { return m_Points[m_Points.Count - 1]; }
        }

        /// <summary>
        /// Each call builds a fresh array copied from the current points, so later additions do not
        /// appear in an array already handed out; for points (1,5) and (2,7) this returns [1,2] and
        /// OrdinateData returns [5,7].
        /// </summary>
        public float [] AbscissaData
        {
            get 
            {
                float[] temp = new float[this.m_Points.Count];
                for (int i = 0; i < this.m_Points.Count; ++i)
                    temp[i] = this.m_Points[i].X;
                return temp;
            }

        }

        public float [] OrdinateData
        {
            get
            {
                float[] temp = new float[this.m_Points.Count];
                for (int i = 0; i < this.m_Points.Count; ++i)
                    temp[i] = this.m_Points[i].Y;
                return temp;
            }
        }
        #endregion
    }
}
