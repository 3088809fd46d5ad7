namespace Sytavio.SidekickSetupSupport {
    using System;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Collections;


    /// <summary>
    /// Provides implementation of <see cref="T:System.Security.ObjectSecurity()"/> to deal with Files/Folders ACLS
    /// </summary>
    public class FolderObjectSecurity {

        /// <summary> Allows the operation to specify inheritance for a directory. """/>
        public enum AceFlags : uint {
            NonInheritAce = 0x0,
            ObjectInheritAce = 0x1,
            ContainerInheritAce = 0x2,
            NoPropagateInheritAce = 0x4,
            InheritOnlyAce = 0x8,
            InheritedAce = 0x10,
            XXX = 0xB
        };

        /// <summary> The types of ACE that are defined. """/>
        public enum AceType : uint {
            AccessAllowed = 0,
            AccessDenied = 1,
            Audit = 2
        };

        /// <summary> Defines the allowed rights of each user """/>
        public enum Mask : uint {
            FileReadData = 0x0001,
            FileWriteData = 0x0002,
            FileAppendData = 0x0004,
            FileReadEA = 0x0008,
            FileWriteEA = 0x0010,
            FileExecute = 0x0020,
            FileDeleteChild = 0x0040,
            FileReadAttributes = 0x0080,
            FileWriteAttributes = 0x0100,
            Delete = 0x00010000,
            ReadControl = 0x00020000,
            WriteDac = 0x00040000,
            WriteOwner = 0x00080000,
            Synchronize = 0x00100000,
            AccessSystemSecurity = 0x1000000,
            MaximumAllowed = 0x02000000,
            GenericAll = 0x10000000,
            GenericExecute = 0x20000000,
            GenericWrite = 0x40000000,
            GenericRead = 0x80000000
        };

        private ManagementPath path;
        private ManagementObject obj;
        private ManagementBaseObject Descriptor;
        private ManagementBaseObject[] dacl;
        private bool _displayErrors = false;
        private StreamWriter _errorStream = null;

        /// <summary>
        /// Default constructor for FolderObjectSecurity
        /// </summary>
        public FolderObjectSecurity() {
        }

        /// <summary>
        /// Initilizes a new instance of the<see cref="FolderObjectSecurity"/> class that retrieve the folder's
        /// DACL who's path is represented by folderObject.
        /// </summary>
        /// <param name="folderObject">Folder Path</param>
        /// <exception cref="ArgumentException"> if path is not provided</exception>
        /// <exception cref="ManagementException"> if a general WMI Error has occured</exception>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public FolderObjectSecurity(string FolderObject) {
            // The folder path is spliced into the WMI object path between single quotes, so a path
            // containing a quote or unescaped backslashes yields an object path that does not
            // resolve to the folder.
            path = new ManagementPath();
            path.Server = ".";
            path.NamespacePath = @"root\cimv2";
            path.RelativePath = @"Win32_LogicalFileSecuritySetting.Path='" + FolderObject + "'";
            // Nothing is fetched here; GetObjectDacl must run before any read or write, because
            // Descriptor and dacl stay null until it succeeds.
            obj = new ManagementObject(path);
        }



        public bool DisplayErrors {
            get { return _displayErrors; }
            set { _displayErrors = value; }
        }

        public StreamWriter ErrorStream {
            get { return _errorStream; }
            set { _errorStream = value; }
        }


        /// <summary>
        /// Errors are reported, not rethrown, so callers learn of failure only through a false
        /// return, -1, or an empty string.
        /// </summary>
        private void ManageException(System.Exception except, string methodName) {
            if (_displayErrors) {
                // ServiceNotification shows the box even when no interactive desktop owns the
                // process.
                MessageBox.Show(except.Message + "\n\n" + except.ToString(), " Error - " + methodName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
            if (_errorStream != null) {
                _errorStream.WriteLine(except.Message + "\n" + except.ToString(), (" Error - " + methodName));
            }
        }


        /// <summary>
        /// This method invokes the WMI SetSecurityDescriptor method to assign new security settings 
        /// to the instance represented by this ManagementObject. 
        /// A parameter array is represented by a single instance of the ManagementBaseObject class.
        /// The Descriptor property of the ManagementBaseObject parameter must be filled in with the DACL to be written.
        /// </summary>
        /// <param name="Dacl">instance of ManagementBaseObject that is filled in with the DACL to be written</param>
        /// <returns>true if successful, otherwise false</returns>
        /// <exception cref="ArgumentNullException"> if dacl is passed as a null value</exception>
        /// <exception cref="ManagementException"> if a general WMI Error has occured</exception>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public bool WriteSecurityDescriptor(ManagementBaseObject[] Dacl) {
            try {

                ManagementBaseObject inParams = obj.GetMethodParameters("SetSecurityDescriptor");
                // Descriptor is the object read by GetObjectDacl; its Dacl is replaced in place,
                // so the written descriptor keeps the owner and other fields that were read.
                Descriptor.Properties["Dacl"].Value = Dacl;
                inParams["Descriptor"] = Descriptor;

                ManagementBaseObject outParams = obj.InvokeMethod("SetSecurityDescriptor", inParams, null);
                // Win32 status codes come back in ReturnValue; only zero counts as success, any
                // other value returns false without detail.
                uint rc = Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                if (rc == 0) {
                    return true;
                } else {
                    return false;
                }

            } catch (System.Exception e) {
                ManageException(e, "WriteSecurityDescriptor");

                return false;
            }
        }


        /// <summary>
        /// This method adds an ACE to an existing DACL.
        /// </summary>
        /// <param name="SID">instance of Security Identifier for a trustee</param>
        /// <param name="mask">instance of <see cref="Enum.Mask()"/> structure used to Specify the access mask to use</param>
        /// <returns>true if successful, otherwise false</returns>
        /// <exception cref="ArgumentNullException"> if dacl is passed as a null value</exception>
        /// <exception cref="ManagementException"> if a general WMI Error has occured</exception>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public bool AddACEToDacl(byte[] SID, Enum mask) {

            try {
                ArrayList ACL = new ArrayList();
                // Throws inside the try if GetObjectDacl has not filled dacl, which ends in a
                // reported error and false.
                foreach (ManagementBaseObject baseObject in dacl) {
                    ACL.Add(baseObject);
                }

                // The array is one slot longer than the current DACL so the new ACE goes last,
                // e.g. 3 existing entries give length 4 and the ACE lands at index 3.
                System.Array newAce = Array.CreateInstance(typeof(ManagementBaseObject), ACL.Count + 1);
                ACL.CopyTo(newAce);

                ManagementBaseObject Trustee = null;
                ManagementBaseObject ACE = null;

                //Trustee class with SID type object
                Trustee = new ManagementClass("Win32_Trustee");
                Trustee.Properties["SID"].Value = SID;

                //ACE with Trustee type object
                ACE = new ManagementClass("Win32_ACE");
                // The boxed enum value is stored as given; the mask must be a Mask value or a
                // combination of Mask flags.
                ACE.Properties["AccessMask"].Value = mask; //input variable
                // This sets flags 0x1 and 0x2, which add up to 0x3.
                ACE.Properties["AceFlags"].Value = AceFlags.ObjectInheritAce | AceFlags.ContainerInheritAce;
                ACE.Properties["AceType"].Value = AceType.AccessAllowed;
                ACE.Properties["Trustee"].Value = Trustee;

                //Add the new object to the ACL
                newAce.SetValue(ACE, newAce.Length - 1);

                //Write the DACL newly modified object back to the Descriptor associated with the 
                //instance obj.
                return WriteSecurityDescriptor((ManagementBaseObject[])newAce);

            } catch (System.Exception e) {
                ManageException(e, "AddACEToDacl");
            }
            return false;

        }

        /// <summary>
        /// This method modifies an ACE by specifing an index from DACL and the Access Mask
        /// </summary>
        /// <param name="ACEIndex">index represntating the ACE to modify</param>
        /// <param name="mask">instance of <see cref="Enum.Mask()"/> structure used to Specify the access mask to use</param>
        /// <returns>true if successful, otherwise false</returns>
        /// <exception cref="ManagementException"> if a general WMI Error has occured</exception>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public bool ModifyAce(int ACEIndex, Mask mask) {
            try {
                ManagementBaseObject ace = (ManagementBaseObject)dacl[ACEIndex];
                // The entry is rewritten only when its current mask differs from the requested
                // one; otherwise nothing is written and false is returned.
                if (Convert.ToUInt32(ace.Properties["AccessMask"].Value) != (uint)mask) {
                    ace.Properties["AccessMask"].Value = mask;
                    ace.Properties["AceFlags"].Value = AceFlags.ObjectInheritAce | AceFlags.ContainerInheritAce;
                    ace.Properties["AceType"].Value = AceType.AccessAllowed;

                    dacl.SetValue(ace, ACEIndex);

                    // The whole DACL array, including the changed entry, is sent back through
                    // WriteSecurityDescriptor.
                    return WriteSecurityDescriptor(dacl);
                }

            } catch (System.Exception e) {
                ManageException(e, "ModifyAce");
            }
            return false;
        }
        /// <summary>
        /// This method retrieves the Ace that will be modified
        /// </summary>
        /// <returns>integer representing the ACE index that will be modified</returns>
        /// <exception cref="ManagementException"> if a general WMI Error has occured</exception>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public int GetAce() {
            try {
                for (int i = 0; i < dacl.Length; i++) {
                    ManagementBaseObject ace = (ManagementBaseObject)dacl[i];
                    ManagementBaseObject trusteeObject = (ManagementBaseObject)ace["Trustee"];

                    // Entries whose trustee lacks Domain or SIDString read as empty strings and
                    // do not match.
                    String domain = Convert.ToString(trusteeObject.Properties["Domain"].Value);
                    String sidString = Convert.ToString(trusteeObject.Properties["SIDString"].Value);

                    // The match needs both the NT AUTHORITY domain and SID S-1-5-20, compared
                    // without regard to case.
                    if ((String.Compare("NT AUTHORITY", domain, true) == 0) && (String.Compare("S-1-5-20", sidString, true) == 0)) {
                        return i;
                    }
                }

            } catch (System.Exception e) {
                ManageException(e, "GetAce");
            }
            // -1 means no match or an error; pass it to ModifyAce only after checking it.
            return -1;
        }

        /// <summary>
        /// Retrieves the <paramref name="ManagementBaseObject"/> using the invoke method GetSecurityDescriptor which passes
        /// <paramref name="null"/> as 
        /// the ManagementObject parameters (using null causes the invoke to execute synchronously). 
        /// The <paramref name="Descriptor"/> property of this ManagementBaseObject is filled in with the path’s security settings,
        /// which includes the <paramref name="dacl"/>
        /// </summary>
        /// <exception cref="ManagementException"> if a general WMI Error has occured</exception>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public void GetObjectDacl() {
            try {

                ManagementBaseObject outParams = obj.InvokeMethod("GetSecurityDescriptor", null, null);

                // A direct unboxing cast, so ReturnValue must be a uint exactly; unlike the write
                // path, no conversion is done.
                uint rc = (uint)outParams.Properties["ReturnValue"].Value;
                if (rc == 0) {
                    // On a nonzero code Descriptor and dacl keep their earlier values, which may
                    // be null.
                    Descriptor = (ManagementBaseObject)outParams.Properties["Descriptor"].Value;
                    dacl = (ManagementBaseObject[])Descriptor.Properties["Dacl"].Value;
                }

            } catch (System.Exception e) {
                ManageException(e, "GetObjectDacl");
            }

        }

        /// <summary>
        /// Retrieves the <paramref name="NETWORK SERVICE"/> full path from Registry
        /// </summary>
        /// <exception cref="SystemException"> if a general error has occured</exception>
        public String GetNetworkServicePath() {
            String NetworkServicePath = String.Empty;
            try {
                // The key is opened for writing even though it is only read, so this needs write
                // rights under HKLM.
                RegistryKey SubKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList\S-1-5-20", true);

                // A missing key leaves SubKey null; the exception is reported and an empty string
                // is returned.
                NetworkServicePath = (String)SubKey.GetValue("ProfileImagePath");

            } catch (System.Exception e) {
                ManageException(e, "GetNetworkServiceFolderPath");
            }
            return NetworkServicePath;
        }
    }
}
