using System;

namespace PellaTix.Utilities
{
    using System;
    using System.IO;

    /// <summary>
    /// Converts only the platform newline, CRLF on Windows. Lone CR characters stay unchanged.
    /// </summary>
    class LinuxFileHelper
    {
        /// <summary>
        /// turn any file with end of lines not in linux to linux str files end files
        /// </summary>
        /// <param name="fullFileName"></param>
        public static void TurnFileToLinuxEOL(string fullFileName)
        {
            StreamReader sr = new StreamReader(fullFileName);
            string str = sr.ReadToEnd();
            sr.Close();
            string strLinux = str.Replace(Environment.NewLine, "\n");
            // The file is rewritten only when something changed, so files that already use LF keep
            // their timestamp.
            if (strLinux != str)
            {
                // The file is rewritten as UTF-8, which can change the original encoding.
                StreamWriter sw = new StreamWriter(fullFileName);
                sw.Write(strLinux);
                sw.Close();
            }
        }
        /// <summary>
        /// turn all files in a folder to linux format text 
        /// </summary>
        /// <param name="folderName"></param>
        public static void TurnFolderFilesToLinuxEOL(string folderName)
        {
            // Only the top folder is processed, without subfolders, and every file is treated as
            // text.
            string[] filenames = System.IO.Directory.GetFiles(folderName);
            for (int i = 0; i < filenames.Length; i++)
            {
                TurnFileToLinuxEOL(filenames[i]);
            }
        }

 
    }
}
