/*
 * Writes a per-day text log for the program when enabled. The constructor opens, in append mode, a
 * file in the given folder named SIDEKICKPC_ plus the date as yyyyMMdd and .log. If that fails it
 * tries the names with 1_, 2_ or 3_ after the prefix, and if none opens, logging is turned off.
 * WriteLine and Close do nothing once logging is off, and write errors are ignored.
 */
using System;
using System.Globalization;
using System.IO;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    internal class UpdateLogFile
    {
        private bool logEnabled = false;
        private string logFolder;
		/// <summary>
		/// Holds the last name tried, so after all attempts fail it still names the 3_ variant.
		/// </summary>
		private string logFileName;
        private StreamWriter logFileStreamWriter = null;

        public bool Enabled { get { return logEnabled; } }
		public string FileName { get { return logFileName; } }

        public UpdateLogFile(string logDirectory, bool activeLog)
        {
            logEnabled = activeLog;
            logFolder = logDirectory;

            if (logEnabled)
            {
                DateTime nowDateTime = DateTime.Now;

                // Try 'normal file name' ...
                logFileStreamWriter = OpenLogFile("SIDEKICKPC_", nowDateTime);

                if (logFileStreamWriter == null)
                {
                    // Try 'variations" ...
                    for (int index = 1; index <= 3; index++)
                    {
                        logFileStreamWriter = OpenLogFile("SIDEKICKPC_" + index.ToString() + "_", nowDateTime);
                        if (logFileStreamWriter != null) break;
                    }

                    // If Null by now, give up file logging ...
                    if (logFileStreamWriter == null) logEnabled = false;
                }
            }
        }

        public void WriteLine(string lineContents)
        {
            if (logEnabled)
            {
                if (logFileStreamWriter != null)
                {
                    try
                    {
                        logFileStreamWriter.WriteLine(lineContents);
                    }
                    catch
                    {
                        // If something goes wrong, there is no recovery ...
                        // so, we just ignore exception and do nothing
                    }
                }
            }
        }

        public void Close()
        {
            if (logEnabled)
            {
                if (logFileStreamWriter != null)
                {
                    try
                    {
                        // Written while logEnabled is still true, so the separator goes through
                        // WriteLine before the stream closes.
                        WriteLine("------------------------------------------------------------------------------------------");
                        logFileStreamWriter.Close();
						// Called only if closing succeeded; an exception here is swallowed like
						// the others.
						NTFSRightsAdder.AddNTFSRightsToFile(logFileName);
                    }
                    catch
                    {
                        // If something goes wrong, there is no recovery ...
                        // so, we just ignore exception and do nothing
                    }
                }
            }

            // Reset even when logging was off or closing failed, so later WriteLine calls are
            // ignored.
            logFileStreamWriter = null;
            logEnabled = false;
        }

        private StreamWriter OpenLogFile(string baseName, DateTime nowDateTime)
        {
            logFileName = Path.Combine(logFolder,
                                                                 baseName + 
                                                                 nowDateTime.Year.ToString("D4", CultureInfo.InvariantCulture) + 
                                                                 nowDateTime.Month.ToString("D2", CultureInfo.InvariantCulture) + 
                                                                 nowDateTime.Day.ToString("D2", CultureInfo.InvariantCulture) + 
                                                                 ".log");

            StreamWriter writer = null;
            try
            {
                // The true argument appends, so runs on the same day add to the same file; any
                // exception here, for example from a locked file, returns null so the caller tries
                // the next name.
                writer = new StreamWriter(logFileName, true);
            }
            catch
            {
                writer = null;
            }

            return writer;
        }
    }
}
