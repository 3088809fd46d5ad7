/*
 * Grants full-control Allow rules on an existing folder or file to fixed Windows group SIDs. Each
 * public entry point first tries the Users SID. Only if that reports failure does it run the
 * private helper for every SID in AccountNames, ignoring the results. The folder helper rewrites
 * the folder ACL, then passes every file beneath the folder to the file helper, stopping at the
 * first failure. Both helpers turn any exception into false.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Sytavio.ClientDbUpdater
{
    /// <summary>
    /// AccountNames holds SID strings rather than names, and SecurityIdentifier parses them; their
    /// order is the order of the fallback attempts.
    /// </summary>
    class NTFSRightsAdder
    {
        // list of common user accounts that need rights

        // S-1-5-32-546 guests
        // S-1-5-32-545 users
        // S-1-5-32-547 power users
        // S-1-5-32-544 administrators

        // S-1-1-0 "Everyone" group SID

        private static string[] AccountNames = { "S-1-5-32-545", "S-1-5-32-547", "S-1-5-32-544" };

        /// <summary>
        /// Nothing happens for a missing folder. The fallback repeats the Users SID before trying
        /// Power Users and Administrators. An attempt that fails partway may already have changed
        /// the folder ACL or some files.
        /// </summary>
        public static void AddNTFSRightsToFolder(String folderName)
        {
            if (System.IO.Directory.Exists(folderName))
            {
                bool bresult;
                // try with "Users" group SID
                bresult = AddDirectorySecurity(folderName, "S-1-5-32-545", FileSystemRights.FullControl, AccessControlType.Allow);
                if (bresult == false)
                {
                    // if it failed with "Users" group SID - try with groups names
                    foreach (string accname in AccountNames)
                    {
                        AddDirectorySecurity(folderName, accname, FileSystemRights.FullControl, AccessControlType.Allow);
                    }
                }                
            }
        }

        private static bool AddDirectorySecurity(string folderName, string windowsAccount, FileSystemRights fsRights, AccessControlType controlType)
        {
            try
            {
                if (!System.IO.Directory.Exists(folderName))
                {
                    return false;
                }

                // Use SIDs insted of Account Names
                SecurityIdentifier SecurityIdentifierWinAccount = new SecurityIdentifier(windowsAccount);

                FileSystemAccessRule rule;
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(folderName);
                // Only the Access section is read, so the write-back leaves owner and audit data
                // alone.
                DirectorySecurity dirSecurity = dirInfo.GetAccessControl(AccessControlSections.Access);

                bool modified = false;
                // add This folder only rule
                rule = new FileSystemAccessRule(SecurityIdentifierWinAccount,
                                                                        fsRights,
                                                                        InheritanceFlags.None,
                                                                        PropagationFlags.NoPropagateInherit,
                                                                        AccessControlType.Allow);

                // Set removes this SID's existing Allow rules and puts in one rule that covers
                // only the folder itself; if nothing changed, the method returns before writing
                // anything.
                dirSecurity.ModifyAccessRule(AccessControlModification.Set, rule, out modified);
                if (modified == false)
                {
                    return false;
                }

                // add subfolder and subfiles rule
                InheritanceFlags inheritFlags = InheritanceFlags.ObjectInherit;

                inheritFlags = inheritFlags | InheritanceFlags.ContainerInherit;
                
                // This rule is inherit-only with object and container inheritance, so it reaches
                // child files and subfolders but not the folder itself; Add keeps the first rule
                // beside it.
                rule = new FileSystemAccessRule(SecurityIdentifierWinAccount,
                                                                        fsRights,
                                                                        inheritFlags,
                                                                        PropagationFlags.InheritOnly,
                                                                        AccessControlType.Allow);
                
                modified = false;  
                
                dirSecurity.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
                if (modified == false)
                {
                    return false;
                }         
       
                // The ACL is written once, and only after both edits reported a change.
                dirInfo.SetAccessControl(dirSecurity);

                // set file rights
                string[] fileNames = Directory.GetFiles(folderName, "*.*", System.IO.SearchOption.AllDirectories);
                // The list includes files in every subfolder; a failing file ends the walk with
                // false, leaving the files before it already changed.
                foreach (string filePath in fileNames)
                {
                    if (AddFileSecurity(filePath, windowsAccount, fsRights, controlType) == false)
                    {
                        return false;
                    }
                }

                return true;

            }
            catch (Exception)
            {
                // This covers malformed SID strings, denied access and I/O errors alike.
                return false;
            }
        }

        public static void AddNTFSRightsToFile(String fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool bresult;
                // try with "Users" group SID
                bresult = AddFileSecurity(fileName, "S-1-5-32-545", FileSystemRights.FullControl, AccessControlType.Allow);
                if (bresult == false)
                {
                    // if it failed with "Users" group SID - try with groups names
                    foreach (string accname in AccountNames)
                    {
                        AddFileSecurity(fileName, accname, FileSystemRights.FullControl, AccessControlType.Allow);
                    }
                }
            }
        }

        private static bool AddFileSecurity(string fileName, string winAccount, FileSystemRights accRights, AccessControlType ctrlType)
        {
            bool bSuccess = false;
            try
            {
                // Use SIDs insted of Account Names
                SecurityIdentifier SecurityIdentifierWinAccount = new SecurityIdentifier(winAccount);

                // Opening for read and write fails on a locked or read-only file, which gives
                // false before any ACL change.
                using (FileStream fStream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite))
                {                    
                    FileSecurity fileACL = fStream.GetAccessControl();
                    FileSystemAccessRule accRule = new FileSystemAccessRule(SecurityIdentifierWinAccount,
                                                    accRights, ctrlType);
                    // AddAccessRule merges the rule with a matching rule for the SID rather than
                    // replacing it; the ACL is then written by path while the stream stays open.
                    fileACL.AddAccessRule(accRule);
                    File.SetAccessControl(fileName, fileACL);
                    bSuccess = true;
                }
            }
            catch (Exception)
            {
            }
            return bSuccess;
        }
    }
}
