using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// It provides information about the installed CLR versions.
    /// </summary>
    public sealed class DotNetVersion
    {
        #region Constructor

        /// <summary>
        /// To avoid any instance.
        /// </summary>
        private DotNetVersion()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the CLR current version and build number.
        /// </summary>
        /// <returns> .NET version and build number</returns>
        public static string GetCurrentCLRVersion()
        {
            // Environment.Version is the runtime hosting this process, not the newest one
            // installed.
            return Environment.Version.ToString();
        }

        /// <summary>
        /// Returns the CLR verion description.
        /// </summary>
        /// <param name="version"> A CRL version.</param>
        /// <returns>CLR version description.</returns>
        public static string GetCLRVersionDescription(string version)
        {
            // Exact string match on full four-part versions; null or any string not listed falls
            // to the default.
            switch (version)
            {
                case "1.0.3705.0":
                    return ".NET Framework 1.0 Original Release";
                case "1.0.3705.209":
                    return ".NET Framework 1.0 Service Pack 1";
                case "1.0.3705.288":
                    return ".NET Framework 1.0 Service Pack 2";
                case "1.0.3705.6018":
                    return ".NET Framework 1.0 Service Pack 3";
                case "1.1.4322.573":
                    return ".NET Framework 1.1 Original Release";
                case "1.1.4322.2032":
                    return ".NET Framework 1.1 Service Pack 1";
                case "1.1.4322.2300":
                    return ".NET Framework 1.1 Service Pack 1 (Windows Server 2003 SP1)";
                case "2.0.40607.16":
                    return ".NET Framework 2.0 Beta 1";
                case "2.0.50215.44":
                    return ".NET Framework 2.0 Beta 2";
                case "2.0.50727.42":
                    return ".NET Framework 2.0 Original Release";
                default:
                    return "Unknown Version";
            }
        }

        /// <summary>
        /// Returns all versions of all CLRs installed.
        /// </summary>
        public static string[] GetInstalledCLRVersions()
        {
            string frameworkFolder = string.Empty;
            ArrayList info = new ArrayList();

            string sysDir = Environment.SystemDirectory;
            // Drops the last path segment, e.g. C:\Windows\System32 becomes C:\Windows, the parent
            // of Microsoft.NET.
            sysDir = sysDir.Substring(0, sysDir.LastIndexOf('\\'));

            // Trying to find the 64 bit .NET Framework Folder.
            frameworkFolder = Path.Combine(sysDir, @"Microsoft.NET\Framework64");
            // If folder doesn't exists, then is not running on a 64 bit OS, therefore try to get the
            // 32 bit .NET Framework folder
            if (!Directory.Exists(frameworkFolder))
            {
                // Only one of the two folders is ever scanned, so on a 64 bit OS the 32 bit list
                // is not reported.
                frameworkFolder = Path.Combine(sysDir, @"Microsoft.NET\Framework");
            }

            // Only subfolders starting with "v" and holding at least two dots are considered.
            string[] framewkFolders = Directory.GetDirectories(frameworkFolder, "v*.*.*");
            foreach (string framewkFolder in framewkFolders)
            {
                Match match = null;
                try
                {
                    // A four-part match means the version is read from the Mscorlib.dll file in
                    // that folder rather than from the folder name.
                    Regex regex = new Regex(@"[0-9]{1,5}.[0-9]{1,5}.[0-9]{1,5}.[0-9]{1,5}");
                    match = regex.Match(framewkFolder);
                    // Found any folder named as vx.x.xxxxx.x ?
                    if (match.Success)
                    {
                        // Getting .NET version from Mscorlib.dll file.
                        FileVersionInfo fv =
                                FileVersionInfo.GetVersionInfo(
                                Path.Combine(framewkFolder, @"Mscorlib.dll"));

                        // File version parts 2, 0, 50727 and 42 give "2.0.50727.42", the form
                        // GetCLRVersionDescription compares against.
                        info.Add(
                            fv.FileMajorPart + "." +
                            fv.FileMinorPart + "." +
                            fv.FileBuildPart + "." +
                            fv.FilePrivatePart
                            );
                    }
                    else
                    {
                        // Otherwise only the first two-part number found in the folder path is
                        // kept.
                        regex = new Regex(@"[0-9]{1,5}.[0-9]{1,5}");
                        match = regex.Match(framewkFolder);
                        if (match.Success)
                        {
                            info.Add(match.Groups[0].Value);
                        }
                    }
                }
                catch
                {
                    info.Add(match.Groups[0].Value);
                }
            }

            // Converts the untyped list to a string array; an empty folder scan yields an empty
            // array.
            return (string[])info.ToArray(typeof(string));
        }

        #endregion
    }
}
