/*
 * Appends lines to a per-day log file in LogFolder, named from BaseName plus the date, but only
 * while Enabled is true. Each WriteLine opens the file, calls NTFSRightsAdder on it, writes one
 * line and closes it again. Any exception is swallowed, so logging never stops the caller.
 */
using System;
using System.IO;

namespace Sytavio.ClientDbUpdater
{
    class UpdateLogFile
    {
        /// <summary>
        /// Set by OpenLogFile on every write, so lines go to a new file when the date changes.
        /// </summary>
        string FileName;

        public bool Enabled { get; set; }
        public string LogFolder { get; set; }
        public string BaseName { get; set; }

        public UpdateLogFile()
        {

        }

        public void WriteLine(string lineContents)
        {
            try
            {
                if (Enabled)
                {
                    DateTime nowDateTime = DateTime.Now;
                    // If the open fails, OpenLogFile returns null, the write then throws, and the
                    // empty catch drops that line.
                    using (StreamWriter w = OpenLogFile(BaseName, nowDateTime))
                    {
                        NTFSRightsAdder.AddNTFSRightsToFile(FileName);
                        w.WriteLine(lineContents);
                    }
                }
            }
            catch { }           
        }

        public void Close()
        {
        }

        #region Private methods
        private StreamWriter OpenLogFile(string baseName, DateTime nowDateTime)
        {
            // Appends four-digit year, two-digit month and two-digit day, formatted with the
            // invariant culture, then ".log".
            FileName = Path.Combine(LogFolder, 
                baseName + nowDateTime.Year.ToString("D4", System.Globalization.CultureInfo.InvariantCulture) + 
                nowDateTime.Month.ToString("D2", System.Globalization.CultureInfo.InvariantCulture) + 
                nowDateTime.Day.ToString("D2", System.Globalization.CultureInfo.InvariantCulture) + 
                ".log");
            StreamWriter r = null;
            try
            {
                // Opened in append mode, so all writes on the same day accumulate in one file.
                r = new StreamWriter(FileName, true);
            }
            catch (Exception) { r = null; }
            return r;
        }
        #endregion
    }
}
