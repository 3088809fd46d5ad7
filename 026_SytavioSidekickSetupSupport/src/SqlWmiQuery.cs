/*
 * Detects SQL Server instances and LocalDB on the local machine through the SQL Server WMI
 * provider, the registry and the sqllocaldb command-line utility, and can strip registry entries
 * of instances. Queries against SqlServiceAdvancedProperty go through GetWmiNameSpaces, which
 * picks a ComputerManagement namespace according to IsSql2005Supported, so that property should be
 * set before the instance methods are called. Most public methods catch their own exceptions, pass
 * them to ManageException and return null, false or an empty result instead of throwing.
 * RunSqlLocalDbUtility, GetNamePipe and GetCorrectWmiNameSpace let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Microsoft.Win32;
using System.Data;

namespace Sytavio.SidekickSetupSupport
{
    public class SqlWmiQuery
    {
        /// <summary>
        /// When true, ManageException also shows each caught error in a message box, which blocks
        /// until it is dismissed.
        /// </summary>
        private bool _displayErrors = false;
        /// <summary>
        /// Optional writer supplied by the caller. Errors are written to it, and this class never
        /// closes it.
        /// </summary>
        private StreamWriter _errorStream = null;

        public bool DisplayErrors
        {
            get { return _displayErrors; }
            set { _displayErrors = value; }
        }
        public StreamWriter ErrorStream
        {
            get { return _errorStream; }
            set { _errorStream = value; }
        }
        /// <summary>
        /// Widens the detection rules to SQL Server 2005. GetWmiNameSpaces accepts a namespace name
        /// with no version number, and the registry check tries the plain instance key first and
        /// accepts major version 9 instead of 10.
        /// </summary>
        public bool IsSql2005Supported { get; set; }

        /// <summary>
        /// Ogni errore generato in un metodo di questa classe deve chiamare questo metodo.
        /// </summary>
        /// <param Name="except">Errore generato.</param>
        /// <param Name="methodName">Metodo chiamante.</param>
        private void ManageException(Exception except, string methodName)
        {
            // The two outputs are independent: either, both or neither may be active. With
            // neither, the error is dropped without trace.
            if (_displayErrors)
            {
                MessageBox.Show(except.Message + "\n\n" + except.ToString(), "SQL WMI Query Error - " + methodName, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }

            if (_errorStream != null)
            {
                // Writes the message on one line and the full exception text, including the stack
                // trace, on the next.
                _errorStream.WriteLine("{0}\n{1}", except.Message, except.ToString(), "SQL WMI Query Error - " + methodName);
            }
        }

        private ManagementObjectCollection GetObjectCollection(ManagementObjectSearcher searcher)
        {
            // Returns null when the searcher is null or the query fails. A ManagementException is
            // swallowed without reporting; any other exception goes through ManageException.
            ManagementObjectCollection collection = null;
            if (searcher != null)
            {
                try
                {
                    collection = searcher.Get();
                }
                catch (ManagementException)
                {
                    collection = null;
                }
                catch (Exception except)
                {
                    this.ManageException(except, "GetObjectCollection");
                }
            }
            return collection;
        }

        private static string EscapeWql(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Backslashes are doubled before quotes are escaped, so the backslashes added for
            // quotes are not doubled again. C:\x becomes C:\\x and a'b becomes a\'b, ready to sit
            // inside single-quoted WQL strings.
            return value.Replace(@"\", @"\\").Replace("'", @"\'");
        }

        /// <summary>
        /// Restituisce una lista allocata di NomeServizio dellle istanze di SQL server.
        /// </summary>
        /// <returns>Lista dei Nome dei servizi delle istanze di MSSQL.</returns>
        public List<string> getSQLServerList()
        {
            // Returns an empty list when no usable WMI namespace is found. It returns null when
            // anything throws, including a ManagementException from GetWmiNameSpaces, so callers
            // must handle both results.
            try
            {
                List<string> list = new List<string>();
                string wmiNameSpace = GetWmiNameSpaces();
                if (String.IsNullOrEmpty(wmiNameSpace))
                {
                    return list;
                }

                // Filtering on a single property name gives one row per matching service rather
                // than one per property. Only ServiceName is read from each row.
                string s = string.Format(@"select * from SqlServiceAdvancedProperty where SQLServiceType = 1 and PropertyName = 'INSTANCEID'");

                ManagementScope ms = new ManagementScope(wmiNameSpace);
                ObjectQuery q = new ObjectQuery(s);
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(ms, q);
                foreach (ManagementObject o in searcher.Get())
                {
                    list.Add(o["ServiceName"].ToString());
                }
                return list;
            }
            catch (Exception except)
            {
                this.ManageException(except, "getSQLServerList");
            }

            return null;
        }

        /// <summary>
        /// Restituisce una lista allocata delle proprietà delle istanze di SQL server che seguono il service definito à la fn.
        /// </summary>
        /// <param name="serviceName">Nome del servizio di cui si vuole estrarre le proprietà del servizio in SQL Server</param>
        /// <returns>Lista delle proprietà delle istanze di MSSQL.</returns>
        public List<string> getSQLServerInstancePropertiesList(string serviceName)
        {
            try
            {
                List<string> list = new List<string>();
                string wmiNameSpace = GetWmiNameSpaces();
                if (String.IsNullOrEmpty(wmiNameSpace))
                {
                    return list;
                }

                // The service name is escaped and quoted. A null name formats as nothing, so the
                // query then looks for ServiceName = ''.
                string s = string.Format(@"select * from SqlServiceAdvancedProperty where SQLServiceType = 1 and ServiceName = '{0}'",
                                         EscapeWql(serviceName));

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiNameSpace, s);
                foreach (ManagementObject o in searcher.Get())
                {
                    // Each row is one property of the service, so the list holds property names,
                    // not their values.
                    list.Add(o["PropertyName"].ToString());
                }
                return list;
            }
            catch (Exception except)
            {
                this.ManageException(except, "getSQLServerInstancePropertiesList");
            }

            return null;
        }

        /// <summary>
        /// Restituisce la stringa del valore della proprietà "propertyName" del servizio definito nella fn.
        /// </summary>
        /// <param name="serviceName">Nome del servizio di cui si vuole estrarre la proprietà.</param>
        /// <param name="propertyName">Nome della proprietà da estrarre.</param>
        /// <returns>Value della proprietà cercata di MSSQL.</returns>
        public string getSQLServerInstanceProperty(string serviceName, string propertyName)
        {
            try
            {
                string val = null;

                string wmiNameSpace = GetWmiNameSpaces();
                if (String.IsNullOrEmpty(wmiNameSpace))
                {
                    return val;
                }

                string s = string.Format(@"select * from SqlServiceAdvancedProperty where SQLServiceType = 1 and ServiceName = '{0}' and PropertyName = '{1}'",
                                         EscapeWql(serviceName), EscapeWql(propertyName));

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiNameSpace, s);
                // If several rows match, each overwrites val and the last one wins. val stays null
                // when no row matches.
                foreach (ManagementObject o in searcher.Get())
                {
                    // The WQL filter already matched the name; this repeats the match
                    // case-insensitively before any value is read.
                    if (String.Compare(o["PropertyName"].ToString(), propertyName, true) == 0)
                    {
                        try
                        {
                            // A row carries either a string or a numeric value. A null
                            // PropertyStrValue makes ToString throw, which is caught and leads to
                            // the PropertyNumValue attempt. A numeric value is returned as its
                            // text.
                            val = o["PropertyStrValue"].ToString();
                        }
                        catch (Exception)
                        {
                            val = null;
                        }

                        if (val == null)
                        {
                            try
                            {
                                val = o["PropertyNumValue"].ToString();
                            }
                            catch (Exception)
                            {
                                val = null;
                            }
                        }
                    }
                }
                return val;
            }
            catch (Exception except)
            {
                this.ManageException(except, "getSQLServerInstanceProperty");
            }

            return null;
        }

        /// <summary>
        /// Restituisce la versione dell'istanza richiesta come stringa.
        /// </summary>
        /// <param name="serviceName">NomeServizio del servizio dell'istanza MSSQL di cui si vuole la versione.</param>
        /// <returns>Versione dell'istanza MSSQL.</returns>
        public string getSQLVersion(string serviceName)
        {
            try
            {
                // Returns the VERSION property text, or null when the instance or property is
                // missing. Any error has already been reported by getSQLServerInstanceProperty.
                string val = getSQLServerInstanceProperty(serviceName, "VERSION");
                return val;
            }
            catch (Exception except)
            {
                this.ManageException(except, "getSQLVersion");
            }

            return null;
        }

        /// <summary>
        /// Restituisce true se l'istanza richiesta è disponibile.
        /// </summary>
        /// <param name="serviceName">NomeServizio del servizio dell'istanza MSSQL di cui si vuole la verifica della disponibilità.</param>
        /// <returns>Disponibilità dell'istanza MSSQL.</returns>
        public bool checkIfServiceAvailable(string serviceName)
        {
            try
            {
                bool available = false;
                // A null install path fails Directory.Exists, so an unknown service counts as
                // unavailable without further checks.
                string strInstallPath = getSQLServerInstanceProperty(serviceName, "INSTALLPATH");
                if (Directory.Exists(strInstallPath))
                {
                    available = true;
                    string strStartupParameters = getSQLServerInstanceProperty(serviceName, "STARTUPPARAMETERS");
                    if (!string.IsNullOrEmpty(strStartupParameters))
                    {
                        string[] parameters = strStartupParameters.Split(';');
                        foreach (string sParam in parameters)
                        {
                            // The first two characters of each ';'-separated part are dropped and
                            // the rest is taken as a file path. For example,
                            // "-dC:\data\master.mdf;-eC:\log\ERRORLOG" gives C:\data\master.mdf
                            // and C:\log\ERRORLOG, and every one of these files must exist.
                            string sParamPath = sParam.Substring(2);
                            if (!File.Exists (sParamPath))
                            {
                                available = false;
                                break;
                            }
                        }
                    }
                }
                return available;
            }
            catch (Exception except)
            {
                this.ManageException(except, "checkIfServiceAvailable");
            }

            return false;
        }

        /// <summary>
        /// Restituisce true se l'istanza richiesta è una Express Edition.
        /// </summary>
        /// <param name="serviceName">NomeServizio del servizio dell'istanza MSSQL da verificare.</param>
        /// <returns>Valore logico che indica se l'istanza MSSQL è una Express Edition.</returns>
        public bool checkIfExpressEdition(string serviceName)
        {
            try
            {
                bool isExpress = false;
                // A missing property gives null, and calling Contains on it throws. The exception
                // is reported and the method returns false. Any SKU text containing "Express
                // Edition" counts as Express.
                string strSKUName = getSQLServerInstanceProperty(serviceName, "SKUNAME");
                if (strSKUName.Contains("Express Edition"))
                {
                    isExpress = true;
                }
                return isExpress;
            }
            catch (Exception except)
            {
                this.ManageException(except, "checkIfExpressEdition");
            }

            return false;
        }

        /// <summary>
        /// Controlla l'installazione di MSSQL cercando le istanze dal WMI.
        /// </summary>
        /// <returns>Valore logico che indica se MSSQL è preent e.</returns>
        public bool checkIfSQLServerInstalled()
        {
            bool isSQLServerRunning = false;
            try
            {
                // Instances are tried in list order, and the first available one ends the search.
                // A null or empty list, or an exception, gives false.
                List<string> list = this.getSQLServerList();
                if (list != null && list.Count > 0)
                {
                    foreach (string i in list)
                    {
                        isSQLServerRunning = checkIfServiceAvailable(i);
                        if (isSQLServerRunning)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception except)
            {
                this.ManageException(except, "checkIfSQLServerInstalled");
            }

            return isSQLServerRunning;
        }

        public bool checkIfSQLServerRegistryEntriesPresent()
        {
            try
            {
                bool bSQLPresent = false;

                // ritorno se non c'è la scritta SQL Server
                RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server", false);
                if (k == null)
                {
                    return false;
                }

                char[] delimit = { '.' };

                // vado sulla versione corrente di SQL Server installato
                string[] aInstances = k.GetValue("InstalledInstances") as string[];
                if (aInstances != null && aInstances.Length > 0)
                {
                    foreach (string sInstance in aInstances)
                    {
                        RegistryKey k1 = null;
                        // The plain instance-name key is tried only when SQL 2005 support is on.
                        // The fallback is the key that Instance Names\SQL maps the instance to,
                        // whatever its version prefix (MSSQL10_50., MSSQL11., ...), else the
                        // MSSQL10. prefixed key.
                        if (this.IsSql2005Supported == true)
                        {
                            k1 = k.OpenSubKey(sInstance + @"\MSSQLServer\CurrentVersion");
                        }
                        if (k1 == null)
                        {
                            string sInstanceKey = null;
                            RegistryKey k2 = k.OpenSubKey(@"Instance Names\SQL");
                            if (k2 != null)
                            {
                                sInstanceKey = (string)k2.GetValue(sInstance);
                                k2.Close();
                            }
                            k1 = k.OpenSubKey((sInstanceKey ?? @"MSSQL10." + sInstance) + @"\MSSQLServer\CurrentVersion");
                        }

                        if (k1 != null)
                        {
                            string sVersion = (string)k1.GetValue("CurrentVersion");
                            if (sVersion != null)
                            {
                                // Only the major number before the first dot is compared.
                                // CurrentVersion "10.50.1600.1" gives 10, which passes;
                                // "9.00.1399.06" gives 9, which passes only with 2005 support. A
                                // non-numeric major makes Int32.Parse throw, which is reported and
                                // returns false.
                                string[] sVersionArr = sVersion.Split(delimit);
                                if (sVersionArr != null && sVersionArr.Length > 0)
                                {
                                    int iVersion = Int32.Parse(sVersionArr[0]);
                                    int minVerion = this.IsSql2005Supported == true ? 9 : 10;
                                    if (iVersion >= minVerion)
                                    {
                                        bSQLPresent = true;
                                        // The key is closed here because the break skips the Close
                                        // below.
                                        k1.Close();
                                        break;
                                    }
                                }
                            }
                            k1.Close();
                        }
                    }
                }
                k.Close();
                return bSQLPresent;
            }
            catch (Exception except)
            {
                this.ManageException(except, "checkIfSQLServerRegistryEntriesPresent");
            }

            return false;
        }

        /// <summary>
        /// Appends a timestamped log of every change to logFile when one is given. Returns true
        /// once any key or value has been deleted or rewritten. After an exception the result still
        /// reflects changes made before it, and the log writer is closed in finally.
        /// </summary>
        public bool cleanSQLServerRegistryEntries(string logFile)
        {
            StreamWriter sw = null;

            bool bWriteable = false;
            try
            {
                char[] delimit = { '.' };

                if (!string.IsNullOrEmpty(logFile))
                {
                    sw = new StreamWriter(logFile, true);
                    sw.WriteLine(DateTime.Now.ToString() + " - SQL Server registration info remove utility.");
                }

                // Opened writable because keys below it are deleted and InstalledInstances may be
                // rewritten. A missing key returns false with nothing changed.
                RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server", true);
                if (k == null)
                    return bWriteable;

                // vado ad analizzare se c'è qualche istanza di SQL che non rispetti
                // le proprietà che voglio io
                string[] aInstances = k.GetValue("InstalledInstances") as string[];
                // Collects the names that stay listed, growing by one slot per kept name through
                // Array.Resize.
                string[] instancesToRemain = new string[0];

                if (aInstances != null && aInstances.Length > 0)
                {
                    //attenzione in questa parte non faccio solo il clean ma raccolgo tutte le istanze sql che non sono >= 2005
                    //perchè le aggiungerò alla fine con la stringa corretta
                    foreach (string sInstance in aInstances)
                    {
                        // Only instances with an MSSQL10. prefixed key are examined. Others are
                        // kept in instancesToRemain.
                        RegistryKey k1 = k.OpenSubKey(@"MSSQL10." + sInstance + @"\MSSQLServer\CurrentVersion", true);
                        if (k1 != null)
                        {
                            string sVersion = (string)k1.GetValue("CurrentVersion");
                            if (sVersion != null)
                            {
                                string[] sVersionArr = sVersion.Split(delimit);
                                if (sVersionArr != null && sVersionArr.Length > 0)
                                {
                                    int iVersion = Int32.Parse(sVersionArr[0]);
                                    // Major version 9 or higher marks the instance for removal.
                                    // Four things are removed in order: the key Instance Names\SQL
                                    // maps it to, a key named after the instance itself, its
                                    // Instance Names\SQL value, and its service key.
                                    if (iVersion >= 9)
                                    {
                                        RegistryKey k2 = k.OpenSubKey(@"Instance Names\SQL", true);
                                        if (k2 != null)
                                        {
                                            // This is the key name Instance Names\SQL maps the
                                            // instance to, which may differ from the MSSQL10.
                                            // prefixed key checked above.
                                            string sCurrentInstanceName = (string)k2.GetValue(sInstance);
                                            if (sCurrentInstanceName != null)
                                            {
                                                k.DeleteSubKeyTree(sCurrentInstanceName);
                                                bWriteable = true;
                                                if (sw != null)
                                                {
                                                    sw.WriteLine(DateTime.Now.ToString() + " - Registry sub-tree removed: SOFTWARE\\Microsoft\\Microsoft SQL Server\\" + sCurrentInstanceName);
                                                }
                                            }

                                            // Passing false makes a missing key or value a no-op
                                            // instead of an error.
                                            k.DeleteSubKeyTree(sInstance, false);
                                            bWriteable = true;
                                            if (sw != null)
                                            {
                                                sw.WriteLine(DateTime.Now.ToString() + " - Registry sub-tree removed: SOFTWARE\\Microsoft\\Microsoft SQL Server\\" + sInstance);
                                            }

                                            k2.DeleteValue(sInstance, false);
                                            bWriteable = true;
                                            if (sw != null)
                                            {
                                                sw.WriteLine(DateTime.Now.ToString() + " - Value removed: SOFTWARE\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL\\" + sInstance);
                                            }

                                            // cancello anche l'eventuale service orfano
                                            RegistryKey k4 = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services", true);
                                            if (k4 != null)
                                            {
                                                // The service key name is MSSQL$ followed by the
                                                // instance name, under the machine's service list.
                                                k4.DeleteSubKeyTree(@"MSSQL$" + sInstance, false);
                                                bWriteable = true;
                                                if (sw != null)
                                                {
                                                    sw.WriteLine(DateTime.Now.ToString() + " - Registry sub-tree removed: SYSTEM\\CurrentControlSet\\Services\\MSSQL$" + sInstance);
                                                }
                                                k4.Close();
                                            }

                                            k2.Close();
                                        }
                                    }
                                    else
                                    {
                                        // questo non lo elimino perchè è valido ma lo aggiungo subito alla lista che andrò a scrivere successivamente
                                        Array.Resize(ref instancesToRemain, instancesToRemain.Length + 1);
                                        instancesToRemain[instancesToRemain.Length - 1] = sInstance;
                                    }
                                }
                            }

                            k1.Close();
                        }
                        else
                        {
                            Array.Resize(ref instancesToRemain, instancesToRemain.Length + 1);
                            instancesToRemain[instancesToRemain.Length - 1] = sInstance;
                        }
                    }

                    // alla fine, se ho rimosso qualche istanza riscrivo il valore
                    if (instancesToRemain.Length != aInstances.Length)
                    {
                        // SetValue with a string array stores a multi-string value, the same kind
                        // read above.
                        k.SetValue("InstalledInstances", instancesToRemain);
                        bWriteable = true;
                        if (sw != null)
                        {
                            sw.Write(DateTime.Now.ToString() + @" - Value set for SOFTWARE\Microsoft\Microsoft SQL Server\InstalledInstances to");
                            foreach (string instance in instancesToRemain)
                            {
                                sw.Write(" " + instance);
                            }
                            sw.WriteLine();
                        }
                    }
                }
                k.Close();
            }
            catch (Exception except)
            {
                this.ManageException(except, "cleanSQLServerRegistryEntries");
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            return bWriteable;
        }

        /// <summary>
        /// Lists the child namespaces of root\Microsoft\sqlserver and returns the full path of the
        /// first candidate whose SqlServiceAdvancedProperty class has at least one instance. It
        /// returns an empty string when no candidate qualifies. Candidates are tried in descending
        /// string order, so ComputerManagement12 is probed before ComputerManagement11. A
        /// ManagementException while listing namespaces reaches the caller.
        /// </summary>
        private string GetWmiNameSpaces()
        {
            string strWmiSQLBase = @"root\Microsoft\sqlserver";
            List<string> listNameSpaces = new List<string>();
            try
            {
                ManagementClass nsClass = new ManagementClass(
                    new ManagementScope(strWmiSQLBase),
                    new ManagementPath("__namespace"),
                    null);

                // Each __namespace instance's Name is the short name of one child namespace,
                // without the root path.
                foreach (ManagementObject ns in nsClass.GetInstances())
                {
                    listNameSpaces.Add(ns["Name"].ToString());
                }
            }
            catch (ManagementException e)
            {
                throw e;
            }

            if (listNameSpaces.Count > 0)
            {
                IEnumerable<string> query;
                // With 2005 support, any name containing ComputerManagement qualifies, even
                // without a number. Otherwise the regex requires digits right after it, so plain
                // ComputerManagement is excluded.
                if (this.IsSql2005Supported == true)
                {
                    query = from n in listNameSpaces
                            where n.Contains("ComputerManagement")
                            orderby n descending
                            select n;
                }
                else
                {
                    query = from n in listNameSpaces
                            where System.Text.RegularExpressions.Regex.Match(n, @"\b(ComputerManagement)(?<version>\d+)").Success
                            orderby n descending
                            select n;
                }

                bool bOk = false;
                foreach (string n in query)
                {
                    string sTSQLQuery = string.Format(@"select * from SqlServiceAdvancedProperty");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(strWmiSQLBase + @"\" + n.ToString(), sTSQLQuery);
                    // Probing with a real query skips namespaces that exist but hold no service
                    // data. The first non-empty one wins.
                    if (searcher.Get().Count > 0)
                    {
                        strWmiSQLBase = strWmiSQLBase + @"\" + n.ToString();
                        bOk = true;
                        break;
                    }
                }
                if (!bOk)
                    strWmiSQLBase = string.Empty;

            }
            else
            {
                strWmiSQLBase = string.Empty;
            }

            return strWmiSQLBase;
        }

        /// <summary>
        /// Static variant that ignores IsSql2005Supported and does not probe for service data. It
        /// appends ComputerManagement12, 11 or 10, preferring the highest present. It returns an
        /// empty string when none of these three exists, including when only other version numbers
        /// are present.
        /// </summary>
        public static string GetCorrectWmiNameSpace()
        {
            string strWmiSQLBase = @"root\Microsoft\sqlserver";
            List<string> listNameSpaces = new List<string>();
            try
            {
                ManagementClass nsClass = new ManagementClass(
                    new ManagementScope(strWmiSQLBase),
                    new ManagementPath("__namespace"),
                    null);

                foreach (ManagementObject ns in nsClass.GetInstances())
                {
                    listNameSpaces.Add(ns["Name"].ToString());
                }
            }
            catch (ManagementException e)
            {
                throw e;
            }

            if (listNameSpaces.Count > 0)
            {
                // Checked from highest to lowest, so with 10 and 12 both present the result is
                // root\Microsoft\sqlserver\ComputerManagement12.
                if (listNameSpaces.Contains("ComputerManagement12"))
                {
                    strWmiSQLBase += @"\ComputerManagement12";
                }
                else if (listNameSpaces.Contains("ComputerManagement11"))
                {
                    strWmiSQLBase += @"\ComputerManagement11";
                }
                else if (listNameSpaces.Contains("ComputerManagement10"))
                {
                    strWmiSQLBase += @"\ComputerManagement10";
                }
                else
                {
                    strWmiSQLBase = string.Empty;
                }

            }
            else
            {
                strWmiSQLBase = string.Empty;
            }
            
            return strWmiSQLBase;
        }

        /// <summary>
        /// Returns the instance names printed by sqllocaldb i, one per line. It returns null when
        /// the Installed Versions key is missing, has no subkeys, or lacks InstanceAPIPath, when
        /// the utility prints nothing, or when an error occurs.
        /// </summary>
        public string[] getLocalDBInstances()
        {
            string[] localDBInstances = null;
            try
            {
                RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions", false);
                if (k == null)
                {
                    return localDBInstances;
                }
                string[] installedVersions = k.GetSubKeyNames();
                if (installedVersions != null && installedVersions.Length > 0)
                {
                    // prendo l'ultima versione
                    string versionKey = installedVersions[installedVersions.Length - 1];
                    RegistryKey versionInstalled = k.OpenSubKey(versionKey);
                    if (versionInstalled != null)
                    {
                        string instanceAPIPath = (string)versionInstalled.GetValue("InstanceAPIPath");
                        // InstanceAPIPath only has to be present. Its value is not used, because
                        // the utility is found through the machine PATH.
                        if (instanceAPIPath != null)
                        {
                            // faccio la query sulle istanze
                            string argument = "i";
                            string result = RunSqlLocalDbUtility(argument);
                            if (!string.IsNullOrEmpty(result))
                            {
                                // Splitting on both CR and LF with empty entries removed turns
                                // "A\r\nB\r\n" into A and B.
                                localDBInstances = result.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            }
                        }
                        versionInstalled.Close();
                    }
                }
                k.Close();
            }
            catch (Exception except)
            {
                this.ManageException(except, "getLocalDBInstances");
            }

            return localDBInstances;
        }

        /// <summary>
        /// Returns the text starting at an "np" followed by a non-alphanumeric character, or by
        /// nothing, and running to the end of the input; otherwise it returns null. Without
        /// Multiline, $ matches only at the end of the input or before a final newline, and . does
        /// not cross line breaks, so the match must lie on the last line. For example, "pipe:
        /// np:\\.\pipe\X\tsql\query" yields "np:\\.\pipe\X\tsql\query".
        /// </summary>
        public string GetNamePipe(string info)
        {
            string namePipe = null;
            Match pipeNameMatch = System.Text.RegularExpressions.Regex.Match(info, @"np(?:[^a-zA-Z0-9].*$|$)");
            if (pipeNameMatch.Success)
            {
                namePipe = pipeNameMatch.Value;
            }
            return namePipe;
        }

        public string RunSqlLocalDbUtility(string CommandArguments)
        {
            // cerco l'utility nel PATH della macchina
            string SqlLocalDbProcess = null;
            // Only the machine-level PATH is searched, not the process or user PATH, and the first
            // directory holding sqllocaldb.exe wins. If none does, the variable keeps the last
            // candidate path and the existence check below throws.
            string pathEnv = Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Machine);
            string[] pathEnvChunks = pathEnv.Split(Path.PathSeparator);

            foreach (string path in pathEnvChunks)
            {
                SqlLocalDbProcess = Path.Combine(path, "sqllocaldb.exe");
                if (File.Exists(SqlLocalDbProcess)) break;
            }

            string result = string.Empty;

            #region ESEGUO L'UTILITY
            try
            {
                FileInfo finfo = new FileInfo(SqlLocalDbProcess);
                if (!File.Exists(SqlLocalDbProcess))
                {
                    // The missing file becomes a plain Exception carrying the path. The catch
                    // below rethrows it, so callers such as getLocalDBInstances receive it.
                    throw (new Exception(SqlLocalDbProcess + " do not exists"));
                }

                // prepare the process to run
                Process myProcess = new Process();
                myProcess.EnableRaisingEvents = true;
                myProcess.StartInfo = new System.Diagnostics.ProcessStartInfo();

                myProcess.StartInfo.FileName = SqlLocalDbProcess;
                // The utility runs from its own folder, with the given arguments passed unchanged,
                // such as "i" for listing instances.
                myProcess.StartInfo.WorkingDirectory = finfo.DirectoryName;
                myProcess.StartInfo.Arguments = CommandArguments;

                // redirect the standard error and output
                myProcess.StartInfo.RedirectStandardError = true;
                myProcess.StartInfo.RedirectStandardOutput = true;
                // Redirecting standard output and error requires UseShellExecute to be false, and
                // CreateNoWindow keeps a console window from appearing.
                myProcess.StartInfo.UseShellExecute = false;
                myProcess.StartInfo.CreateNoWindow = true;

                myProcess.Start();
                // The process is awaited before its output is read. The whole output is returned
                // as one string, which is empty when nothing was printed.
                myProcess.WaitForExit();
                if (!myProcess.HasExited)
                {
                    if (myProcess.Responding == true)
                        myProcess.CloseMainWindow();
                    else
                        myProcess.Kill();
                }
                if (myProcess.StandardOutput != null)
                {
                    result = myProcess.StandardOutput.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            #endregion

            return result;
        }

    }
}
