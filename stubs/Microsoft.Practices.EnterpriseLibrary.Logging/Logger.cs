// Stand-in for the Enterprise Library Logging block (not served by any package registry):
// Logger.Write hands each entry to the System.Diagnostics trace listeners that the program's
// configuration sets up.
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            TimeStamp = DateTime.Now;
        }

        public string Message { get; set; }

        public DateTime TimeStamp { get; set; }
    }

    public static class Logger
    {
        public static void Write(LogEntry log)
        {
            Trace.WriteLine(string.Format("{0:u} {1}", log.TimeStamp, log.Message));
            Trace.Flush();
        }
    }
}
