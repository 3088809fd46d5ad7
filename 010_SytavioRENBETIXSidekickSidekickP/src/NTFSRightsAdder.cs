/*
 * Grants full-control access rules on a folder or a file to Windows accounts given as SID strings.
 * Each public method first tries one SID and, only when that attempt reports failure, retries with
 * every SID in AccountNames, ignoring the results of those retries. The folder path sets a
 * non-inheriting rule and an inheritable rule on the directory, then runs the file helper on every
 * file at any depth beneath it. The helpers catch every exception and return false instead, so
 * callers of the public methods get no result and no exception.
 */
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	class NTFSRightsAdder
	{
		/// <summary>
		/// SIDs tried in this order during the fallback pass; the first entry is the same SID used
		/// for the initial attempt, so on fallback it is tried a second time.
		/// </summary>
		private static string[] AccountNames = new string[] { "S-1-5-32-545",  
												      		  "S-1-5-32-547",  
												      		  "S-1-5-32-544"   
												      		};						
				
		public static void AddNTFSRightsToFolder(string folderName)
		{
            if (!Directory.Exists(folderName))
            {
                return;
            }

			bool bSuccess = AddDirectorySecurity(folderName, "S-1-5-32-545", FileSystemRights.FullControl, AccessControlType.Allow);

			if (!bSuccess)
			{
				foreach(string accountName in NTFSRightsAdder.AccountNames)
				{
                    AddDirectorySecurity(folderName, accountName, FileSystemRights.FullControl, AccessControlType.Allow);
	            }
			}
            return;
		}

        /// <summary>
        /// Returns true only when both directory rule changes succeed, the ACL is written and every
        /// file below the folder accepts its rule. It stops at the first file that fails, leaving
        /// earlier files changed: with three files where the second fails, the folder ACL and the
        /// first file are updated and false is returned.
        /// </summary>
        private static bool AddDirectorySecurity(string folderName, string windowsAccount, FileSystemRights fsRights, AccessControlType controlType)
        {
            try
            {
                if (!Directory.Exists(folderName))
                {
                    return false;
                }

                // Add the FileSystemAccessRule to the security settings.
                SecurityIdentifier account = new SecurityIdentifier(windowsAccount);

                FileSystemAccessRule accessRule = new FileSystemAccessRule(account,
                                                                           fsRights,
                                                                           InheritanceFlags.None,
                                                                           PropagationFlags.NoPropagateInherit,
                                                                           AccessControlType.Allow);

                DirectoryInfo dInfo = new DirectoryInfo(folderName);
                DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.Access);

                //Change the Access Mask for folder
                bool result = false;
                // Set replaces any existing Allow rules for this SID with this non-inheriting
                // rule, so the folder itself gets the requested rights.
                dSecurity.ModifyAccessRule(AccessControlModification.Set, accessRule, out result);
                if (!result)
                {
                    return false;
                }

                //Add Access Control Entry specifically for this folder and its subfolders
                InheritanceFlags flags = InheritanceFlags.ObjectInherit;
                // ContainerInherit with ObjectInherit plus InheritOnly makes the second rule apply
                // only to child folders and files, not to the folder itself, which the first rule
                // already covers.
                flags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                accessRule = new FileSystemAccessRule(account,
                                                      fsRights,
                                                      flags,
                                                      PropagationFlags.InheritOnly,
                                                      AccessControlType.Allow);

                result = false;
                dSecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out result);
                if (!result)
                {
                    return false;
                }

                //Set the security on the folder
                dInfo.SetAccessControl(dSecurity);


                //Recurse in this folder and assign rights to all subfolders and files in this folder
                string[] folders = Directory.GetFiles(folderName, "*.*", SearchOption.AllDirectories);

                // The array holds files only, from every subdirectory; subfolders get their rights
                // from the inheritable rule written above.
                foreach (string file in folders)
                {
                    if (!AddFileSecurity(file, windowsAccount, fsRights, controlType))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
            }

            // Reached only when an exception was swallowed, for example from an invalid SID string
            // or denied access.
            return false;
        }

        public static void AddNTFSRightsToFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }

            bool bSuccess = AddFileSecurity(fileName, "S-1-5-32-545", FileSystemRights.FullControl, AccessControlType.Allow);

            if (!bSuccess)
            {
                foreach (string accountName in NTFSRightsAdder.AccountNames)
                {
                    AddFileSecurity(fileName, accountName, FileSystemRights.FullControl, AccessControlType.Allow);
                }
            }
            return;
        }

        private static bool AddFileSecurity(string fileName, string winAccount, FileSystemRights accRights, AccessControlType ctrlType)
        {
            bool result = false;
            try
            {
                SecurityIdentifier account = new SecurityIdentifier(winAccount);
                // Opening for ReadWrite needs the file to exist and be writable; a locked or
                // read-only file throws here and the method returns false.
                using (FileStream fStream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite))
                {
                    FileSecurity fSecurity = fStream.GetAccessControl();
                    FileSystemAccessRule accessRule
                       = new FileSystemAccessRule(account, accRights, ctrlType);
                    // AddAccessRule merges with an existing Allow rule for the same SID instead of
                    // replacing it; the changed descriptor is then written back by path while the
                    // stream is still open.
                    fSecurity.AddAccessRule(accessRule);
                    File.SetAccessControl(fileName, fSecurity);
                    result = true;
                }
            }
            catch
            {
            }
            return result;
        }
    }
}
