using Unity;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sytavio.Sidekick.Compliance
{
    public class ConsoleLogger : ILogger, Sytavio.MIT.Interfaces.ILogger
    {
        #region Members

        /// <summary>
        /// Everything logged is kept here whatever the console level, until Flush writes it out and
        /// clears it.
        /// </summary>
        private List<string> LogItems = new List<string>();

        /// <summary>
        /// Set once Flush has written the log file in this session.
        /// </summary>
        private bool hasFlushed;

        #endregion

        #region Dependencies

        [Dependency]
        public ITestSettings TestSettings { get; set; }

        #endregion

        #region Logging implementation

        /// <summary>
        /// Log Method
        /// </summary>
        /// <param name="level">Log Level</param>
        /// <param name="format_str">format string</param>
        public void Log(LogLevel level, string format_str, params object[] parameters)
        {
            string str = string.Format(format_str, parameters);
            LogItems.Add(str);
            // Lower enum values pass first: a message shows on the console only when its level is
            // at or below the configured LogLevel.
            if (level <= this.LogLevel)
            {
                this.Write(level, str);
            }
        }

        /// <summary>
        /// Log Method
        /// </summary>
        /// <param name="level">Log Level</param>
        /// <param name="format_str">format string</param>
        public void Log(string format_str, params object[] parameters)
        {
            Log(LogLevel.Medium, format_str, parameters);
        }

        public void Log(MIT.Interfaces.LogLevel level, string format_str, params object[] parameters)
        {
            // The MIT level is ignored, so all messages from that interface are logged at Low.
            Log(LogLevel.Low, format_str, parameters);
        }

        public void LogStreamPacket(Sytavio.MIT.Interfaces.Advanced.IStreamPacket stream_packet)
        {
            throw new NotSupportedException();
        }

        public string GetContents()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets LogLevel
        /// </summary>
        public LogLevel LogLevel { get; set; }
        
        #endregion

        #region Log report

        /// <summary>
        /// Log a report
        /// </summary>
        /// <param name="report">Report to log</param>
        public void Log(Report report)
        {
            string str = report.ToString();
            LogItems.Add(str);
            // Reports go to the console at Medium no matter what LogLevel is set.
            Write(LogLevel.Medium, str);
        }

        /// <summary>
        /// Writes everything in the log file
        /// </summary>
        public void Flush()
        {
            string directoryPath = Directory.GetParent(this.TestSettings.LogFile).FullName;
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            if (File.Exists(this.TestSettings.LogFile))
            {
                // Setting only Archive clears other attributes such as read-only, so the overwrite
                // below can open the file.
                File.SetAttributes(this.TestSettings.LogFile, FileAttributes.Archive);
            }

            // The first Flush overwrites the file; later Flushes in the same session append to what
            // an earlier Flush wrote.
            using (StreamWriter sw = new System.IO.StreamWriter(this.TestSettings.LogFile, this.hasFlushed))
            {
                foreach (string s in LogItems)
                {
                    sw.WriteLine(s);
                }

                LogItems.Clear();
            }

            this.hasFlushed = true;
        }

        #endregion

        #region Log types

        /// <summary>
        /// Writes the logged message
        /// </summary>
        /// <param name="level">Log level</param>
        /// <param name="message">Message parameter</param>
        private void Write(LogLevel level, string message)
        {
            WriteToConsole(level, message);
        }

        /// <summary>
        /// Writes the log into console
        /// </summary>
        /// <param name="level">Log level</param>
        /// <param name="message">Message parameter</param>
        private void WriteToConsole(LogLevel level, string message)
        {
            if (level == LogLevel.Important)
            {
                System.Console.ForegroundColor = ConsoleColor.DarkYellow;
            }

            System.Console.WriteLine(message);
            // Resetting after every line keeps the High colour from carrying over to later output.
            System.Console.ResetColor();
        }
        #endregion
    }
}
