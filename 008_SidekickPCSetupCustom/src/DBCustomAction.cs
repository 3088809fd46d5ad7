/*
 * Installs and removes the database side of a desktop application as a .NET Installer custom
 * action. Install finds a usable SQL Server service or LocalDB instance and extracts schema
 * scripts to a temp folder. It then recreates the database and its SQL login, turns on mixed-mode
 * login when needed, and bulk-loads default rows from text files. Finally it grants folder
 * permissions and writes settings and the connection string into the application's config file.
 * Install records TargetDir and LoginName in the installer state, and Uninstall reads them back to
 * drop the database and login and delete files. Every step writes to a log in the target folder.
 */
namespace SidekickPCSetupCustom
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Configuration.Install;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.ServiceProcess;
    using System.Text;
    using System.Xml;
    using Sytavio.SidekickSetupSupport;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;

    /// <summary>
    /// RunInstaller(true) lets the installer host find this class and call Install, Commit,
    /// Rollback and Uninstall on it. The host also carries the state dictionary from Install over
    /// to Uninstall.
    /// </summary>
    [RunInstaller(true)]
    public class DBCustomAction : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Passed to ConfigurationManager.OpenExeConfiguration, which adds ".config" to the path.
        /// So step 12 edits the .EXE.config copied into the target folder in step 10, since Windows
        /// file names ignore case.
        /// </summary>
        private const string exeFileName = @"SidekickPC.exe";

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose, in the usual designer pattern.
        /// </summary>
        private IContainer components;

        public DBCustomAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Locate SQLEXPRESS instances and check some SQL Server requirements.
        /// Then pick the most appropriate instance to work with.
        /// Return the HKEY portion to be used in managing the Windows Registry for a specific SQL Server instance,
        /// allowing enabling/disabling the mixed authentication mode. Given the specified machine,
        /// there may be multiple SQL Server instances installed with different keys.
        /// 
        /// Premise: SQL Server instances must have this format: Servername\InstanceName
        /// 
        /// The method should detect also SQL Server Locale DB instances. LocalDB is a run-time (redistributable) 
        /// that will coexist with SQL Server Express (as of 2012) or SQL Server Data Tools since it is neither a 
        /// service, nor a separate installed instance. The only requirement is that the user install this package 
        /// again if the user has installed a newer version of SQL Server tools since it will not be updated.
        /// </summary>
        /// <param name="sqlServiceName">The most appropriate SQL service to connect to.</param>
        /// <param name="selectedSqlService">Full service name chosen to be the most appropriate instance to connect to.</param>
        /// <param name="dataPath">The data path of the choosen SQL service.</param>
        /// <returns>Must not return a null or empty string.</returns>
        private string DetectAndCheckSQL(string sqlServiceName, out string selectedSqlService, out string dataPath, out string selectedSqlServiceVersion, StreamWriter logStream)
        {
            // The query object does all the detection work. Error display is switched off below
            // and the setup log is handed over as its error stream, so its messages go to the log.
            SqlWmiQuery query = new SqlWmiQuery();
            String regRoot = null;
            // Three candidate positions in serviceNames, each kept at -1 until found: the first
            // available Express edition, the first available service of any edition, and the first
            // available service whose name equals the requested one.
            int expressEditionSqlposition = -1;
            int runningPosition = -1;
            int selectedSqlPosition = -1;
            int index = 0;

            // Out parameters start as empty strings. dataPath and selectedSqlService are filled
            // only once a service is chosen. selectedSqlServiceVersion ends up holding the version
            // of the last service examined in the loop.
            dataPath = selectedSqlService = selectedSqlServiceVersion = "";

            logStream.WriteLine(DateTime.Now.ToString() + " - Detecting SQL Server installed instances...");
            logStream.WriteLine(DateTime.Now.ToString() + " - Enhanced SQL Server detection procedure.");
            logStream.WriteLine(DateTime.Now.ToString() + " - The expected SQL service is: " + sqlServiceName);

            query.DisplayErrors = false;
            query.ErrorStream = logStream;

            // A false result stops the setup right away with an ApplicationException, before any
            // service is examined.
            bool IsSQLServer2008R2OrLaterInstalled = query.checkIfSQLServerInstalled();
            query.getLocalDBInstances();

            if (!IsSQLServer2008R2OrLaterInstalled)
            {
                throw new ApplicationException("SQL Server 2008 R2 or later is required to install this application." + "\r\nYou can find SQL Server 2008 R2 Express Edition (or later) in the installation CD.");
            }
            else
            {
                logStream.WriteLine(DateTime.Now.ToString() + " - At least one SQL Server 2008 R2 (or later) instance is installed.");
            }

            // A null or empty service list is treated the same as no supported SQL Server at all.
            List<String> serviceNames = query.getSQLServerList();
            if (serviceNames == null || serviceNames.Count == 0)
            {
                throw new ApplicationException("SQL Server 2008 R2 or later is required to install this application." + "\r\nYou can find SQL Server 2008 R2 Express Edition (or later) in the installation CD.");
            }

            if (serviceNames != null || serviceNames.Count > 0)
            {
                foreach (string serviceName in serviceNames)
                {
                    logStream.WriteLine();
                    logStream.WriteLine("SERVICE NAME: {0}", serviceName);
                    // Every property of each service is written to the log. A service that reports
                    // no properties aborts the whole detection with an exception rather than being
                    // skipped.
                    List<String> propList = query.getSQLServerInstancePropertiesList(serviceName);
                    if (propList != null && propList.Count > 0)
                    {
                        foreach (String propName in propList)
                        {
                            String val = query.getSQLServerInstanceProperty(serviceName, propName);
                            if (val != null)
                            {
                                logStream.WriteLine("   {0}: {1}", propName, val);
                            }
                        }//foreach

                        //IsService Available
                        bool isServiceAvailable = query.checkIfServiceAvailable(serviceName);
                        // Availability and edition are asked separately for each service. They
                        // decide which of the three positions this index can fill.
                        bool isServiceExpressEdition = query.checkIfExpressEdition(serviceName);
                        selectedSqlServiceVersion = query.getSQLVersion(serviceName);

                        // Only the first available Express service is kept. A later Express
                        // service never replaces it.
                        if (expressEditionSqlposition < 0)
                        {
                            if (isServiceAvailable)
                            {
                                if (isServiceExpressEdition)
                                {
                                    expressEditionSqlposition = index;
                                }
                            }
                        }

                        // Fallback position: the first service that is available at all, whatever
                        // its edition.
                        if (runningPosition < 0)
                        {
                            if (isServiceAvailable)
                            {
                                runningPosition = index;
                            }
                        }

                        if (isServiceAvailable)
                        {
                            System.Console.WriteLine("Service: {0} really available.", serviceName);

                            // The comparison ignores case, so a requested "MSSQL$SQLEXPRESS"
                            // matches a listed "mssql$sqlexpress". An unavailable service with the
                            // requested name is never selected.
                            if (selectedSqlPosition < 0 && string.Compare(serviceName, sqlServiceName, true) == 0)
                            {
                                selectedSqlPosition = index;
                            }
                        }
                        else
                        {
                            System.Console.WriteLine("Service: {0} not available.", serviceName);
                        }

                    }
                    else
                    {
                        // An empty or null property list for any service ends the detection here,
                        // even when another service could have been used.
                        throw new ApplicationException("Error detecting the list of properties for service: " + serviceName + ".");
                    }
                    // index advances for every service, available or not, so the stored positions
                    // index serviceNames directly.
                    index++;
                }//foreach
            }

            logStream.WriteLine();
            // Priority is requested service, then first Express, then first available. Example:
            // list [MSSQLSERVER stopped, MSSQL$SQLEXPRESS available Express, MSSQL$APP available].
            // Requesting MSSQL$APP selects MSSQL$APP; requesting MSSQL$OTHER selects
            // MSSQL$SQLEXPRESS.
            if (selectedSqlPosition >= 0)
            {
                selectedSqlService = sqlServiceName;
            }
            else if (expressEditionSqlposition >= 0)
            {
                selectedSqlService = serviceNames[expressEditionSqlposition];
            }
            else if (runningPosition >= 0)
            {
                selectedSqlService = serviceNames[runningPosition];
            }

            // When no candidate was found at all, selectedSqlService is still "" and the else
            // branch throws with advice to pick another data source.
            if (!String.IsNullOrEmpty(selectedSqlService))
            {
                // REGROOT is the registry path that Install later uses as the prefix for the
                // LoginMode key. Both properties must be present, or the setup fails.
                regRoot = query.getSQLServerInstanceProperty(selectedSqlService, "REGROOT");
                dataPath = query.getSQLServerInstanceProperty(selectedSqlService, "DATAPATH");
                if (regRoot != null && dataPath != null)
                {
                    logStream.WriteLine(DateTime.Now.ToString() + " - SQL Server 2008 R2 (or later) detected successfully.");
                    logStream.WriteLine(DateTime.Now.ToString() + " - The selected SQL service name is: " + selectedSqlService);
                    logStream.WriteLine(DateTime.Now.ToString() + " - The data path of the selected SQL service name is: " + dataPath);
                }
                else
                {
                    throw new ApplicationException("Cannot find the REGROOT or DATAPATH property for the selected SQL service: " + selectedSqlService + ".");
                }
            }
            else
            {
                throw new ApplicationException("The selected SQL service: " + sqlServiceName + " is not available.\r\nIt is also not possible to automatically select another SQL service.\r\nPlease check that SQL Server is really available.\r\nThen try again the installation and choose the correct Data Source name in the Database Settings dialog box.");
            }

            logStream.WriteLine();

            // Reached only when REGROOT was non-null, so a normal return never yields null.
            return regRoot;
        }

        /// <summary>
        /// Hands the log, the "Database" namespace and the root folder to ResourcePersistor and
        /// runs it. Install later reads Database\Schema\DeleteLogins.sql, Database.sql and
        /// Logins.sql under this root, so this call has to come first.
        /// </summary>
        private void ExtractDatabaseResources(StreamWriter sw, String rootDir)
        {
            ResourcePersistor resP = new ResourcePersistor()
                {
                    LogStream = sw,
                    ResourceNamespaces = new String[] { "Database" },
                    RootDirForPersistence = rootDir
                };

            resP.Execute();
        }

        /// <summary>
        /// Runs the numbered setup steps in order. Any exception outside steps 11 and 12 is logged,
        /// the log is shown in Notepad, and an InstallException is thrown so the host treats the
        /// install as failed. Steps 11 and 12 catch their own errors and only write warnings. The
        /// outer finally always writes END and closes the log.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {

            StreamWriter setuplog = null;
            SqlConnection conn = null;

            base.Install(stateSaver);

            // SourceDir and TargetDir come from the installer context parameters. setup.xml and
            // the shipped config are read from SourceDir, and everything else lands in TargetDir.
            string sourceInstFolder = Context.Parameters["SourceDir"];
            // Fixed folder under the user's temp path that receives the extracted schema scripts
            // read in step 6.
            string dbDataInstFolder = Path.Combine(Path.GetTempPath(), @"SidekickPC");
            string targetInstFolder = Context.Parameters["TargetDir"];

            try
            {
                try
                {
                    // Uninstall reads this key to find the config file and to place its own
                    // removelog.txt.
                    stateSaver.Add("TargetDir", targetInstFolder);

                    // open setup log
                    setuplog = File.CreateText(Path.Combine(targetInstFolder, "setuplog.txt"));
                    setuplog.WriteLine(DateTime.Now.ToString() + " - START");
                    OperatingSystem os = System.Environment.OSVersion;
                    setuplog.WriteLine(DateTime.Now.ToString() + " - OSVersion: " + os.VersionString);
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Extracting db related resources...");
                    // Extraction runs before the parameters are checked, so it happens even when a
                    // later check rejects the install.
                    ExtractDatabaseResources(setuplog, dbDataInstFolder);

                    // 1. Read install parameters

                    setuplog.WriteLine(DateTime.Now.ToString() + " - Custom actions for SidekickPC setup.");
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Reading installation parameters...");

                    // ------------- TargetFolder protections -------------
                    //protection against accidental install in the "Program Files", "ProgramData" (and subfolders)
                    //or "WINDOWS/System32" folders.
                    if (targetInstFolder.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)) ||
                        targetInstFolder.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) ||
                        targetInstFolder.Contains(Environment.GetFolderPath(Environment.SpecialFolder.System)) )
                    {
                        // The check is a substring match on the full folder paths. For example, a
                        // target of "C:\Program Files\App" contains the ProgramFiles path and is
                        // rejected, together with any folder beneath these system folders.
                        throw new ApplicationException("Invalid installation directory. This program cannot be installed in one of these folders:\r\n" +
                                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\r\n" +
                                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\r\n" +
                                Environment.GetFolderPath(Environment.SpecialFolder.System));
                    }

                    // Missing parameters come back as null. The data source is split right away,
                    // so a missing one fails the setup with a NullReferenceException.
                    string paramDataSource = Context.Parameters["datasource"];
                    string paramDatabase = Context.Parameters["database"];
                    string paramUserId = Context.Parameters["userid"];
                    string paramPassword = Context.Parameters["password"];

                    string paramWebServiceUrl = Context.Parameters["webserviceurl"];
                    string paramWebServiceUsername = Context.Parameters["webserviceusername"];
                    string paramWebServicePassword = Context.Parameters["webservicepassword"];
                    string paramLicenseNumber = Context.Parameters["licensenumber"];

                    // Both passwords are logged as asterisks. The other parameters are written as
                    // given.
                    setuplog.WriteLine(string.Format("datasource={0}  database={1} userid={2} password={3} webserviceurl={4} webserviceusername={5} webservicepassword={6} licensenumber={7}",
                        paramDataSource, paramDatabase, paramUserId, "********", paramWebServiceUrl, paramWebServiceUsername, "********", paramLicenseNumber));

                    //Check for LocalDB
                    string[] datasourceParametersArray = paramDataSource.Split('\\');
                    // The data source is split at backslashes. ".\SQLEXPRESS" gives server "." and
                    // instance "SQLEXPRESS". "(localdb)\MSSQLLocalDB" gives server "(localdb)" and
                    // instance "MSSQLLocalDB". A name without a backslash leaves the instance
                    // empty, which selects the default instance.
                    string paramServerName = datasourceParametersArray[0];
                    string paramInstanceName = "";
                    if (datasourceParametersArray.Length > 1)
                    {
                        paramInstanceName = datasourceParametersArray[1];
                    }
                    string selectedSqlService = null;
                    string dataPath = null;
                    string selectedSqlServiceVersion = null;
                    string installationHKEY = string.Empty;
                    // "localDB" holds no regex metacharacters, so this is a case-insensitive
                    // substring test. "(localdb)" and "(LocalDB)" both count.
                    bool isLocalDBinstance = Regex.IsMatch(paramServerName, "localDB", RegexOptions.IgnoreCase);

                    // -------------------------------  LocalDB ------------------
                    if (isLocalDBinstance)
                    {
                        // May replace both names with the matched shared LocalDB instance.
                        // installationHKEY stays empty on this path, so the mixed-mode block and
                        // the service restart below are skipped.
                        DetectLocalDBInstances(setuplog, ref paramServerName, ref paramInstanceName);
                        setuplog.WriteLine("LocalDBInstanceName =" + paramInstanceName);
                    }
                    else
                    {
                        // -------------------------------  SQL SERVER ------------------
                        string sqlServiceName = "";
                        // A named instance maps to the Windows service "MSSQL$" plus its name, for
                        // example ".\SQLEXPRESS" to "MSSQL$SQLEXPRESS". The default instance maps
                        // to "MSSQLSERVER".
                        if (paramInstanceName.Length > 0)
                        {
                          sqlServiceName = "MSSQL$" + paramInstanceName;
                        }
                        else
                        {
                          sqlServiceName = "MSSQLSERVER";
                        }
                        // The selected service may differ from the requested one when the
                        // requested one is unavailable. The code below rebuilds the data source
                        // from the selected service.
                        installationHKEY = this.DetectAndCheckSQL(sqlServiceName, out selectedSqlService, out dataPath, out selectedSqlServiceVersion, setuplog);
                    }

                    // 2. Old installations cleanup
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Cleanup of user settings from previous installations...");
                    string userSettingsDeleteFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // Every SidekickPC* folder under %LOCALAPPDATA%\Sytavio is deleted
                    // recursively, so user settings from earlier versions do not carry over.
                    userSettingsDeleteFolder += @"\Sytavio";
                    if (Directory.Exists(userSettingsDeleteFolder))
                    {
                        string[] dirs = Directory.GetDirectories(userSettingsDeleteFolder, @"SidekickPC*");
                        foreach (string currDir in dirs)
                        {
                            // Deletion is recursive and not guarded. A locked file in one of these
                            // folders aborts the whole setup through the outer catch.
                            Directory.Delete(currDir, true);
                            setuplog.WriteLine(DateTime.Now.ToString() + "  - Folder deleted: " + currDir);
                        }//foreach
                    }
                    else
                    {
                        setuplog.WriteLine(DateTime.Now.ToString() + " - " + userSettingsDeleteFolder + " does not exist.");
                    }//if
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Cleanup End.");


                    // 3. Read installation parameters

                    XmlDocument parametersDoc = new XmlDocument();
                    // setup.xml is read from the source folder, not the target. A missing file
                    // throws and fails the setup.
                    parametersDoc.Load(Path.Combine(sourceInstFolder, "setup.xml"));

                    // -------------------------------  SQL SERVER ------------------
                    string SQLServerLoginName = paramUserId;
                    // Saved so Uninstall can drop this same login later.
                    stateSaver.Add("LoginName", SQLServerLoginName);

                    // Both elements must sit directly under the root element. A missing one makes
                    // SelectSingleNode return null, and a non-numeric ProcessTimeOut makes
                    // Convert.ToInt32 throw, and either fails the setup. ConfigAccess is a
                    // comma-separated list used in step 11.
                    string configAccessStr = parametersDoc.DocumentElement.SelectSingleNode("ConfigAccess").InnerText;
                    int processTimeOut = Convert.ToInt32(parametersDoc.DocumentElement.SelectSingleNode("ProcessTimeOut").InnerText);

                    string scriptSaLogin = string.Empty;
                    string scriptDeleteLogin = string.Empty;
                    string scriptCreateDatabase = string.Empty;
                    // For LocalDB this connection string is kept as built here. For SQL Server it
                    // is rebuilt below from the selected service, and that result is what the
                    // later steps use.
                    string serverName = isLocalDBinstance ? "(localDB)" : @"(local)";
                    string instanceName = serverName + @"\" + paramInstanceName;
                    string sqlConnectionStr = String.Format("Data Source={0};Initial Catalog=master;Integrated Security=true;", instanceName);
                    bool mixedMode = false;
                    // Created here so the SQL Server branch can reuse it. Both authentication
                    // forms use the Windows account running the setup.
                    var masterConnection = new SqlConnection(sqlConnectionStr);

                    // -------------------------------  SQL SERVER ------------------

                    if (!String.IsNullOrEmpty(installationHKEY))
                    {
                        // The service name is turned back into an instance name for the data
                        // source. "MSSQL$SQLEXPRESS" (6 characters of prefix) gives "SQLEXPRESS".
                        // The default instance "MSSQLSERVER" has no instance name and becomes "(local)".
                        if (selectedSqlService.StartsWith("MSSQL$"))
                        {
                          paramInstanceName = selectedSqlService.Substring(6);
                        }
                        else
                        {
                          paramInstanceName = "";
                        }

                        instanceName = paramInstanceName.Length > 0 ? serverName + @"\" + paramInstanceName : serverName;
                        // This rebuilt string also reaches the login deletion, database creation
                        // and login creation steps, and instanceName reaches the import and the
                        // saved connection string.
                        sqlConnectionStr = String.Format("Data Source={0};Initial Catalog=master;Integrated Security=SSPI;", instanceName);

                        masterConnection.ConnectionString = sqlConnectionStr;
                        setuplog.WriteLine("Connectionstring: " + masterConnection.ConnectionString);

                        // 4. Setting the loginmode. Needs restart
                        setuplog.WriteLine(DateTime.Now.ToString() + " - Setting SQL Server in Mixed Mode...");
                        // The connection is opened only when it is closed.
                        SqlCommand sqlCmd = new SqlCommand();
                        sqlCmd.Connection = masterConnection;
                        if (sqlCmd.Connection.State == ConnectionState.Closed)
                            sqlCmd.Connection.Open();

                        //Check if mixed mode is already on
                        sqlCmd.CommandText = string.Format(@"
                    CREATE TABLE #loginconfig (name varchar(50), config_value varchar(50) null)
                    INSERT #loginconfig EXEC master..xp_loginconfig
                    
                    SELECT COUNT([name]) FROM #loginconfig WHERE [name] = 'login mode' and config_value = 'Mixed'
                    
                    DROP TABLE #loginconfig");
                        // The temporary table captures the rows that xp_loginconfig returns. COUNT
                        // is 1 when 'login mode' is 'Mixed' and 0 otherwise, and Convert.ToBoolean
                        // maps 1 to true and 0 to false.
                        mixedMode = System.Convert.ToBoolean(sqlCmd.ExecuteScalar());
                        setuplog.WriteLine("IsMixedMode:" + mixedMode);

                        //Check if Mixed mode is already on
                        if (!mixedMode)
                        {
                            // Writes LoginMode under HKEY_LOCAL_MACHINE at REGROOT plus
                            // "\MSSQLServer". For example, REGROOT "Software\X\Inst" gives key
                            // "Software\X\Inst\MSSQLServer". The value only takes effect after the
                            // service restart that follows login creation.
                            string loginModeScript =
                                String.Format(@"EXEC master..xp_regwrite N'HKEY_LOCAL_MACHINE', N'{0}\MSSQLServer', N'LoginMode', REG_DWORD, 2", installationHKEY);
                            setuplog.WriteLine(loginModeScript);
                            // ExecuteScript closes masterConnection when it is done, so any later
                            // use has to open it again.
                            ExecuteScript(masterConnection, loginModeScript);
                            sqlCmd.Dispose();
                        }
                    }

                    // 6. Import database schema
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Delete old database login...");
                    // Plain text replacement: every occurrence of the placeholder login name in
                    // the script becomes the chosen login.
                    scriptDeleteLogin = File.ReadAllText(Path.Combine(dbDataInstFolder, @"Database\Schema\DeleteLogins.sql"));
                    scriptDeleteLogin = scriptDeleteLogin.Replace("SidekickPCUser", SQLServerLoginName);

                    //Proceed to login delete
                    masterConnection = new SqlConnection(sqlConnectionStr);
                    ExecuteScript(masterConnection, scriptDeleteLogin);

                    setuplog.WriteLine(DateTime.Now.ToString() + " - Creating database...");
                    scriptCreateDatabase = File.ReadAllText(Path.Combine(dbDataInstFolder, @"Database\Schema\Database.sql"));
                    // Every occurrence of the placeholder text is replaced, not only the database
                    // name itself, so any identifier containing it changes too.
                    scriptCreateDatabase = scriptCreateDatabase.Replace("SidekickPC", paramDatabase);

                    //Create database locally, and maybe restart
                    PrepareDatabase(targetInstFolder, isLocalDBinstance, true, masterConnection, paramDatabase, scriptCreateDatabase, setuplog);

                    //Create/Update login in SQL Server
                    scriptSaLogin = File.ReadAllText(Path.Combine(dbDataInstFolder, @"Database\Schema\Logins.sql"));
                    // Must follow database creation: the rewritten script switches to the new
                    // database and grants access in it. It connects to master with Windows
                    // authentication.
                    CreateLogin(setuplog, scriptSaLogin, paramDatabase, SQLServerLoginName, paramPassword, sqlConnectionStr);

                    // The restart is needed only when LoginMode was just written. It comes before
                    // the import, which signs in with SQL authentication.
                    if (!isLocalDBinstance)
                    {
                        if (!mixedMode)
                        {
                            RestartSQLServer(setuplog, selectedSqlService);
                        }
                    }

                    // 8. Import database default data. SPEED
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Importing default data...");
                    // Default data comes from the installed Database\Data folder under the target,
                    // not from the temp extraction folder.
                    DirectoryInfo DatabaseDirInfo = new DirectoryInfo(Path.Combine(targetInstFolder, @"Database\Data"));

                    FileInfo[] fileInfoArray = DatabaseDirInfo.GetFiles("*.txt");
                    // The connection uses SQL authentication with the new login. This works only
                    // once mixed mode is active and the login exists, which is why the restart and
                    // CreateLogin come first.
                    var importConnectionString = new SqlConnectionStringBuilder();
                    importConnectionString.DataSource = instanceName;
                    importConnectionString.InitialCatalog = paramDatabase;
                    importConnectionString.UserID = SQLServerLoginName;
                    importConnectionString.Password = paramPassword;
                    importConnectionString.IntegratedSecurity = false;
                    string connectionString = importConnectionString.ConnectionString;
                    setuplog.WriteLine(String.Format("Data Source={0};Initial Catalog={1};User ID={2};Password=********;Integrated Security=false",
                                                            instanceName, paramDatabase, SQLServerLoginName));
                    // Each file gets its own connection and bulk copy. A failure stops the setup
                    // with the earlier tables already loaded.
                    foreach (FileInfo fileInfo in fileInfoArray)
                    {
                        using (var destConnection = new SqlConnection(connectionString))
                        {
                            destConnection.Open();
                            using (var bc = new SqlBulkCopy(destConnection))
                            {
                                // The table name is the file name without ".txt". For example,
                                // "Colors.txt" loads table "Colors".
                                bc.DestinationTableName = fileInfo.Name.Replace(".txt", "");
                                // Column types are read over the same open connection before the
                                // rows are written.
                                var dt1 = GetDataTableFromTXTFile(fileInfo.FullName, bc.DestinationTableName, destConnection);
                                setuplog.WriteLine(DateTime.Now.ToString() + " - Importing " + bc.DestinationTableName);
                                bc.WriteToServer(dt1);
                            }
                        }
                    }

                    // 10. Save a copy of the config file in the target folder
                    File.Copy(Path.Combine(sourceInstFolder, @"SidekickPC.EXE.config"), Path.Combine(targetInstFolder, @"SidekickPC.EXE.config"), true);

                    //11. APP permissions: Remove application files read-only attribute for compatibility with non-administrators. FAULT-TOLERANT
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Changing permissions on target folders...");
                    // Each entry is passed to SecurityIdentifier, so it must be a SID string in
                    // SDDL form. An empty or malformed entry only produces the warnings below.
                    string[] accounts = configAccessStr.Split(',');
                    foreach (string acc in accounts)
                    {
                        // Each account has its own try, so a failure for one account does not stop
                        // the others.
                        try
                        {
                            setuplog.WriteLine(DateTime.Now.ToString() + " - Changing permissions for account: " + acc);
                            string filePath = Path.Combine(targetInstFolder, @"SidekickPC.EXE.config");
                            // The read-only flag must be cleared so that config.Save in step 12
                            // can write the file.
                            FileAttributes fileAttrs = File.GetAttributes(filePath);
                            if ((fileAttrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                // Normal counts only when used alone, so this sets the attributes
                                // to Archive and clears every other flag as well.
                                File.SetAttributes(filePath, FileAttributes.Archive | FileAttributes.Normal);
                            }
                            // A false result is turned into an exception only so the catch below
                            // writes the two warnings.
                            if (!AddDirectorySecurity(targetInstFolder, acc, FileSystemRights.FullControl, AccessControlType.Allow, setuplog))
                            {
                                throw new ApplicationException("Error setting NTFS permissions.");
                            }
                        }
                        catch
                        {
                            setuplog.WriteLine(DateTime.Now.ToString() + " - WARNING: changing permissions FAILED for account: " + acc);
                            setuplog.WriteLine(DateTime.Now.ToString() + " - WARNING: changing target folders permissions failed. You should manually grant Modify or Full Control permissions to Everyone.");
                        }
                    }

                    //12. Change settings in config file
                    setuplog.WriteLine(DateTime.Now.ToString() + " - Changing configuration file content...");
                    // Config edits have their own catch. When they fail, the install still
                    // succeeds, and the config keeps whatever the copied file held.
                    try
                    {
                        // Get the configuration file.
                        System.Configuration.Configuration config =
                          ConfigurationManager.OpenExeConfiguration(Path.Combine(targetInstFolder, exeFileName));

                        // -------------------------------  USER SETTINGS ------------------
                        // Get the applicationSettings section group.
                        ConfigurationSectionGroup sectionGroup =
                          config.GetSectionGroup("applicationSettings");

                        // Get approperties setting section.
                        ClientSettingsSection componentSection =
                          sectionGroup.Sections.Get("Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings") as ClientSettingsSection;

                        // Force a save of the properties section.
                        // if not we get an error because the config file is located in the installation
                        // folder, that requires Administrator privileges for the user
                        componentSection.SectionInformation.ForceSave = true;

                        //Label layout file
                        SettingElement layoutFile = componentSection.Settings.Get("Label_LayoutFile");
                        // Points the label layout setting at the sample label file installed under
                        // the target folder.
                        layoutFile.Value.ValueXml.InnerText = Path.Combine(targetInstFolder, @"Sample Labels\SidekickPC.lbl");

                        //Web service settings
                        SettingElement webServiceUrl = componentSection.Settings.Get("WebServiceUrl");
                        // The three web service values are written exactly as passed in, including
                        // null.
                        webServiceUrl.Value.ValueXml.InnerText = paramWebServiceUrl;
                        SettingElement webServiceUsername = componentSection.Settings.Get("username");
                        webServiceUsername.Value.ValueXml.InnerText = paramWebServiceUsername;
                        SettingElement webServicePassword = componentSection.Settings.Get("password");
                        webServicePassword.Value.ValueXml.InnerText = paramWebServicePassword;
                        // An empty license number leaves the value from the shipped config in
                        // place.
                        if (!String.IsNullOrEmpty(paramLicenseNumber))
                        {
                            SettingElement licenseNumber = componentSection.Settings.Get("LicenseNumber");
                            licenseNumber.Value.ValueXml.InnerText = paramLicenseNumber;
                        }

                        // -------------------------------  DATABASE PART ------------------
                        //Save the database connection string in the configuration file
                        ConnectionStringsSection section = config.GetSection("connectionStrings") as ConnectionStringsSection;
                        // When there is no connectionStrings section, only the settings above are
                        // saved. A missing named entry makes the assignment below throw, which is
                        // caught as a warning.
                        if (section != null)
                        {
                            section.SectionInformation.ForceSave = true;

                            ConnectionStringSettings conStringSettings = section.ConnectionStrings[@"Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings.SidekickPCConnectionString"];

                            setuplog.WriteLine(DateTime.Now.ToString() + " - Changing connectionStrings...");
                            
                            // Same instance, database, login and password as the import. Uninstall
                            // parses this saved string to find the data source and database to
                            // drop.
                            var newConnectionString = new SqlConnectionStringBuilder();
                            newConnectionString.DataSource = instanceName;
                            newConnectionString.InitialCatalog = paramDatabase;
                            newConnectionString.IntegratedSecurity = false;
                            newConnectionString.UserID = SQLServerLoginName;
                            newConnectionString.Password = paramPassword;

                            conStringSettings.ConnectionString = newConnectionString.ConnectionString;
                        }

                        setuplog.WriteLine(DateTime.Now.ToString() + " - Saving configuration file...");
                        // Save the configuration file.
                        config.Save();
                    }
                    catch (Exception ex2)
                    {
                        setuplog.WriteLine(DateTime.Now.ToString() + " - WARNING: Changing configuration file content FAILED");
                        setuplog.WriteLine(DateTime.Now.ToString() + GetErrorMessage(null, ex2));
                    }
                }
                catch (Exception ex)
                {
                    // Details such as the inner exception and stack trace go only to the log. The
                    // user sees ex.Message in the InstallException.
                    string errorMessage = GetErrorMessage(null, ex);
                    setuplog.WriteLine(DateTime.Now.ToString() + " - ERROR: " + errorMessage);
                    // Flushed so Notepad shows what has been written so far. The END line is added
                    // later in finally and is not part of this view.
                    setuplog.Flush();

                    // Show the setup log to the user
                    Process notepadProcess = new Process();
                    // Notepad is started on the log and not waited on, so the throw below follows
                    // at once.
                    notepadProcess.EnableRaisingEvents = true;
                    notepadProcess.StartInfo = new ProcessStartInfo("notepad.exe", Path.Combine(targetInstFolder, "setuplog.txt"));
                    notepadProcess.StartInfo.RedirectStandardError = true;
                    notepadProcess.StartInfo.RedirectStandardOutput = true;
                    notepadProcess.StartInfo.UseShellExecute = false;
                    notepadProcess.StartInfo.CreateNoWindow = true;
                    notepadProcess.Start();
                    // InstallException marks the install as failed for the installer host.
                    throw new InstallException("SETUP ERROR: \r\n" + ex.Message);
                }
            }
            finally
            {
                // Runs on success and failure alike, so the log always ends with END and is
                // closed.
                if (setuplog != null)
                {
                    setuplog.WriteLine(DateTime.Now.ToString() + " - END");
                    setuplog.Close();
                }
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }//Install

        /// <summary>
        /// Restarts the named Windows service so the new LoginMode value is read: a stopped or
        /// stopping service is only started, any other state is stopped and then started. Each wait
        /// is limited to one minute, and WaitForStatus throws when the limit passes, failing the
        /// setup.
        /// </summary>
        private static void RestartSQLServer(StreamWriter sw, String SelectedServiceName)
        {
            ServiceController sc = new ServiceController(SelectedServiceName);
            TimeSpan timeout = TimeSpan.FromMinutes(1);
            if (sc.Status.Equals(ServiceControllerStatus.Stopped) || sc.Status.Equals(ServiceControllerStatus.StopPending))
            {
                sw.WriteLine(DateTime.Now.ToString() + " - Starting SQL Server...");
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                sw.WriteLine(DateTime.Now.ToString() + " RUNNING");
            }
            else
            {
                sw.WriteLine(DateTime.Now.ToString() + " - Stopping SQL Server...");
                sc.Stop();
                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                sw.WriteLine(DateTime.Now.ToString() + " - Starting SQL Server...");
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                sw.WriteLine(DateTime.Now.ToString() + " RUNNING");
            }
            // Pauses two seconds after the service reports Running, before Install opens its
            // import connections.
            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// Rewrites fixed placeholder snippets in the login script: login name, password, default
        /// database, USE target, user grant and db_owner membership. Only exact text matches
        /// change, so the script must contain these snippets verbatim.
        /// </summary>
        private static void CreateLogin(StreamWriter sw, string sLogins, string DatabaseName, string LoginName, string LoginPassword, string masterConnectionString)
        {
            sw.WriteLine(DateTime.Now.ToString() + " - Create database login...");
            sLogins = sLogins.Replace("WHERE name = N'SidekickPCUser'", "WHERE name = N'" + LoginName + "'");
            sLogins = sLogins.Replace("CREATE LOGIN [SidekickPCUser]", "CREATE LOGIN [" + LoginName + "]");
            // Single quotes in the password are doubled for the N'...' literal: "pa'ss" becomes
            // N'pa''ss'. A null password gives N''.
            sLogins = sLogins.Replace("PASSWORD=N'SidekickPCUser'", "PASSWORD=N'" + (LoginPassword == null ? null : LoginPassword.Replace("'", "''")) + "'");
            sLogins = sLogins.Replace("DEFAULT_DATABASE=[SidekickPC]", "DEFAULT_DATABASE=[" + DatabaseName + "]");
            sLogins = sLogins.Replace("@loginame = N'SidekickPCUser'", "@loginame = N'" + LoginName + "'");
            sLogins = sLogins.Replace("USE [SidekickPC]", "USE [" + DatabaseName + "]");
            sLogins = sLogins.Replace("sp_grantdbaccess 'SidekickPCUser','SidekickPCUser'", "sp_grantdbaccess '" + LoginName + "','" + LoginName + "'");
            sLogins = sLogins.Replace("sp_addrolemember 'db_owner','SidekickPCUser'", "sp_addrolemember 'db_owner','" + LoginName + "'");
            // The whole rewritten script runs as one command on a new master connection, which is
            // disposed afterwards.
            var masterConnection = new SqlConnection(masterConnectionString);
            ExecuteScript(masterConnection, sLogins);
            masterConnection.Dispose();
        }

        /// <summary>
        /// Build a DataTable with the schema of the specified table, filled with the rows of a text file
        /// ('~' separates the rows, '|' separates the columns).
        /// </summary>
        /// <returns></returns>
        private static DataTable GetDataTableFromTXTFile(string txt_file_path, string tableName, SqlConnection dbConnection)
        {
            // The target table's schema is obtained by filling a DataSet with SELECT * and cloning
            // its first table. Clone copies the column definitions and the name but no rows.
            DataTable dt = new DataTable();

            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = dbConnection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0}", tableName);
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                using (DataSet ds = new DataSet(tableName))
                {
                    da.Fill(ds, tableName);
                    dt.TableName = tableName;
                    dt = ds.Tables[0].Clone();
                }
            }

            using (StreamReader sr = File.OpenText(txt_file_path))
            {
                string s = sr.ReadToEnd();
                // '~' separates rows and '|' separates fields. "1|Red|1~2|Blue|0~" yields the two
                // rows "1|Red|1" and "2|Blue|0"; RemoveEmptyEntries drops the empty text after the
                // last '~'.
                string[] lines = s.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    string[] columns = line.Split('|');
                    if (columns.Length > 0)
                    {
                        DataRow dr = dt.NewRow();
                        for (int i = 0; i < columns.Length; i++)
                        {
                            // Fields map to columns by position. More fields than table columns
                            // makes dt.Columns[i] throw, while fewer fields leave the remaining
                            // columns at their defaults.
                            Type dataType = dt.Columns[i].DataType;
                            if (dataType == typeof(Boolean))
                            {
                                // Boolean values are stored as numbers. Convert.ChangeType to
                                // Boolean accepts only "True" or "False", so "1" or "0" is parsed
                                // as Int16 and the Boolean column converts 1 to true and 0 to
                                // false.
                                dr[i] = Convert.ToInt16(columns[i]);
                            }
                            else
                            {
                                // Conversion uses the current culture, so dates and decimals are
                                // parsed the way the installing machine formats them. An empty
                                // field for a numeric column throws FormatException.
                                dr[i] = Convert.ChangeType(columns[i], dataType);
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Checks whether the database exists and, when recreate is true (Install always passes
        /// true), drops it. It then creates it with the Latin1_General_CI_AS collation and runs the
        /// schema script batch by batch. con must be closed on entry, since it is opened
        /// unconditionally.
        /// </summary>
        public static void PrepareDatabase(string targetDir, bool isLocalDBinstance, bool recreate, SqlConnection con, string databaseName, string databaseScript, StreamWriter sw)
        {
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.Connection = con;
            // Opening an already open connection throws, so callers pass a closed one, as
            // ExecuteScript leaves it.
            sqlCmd.Connection.Open();

            //Check if DB exists
            string checkDbScript = "SELECT COUNT([name]) FROM [sys].[databases] WHERE [name] = @name";
            sqlCmd.CommandText = checkDbScript;
            // A null name is sent as an empty string, which matches no database and counts as not
            // existing.
            sqlCmd.Parameters.AddWithValue("@name", databaseName ?? string.Empty);

            // Check to see if the database exists
            bool exists = Convert.ToBoolean(sqlCmd.ExecuteScalar());

            //Recreate DB
            if (recreate)
            {
                if (exists)
                {
                    // SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects other sessions and rolls
                    // back their work, so the DROP is not blocked by open connections.
                    sw.WriteLine("Database already exists!! Drop it . . .");
                    //SINGLE USER mode
                    //Drop
                    string dropDatabaseScript = String.Format(
                        @"ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
            DROP DATABASE [{1}]", databaseName, databaseName);

                    // ExecuteScript closes con afterwards. The create step below opens it again
                    // through ExecuteScript.
                    ExecuteScript(con, dropDatabaseScript);
                    // Cleared so the creation branch below runs after the drop.
                    exists = false;
                }
            }

            if (!exists)
            {
                //Creating Database
                sw.WriteLine("Create database ... ");

                //master database is used for creation

                string createDBScript = string.Empty;
                if (isLocalDBinstance)
                {
                    // LocalDB data goes under the drive root of the target folder, for example
                    // "D:\Sytavio\LocalDB.DATA" for target "D:\Apps\SidekickPC". Existing files
                    // there are deleted first, so stale .mdf or .ldf files cannot block CREATE
                    // DATABASE.
                    string LocalDBFolder = Path.Combine(Path.GetPathRoot(targetDir), @"Sytavio\LocalDB.DATA");
                    if (!Directory.Exists(LocalDBFolder))
                    {
                        Directory.CreateDirectory(LocalDBFolder);
                    }
                    else
                    {
                        foreach (var f in Directory.GetFiles(LocalDBFolder))
                        {
                            File.Delete(f);
                        }
                    }
                    var d = new DirectoryInfo(LocalDBFolder);
                    // Sets the attributes to Hidden and Directory only, replacing any others on
                    // the folder.
                    d.Attributes = FileAttributes.Hidden | FileAttributes.Directory;

                    // Data and log files are named after the database. For example, database
                    // "Shop" gets Shop.mdf, Shop.ldf and the logical log name Shop_log in the
                    // LocalDB folder.
                    createDBScript = string.Format(
                            @"CREATE DATABASE [{0}]  
                                            ON   
                                            ( NAME = {0},  FILENAME = '{1}\{0}.mdf')  
                                            LOG ON  
                                            ( NAME = {0}_log, FILENAME = '{1}\{0}.ldf') 
                                                COLLATE Latin1_General_CI_AS;",
                        databaseName, LocalDBFolder);
                }
                else
                {
                    // CI Case Insensitive
                    // AS Accent Sensitive
                    createDBScript = string.Format(
                            @"CREATE DATABASE [{0}] COLLATE Latin1_General_CI_AS", databaseName);
                }
                // Creation runs in master on con, which ExecuteScript closes when it is done.
                ExecuteScript(con, createDBScript);

                //This version splits a sql file into GO commands
                sw.WriteLine("run script .. ");

                // Batches are cut at the exact uppercase text "GO" followed by CRLF, a space or a
                // tab, wherever it appears. "CREATE TABLE A(x int)\r\nGO\r\nINSERT A
                // VALUES(1)\r\nGO\r\n" gives two batches. A final GO with nothing after it stays
                // inside the last batch.
                string[] splitArray = databaseScript.Split(new string[] { "GO\r\n", "GO ", "GO\t" }, StringSplitOptions.RemoveEmptyEntries);
                // A fresh command is used so the @name parameter from the existence check is not
                // sent with every batch.
                sqlCmd = new SqlCommand();
                // Excecute the command
                foreach (string splitString in splitArray)
                {
                    sqlCmd.Connection = con;
                    sqlCmd.CommandText = splitString;
                    // Reopened once, since the create step closed it, and then kept open across
                    // all batches.
                    if (sqlCmd.Connection.State == ConnectionState.Closed)
                        sqlCmd.Connection.Open();
                    sqlCmd.ExecuteNonQuery();
                }//foreach

                sqlCmd.Connection.Close();
                sqlCmd.Dispose();
            }
        }

        /// <summary>
        /// Runs the whole text as a single batch, opening the connection if needed and closing it
        /// afterwards. Callers that reuse the connection must expect it closed. The return value is
        /// ExecuteNonQuery's affected-row count, which is -1 for statements other than INSERT,
        /// UPDATE and DELETE.
        /// </summary>
        public static int ExecuteScript(SqlConnection con, string script)
        {
            int retval = 0;
            var sqlCmd = new SqlCommand();
            sqlCmd.Connection = con;
            sqlCmd.CommandText = script;
            if (sqlCmd.Connection.State == ConnectionState.Closed)
                sqlCmd.Connection.Open();
            retval = sqlCmd.ExecuteNonQuery();
            // This close happens only when the command succeeds.
            sqlCmd.Connection.Close();
            return retval;
        }


        /// <summary>
        /// Locate LocalDBInstances instances which is a really simplified version of SQL Server Express which
        /// installs quickly and has minimal pre-requisites. With LocalDBInstances, you are no longer required to connect SQL Server Express 
        /// with ".\SQLExpress" or ".\MSSQL$InstanceName", you can just specify "(localdb)\MSSQLLocalDB".
        /// </summary>
        /// <param name="sw">The setup log.</param>
        /// <param name="ServerName">The server name, replaced when a matching LocalDB instance is found.</param>
        /// <param name="InstanceName">The instance name, replaced when a matching LocalDB instance is found.</param>
        private static void DetectLocalDBInstances(StreamWriter sw, ref string ServerName, ref string InstanceName)
        {
            SqlWmiQuery query = new SqlWmiQuery();
            // A null result means LocalDB is not installed and fails the setup right away.
            String[] localDBInstances = query.getLocalDBInstances();

            if (localDBInstances == null)
            {
                throw new ApplicationException("SQL Server LocalDB not installed.\r\nYou can find it in the installation CD.");
            }

            sw.WriteLine(@"LocalDB instances detected: ");
            foreach (string instanceName in localDBInstances)
            {
                sw.WriteLine(instanceName);
            }

            // The pattern is a regex in which "\S" is any non-space character, so it matches the
            // shared instance ".\Sidekick" that the setup support creates, in any casing. On a
            // match the instance becomes that shared instance, ".\Sidekick".
            string instance = @".\Sidekick";
            string server = "(localDB)";
            // The first matching instance wins. With no match, ServerName and InstanceName keep
            // the values split from the data source parameter.
            foreach (var i in localDBInstances)
            {
                if(Regex.IsMatch(i, instance, RegexOptions.IgnoreCase))
                    {
                        InstanceName = instance;
                        ServerName = server;
                        break;
                    }
                        
            }
            // An empty list passes the null check above and the loop finds nothing to match, so it
            // fails here.
            if (localDBInstances == null || localDBInstances.Length == 0)
            {
                    throw new ApplicationException("No instance of SQL Server is really available.");
            }
        }

        /// <summary>
        /// Assemble a message about the specified exception, its inner exception and its stack trace.
        /// </summary>
        /// <param name="labelMessage"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        private string GetErrorMessage(string labelMessage, Exception ex)
        {
            // Builds the optional label, the message, any inner exception message and the full
            // stack trace, then details of the first frame.
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(labelMessage))
            {
                sb.AppendLine(labelMessage);
            }
            sb.AppendLine();

            sb.AppendLine("Exception Message:");
            sb.AppendLine(ex.Message);

            if (ex.InnerException != null)
            {
                sb.AppendLine();
                sb.AppendLine("Inner Exception Message:");
                sb.AppendLine(ex.InnerException.Message);
            }

            // Passing true asks for file and line details, which are available only when debug
            // symbols are present. Frame 0 is the innermost frame of the trace.
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(ex, true);
            System.Diagnostics.StackFrame frame = null;
            if (trace.FrameCount > 0)
            {
                frame = trace.GetFrame(0);
            }

            sb.AppendLine();
            sb.AppendLine("Stack Trace:");
            sb.AppendLine(trace.ToString());

            // Each detail is added only when known. A zero line or column means the symbols gave
            // no position.
            if (frame != null)
            {
                if (frame.GetFileName() != null)
                {
                    sb.AppendLine("File Name: " + frame.GetFileName());
                }
                if (frame.GetMethod().Name != null)
                {
                    sb.AppendLine("Method Name: " + frame.GetMethod().Name);
                }
                if (frame.GetFileLineNumber() > 0)
                {
                    sb.AppendLine("Line: " + frame.GetFileLineNumber());
                }
                if (frame.GetFileColumnNumber() > 0)
                {
                    sb.AppendLine("Column: " + frame.GetFileColumnNumber());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds no cleanup of its own, so a database, login or files created before a failure stay
        /// in place.
        /// </summary>
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        /// <summary>
        /// Only the base commit runs; nothing is added here.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }

        /// <summary>
        /// Asks whether to drop the database. If so, it drops the database and then its login
        /// through master with Windows authentication, using the data source and database from the
        /// saved connection string. Then it calls base.Uninstall and deletes files beside this
        /// assembly. The outer catch discards every error, so a failure before base.Uninstall skips
        /// that call.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            string logName = "";
            StreamWriter swLog = null;
            try
            {
                // Comes from the TargetDir key Install saved. When the key is missing, ToString on
                // null throws and the outer catch ends the uninstall silently.
                String targetDir = savedState["TargetDir"].ToString();
                logName = Path.Combine(targetDir, @"removelog.txt");
                swLog = File.CreateText(logName);
                swLog.WriteLine(DateTime.Now.ToString() + " - START");

                // ServiceNotification makes the box show on the active desktop even when the
                // action runs without an interactive window.
                DialogResult answer = MessageBox.Show("Do you want to delete the local database?",
                    Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                if (answer == DialogResult.Yes)
                {

                    SqlConnection masterConnection = null;
                    SqlCommand sqlCmd = null;
                    SqlConnectionStringBuilder sqlCSBuilder = null;
                    // LoginName as saved by Install. When it is empty, a fallback is chosen after
                    // the drop.
                    string SQLServerLoginName = savedState["LoginName"].ToString();

                    try
                    {
                        // 1. Uninstall database
                        //--------- READ CONNECTION STRING FROM APPLICATION CONFIGURATION FILE

                        swLog.WriteLine(DateTime.Now.ToString() + " - TargetDir: " + targetDir);
                        // Opens the same config file that step 12 of Install wrote.
                        System.Configuration.Configuration config =
                    ConfigurationManager.OpenExeConfiguration(Path.Combine(targetDir, "SidekickPC.EXE"));

                        // Get the ConnectionStrings section.
                        ConnectionStringsSection section = config.GetSection("connectionStrings") as ConnectionStringsSection;
                        // When step 12 of Install failed, this is whatever connection string the
                        // shipped config held.
                        ConnectionStringSettings conStringSettings = section.ConnectionStrings[@"Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings.SidekickPCConnectionString"];

                        string conString = conStringSettings.ConnectionString;

                        sqlCSBuilder = new SqlConnectionStringBuilder(conString);

                        swLog.WriteLine(DateTime.Now.ToString() + " - DataSource: " + sqlCSBuilder.DataSource);
                        swLog.WriteLine(DateTime.Now.ToString() + " - InitialCatalog: " + sqlCSBuilder.InitialCatalog);

                        // Connects to master with Windows authentication on the same server,
                        // because the application's SQL login is dropped below.
                        var masterCSBuilder = new SqlConnectionStringBuilder();
                        masterCSBuilder.DataSource = sqlCSBuilder.DataSource;
                        masterCSBuilder.InitialCatalog = "master";
                        masterCSBuilder.IntegratedSecurity = true;
                        swLog.WriteLine(masterCSBuilder.ConnectionString);

                        //database drop
                        masterConnection = new SqlConnection(masterCSBuilder.ConnectionString);
                        masterConnection.Open();

                        // Other connections are cut off first, because DROP DATABASE fails while
                        // the database is in use.
                        sqlCmd = new SqlCommand("ALTER DATABASE [" + sqlCSBuilder.InitialCatalog + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", masterConnection);
                        sqlCmd.ExecuteNonQuery();
                        swLog.WriteLine(DateTime.Now.ToString() + " - T-SQL execution OK: " + sqlCmd.CommandText);

                        // When the drop fails, the general catch reports it and the login is left
                        // in place.
                        sqlCmd = new SqlCommand("DROP DATABASE [" + sqlCSBuilder.InitialCatalog + "]", masterConnection);
                        sqlCmd.ExecuteNonQuery();
                        swLog.WriteLine(DateTime.Now.ToString() + " - T-SQL execution OK: " + sqlCmd.CommandText);
                        //error will be catched by the global exception catcher

                        if (String.IsNullOrEmpty(SQLServerLoginName))
                        {
                            // Fallback order: the saved login, then the UserID in the config
                            // string, then the fixed name "SidekickPC".
                            SQLServerLoginName = String.IsNullOrEmpty(sqlCSBuilder.UserID) ? "SidekickPC" : sqlCSBuilder.UserID;
                        }

                        swLog.WriteLine(DateTime.Now.ToString() + " - Login name to drop: " + SQLServerLoginName);

                        //Check if Login exists
                        string sqlCheckLogin = @"SELECT COUNT([name]) FROM [sys].[server_principals] WHERE [name] = @name";
                        // Parameterized lookup in server_principals. A count of 1 becomes true.
                        sqlCmd = new SqlCommand(sqlCheckLogin, masterConnection);
                        sqlCmd.Parameters.AddWithValue("@name", SQLServerLoginName ?? string.Empty);

                        // Check to see if the login exists
                        bool exists = Convert.ToBoolean(sqlCmd.ExecuteScalar());

                        if (exists)
                        {
                            // The command from the lookup is reused: @name stays attached unused
                            // and @loginname carries the value for sp_droplogin.
                            sqlCmd.CommandText = "EXEC sp_droplogin @loginname";
                            sqlCmd.Parameters.Add("@loginname", SqlDbType.VarChar, 50).Value = SQLServerLoginName;
                            sqlCmd.ExecuteNonQuery();
                        }

                        swLog.WriteLine(DateTime.Now.ToString() + " - SidekickPC database and login successfully removed.");
                    }
                    catch (ConfigurationErrorsException ex2)
                    {
                        // A config read error is shown with its own message box. Other failures,
                        // such as a missing section or entry, go to the general catch below.
                        MessageBox.Show("Error when reading ConnectionStrings section." + Environment.NewLine + ex2.Message);
                        swLog.WriteLine(ex2.Message);
                    }
                    catch (Exception ex)
                    {
                        // The report says which database and login were involved, with [NULL] when
                        // unknown.
                        string errMessage = "Cannot delete either the local database or the login.\r\n" +
                             Environment.NewLine + "Database: " + (sqlCSBuilder == null ? @"[NULL]" : sqlCSBuilder.InitialCatalog) +
                             Environment.NewLine + "Login: " + (String.IsNullOrEmpty(SQLServerLoginName) ? "[NULL]" : SQLServerLoginName) +
                             Environment.NewLine + "Error Message: " + ex.Message;
                        MessageBox.Show(errMessage,
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        swLog.WriteLine(DateTime.Now.ToString() + " - " + errMessage);
                    }
                    finally
                    {
                        // A State of 0 is ConnectionState.Closed, so only a connection that is
                        // still open is closed.
                        if (masterConnection != null && masterConnection.State != 0)
                        {
                            masterConnection.Close();
                            swLog.WriteLine(DateTime.Now.ToString() + " - Connection to database server closed.");
                        }
                    }
                }
                else
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - SidekickPC database and login not removed.");
                }

                // Runs whether or not the user chose to drop the database.
                base.Uninstall(savedState);
                swLog.WriteLine(DateTime.Now.ToString() + " - base.Uninstall(savedState) invoked.");

                // 4. Remove files - This operation must be the last one. If not the "removelog.txt" saved (already because of dispose)
                //    by the service will thrown an exception.
                try
                {
                    // Deletes every file and subfolder in the folder this assembly was loaded
                    // from, except files whose path contains the assembly's name. If that folder
                    // is the target folder, removelog.txt is still open here, so its delete fails
                    // and SafeDeleteFile ignores it.
                    string binPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    if (binPath != null && Directory.Exists(binPath))
                    {
                        // delete all existing files
                        foreach (string file in Directory.GetFiles(binPath))
                        {
                            // this prevents issues with deleting -custom file when installed from .msi
                            if (!file.Contains(System.Reflection.Assembly.GetAssembly(typeof(DBCustomAction)).GetName().Name))
                                SafeDeleteFile(file);
                        }

                        // delete all existing directories
                        foreach (string directory in Directory.GetDirectories(binPath))
                        {
                            SafeDeleteDirectory(directory);
                        }
                    }
                }
                catch
                {
                }

                // Written only when nothing above threw past the outer try.
                swLog.WriteLine(DateTime.Now.ToString() + " - OK");
            }
            catch
            {
                // ignore
            }
            finally
            {
                // The log is closed even after a silent failure.
                if (swLog != null)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - END");
                    swLog.Close();
                }
            }
        }

        /// <summary>
        /// Swallows any error so one locked or protected file does not stop the remaining
        /// deletions.
        /// </summary>
        private static void SafeDeleteFile(string file)
        {
            try
            {
                File.Delete(file);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Deletes the tree recursively. A failure anywhere inside leaves the rest of that tree and
        /// is ignored.
        /// </summary>
        private static void SafeDeleteDirectory(string directory)
        {
            try
            {
                System.IO.Directory.Delete(directory, true);
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// Gives a security right to a single file
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <param name="winAccount">Account</param>
        /// <param name="accRights">Type of the right (IE Write, Read, Modify...)</param>
        /// <param name="ctrlType">Set permission or deny it</param>
        /// <returns>True if it's granted</returns>
        private bool AddFileSecurity(string fileName, string winAccount, FileSystemRights accRights, AccessControlType ctrlType)
        {
            // Returns false for any failure: an invalid SID string, a file that cannot be opened
            // for read-write, or an access-control error.
            bool success = false;
            try
            {
                SecurityIdentifier sid = new SecurityIdentifier(winAccount);
                // Read-write access is required, so read-only or locked files fail here.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite))
                {
                    FileSecurity fSecurity = fileStream.GetAccessControl();
                    FileSystemAccessRule fsAccessRule = new FileSystemAccessRule(sid, accRights, ctrlType);
                    // AddAccessRule merges the new rule into the existing ACL rather than
                    // replacing it.
                    fSecurity.AddAccessRule(fsAccessRule);
                    // The ACL is written by path while the stream is still open.
                    File.SetAccessControl(fileName, fSecurity);
                    success = true;
                }
            }
            catch
            {
                // ignore
            }

            return success;
        }


        /// <summary>
        /// Give NTFS privileges on the specified disk to a certain user
        /// </summary>
        /// <param name="folderName">Name of the folder</param>
        /// <param name="windowsAccount">Windows account who the permission will be assigned</param>
        /// <param name="fsRights">File Security rights</param>
        /// <param name="controlType">Type of the right (Allow, Deny)</param>
        /// <returns>True if permissions assigned successfully</returns>
        private bool AddDirectorySecurity(string folderName, string windowsAccount, FileSystemRights fsRights, AccessControlType controlType, StreamWriter swLog)
        {
            // The rule is first set on the folder itself (no inheritance), then added as an
            // inherit-only rule for child containers and leaf objects, and finally applied to every file.
            try
            {
                // A missing folder falls through to return false without logging.
                if (Directory.Exists(folderName))
                {
                    // windowsAccount must be a SID string, since SecurityIdentifier(string) parses
                    // SDDL form.
                    SecurityIdentifier sidWinAccount = new SecurityIdentifier(windowsAccount);

                    FileSystemAccessRule rule = new FileSystemAccessRule(sidWinAccount, fsRights,
                                          InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);

                    DirectoryInfo dInfo = new DirectoryInfo(folderName);
                    DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.Access);
                    bool modified = false;
                    // Set replaces the Allow rules this SID already has on the folder with this
                    // rule. modified reports whether the ACL object changed.
                    dSecurity.ModifyAccessRule(AccessControlModification.Set, rule, out modified);
                    if (modified)
                    {
                        InheritanceFlags iFlags = InheritanceFlags.ObjectInherit;

                        // The second rule is inherit-only, so it reaches subfolders and files but
                        // does not apply to the folder itself again.
                        iFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                        rule = new FileSystemAccessRule(sidWinAccount, fsRights,
                            iFlags, PropagationFlags.InheritOnly, AccessControlType.Allow);
                        modified = false;

                        // Add merges the inherit-only rule next to the one set above.
                        dSecurity.ModifyAccessRule(AccessControlModification.Add, rule, out modified);

                        if (modified)
                        {
                            // Both rules are written to the folder in one call. If either change
                            // reported false, nothing is written.
                            dInfo.SetAccessControl(dSecurity);
                            // All files in every subfolder are listed and each one gets the rule
                            // directly.
                            string[] files = Directory.GetFiles(folderName, @"*.*", SearchOption.AllDirectories);
                            swLog.WriteLine(DateTime.Now.ToString() + @" - INFO: NTFS rights successfully set to folder " + folderName + @" for account " + windowsAccount);
                            bool sucess = true;
                            string fileName;
                            foreach (string file in files)
                            {
                                fileName = Path.GetFileName(file);
                                // Both files are open in this process while it runs, so opening
                                // them for read-write could fail.
                                if (String.Compare("setuplog.txt", fileName, true) == 0 ||
                                    String.Compare("SidekickPCSetupCustom.dll", fileName, true) == 0)
                                {
                                    swLog.WriteLine(DateTime.Now.ToString() + @" - INFO: skipping file " + file);
                                    continue;
                                }
                                // A failure for one file is logged and the loop continues; the
                                // overall result becomes false.
                                if (!this.AddFileSecurity(file, windowsAccount, fsRights, controlType))
                                {
                                    swLog.WriteLine(DateTime.Now.ToString() + @" - WARNING: error setting NTFS rights to file " + file + @" for account " + windowsAccount);
                                    sucess = false;
                                }
                                else
                                {
                                    swLog.WriteLine(DateTime.Now.ToString() + @" - INFO: NTFS rights successfully set to file " + file + @" for account " + windowsAccount);
                                }
                            }
                            // True only when every file that was not skipped succeeded. Rights
                            // already applied remain even when it is false.
                            return sucess;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                swLog.WriteLine(DateTime.Now.ToString() + @" - WARNING: error setting NTFS rights to folder " + folderName + @" for account " + windowsAccount);
                swLog.WriteLine(DateTime.Now.ToString() + @"            The following exception caused the previous warning: " + ex.Message);
            }
            // Reached when the folder is missing, when either rule change reports no change, or
            // after a logged exception.
            return false;
        }

        /// <summary>
        /// Disposes the components container, then lets the base installer dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the container that Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
