using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Sytavio.RENBETIX.CDWizard;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public delegate void UpdateSeriesHandler();

    /// <summary>
    /// The graph series of the monitored variables, one per variable name. AddXY adds the
    /// current value of every variable (its series made on first use) at the seconds elapsed
    /// since the first point.
    /// </summary>
    public class GraphSeriesCollection : List<Series>
    {
        private DateTime? start;

        public event UpdateSeriesHandler UpdateSeries;

        public Series this[string name]
        {
            get { return this.FirstOrDefault(s => s.Name == name); }
        }

        public void AddSerie(string name)
        {
            if (this[name] == null)
                this.Add(new Series(name, Color.DarkOrange));
        }

        public void AddXY()
        {
            DateTime now = DateTime.Now;
            if (start == null)
                start = now;
            float x = (float)(now - start.Value).TotalSeconds;
            if (Program.VariablesToMonitored != null)
            {
                foreach (MonitoredVariable pmr in Program.VariablesToMonitored.ToList())
                {
                    AddSerie(pmr.UniqueName);
                    this[pmr.UniqueName].Add(new XYPoint(x, (float)pmr.EngUnitValue));
                }
            }
            UpdateSeries?.Invoke();
        }
    }
}
