using SidekickPC.Localization;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Class used to manage secondary log files
    /// </summary>
    class Logger
    {
        /// <summary>
        /// Stores the log file name value.
        /// This value is set in constructor.
        /// </summary>
        private string logpath;

        /// <summary>
        /// Stores the list of LogItems. The list is filled by adding values by Log() method
        /// </summary>
        private List<LogItem> items = new List<LogItem>();

        /// <summary>
        /// debug constructro
        /// </summary>
        /// <param name="logpath"></param>
        public Logger(string logpath)
        {
            this.logpath = logpath;
        }

        /// <summary>
        /// Serializes log entries and stores them in file
        /// </summary>
        public void Flush()
        {
            LogItem[] ar = items.ToArray();
            XmlSerializer xs = new XmlSerializer(ar.GetType());

            // The log's directory is created on demand before writing; GetDirectoryName of a bare
            // file name yields an empty string, which would make this call throw.
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(logpath)))
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logpath));

            // The file is overwritten on every flush, so it always holds the full item list, not
            // just entries added since the last flush.
            using (StreamWriter sw = new StreamWriter(logpath))
            {
                xs.Serialize(sw, ar);
                sw.Close();
            }
        }

        /// <summary>
        /// Adds a new log item
        /// </summary>
        /// <param name="message">the message to add to log list</param>
        public void Log(string message)
        {
            // Entries stay in memory until Flush is called; nothing is written if Flush is never
            // reached.
            LogItem li = new LogItem();
            li.text = message;
            items.Add(li);
        }
    }
}
