/*
 * Collects timestamped snapshots of monitored input and output variables in memory and writes
 * them, with protocol traffic logs and board data, into one log file. Each PrintLine appends a row
 * of current values; the first call after start or after a Write resets the buffer and re-queries
 * Program.VariablesToMonitored for Input and Output entries. Write builds a header from the same
 * filter, appends the rows, clears the buffer and re-arms the first-call setup, then passes all
 * sections to SummaryCollector. Because every field is static, all instances share one buffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// One logged row: Time is taken when the row is created, Line holds each value followed by
    /// ";".
    /// </summary>
    public struct TimestampedLine
    {
        public string Line { get; set; }
        public DateTime Time { get; set; }
    }

    public class DiagnosticLogger : ILogger
    {
        /// <summary>
        /// Set again by Write after flushing, so the next PrintLine rebuilds the buffer and the
        /// variable query.
        /// </summary>
        static bool IsFirstLog = true;
        /// <summary>
        /// Switch checked by PrintLine only; rows already buffered are still written by Write.
        /// </summary>
        public static bool IsLogged = true;

        static string TimestampedHeader = "Date; Time; ";

        private static List<TimestampedLine> LoggedLines { get; set; }

        public DiagnosticLogger()
        {
        }

        /// <summary>
        /// Any exception while sampling is swallowed, so a failed sample adds no row and reaches no
        /// caller.
        /// </summary>
        public static void PrintLine()
        {
             // Do not log
            if (!DiagnosticLogger.IsLogged)
            {
                return;
            }

            try
            {
                if (DiagnosticLogger.IsFirstLog)
                {
                    DiagnosticLogger.LoggedLines = new List<TimestampedLine>();
                    // A deferred LINQ query: each enumeration re-reads
                    // Program.VariablesToMonitored and each variable's current Value.
                    DiagnosticLogger.IOPmrs = from pmr in Program.VariablesToMonitored where pmr.RefType == IHostInterface.ReferenceType.Input || pmr.RefType == IHostInterface.ReferenceType.Output select pmr;
                    DiagnosticLogger.IsFirstLog = false;
                }
                
                TimestampedLine Line = DiagnosticLogger.CreateLine();
                DiagnosticLogger.LoggedLines.Add(Line);  

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Per variable: DisplayName for the PLM product line, otherwise BRName for Bridge
        /// variables and Name for the rest, then a space, Units and "; "; for example Name "Speed"
        /// with Units "rpm" gives "Speed rpm; ".
        /// </summary>
        private static string GetHeaderColumns()
        {
            String sbHeader = string.Empty;
            String sbTempHeader = string.Empty;

            //generating PMR's that are I/P and O/P types
            DiagnosticLogger.IOPmrs = from pmr in Program.VariablesToMonitored where pmr.RefType == IHostInterface.ReferenceType.Input || pmr.RefType == IHostInterface.ReferenceType.Output select pmr;

            foreach (MonitoredVariable val in DiagnosticLogger.IOPmrs.ToList())
            {
                //checking product line
                if (Program.productLine == IHostInterface.ProductLine.PLM)
                {
                    sbTempHeader = val.DisplayName;
                }
                else
                {
                    if (val.VariableReferenceType == IHostInterface.VariableType.Bridge)
                    {
                        sbTempHeader = val.BRName;
                    }
                    else
                    {
                        sbTempHeader = val.Name;
                    }
                }
                sbHeader = sbHeader + sbTempHeader + " " + val.Units + "; ";
            }

            return sbHeader;
        }

        private static TimestampedLine CreateLine()
        {
            string linetowrite = string.Empty;            

            foreach (MonitoredVariable val in DiagnosticLogger.IOPmrs)
            {
                // Invariant culture keeps the decimal separator a dot in every locale, so 3.5 is
                // written as "3.5;".
                linetowrite = linetowrite + val.Value.ToString(CultureInfo.InvariantCulture) + ";";
            }

            return new TimestampedLine() { Line = linetowrite, Time = DateTime.Now };
        }       

        public IEnumerable<TimestampedLine> GetLoggedMessages()
        {
            List<TimestampedLine> TimestampedLines = new List<TimestampedLine>();
            if (DiagnosticLogger.LoggedLines != null)
            {
                foreach (TimestampedLine Line in DiagnosticLogger.LoggedLines)
                {
                    TimestampedLines.Add(new TimestampedLine{ Line = Line.Line, Time = Line.Time });
                }
            }
            return TimestampedLines;
        }

        #region ILogger Members

        public FileType Type
        {
            get { return FileType.Logger; }
        }

        /// <summary>
        /// Write to file for Diagnostic Logger.
        /// </summary>
        /// <param name="DirPath"></param>
        /// <param name="DateTime_Marker"></param>
        public void Write(string DirPath, string DateTime_Marker)
        {
            SummaryCollector sc = new SummaryCollector();

            StringBuilder DataLine = new StringBuilder();
            string strHeader_cols = DiagnosticLogger.GetHeaderColumns();
            DataLine.AppendLine(DiagnosticLogger.TimestampedHeader + strHeader_cols);

            if (DiagnosticLogger.LoggedLines != null)
            {
                foreach (TimestampedLine Line in DiagnosticLogger.LoggedLines)
                {
                    // Date and time are separated by ";" to fill the "Date; Time; " header
                    // columns; the FFF specifier drops trailing zero digits of the milliseconds.
                    DataLine.AppendFormat("{0};{1}", Line.Time.ToString("yyyy/MM/dd;HH:mm:ss:FFF"), Line.Line);
                    DataLine.AppendLine();
                }
                // Clearing after each write means the next file holds only rows sampled since this
                // one.
                DiagnosticLogger.LoggedLines.Clear();
                DiagnosticLogger.IsFirstLog = true;
            }
            sc.AddSection("Input/Output variables monitoring", DataLine.ToString());

            // Write logged messages and board memory segment contents (if MACS protocol used)
            string DataFlashFileContent;

            // Traffic logs and DataFlash sections are added only when the active protocol object
            // is a MacsProtocolAdapterClass, with one section per board key.
            if (Program.protocol is MacsProtocolAdapterClass)
            {
                string LoggedMessages = Program.protocol.GetPrintLoggedMessages();
                sc.AddSection ("MACS traffic logs", LoggedMessages);

                if (Program.dataFlashContents != null)
                {
                    foreach (IHostInterface.BoardId board in Program.dataFlashContents.Keys)
                    {
                        DataFlashFileContent = Program.dataFlashContents[board].ToString();
                        sc.AddSection(board.ToString() + ": DataFlash content", DataFlashFileContent);
                    }
                }
            }

            // write section
            string FilePath = Path.Combine(DirPath, string.Format("Log_{0}.log", DateTime_Marker));
            // The file is named Log_ followed by the marker and .log, inside DirPath.
            sc.Write(FilePath);
        }
        #endregion

        /// <summary>
        /// Shared by header and row building so their columns line up; null until PrintLine or
        /// GetHeaderColumns assigns it.
        /// </summary>
        private static IEnumerable<MonitoredVariable> IOPmrs = null;
    }
}
