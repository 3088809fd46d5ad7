using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The header of a diagnostic session: snapshots of the monitored variables, one section per
    /// reference type, taken when the session starts (PMR, RCI, TDG, calculated) and when it
    /// stops (overall), written to Header_[marker].log.
    /// </summary>
    public class DiagnosticHeaderLogger : ILogger
    {
        private static List<KeyValuePair<IHostInterface.ReferenceType, TimestampedLine>> sections = new List<KeyValuePair<IHostInterface.ReferenceType, TimestampedLine>>();

        /// <summary>
        /// Takes a snapshot of the variables of the given reference type (every variable for
        /// rtfOverall): display name, name, value and units, one per line.
        /// </summary>
        public static void PrintPMRs(IHostInterface.ReferenceType type)
        {
            if (Program.VariablesToMonitored == null)
                return;

            StringBuilder sb = new StringBuilder();
            lock (Program.VariablesToMonitored)
            {
                foreach (MonitoredVariable var in Program.VariablesToMonitored.ToList())
                {
                    if (type == IHostInterface.ReferenceType.rtfOverall || var.RefType == type)
                        sb.AppendLine(string.Format("{0}; {1}; {2}; {3}", var.DisplayName, var.UniqueName, var.DisplayValue, var.Units));
                }
            }

            lock (sections)
                sections.Add(new KeyValuePair<IHostInterface.ReferenceType, TimestampedLine>(type, new TimestampedLine { Line = sb.ToString(), Time = DateTime.Now }));
        }

        public FileType Type
        {
            get { return FileType.Header; }
        }

        public IEnumerable<TimestampedLine> GetLoggedMessages()
        {
            lock (sections)
                return sections.Select(s => s.Value).ToList();
        }

        /// <summary>Writes the snapshots taken so far and empties them.</summary>
        public void Write(string DirPath, string DateTime_Marker)
        {
            SummaryCollector sc = new SummaryCollector();
            lock (sections)
            {
                foreach (var section in sections)
                    sc.AddSection(string.Format("{0} ({1:yyyy/MM/dd HH:mm:ss})", section.Key, section.Value.Time), section.Value.Line);
                sections.Clear();
            }
            sc.Write(Path.Combine(DirPath, string.Format("Header_{0}.log", DateTime_Marker)));
        }
    }
}
