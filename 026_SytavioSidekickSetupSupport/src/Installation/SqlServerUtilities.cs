/*
 * Detects SQL Server and LocalDB through SqlWmiQuery and prepares a found instance for SidekickPC.
 * Each public method passes a fixed flag array to Execute, which parses the flags and can clean
 * leftover registry entries and restart Windows or give NETWORK SERVICE full control of a folder.
 * It logs each service's properties, adds the local system account to the sysadmin role on the
 * first available Express instance and restarts that service, then shares, starts and grants the
 * same role on a LocalDB instance. Execute returns 0 when nothing is installed, 1 when installed
 * and 2 after ordering a restart; the public methods treat 1 and 2 as installed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.AccessControl;

namespace Sytavio.SidekickSetupSupport.Installation
{
    static class SqlServerUtilities
    {
        /// <summary>
        /// Returns true only when Execute returns 0. -NOINTERACTION keeps Execute from waiting on
        /// the console, and -CLEANDIRTYREGISTRY and -NETWORKSERVICEDETECT act only when no SQL
        /// Server is detected.
        /// </summary>
        public static bool NeedToInstall(bool sql2005Support)
        {
            string[] args = new string[] { "-DETECTONLY", "-CLEANDIRTYREGISTRY", "-NETWORKSERVICEDETECT", "-NOINTERACTION" };
            // The extra flag sets IsSql2005Supported on the query object before detection runs.
            if (sql2005Support)
                args = new string[] { "-DETECTONLY", "-CLEANDIRTYREGISTRY", "-NETWORKSERVICEDETECT", "-NOINTERACTION", "-SQL2005EXPSUPPORT" };

            var ret = Execute(args);
            return ret != 1 && ret != 2;
        }

        /// <summary>
        /// Without -NOINTERACTION, NoInteraction stays true and Execute waits for console input
        /// before returning 0 or 1.
        /// </summary>
        public static void DetectSqlInstallation()
        {
            int returnValue = SqlServerUtilities.Execute(new string[] { "-DETECTONLY" });
            if (returnValue != 1 && returnValue != 2)
                throw new InstallationException("SQLServer not installed correctly");
        }

        /// <summary>
        /// When SQL Server is not detected, this also grants NETWORK SERVICE full control of the
        /// folder returned by GetNetworkServicePath.
        /// </summary>
        public static void DetectNetworkService()
        {
            int returnValue = SqlServerUtilities.Execute(new string[] { "-DETECTONLY", "-NETWORKSERVICEDETECT" });
            if (returnValue != 1 && returnValue != 2)
                throw new InstallationException("SQLServer not installed correctly");
        }
      

        public static void DetectSqlWithoutInteraction()
        {
            int returnValue = SqlServerUtilities.Execute(new string[] { "-DETECTONLY", "-NOINTERACTION" });
            if (returnValue != 1 && returnValue != 2)
                throw new InstallationException("SQLServer not installed correctly");
        }

        /// <summary>
        /// -WIN64DETECT or -VISTADETECT return 1 or 0 at once, and a successful registry cleanup
        /// returns 2. No SQL Server and no LocalDB returns 0; otherwise instance setup runs and 1
        /// is returned. Exceptions from service control or the role query propagate to the caller.
        /// </summary>
        private static int Execute(string[] args)
        {
            SqlWmiQuery sqlWmi = new SqlWmiQuery();

            StreamWriter sw = null;

            int indexSqlServerEdition = -1;
            int indexSqlServer = -1;
            // Position of the current service in the list from getSQLServerList; it advances for
            // every service, even those whose properties fail, so it stays a valid index into that
            // list.
            int InstanceID = 0;

            bool DetectOnly = false;
            bool DetectWin64 = false;
            bool DetectVista = false;
            bool ShowErrors = false;
            bool LogErrors = false;
            bool CleanDirtyRegistry = false;
            // Starts true and is cleared by -NOINTERACTION; while true, each return of 0 or of
            // retVal first logs a prompt and blocks on Console.Read.
            bool NoInteraction = true;
            bool NetworkServiceDetect = false;
            bool Sql2005Support = false;
            bool result = false;
            string[] localDBInstanceNames;
            int retVal = 0;
            
            // Flags match case-insensitively; unknown arguments are ignored, and a flag given
            // twice has the same effect as once.
            foreach (string arg in args)
            {
                if (string.Compare(arg, "-DETECTONLY", true) == 0)
                    DetectOnly = true;
                else if (string.Compare(arg, "-WIN64DETECT", true) == 0)
                    DetectWin64 = true;
                else if (string.Compare(arg, "-VISTADETECT", true) == 0)
                    DetectVista = true;
                else if (string.Compare(arg, "-SHOWERRORS", true) == 0)
                    ShowErrors = true;
                else if (string.Compare(arg, "-LOGERRORS", true) == 0)
                    LogErrors = true;
                else if (string.Compare(arg, "-CLEANDIRTYREGISTRY", true) == 0)
                    CleanDirtyRegistry = true;
                else if (string.Compare(arg, "-NOINTERACTION", true) == 0)
                    NoInteraction = false;
                else if (string.Compare(arg, "-NETWORKSERVICEDETECT", true) == 0)
                    NetworkServiceDetect = true;
                else if (string.Compare(arg, "-SQL2005EXPSUPPORT", true) == 0)
                    Sql2005Support = true;
            }
            // These two checks return before any SQL query or log file; if both flags are present
            // only -WIN64DETECT is answered.
            if (DetectWin64)
            {
                NativeSystemInfo.Platform intPlatform;

                intPlatform = NativeSystemInfo.GetPlatform();
                
                if (intPlatform == NativeSystemInfo.Platform.X64) {

                    return 1;
                
                }
                else
                {
                    return 0;
                }
            }

            if (DetectVista)
            {
                // Major version 6 and above counts, so Vista and every later Windows return 1; XP
                // and Server 2003 have major version 5 and return 0.
                bool isVista = (Environment.OSVersion.Version.Major > 5);
                if (isVista)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            if (Sql2005Support)
                sqlWmi.IsSql2005Supported = true;
            
            sqlWmi.DisplayErrors = ShowErrors;

            // File.CreateText overwrites any earlier log, so each run keeps only its own errors.
            if (LogErrors)
            {
                if (!Directory.Exists(@"C:\Sytavio"))
                {
                    Directory.CreateDirectory(@"C:\Sytavio");
                }

                if (!Directory.Exists(@"C:\Sytavio\SidekickPC"))
                {
                    Directory.CreateDirectory(@"C:\Sytavio\SidekickPC");
                }

                sw = File.CreateText(@"C:\Sytavio\SidekickPC\SQL Detection Errors.log");
                sqlWmi.ErrorStream = sw;
            }


            LogWriteLine("checkIfSQLServerInstalled(): ");
            bool isSQLInstalled = sqlWmi.checkIfSQLServerInstalled();
            LogWriteLine("isSQLInstalled: {0}", isSQLInstalled);
            if (DetectOnly)
            {
                retVal = (isSQLInstalled ? 1 : 0);

                if (!isSQLInstalled)
                {
                    // Cleanup runs only when detection failed but registry entries remain. If the
                    // cleanup reports success, the user is warned, a restart is requested through
                    // shutdown /r, and 2 is returned without checking LocalDB.
                    if (CleanDirtyRegistry)
                    {
                        if (sqlWmi.checkIfSQLServerRegistryEntriesPresent())
                        {
                            if (!Directory.Exists(@"C:\Sytavio"))
                            {
                                Directory.CreateDirectory(@"C:\Sytavio");
                            }

                            if (!Directory.Exists(@"C:\Sytavio\SidekickPC"))
                            {
                                Directory.CreateDirectory(@"C:\Sytavio\SidekickPC");
                            }

                            if (sqlWmi.cleanSQLServerRegistryEntries(@"C:\Sytavio\SidekickPC\CleanSQLServerRegistryLog.txt"))
                            {
                                MessageBox.Show("The SQL Server Detection Utility has found unexpected entries in the windows registry.\nThese entries have been removed from the registry.\nYour PC should now restart before continuing the installation.", "WMI SQL Detection", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                System.Diagnostics.Process.Start("ShutDown", "/r");
                                return 2;
                            }                            
                        }
                    }

                    if (NetworkServiceDetect)
                    {

                        // This instance is used only to obtain the folder path; the second
                        // instance, f, is bound to that folder and does the ACL work.
                        FolderObjectSecurity folderSecurity = new FolderObjectSecurity();


                        // These bytes are passed to AddACEToDacl as the account to add.
                        Byte[] networkService = new Byte[12] { 1, 1, 0, 0, 0, 0, 0, 5, 20, 0, 0, 0 };
                        string folder = folderSecurity.GetNetworkServicePath();
                        FolderObjectSecurity f = new FolderObjectSecurity(folder);
                        
                        // The folder's DACL is loaded before GetAce searches it for the account.
                        f.GetObjectDacl();
                        int AceID = f.GetAce();
                        
                        if (AceID == -1)// account not found
                        {
                            f.AddACEToDacl(networkService, FolderObjectSecurity.Mask.GenericAll);

                            LogWriteLine("NETWORK SERVICE account created in {0} folder", folder);
                        }
                        else
                        {

                            // A false result is logged as the account already having full control.
                            bool isModified = f.ModifyAce(AceID, FolderObjectSecurity.Mask.GenericAll);
                            if (!isModified)//No modification made
                            {
                                LogWriteLine("{0} folder : NETWORK SERVICE account already exists and it has full control permission.", folder);
                            }
                            else
                            {
                                LogWriteLine("{0} folder : NETWORK SERVICE account permission modified ", folder);
                            }
                            LogWriteLine("");
                        }
                    }
                }

                // ErrorStream is detached and the file closed here, before the LocalDB and service
                // queries. sw is not set to null, so later blocks may close it again, which
                // StreamWriter allows.
                if (sw != null)
                {
                    sqlWmi.ErrorStream = null;
                    sw.Close();
                }
            }



            // Any LocalDB instance counts as an installation, so a machine with no SQL Server
            // service but one LocalDB instance continues past the check below.
            LogWriteLine("Detecting localDB instances. . .");
            localDBInstanceNames = sqlWmi.getLocalDBInstances();
            if (localDBInstanceNames != null && localDBInstanceNames.Length > 0)
            {
                LogWriteLine("localDB instances Installed");
                isSQLInstalled = true;
            }
            if (!isSQLInstalled)
            {
                if (sw != null)
                {
                    sqlWmi.ErrorStream = null;
                    sw.Close();
                }

                LogWriteLine("SQL Server 2008 (or later) not installed.");
                LogWriteLine("");

                if (NoInteraction)
                {
                    LogWriteLine("Hit Enter to continue.");
                    Console.Read();
                }
                return 0;
            }



            // May be null; the loop is then skipped, and the case where this list and the LocalDB
            // list are both null is handled after the loops.
            List<string> SqlServerServices = sqlWmi.getSQLServerList();

            if (SqlServerServices != null && SqlServerServices.Count > 0)
            {
                foreach (string SqlServerService in SqlServerServices)
                {
                    LogWriteLine("");
                    LogWriteLine("SERVICE NAME: {0}", SqlServerService);

                    List<string> serviceProperties = sqlWmi.getSQLServerInstancePropertiesList(SqlServerService);

                    if (serviceProperties != null && serviceProperties.Count > 0)
                    {
                        foreach (string property in serviceProperties)
                        {
                            string propertyValue = sqlWmi.getSQLServerInstanceProperty(SqlServerService, property);
                            if (propertyValue != null)
                                LogWriteLine("   {0}: {1}", property, propertyValue);
                        }


                        result = sqlWmi.checkIfServiceAvailable(SqlServerService);
                        bool resultEdition = sqlWmi.checkIfExpressEdition(SqlServerService);
                        // Two picks are kept: the first available Express service and the first
                        // available service of any edition. For services [A available, not
                        // Express; B available, Express], indexSqlServer is 0 and
                        // indexSqlServerEdition is 1.
                        if (indexSqlServerEdition < 0)
                        {
                            if (result == true)
                            {
                                if (resultEdition == true)
                                    indexSqlServerEdition = InstanceID;
                            }
                        }
                        if (indexSqlServer < 0)
                        {
                            if (result == true)
                                indexSqlServer = InstanceID;
                        }

                        if (result == true)
                        {
                            LogWriteLine("Service: {0} really available.", SqlServerService);
                        }
                        else
                        {
                            LogWriteLine("Service: {0} not available.", SqlServerService);
                        }
                    }
                    else
                    {
                        LogWriteLine("Error detecting the list of properties for service: {0}.", SqlServerService);
                    }

                    InstanceID++;
                }
            }

            if (localDBInstanceNames != null)
            {
                LogWriteLine("LocalDB Instances: ");
                foreach (var instanceName in localDBInstanceNames)
                {
                    LogWriteLine(instanceName);
                    // The SqlLocalDB "i" command prints details of the named instance; its output
                    // is logged.
                    var result2 = sqlWmi.RunSqlLocalDbUtility(string.Format(@"i ""{0}""", instanceName));
                    LogWriteLine(result2);
                }
            }
            // Reached only when detection reported SQL Server but both lists came back null.
            if (SqlServerServices == null && localDBInstanceNames == null)
            {
                if (sw != null)
                {
                    sqlWmi.ErrorStream = null;
                    sw.Close();
                }

                LogWriteLine("SQL Server 2008 R2 (or later) not installed.");
                LogWriteLine("");

                if (NoInteraction)
                {
                    LogWriteLine("Hit Enter to continue.");
                    Console.Read();
                }
                return 0;
            }

            LogWriteLine("SQL Server is installed");
            retVal = 1;

            // Role and restart work happens only for the Express pick; a non-Express instance is
            // only logged.
            if (indexSqlServerEdition >= 0)
            {
                LogWriteLine("The following instance of SQL Server  has been selected: " + SqlServerServices[indexSqlServerEdition]);
                string instanceName;

                // Named-instance services are called MSSQL$ plus the instance name, and the
                // six-character prefix is removed, so "MSSQL$SQLEXPRESS" gives "SQLEXPRESS". Other
                // service names are used unchanged.
                if (SqlServerServices[indexSqlServerEdition].StartsWith("MSSQL$"))
                {
                    instanceName = SqlServerServices[indexSqlServerEdition].Substring(6, SqlServerServices[indexSqlServerEdition].Length - 6);
                }
                else
                {
                    instanceName = SqlServerServices[indexSqlServerEdition];
                }
                // The sysadmin grant runs before the restart below, and a failed connection or
                // query ends Execute with an exception.
                AddRoleMember("(local)", instanceName);

                try
                {
                    ServiceController sc = new ServiceController(SqlServerServices[indexSqlServerEdition].ToString());

                    // A stopped or stopping service is just started; any other state is stopped
                    // and started again. WaitForStatus has no timeout, so a service that never
                    // reaches the state blocks here.
                    if (sc.Status.Equals(ServiceControllerStatus.Stopped) || sc.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        LogWriteLine(System.DateTime.Now.ToString() + " - Starting SQL Server...");

                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running);

                    }
                    else
                    {
                        LogWriteLine(System.DateTime.Now.ToString() + " - Stopping SQL Server...");

                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);

                        LogWriteLine(System.DateTime.Now.ToString() + " - Starting SQL Server...");

                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                    }

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else if (indexSqlServer < 0)
            {
                LogWriteLine("SQL Server Express Edition not found.");
            }
            else
                LogWriteLine("No instance of SQL Server is really available.");

            // The first instance name is only logged; the share command always uses MSSQLLocalDB,
            // sharing it as Sidekick, which is then started and reached as .\Sidekick.
            if (localDBInstanceNames != null && localDBInstanceNames.Length > 0)
            {
                LogWriteLine("SQL Server LocalDB has been selected: " + localDBInstanceNames[0]);

                var result2 = sqlWmi.RunSqlLocalDbUtility("share \"MSSQLLocalDB\" \"Sidekick\"");
                LogWriteLine(result2);

                result2 = sqlWmi.RunSqlLocalDbUtility(string.Format(@"start ""{0}""", @".\Sidekick"));
                LogWriteLine(result2);

                // For LocalDB the data source becomes (localDB)\.\Sidekick, the form used to reach
                // a shared instance.
                AddRoleMember("(localDB)", @".\Sidekick");
            }
            else
                LogWriteLine("No localDB instance of SQL Server is really available.");


            if (sw != null)
            {
                sqlWmi.ErrorStream = null;
                sw.Close();
            }

            LogWriteLine("");

            if (NoInteraction)
            {
                LogWriteLine("Hit Enter to continue.");
                Console.Read();
            }
            return retVal;
        }

        /// <summary>
        /// Makes the local system account a sysadmin on server\InstanceName using Windows
        /// authentication. The account is found from its well-known SID S-1-5-18 and translated to
        /// its account name. For ("(local)", "SQLEXPRESS") the data source is (local)\SQLEXPRESS.
        /// </summary>
        private static void AddRoleMember(string server, string InstanceName)
        {
	    SecurityIdentifier sid = new SecurityIdentifier("S-1-5-18");
	    NTAccount user = (NTAccount)(sid.Translate(typeof(NTAccount)));
	    string userName = user.Value;

	    LogWriteLine($"Add {userName} login as a member of 'sysadmin' fixed server role...");
	    // sp_addsrvrolemember runs when the login is not already sysadmin or is not exactly one
	    // server principal; otherwise nothing changes, so the call can be repeated.
	    string query = @"IF (IS_SRVROLEMEMBER('sysadmin', @login) != 1 or
                     (SELECT count(*) FROM sys.server_principals WHERE name = @login) != 1)
                      BEGIN
                      EXEC master..sp_addsrvrolemember @login, N'sysadmin'
                      END";
            SqlConnection con = new SqlConnection(String.Format("Data Source={0}\\{1};Integrated Security=SSPI;", server, InstanceName));
            SqlCommand command = new SqlCommand(query, con);
            // The login name is passed as a parameter rather than placed in the query text.
            command.Parameters.AddWithValue("@login", userName);
            
            LogWriteLine(con.ConnectionString);

            // Open sits outside the try, so a failed connection propagates without reaching the
            // finally block.
            command.Connection.Open();
            command.Connection.ChangeDatabase("master");

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                command.Connection.Close();        

            }
        }

        /// <summary>
        /// Defaults to false, so all LogWriteLine output is dropped until a caller turns this on.
        /// </summary>
        public static bool LogToConsole { get; set; }

        /// <summary>
        /// The text is always treated as a composite format string, even when no arguments are
        /// passed.
        /// </summary>
        internal static void LogWriteLine(string format = "", params object[] pars)
        {
            if (LogToConsole)
                Console.WriteLine(format, pars);
        }


    }
}
