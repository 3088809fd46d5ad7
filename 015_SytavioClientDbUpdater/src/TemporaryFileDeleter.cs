/*
 * Deletes leftover .zip, .txt and .xml files from a support folder and logs the run through an
 * UpdateLogFile that is set up from the constructor values.
 */
using System;
using System.IO;

namespace Sytavio.ClientDbUpdater
{
    public class TemporaryFileDeleter
    {
        private bool bUpdateLogEnabled;
        private string supportFilesFolder;
        private string applicationName;

        /// <summary>
        /// The constructor only stores the values; nothing is checked until DeleteTemporaryFiles
        /// runs.
        /// </summary>
        public TemporaryFileDeleter(string applicationName, bool bUpdateLogEnabled, string Ex_Program_supportFilesFolder)
        {
            this.applicationName = applicationName;
            this.bUpdateLogEnabled = bUpdateLogEnabled;
            this.supportFilesFolder = Ex_Program_supportFilesFolder;
        }

        public void DeleteTemporaryFiles()
        {
            UpdateLogFile m_UpdateLogFile = new UpdateLogFile();
            m_UpdateLogFile.Enabled = bUpdateLogEnabled;
            m_UpdateLogFile.LogFolder = supportFilesFolder;
            // The log goes to the support folder, with a base name of applicationName followed by
            // an underscore, e.g. "Updater_" for "Updater".
            m_UpdateLogFile.BaseName = String.Format(@"{0}_", applicationName);

            m_UpdateLogFile.WriteLine("------------------------------------------------------------------------------------------");
            // Timestamps use DateTime.Now in the current culture's default format.
            m_UpdateLogFile.WriteLine((DateTime.Now).ToString() + " - START DELETING TEMPORARY FILES");

            // If the folder is missing, only the start and end lines are logged.
            if (System.IO.Directory.Exists(supportFilesFolder))
            {
                // GetFiles without a SearchOption looks in the top folder only; on Windows a
                // three-letter pattern like this one can also match longer extensions that begin
                // with it.
                string[] strData = System.IO.Directory.GetFiles(supportFilesFolder, "*.zip");

                foreach (string strItem in strData)
                {
                    // Each delete is guarded on its own, so a locked or protected file is logged
                    // and the loop moves on.
                    try
                    {
                        System.IO.File.Delete(strItem);
                    }
                    catch (Exception)
                    {
                        m_UpdateLogFile.WriteLine((DateTime.Now).ToString() + " - ERROR deleting " + strItem);
                    }
                }

                // Zip files in the Log subfolder are removed too, but .txt and .xml files there
                // are kept.
                if (System.IO.Directory.Exists(Path.Combine(supportFilesFolder, @"Log")))
                {
                    strData = System.IO.Directory.GetFiles(Path.Combine(supportFilesFolder, @"Log"), "*.zip");

                    foreach (string strItem in strData)
                    {
                        try
                        {
                            System.IO.File.Delete(strItem);
                        }
                        catch (Exception)
                        {
                            m_UpdateLogFile.WriteLine((DateTime.Now).ToString() + " - ERROR deleting " + strItem);
                        }
                    }
                }


                strData = System.IO.Directory.GetFiles(supportFilesFolder, "*.txt");

                foreach (string strItem in strData)
                {
                    try
                    {
                        System.IO.File.Delete(strItem);
                    }
                    catch (Exception)
                    {
                        m_UpdateLogFile.WriteLine((DateTime.Now).ToString() + " - ERROR deleting " + strItem);
                    }
                }


                strData = System.IO.Directory.GetFiles(supportFilesFolder, "*.xml");

                foreach (string strItem in strData)
                {
                    try
                    {
                        System.IO.File.Delete(strItem);
                    }
                    catch (Exception)
                    {
                        m_UpdateLogFile.WriteLine((DateTime.Now).ToString() + " - ERROR deleting " + strItem);
                    }
                }                
            }

            // This line is written whether or not the folder existed and whether or not any delete
            // failed.
            m_UpdateLogFile.WriteLine((DateTime.Now).ToString() + " - END DELETING TEMPORARY FILES");

        }
    }
}
