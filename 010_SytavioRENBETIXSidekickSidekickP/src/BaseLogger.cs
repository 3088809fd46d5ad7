/*
 * Keeps one shared list of ILogger instances and a per-run log folder named after the moment Setup
 * ran. Setup must come first; Write then asks each logger of a given FileType to write into that
 * folder. ClearIfNecessary removes the folder again when the Logger-type logger holds no messages
 * or its messages span less than 30 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class BaseLogger
    {

        /// <summary>
        /// Starts empty, so a Write before Setup finds no logger and does nothing.
        /// </summary>
        static List<ILogger> s_loggerList = new List<ILogger>();

        static string Date_Time_Marker;
        static string LogDir_Path;

        public static void Write(FileType type)
        {
            foreach (ILogger l in s_loggerList)
            {
                if (l.Type == type)
                {
                    l.Write(LogDir_Path, Date_Time_Marker);
                }
            }
        }

        /// <summary>
        /// Replaces any earlier list, skipping null entries and loggers already present. It then
        /// creates the Log folder under the support files folder and a subfolder stamped in
        /// yyyyMMdd_HHmmss form.
        /// </summary>
        public static void Setup(ILogger[] loggers)     // Has to be called before Write.
        {
            s_loggerList = new List<ILogger>();
            // instantiate logger list
            foreach (ILogger logger in loggers)
            {
                if (logger != null)          // add logger if not already added
                    if (!s_loggerList.Contains(logger))
                        s_loggerList.Add(logger);
            }
            // set initial data for save log
            {
                string timestampFolder = Path.Combine(Program.supportFilesFolder, "Log");

                if (!Directory.Exists(timestampFolder))
                    Directory.CreateDirectory(timestampFolder);

                NTFSRightsAdder.AddNTFSRightsToFolder(timestampFolder);

                Date_Time_Marker = DateTime.Now.Year.ToString("0000")
                                    + DateTime.Now.Month.ToString("00")
                                    + DateTime.Now.Day.ToString("00")
                                    + "_"
                                    + DateTime.Now.Hour.ToString("00")
                                    + DateTime.Now.Minute.ToString("00")
                                    + DateTime.Now.Second.ToString("00");

                LogDir_Path = Path.Combine(timestampFolder, Date_Time_Marker);
                if (!Directory.Exists(LogDir_Path))
                    Directory.CreateDirectory(LogDir_Path);
            }
        }

        public static void Clear()
        {
            if (s_loggerList != null)
                s_loggerList.Clear();
        }

        public static void ClearIfNecessary()
        {
            try
            {
                ILogger eventLogger = s_loggerList.Find(l => l.Type == FileType.Logger);
                // With no messages, both ends fall back to the default DateTime, which gives a
                // zero span.
                DateTime logStart = eventLogger.GetLoggedMessages().Select(message => message.Time).FirstOrDefault();
                DateTime logEnd = eventLogger.GetLoggedMessages().Select(message => message.Time).LastOrDefault();
                TimeSpan LoggerTimeSpan = logEnd - logStart;

                if (eventLogger.GetLoggedMessages().Count() == 0 || LoggerTimeSpan.TotalSeconds < 30)	// Unnecessary log
                {
                    BaseLogger.Clear();
                    // The delete is not recursive, so it throws if the run folder already holds
                    // files. That error, like a missing Logger-type logger, ends in the message
                    // box below.
                    Directory.Delete(LogDir_Path, false);
                }
                else
                {
                    NTFSRightsAdder.AddNTFSRightsToFolder(LogDir_Path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
