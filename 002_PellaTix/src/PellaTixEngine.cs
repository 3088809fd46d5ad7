/*
 * Runs one serialization and test pass on a device reached through its own Wi-Fi soft AP. DoTest
 * calls Initialize, which validates the configuration and appliance data and creates the WLAN
 * manager; it then retries a cycle that connects to the device's SSID, calls Serialization and
 * removes the Wi-Fi profile. Serialization hands off to ExecuteSerializationAndTest, which opens
 * an SSH session, writes identity and password files, uploads certificates, the meatball and
 * scripts over SCP, and then checks the device against the filesToWrite, filesToTransfer and
 * uciSettings lists that the write and upload helpers fill. Step outcomes go through
 * ReportTestProgress into results, resultData.Error and the TestProgress event, and failures
 * travel as FactoryServiceException out of ThrowIfFailed to the ShowException catch filter.
 * IsAPAvailable, ScanAP and ConnectToWifi throw until Initialize has created the WLAN manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PellaTix.Utilities;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace PellaTix
{
    public class PellaTixEngine
    {
        /// <summary>
        /// Remote directories on the device. The write and check steps below keep pnc, elc, sn and
        /// sdi under ROOT_PI_DIR, and mps, anc, ppsw and the swanc files under ROOT_NIUX_DIR.
        /// </summary>
        private static string ROOT_PI_DIR = "/root/pi";
        private static string ROOT_NIUX_DIR = "/root/niux";
        /// <summary>
        /// StoreUrls writes one configured server URL into each of these four files. A file is
        /// written only when its URL is non-empty, so an unset server leaves the device file
        /// untouched.
        /// </summary>
        private static string ROOT_OTA_DESCURL = "/root/ota/descurl";
        private static string ROOT_OTA_ACSURL = "/root/ota/acsurl";
        private static string ROOT_OTA_ARTESURL = "/root/ota/artesurl";
        private static string ROOT_OTA_CPSURL = "/root/ota/cpsurl";
        /// <summary>
        /// CheckSerializationCongruence reads this directory back and compares its pnc, sn and, for
        /// EMEA units, elc files with the appliance data.
        /// </summary>
        private static string TMP_PI_DIR = "/tmp/pi";
        /// <summary>
        /// Result texts for progress reports. ThrowIfFailed reports SUCCEEDED for a passing step,
        /// and SKIPPED marks steps turned off by configuration.
        /// </summary>
        private static string SUCCEEDED = "SUCCESS";
        private static string FAILED = "FAILED";
        private static string SKIPPED = "SKIPPED";

        /// <summary>
        /// SSH session for the current run. GetSshClient sets it in ExecuteSerializationAndTest or
        /// Reset, and CloseCommunication disposes it and sets it back to null, so the private
        /// helpers that call it work only between those two points.
        /// </summary>
        private SshClientMinotia _sshClient = null;
        /// <summary>
        /// CloseCommunication disconnects and disposes this client when it is set. UploadFiles does
        /// not use it and opens a local ScpClient of its own.
        /// </summary>
        private ScpClient _scpClient = null;
        /// <summary>
        /// Cryptographic random source that NextRandom reads when building random passwords.
        /// </summary>
        private readonly RandomNumberGenerator generator = RandomNumberGenerator.Create();
        /// <summary>
        /// Gets one entry for each ReportTestProgress call. Serialization writes its contents to
        /// the full_log file and GetResults exposes them.
        /// </summary>
        private EOLTestResults results = new EOLTestResults();
        private EngineConfiguration _engineConfig = new EngineConfiguration();
        /// <summary>
        /// StartPrivatePKComputation sets both fields, and GetPrivateKeyFile joins the thread and
        /// then reads the key lines from threadedPKComputation.Result.
        /// </summary>
        private ThreadedMethod<string[]> threadedPKComputation;
        private Thread workerThreadPKComputation;
        private ManualResetEvent pswdEvent = new ManualResetEvent(false);
        /// <summary>
        /// Initialize creates this manager. The scan and connect methods throw
        /// InvalidOperationException while it is null, and its status event keeps _isWifiConnected
        /// up to date.
        /// </summary>
        private WlanManager wlanManager = null;

        /// <summary>
        /// ExecuteSerializationAndTest clears all three lists at its start. The write, upload and
        /// UCI helpers then append what they did, and WriteFileSucceeded,
        /// TransferringFilesSucceeded and CheckUciSettings check the device against them.
        /// </summary>
        private List<FileToTransfer> filesToTransfer = new List<FileToTransfer>();
        private List<UciSettings> uciSettings = new List<UciSettings>();
        private List<MinotiaFile> filesToWrite = new List<MinotiaFile>();
        /// <summary>
        /// GetNiuxProcessNames fills these from the /usr/bin listing. They stay empty until it runs
        /// and become null when none of the candidate names is present, because FirstOrDefault
        /// returns null.
        /// </summary>
        private string dllProcessName = "";
        private string haclProcessName = "";

        /// <summary>
        /// Local path of the temporary private key file. TransferringFilesSucceeded and the finally
        /// block of ExecuteSerializationAndTest delete the file while this path points to an
        /// existing file.
        /// </summary>
        private string pkFileName;
        /// <summary>
        /// Follows each WLAN status event received while an SSH client exists. Its default is
        /// false, so an upload failure before any status event is wrapped as a lost Wi-Fi
        /// connection.
        /// </summary>
        private bool _isWifiConnected;

        /// <summary>
        /// Initialize sets this, Serialization sets it again, and ReportTestProgress passes it in
        /// each TestProgress event it raises.
        /// </summary>
        public DateTime startTime { get; set; }

        public event TestReportEventHandler TestProgress;

        /// <summary>
        /// NotifyCancel sets this flag and Initialize clears it. The engine checks it only before
        /// connecting, before serializing and after the Wi-Fi tests, so a cancel takes effect at
        /// the next of those points.
        /// </summary>
        public bool CancelPending = false;

        /// <summary>
        /// NotifyCancel sends Cancel(true) to each observer here. Subscribe adds the USB and
        /// antenna testers, and Unsubscribe empties the whole list.
        /// </summary>
        public IList<ITestObserver> TestObservers;

        /// <summary>
        /// Record of the current unit's run. PrepareSerializationDataResult starts it, the steps
        /// fill in passwords, ANC and antenna results, and DoTest and Serialization pass it to the
        /// statistic and serialization logs.
        /// </summary>
        public EOLResultData resultData = new EOLResultData();

        public EngineConfiguration EngineConfig
        {
            get { return _engineConfig; }
            set { _engineConfig = value; }
        }

        /// <summary>
        /// Initialize sets this, and the serialization writes and the congruence check read PNC,
        /// ELC and serial number from it.
        /// </summary>
        public ApplianceInfo UnitUnderTestInfo { get; set; }

        public PellaTixEngine()
        {
            this.TestObservers = new List<ITestObserver>();
        }

        public void Unsubscribe()
        {
            TestObservers.Clear();
        }

        /// <summary>
        /// Adds an observer only once; a second call with the same instance does nothing.
        /// </summary>
        public void Subscribe(ITestObserver testObserver)
        {
            if (!TestObservers.Contains(testObserver))
                TestObservers.Add(testObserver);
        }

        public void NotifyCancel()
        {
            // A cancel does not stop a step that is already running. It sets this flag, reports an
            // error, which also sets resultData.Error, and passes the cancel on to each observer.
            CancelPending = true;
            this.ReportTestProgress("NotifyCancel", "OPERATION CANCELED BY USER", MessageType.Error);
            foreach (var testObserver in TestObservers)
                testObserver.Cancel(true);
        }

        public bool DoTest(ApplianceInfo applianceInfo, EngineConfiguration engineCfg)
        {
            // The assembly's version string is reported as the test name, with an empty result,
            // before anything else runs.
            this.ReportTestProgress(VersionInfo.VersionString(typeof(PellaTixEngine)), "", MessageType.Information);

            // A failed Initialize throws instead of returning false, so a bad configuration never
            // reaches the retry loop below.
            if (!Initialize(applianceInfo, engineCfg))
                throw new Exception("Test engine initalization failed.");

            // Each attempt returns its bool result to RetryHelper.Retry, which receives
            // RepetitionDelay milliseconds as its delay and TestRepetitions as its count.
            return RetryHelper.Retry(() =>
            {
                bool Result = false;

                var APinfo = this.ConnectToWifi(applianceInfo, engineCfg);
                // Serialization and profile removal happen only when the connection produced an
                // address. Otherwise the attempt reports false.
                if (APinfo != null && APinfo.Address != null)
                {
                    Result = this.Serialization(applianceInfo, APinfo);
                    // This runs after Serialization returns, whatever its result. If Serialization
                    // throws, for example for an already configured unit, this line is skipped and
                    // the profile stays.
                    DisconnectRemoveProfile(APinfo.SSID);
                }

                this.ReportTestProgress("End", "-------------------------------------", MessageType.Information);

                // Each attempt overwrites Success, so the statistic log records the attempt that
                // just ran.
                resultData.Success = Result;

                // Logs
                if (EngineConfig.StatisticLog)
                    Logger.WriteStatiscitLog(resultData, EngineConfig.StatisticLogFile);

                return Result;
            }, TimeSpan.FromMilliseconds(engineCfg.RepetitionDelay), engineCfg.TestRepetitions);
        }

        public void DisconnectRemoveProfile(string ssid)
        {
            // Does nothing before Initialize has created the WLAN manager.
            if (wlanManager != null)
            {
                wlanManager.DisconnectWlan(ssid);
                wlanManager.RemoveAPProfile(ssid);
            }
        }

        public APState IsAPAvailable(ApplianceInfo applianceInfo, EngineConfiguration engineCfg)
        {
            // Both patterns come from the lowercased colon MAC. The initial one is prefix plus
            // MAC, and the configured one comes from GetConfiguredSSIDPattern. The scan result is
            // tested against the configured pattern first, so an SSID that matches both counts as
            // Serialized rather than Ready. Both tests ignore case.
            APState result = APState.None;
            string initialPatternSSID = GetSSIDPattern(engineCfg.MinotiaSoftAPPrefix, applianceInfo.NiuxMacAddrColons.ToLower());
            string finalSSIDPattern = GetConfiguredSSIDPattern(applianceInfo,
                                                               engineCfg.MinotiaConfiguredSoftAPPrefix,
                                                               engineCfg.Emea);
            if (wlanManager == null)
                throw new InvalidOperationException("Initialize method has not been called.");
            wlanManager.DisconnectAllWlanInterfaces();
            string scannedSsid = wlanManager.ScanNetwork(initialPatternSSID, EngineConfig.MinotiaConfiguredSoftAPTimeout);
            if (Regex.IsMatch(scannedSsid, finalSSIDPattern, RegexOptions.IgnoreCase))
                result = APState.Serialized;
            else if (Regex.IsMatch(scannedSsid, initialPatternSSID, RegexOptions.IgnoreCase))
                result = APState.Ready;
            // None means the scanned SSID matched neither pattern, for example when the scan found
            // nothing in time.
            return result;
        }

        /// <summary>
        /// Returns true when ScanNetwork reports any non-empty SSID for the pattern within the
        /// timeout. All WLAN interfaces are disconnected first.
        /// </summary>
        public bool ScanAP(string ssidPattern, int timeout)
        {
            bool result = false;
            if (wlanManager == null)
                throw new InvalidOperationException("Initialize method has not been called.");
            wlanManager.DisconnectAllWlanInterfaces();
            string scannedSsid = wlanManager.ScanNetwork(ssidPattern, timeout);
            if (!string.IsNullOrEmpty(scannedSsid))
                result = true;
            return result;
        }

        public AccessPointInfo ConnectToWifi(ApplianceInfo applianceInfo, EngineConfiguration engineCfg)
        {
            // The initial SSID is the soft AP prefix followed by the lowercased colon MAC; the
            // final pattern marks a unit that is already configured.
            string MacAddress = applianceInfo.NiuxMacAddrColons.ToLowerInvariant();
            string initialSSIDPattern = GetSSIDPattern(engineCfg.MinotiaSoftAPPrefix, MacAddress);
            string finalSSIDPattern = GetConfiguredSSIDPattern(applianceInfo,
                                                               engineCfg.MinotiaConfiguredSoftAPPrefix,
                                                               engineCfg.Emea);
            if (wlanManager == null)
                throw new InvalidOperationException("Initialize method has not been called.");
            wlanManager.DisconnectAllWlanInterfaces();
            this.ReportTestProgress("ConnectToWifi ", applianceInfo.NiuxMacAddrColons, MessageType.Information);
            Trace.WriteLine("-----------------------------------------------------------------------------------");
            Trace.WriteLine("-----------------------------------------------------------------------------------");

            // ConnecToDUT throws when no address is obtained, so RetryOnException tries again.
            // DelayAfterWiFiConnect serves both as the wait between attempts and as the wait after
            // each connect, and APConnectAttempts bounds the tries.
            return RetryHelper.RetryOnException(() =>
            {
                return ConnecToDUT(initialSSIDPattern, finalSSIDPattern, engineCfg.DelayAfterWiFiConnect);
            }, TimeSpan.FromMilliseconds(engineCfg.DelayAfterWiFiConnect), engineCfg.APConnectAttempts);
        }

        public Dictionary<string, string> GetResults()
        {
            return this.results.GetResults();
        }

        /// <summary>
        /// Opens a separate SSH session that does not touch _sshClient, runs the camera snapshot
        /// and closes the session as the using block ends. The snapshot is null when the tester
        /// returns none.
        /// </summary>
        public byte[] DoUsbCameraTest(System.Net.IPAddress ipAddress)
        {
            byte[] snapshot = null;
            Renci.SshNet.ConnectionInfo conn = GetConnectionInfo(ipAddress);
            using (SshClientMinotia sshSession = GetSshClient(conn))
            {
                snapshot = RunUsbCameraTest(sshSession);
                sshSession.CloseSession();
            }
            return snapshot;
        }

        /// <summary>
        /// Performs the phisical and software serialization and test reports test result.
        /// </summary>
        /// <param name="applianceInfo">Appliance information</param>
        /// <param name="accessPointInfo">Access point SSID</param>
        /// <returns>Sucess or Error</returns>
        public bool Serialization(ApplianceInfo applianceInfo, AccessPointInfo accessPointInfo)
        {
            // Returns false without touching the device when accessPointInfo is null, a cancel is
            // pending or there is no address.
            bool result = false;
            if (accessPointInfo != null)
            {
                // A unit whose SSID already matched the configured pattern is refused with an
                // exception rather than a false result.
                if (accessPointInfo.IsConfigured)
                    throw new FactoryServiceException("It is not possible to process the unit. Already configured", "Serialization");

                if (CancelPending) return false;

                if (!(accessPointInfo.Address is null))
                {
                    this.startTime = DateTime.Now;
                    Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": START " + accessPointInfo.SSID);
                    Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": " +
                        applianceInfo.Pnc + "-" + applianceInfo.Elc + "-" + applianceInfo.ApplianceSerialNumber);

                    // All device work and its checks happen here; the serialization log is written
                    // only when this returns true.
                    result = this.ExecuteSerializationAndTest(accessPointInfo.SSID, accessPointInfo.Address, applianceInfo);

                    if (result)
                    {
                        Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": END " + accessPointInfo.SSID);
                        Trace.WriteLine("SUCCESS");
                       
                        if (EngineConfig.SerializationLog)
                            Logger.WriteSerializationLog(resultData, EngineConfig.SerializationLogFile);
                    }
                    // Whatever the result, every collected test result is written to full_log in
                    // the working directory as lines of the form "[name =>value]", replacing the
                    // earlier file.
                    var Results = results.GetResults();
                    System.IO.File.WriteAllLines("full_log", Results.Select(x => "[" + x.Key + " =>" + x.Value+"]" ).ToArray());

                }
            }
            return result;
        }

        public bool Initialize(ApplianceInfo appInfo, EngineConfiguration eConfig)
        {
            // The configuration is checked first, then the appliance data, then the hardware ANC
            // when the module ANC is to be written. The engine's state is replaced only after all
            // three pass, so a rejected call leaves the previous configuration, unit info and WLAN
            // manager in place.
            try
            {
                eConfig.Check();
            }
            catch (Exception ex)
            {
                this.ReportTestProgress("Please load a correct configuration.", ex.Message, MessageType.Error);
                return false;
            }


            if (!appInfo.IsValid(eConfig.MinotiaSerialize))
            {
                this.ReportTestProgress("Initialize", "Wrong input information.", MessageType.Error);
                return false;
            }
            if (eConfig.WriteModuleAnc && !appInfo.IsCorrectMinotiaHardwareANC)
            {
                this.ReportTestProgress("Initialize", "Invalid MinotiaHardwareANC:" + appInfo.MinotiaHardwareANC, MessageType.Error);
                return false;
            }

            // PrepareSerializationDataResult reads UnitUnderTestInfo and EngineConfig, so it has
            // to follow these two assignments.
            UnitUnderTestInfo = appInfo;
            EngineConfig = eConfig;
            CancelPending = false;
            PrepareSerializationDataResult();
            // Each call creates a new WlanManager and subscribes to its status event.
            InitializeWlanManager();
            startTime = DateTime.Now;
            return true;
        }

        public string VersionString()
        {
            return VersionInfo.VersionString(this.GetType());
        }

        /// <summary>
        /// Sends a jffs2mark command to reset the board configuration
        /// </summary>
        /// <param name="ipAddress">board IP Address</param>
        /// <param name="reboot">force board reboot</param>
        public void Reset(IPAddress ipAddress, bool reboot)
        {
            // The session opened here is stored in _sshClient, and this method does not close it.
            // The reboot, when requested, is sent only after the jffs2mark command has run.
            Renci.SshNet.ConnectionInfo conn = this.GetConnectionInfo(ipAddress);
            ReportTestProgress("SSH CONNECTION", "OPENING . . .", MessageType.Information);
            this._sshClient = GetSshClient(conn);
            ReportTestProgress("Reset", "/sbin/jffs2mark -y", MessageType.Information);
            this._sshClient.CreateAndRunCommandNew("/sbin/jffs2mark -y", 10, true);
            if (reboot)
                this._sshClient.CreateAndRunCommandNew("reboot", 10, true);
        }

        private void InitializeWlanManager()
        {
            // Passing OnReportTestProgress means the manager's messages are recorded only while a
            // TestProgress handler is attached.
            wlanManager = new WlanManager(EngineConfig.WifiNetworkAdapterDeviceDesc, EngineConfig.UseDynamicIPAddress, new TestReportProgressDelegate(OnReportTestProgress));
            wlanManager.ConnectionStatusChanged += WlanManager_ConnectionStatusChanged;
        }

        private void WlanManager_ConnectionStatusChanged(object sender, WifiStatusEventArgs e)
        {
            // Status changes are ignored while there is no SSH client. Otherwise both flags follow
            // the new status, and a disconnect is also reported as an error.
            if (_sshClient != null)
            {
                _isWifiConnected = _sshClient.IsWiFiConnected = e.NewStatus == WifiStatus.Connected;
                if (e.NewStatus == WifiStatus.Disconnected)
                    OnReportTestProgress("Wlan_ConnectionStatusChanged", "wifi connection lost", MessageType.Error);
            }
        }

        /// <summary>
        /// Handles SshClient exceptions during SSH session oppening. Wraps them to inform user.
        /// </summary>
        /// <param name="ex">Thrown exception</param>
        private static void HandleSSHSessionException(Exception ex)
        {
            // Two known failures become an OpenSshSessionException with a readable message: a
            // refused TCP connection, and an authentication failure whose message contains the
            // permission-denied text. Any exception other than SshAuthenticationException,
            // including other socket errors, is thrown again. An SshAuthenticationException with
            // any other message returns without throwing.
            if (ex is System.Net.Sockets.SocketException)
            {
                System.Net.Sockets.SocketException sockEx = ex as System.Net.Sockets.SocketException;
                if (sockEx.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
                    throw new OpenSshSessionException("The connection to the MINOTIA SSH server could not be established. " + sockEx.SocketErrorCode.ToString() + " Ssh disabled.", ex);
            }

            if (ex is SshAuthenticationException)
            {
                if ((ex as SshAuthenticationException).Message.Contains("Permission denied (password)."))
                    throw new OpenSshSessionException("Password for root does not match with the default one. Permission denied(password).", ex);
            }
            else
                throw ex;
        }

        private SshClientMinotia GetSshClient(Renci.SshNet.ConnectionInfo connInfo)
        {
            // When OpenSession throws and HandleSSHSessionException returns without throwing, this
            // returns the constructed client even though its session did not open. It returns null
            // only if the constructor itself threw.
            SshClientMinotia result = null;
            try
            {
                // The client gets the configured connect attempt count and reconnect delay;
                // OpenSession uses them.
                result = new SshClientMinotia(connInfo, EngineConfig.SSHConnectAttempts, EngineConfig.SSHReconnectDelay);
                result.OpenSession();
                this.ReportTestProgress("OpenSSHSession", "SSH Client Version: " + result.ConnectionInfo.ClientVersion + " \r\n" +
                                                          "SSH Server Version: " + result.ConnectionInfo.ServerVersion, MessageType.Information);
                this.ReportTestProgress("OpenSSHSession", SUCCEEDED, MessageType.Execution);
            }
            catch (Exception ex)
            {
                HandleSSHSessionException(ex);
            }
            return result;
        }

        private Renci.SshNet.ConnectionInfo GetConnectionInfo(IPAddress ipAddress)
        {
            // Password authentication always uses the configured MinotiaLogin and MinotiaPassword,
            // so every session in this class logs in with the password from the configuration.
            AuthenticationMethod[] AuthenticationMethods = new AuthenticationMethod[] {
                new PasswordAuthenticationMethod(this.EngineConfig.MinotiaLogin, this.EngineConfig.MinotiaPassword)
            };

            // SSHConnectTimeout is read as whole seconds; for example 15 gives a 15 second
            // connection timeout.
            var connInfo = new Renci.SshNet.ConnectionInfo(ipAddress.ToString(), this.EngineConfig.SSHPort, this.EngineConfig.MinotiaLogin, AuthenticationMethods)
            {
                Timeout = new TimeSpan(0, 0, EngineConfig.SSHConnectTimeout)
            };

            return connInfo;
        }

        private string GetConfiguredSSIDPattern(ApplianceInfo applianceInfo, string minotiaConfiguredSoftAPPrefix, bool emea)
        {
            string result = string.Empty;
            // EMEA units use the full lowercased colon MAC. Other units use four characters of the
            // uppercased NiuxMacAddr starting at index 8, so a 12-character "001122AABBCC" gives
            // "BBCC".
            string macAddress = applianceInfo.NiuxMacAddrColons.ToLower();
            if (!emea)
            {
                macAddress = applianceInfo.NiuxMacAddr.ToUpperInvariant().Substring(8, 4); //Last 4 tiples of a MAC
            }
            if (minotiaConfiguredSoftAPPrefix != string.Empty)
            {
                // The appended "+" is a regex quantifier on the pattern's last character, so
                // "XBBCC+" matches "XBBCC" and "XBBCCC". Prefix and MAC are not escaped, and the
                // match is unanchored, so the pattern can match anywhere in an SSID.
                result = GetSSIDPattern(minotiaConfiguredSoftAPPrefix, macAddress) + "+";
            }
            else
            {
                // With no configured prefix, the pattern is just an escaped plus sign, so any SSID
                // that contains a literal "+" counts as configured.
                result = @"\+";
            }
            return result;
        }

        private AccessPointInfo ConnecToDUT(string initialPatternSSID, string finalSSIDPattern, int delayAfterWifiConnect)
        {
            // The error text is cleared before each attempt, so a failure message from an earlier
            // attempt does not outlive it.
            AccessPointInfo Result = new AccessPointInfo() { Address = null, SSID = null, IsConfigured = false };
            resultData.Error = string.Empty;

            if (CancelPending) return Result;

            // The manager connects to the first AP that matches the initial pattern and returns
            // its SSID and address.
            Result = this.wlanManager.ConnectToAccessPoint(initialPatternSSID, delayAfterWifiConnect);

            if (Result.Address != null)
            {
                // This match is case sensitive, unlike IsAPAvailable. A match marks the unit as
                // configured, which makes Serialization refuse it.
                if (!string.IsNullOrEmpty(finalSSIDPattern) && Regex.IsMatch(Result.SSID, finalSSIDPattern))
                {
                    this.ReportTestProgress("ConnectToDUT", "Already configured " + Result.SSID, MessageType.Error);
                    Result.IsConfigured = true;
                    return Result;
                }
            }
            else
                throw new FactoryServiceException("Failed to connect to desired configured AP.", "ConnectToDUT");

            return Result;
        }

        private string GenerateSecretPassword(string macAddress, bool isEMEA)
        {
            // Length comes from MinotiaProvisioningPasswordLength; GeneratePassword chooses
            // between a MAC hash and random characters.
            string result = GeneratePassword(EngineConfig.PasswordsFromMACHash, macAddress, EngineConfig.MinotiaProvisioningPasswordLength);
            // Transform configured uuid into hexadecimal format
            if (!isEMEA && !EngineConfig.PasswordsFromMACHash)
            {
                // Non-EMEA random passwords are stored as uppercase hex of each character code,
                // which doubles their length: "A1" becomes "4131".
                result = FormatPasswordToHexaDecimal(result);
            }
            if (string.IsNullOrEmpty(result))
            {
                throw new FactoryServiceException("Error: secret password generated is empty", "GenerateSecretPassword");
            }
            return result;
        }

        private string GenerateRootPassword(string macAddress, string secretPsw)
        {
            // If the root password change is off, the configured login password is returned and
            // the emptiness check below does not apply.
            string result = EngineConfig.MinotiaPassword;
            if (EngineConfig.MinotiaChangeRootPassword)
            {
                if (EngineConfig.MinotiaFixedRootPassword)
                {
                    // A fixed password wins, then reuse of the secret when SamePasswords is set,
                    // and only then a new password of MinotiaRootPasswordLength.
                    result = EngineConfig.MinotiaNewRootPassword;
                }
                else
                 if (EngineConfig.SamePasswords)
                {
                    result = secretPsw;
                }
                else
                {
                    result = GeneratePassword(EngineConfig.PasswordsFromMACHash, macAddress, EngineConfig.MinotiaRootPasswordLength);
                }
                Trace.WriteLine("niux root psw generated");
            }
            if (EngineConfig.MinotiaChangeRootPassword && string.IsNullOrEmpty(result))
            {
                throw new FactoryServiceException("Error: root password is empty", "GenerateRootPassword");
            }
            return result;
        }

        private string FormatPasswordToHexaDecimal(string secretPsw)
        {
            // Each character becomes its code in uppercase hex with no padding; every character
            // GeneratePassword can produce has a two-digit code.
            StringBuilder sb = new StringBuilder();
            foreach (char c in secretPsw)
            {
                sb.Append(String.Format("{0:X}", Convert.ToInt32(c)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// UARTWAKEUPSTR handling. To wake up NIUX UART interface using CLI commands, 
        /// change the uart mode through GPIO 110.
        /// </summary>
        private void SetUARTWAkeUpCommand(bool condition)
        {
            // When enabled, the configured command is stored in the uartwakeupstr boot environment
            // variable, and a failed write throws.
            if (condition)
            {
                ThrowIfFailed(this._sshClient.SetBootEnvironment("uartwakeupstr", this.EngineConfig.UARTWakeUpCommand), "set uartwakeupstr");
            }
        }

        private bool PathExists(List<FileToTransfer> collection)
        {
            // Entries are checked in order, and the loop stops at the first failure after
            // reporting it. File.GetAttributes throws for a path that does not exist, so such an
            // entry ends the check with an exception rather than false.
            bool result = true;

            foreach (FileToTransfer File in collection)
            {
                if (File != null)
                {
                    FileAttributes FileAtts = System.IO.File.GetAttributes(File.LocalFullPath);
                    // A directory is recognised only when its attributes equal exactly
                    // FileAttributes.Directory. Because "certsna" contains "certs", a certsna
                    // folder passes through both certificate checks. Either way it must hold at
                    // least one of the configured CertFiles.
                    if ((FileAtts == FileAttributes.Directory) && (Directory.GetParent(File.LocalFullPath).Name.Contains("certs")))
                    {
                        if (!Directory.GetFiles(File.LocalFullPath).Select(path => Path.GetFileName(path)).Intersect(EngineConfig.CertFiles).Any())
                            result = false;
                    }
                    if ((FileAtts == FileAttributes.Directory) && (Directory.GetParent(File.LocalFullPath).Name.Contains("certsna")))
                    {
                        if (!Directory.GetFiles(File.LocalFullPath).Select(path => Path.GetFileName(path)).Intersect(EngineConfig.CertFiles).Any())
                            result = false;
                    }
                    // A folder whose parent name contains "private" must contain the configured
                    // PrivateKeyFile by exact file name.
                    if ((FileAtts == FileAttributes.Directory) && (Directory.GetParent(File.LocalFullPath).Name.Contains("private")))
                    {
                        if (!Directory.GetFiles(File.LocalFullPath).Select(path => Path.GetFileName(path)).Contains(EngineConfig.PrivateKeyFile))
                            result = false;
                    }
                    // Anything not treated as a directory is accepted only if File.Exists finds
                    // it.
                    if ((FileAtts != FileAttributes.Directory) && (!System.IO.File.Exists(File.LocalFullPath)))
                    {
                        result = false;
                    }

                    if (!result)
                    {
                        ReportTestProgress("PathExists", File + " does not exist!", MessageType.Error);
                        break;
                    }
                }
            }
            return result;
        }

        private string[] GeneratePrivateKey()
        {
            // Builds a 2048-bit RSA key on the worker thread and returns it as text lines, which
            // CreateTemporaryPKFile writes out unchanged.
            RSACryptoServiceProvider RSAKey = new RSACryptoServiceProvider(2048);
            Stopwatch timer = new Stopwatch();
            timer.Start();
            KeyPairExporter exporter = new KeyPairExporter();
            string[] result = exporter.ExportKeyPair(RSAKey);
            timer.Stop();
            return result;
        }

        private void StartPrivatePKComputation()
        {
            // The key is computed on a separate thread only when a key file name and remote folder
            // are set and the station generates the pair. The thread overlaps key generation with
            // the SSH steps until GetPrivateKeyFile joins it.
            if (!string.IsNullOrEmpty(EngineConfig.PrivateKeyFile) &&
                !string.IsNullOrEmpty(EngineConfig.MinotiaPrivateKeyFolder) &&
                EngineConfig.KeyPairGenerator == KeyPairGen.TestStation)
            {
                threadedPKComputation = new ThreadedMethod<string[]>();
                workerThreadPKComputation = new Thread(new ParameterizedThreadStart((unused) =>
                {
                    threadedPKComputation.ExecuteMethod(() => GeneratePrivateKey());
                }));

                workerThreadPKComputation.Start();
                ReportTestProgress("Private key computation started...", string.Empty, MessageType.Information);
            }
        }

        private string CreateTemporaryPKFile(string fileName, string[] fileContents)
        {
            // The file lives in the user's temp folder under the configured PrivateKeyFile name,
            // so its upload keeps that name. An existing file of the same name is replaced,
            // because the writer does not append.
            string filePathName = Path.Combine(Path.GetTempPath(), fileName);
            File.Create(filePathName).Close();
            var fi = new FileInfo(filePathName);
            // The file is marked Temporary before the key lines are written; the caller deletes it
            // after the run.
            fi.Attributes = FileAttributes.Temporary;
            StreamWriter sw = new StreamWriter(filePathName, false);

            foreach (string fc in fileContents)
                sw.WriteLine(fc);

            sw.Flush();
            sw.Close();
            return filePathName;
        }

        private bool CreateDirectory(string directoryName)
        {
            string strError;
            // An empty or null name counts as success without any remote call; otherwise the
            // directory is created together with its parents.
            if (!string.IsNullOrEmpty(directoryName) && !_sshClient.CreateDirectory(directoryName, true, out strError))
            {
                this.ReportTestProgress("CreateDirectory", strError, MessageType.Error);
                return false;
            }
            return true;
        }

        private void UploadFiles(List<FileToTransfer> files, IPAddress ipAddress)
        {
            //do not transfer empty strings
            var filesToUpload = from File in files where !string.IsNullOrEmpty(File.LocalFullPath) && !string.IsNullOrEmpty(File.RemotePath) select File;

            // Entries with an empty local or remote path were filtered out just above. That is how
            // the empty FileToTransfer returned by GetMeatball and GetMpstooneScript when a step
            // is off gets dropped.
            this.ReportTestProgress("UploadFiles", "Uploading...", MessageType.Information);
            try
            {
                using (var scpClient = new ScpClient(GetConnectionInfo(ipAddress)))
                {
                    scpClient.Connect();
                    scpClient.Uploading += (object sender, Renci.SshNet.Common.ScpUploadEventArgs e) =>
                    {
                        // Progress is reported only for entries with a non-zero size.
                        if (e.Size != 0L)
                        {
                            this.ReportTestProgress(string.Format("Uploading {0}", e.Filename), string.Format("{0} Bytes Uploaded of {1}", e.Uploaded, e.Size), MessageType.Information);
                        }
                    };
                    foreach (FileToTransfer File in filesToUpload)
                    {
                        if ((System.IO.File.GetAttributes(File.LocalFullPath) & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            // Local files are converted to Linux line endings in place before
                            // upload, so the files on the station are changed too.
                            LinuxFileHelper.TurnFolderFilesToLinuxEOL(File.LocalFullPath);
                            // A directory is uploaded as a whole to RemotePath;
                            // TransferringFilesSucceeded later expects each of its files at
                            // RemotePath plus the file name.
                            scpClient.Upload(new DirectoryInfo(File.LocalFullPath), File.RemotePath);
                        }
                        else
                        {
                            LinuxFileHelper.TurnFileToLinuxEOL(File.LocalFullPath);
                            // A remote path ending in "/" gets the local file name appended, so
                            // "ca.pem" sent to "/etc/certs/" lands at "/etc/certs/ca.pem". Any
                            // other remote path, such as the meatball's "/etc/config/niux", is the
                            // full target name.
                            scpClient.Upload(new FileInfo(File.LocalFullPath), File.RemotePath.EndsWith("/") ? File.RemotePath + Path.GetFileName(File.LocalFullPath) : File.RemotePath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Upload errors are wrapped as a lost connection when the Wi-Fi link has been
                // reported down. Any other failure is rethrown as is.
                if (!_isWifiConnected)
                    throw new FactoryServiceException("wifi connection lost. " + e.Message, e);
                // The plain rethrow keeps the original exception when Wi-Fi was still reported as
                // up.
                throw;
            }
        }

        /// <summary>
        /// Obtains the EMEA security files to transfer
        /// </summary>
        private List<FileToTransfer> GetLocalEMEASecurityFile(bool doStep)
        {
            var localFilesWrapper = new List<FileToTransfer>()
            {

            };
            // Entries are collected in this order: certificates, private key, processing script.
            // Collecting also creates the remote folders over SSH, so this needs an open session.
            if (doStep)
            {
                // Paths are built from the executing assembly's folder joined with backslashes, so
                // the security files are expected next to the binary.
                String fullPathSourceSecurityFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)+"\\"+EngineConfig.SourceSecurityFolder;
                localFilesWrapper.AddRange(GetSecurityCertificates(doStep,true));
                FileToTransfer prKeyFile = GetPrivateKeyFile(fullPathSourceSecurityFolder);
                if (prKeyFile != null)
                    localFilesWrapper.Add(prKeyFile);
                localFilesWrapper.AddRange(GetCertProcessingScript(fullPathSourceSecurityFolder));
                // The whole collection is checked locally before upload, and a failed check stops
                // the run here.
                if (!PathExists(localFilesWrapper))
                    throw new FactoryServiceException("Error getting local security information");
            }
            return localFilesWrapper;
        }

        /// <summary>
        /// Obtains the certificate processing script to transfer
        /// </summary>
        private List<FileToTransfer> GetCertProcessingScript(string fullPathSourceSecurityFolder)
        {
            var localFilesWrapper = new List<FileToTransfer>();

            // The script is transferred only when both its file name and the remote folder are
            // configured. The remote folder is created first, and the trailing "/" makes the
            // upload keep the script's name.
            if (!string.IsNullOrEmpty(EngineConfig.CertProcessingScript) && !string.IsNullOrEmpty(EngineConfig.MinotiaCertProcessingScriptFolder))
            {
                if (!CreateDirectory(EngineConfig.MinotiaCertProcessingScriptFolder))
                {
                    throw new FactoryServiceException("Error creating directory");
                }
                localFilesWrapper.Add(new FileToTransfer
                {
                    LocalFullPath = fullPathSourceSecurityFolder + @"\" + EngineConfig.CertProcessingScript,
                    RemotePath = EngineConfig.MinotiaCertProcessingScriptFolder + "/"
                });
            }
            return localFilesWrapper;
        }

        /// <summary>
        /// Obtains the private key file to transfer
        /// </summary>
        private FileToTransfer GetPrivateKeyFile(string fullPathSourceSecurityFolder)
        {
            FileToTransfer privateKeyFile = null;

            // With no key file name or remote folder configured, this returns null and no key step
            // happens.
            if (!string.IsNullOrEmpty(EngineConfig.PrivateKeyFile) && !string.IsNullOrEmpty(EngineConfig.MinotiaPrivateKeyFolder))
            {
                if (!CreateDirectory(EngineConfig.MinotiaPrivateKeyFolder))
                {
                    throw new FactoryServiceException("Error creating directory");
                }
                // SourceFile mode uploads the whole local "private" folder. PathExists checks that
                // it contains the configured key file name.
                if (EngineConfig.KeyPairGenerator == KeyPairGen.SourceFile)
                {
                    privateKeyFile = new FileToTransfer
                    {
                        LocalFullPath = fullPathSourceSecurityFolder + @"\private\",
                        RemotePath = EngineConfig.MinotiaPrivateKeyFolder + "/"
                    };
                }
                else if (EngineConfig.KeyPairGenerator == KeyPairGen.TestStation)

                {
                    // workerThreadPKComputation is only created when StartPrivatePKComputation
                    // ran, that is for EMEA with StoreSecurityInformation and KeyPairGenerator set
                    // to TestStation. Reaching this line under any other configuration would
                    // dereference a null thread.
                    workerThreadPKComputation.Join(); //ensures the completion of private key calculation
                    // The key lines generated on the worker thread are written to a temp file, and
                    // that file is what gets uploaded.
                    pkFileName = CreateTemporaryPKFile(EngineConfig.PrivateKeyFile,
                                                threadedPKComputation.Result);
                    privateKeyFile = new FileToTransfer
                    {
                        LocalFullPath = pkFileName,
                        RemotePath = EngineConfig.MinotiaPrivateKeyFolder + "/"
                    };
                }
                else    // Generator Disabled. Check private key pre-existence in the board
                {
                    // With no generator, the key must already be on the device, and the run stops
                    // if it is not.
                    string MINOTIA_RSA_KEY_FILE = EngineConfig.MinotiaPrivateKeyFolder + @"/" + EngineConfig.PrivateKeyFile;
                    if (!_sshClient.FileExists(MINOTIA_RSA_KEY_FILE))
                    {
                        this.ReportTestProgress("GetEMEASecurityFile",
                                                "Private key file not present in the device: " + MINOTIA_RSA_KEY_FILE,
                                                MessageType.Error);
                        throw new FactoryServiceException("Private key file not present in the device: " + MINOTIA_RSA_KEY_FILE);
                    }
                    // Null tells GetLocalEMEASecurityFile to add nothing for the key.
                    privateKeyFile = null;
                }
            }
            return privateKeyFile;
        }

        /// <summary>
        /// Obtains the meatball file to transfer
        /// </summary>
        private FileToTransfer GetMeatball(String meatballAncRev)
        {
            // When no revision is configured, the empty wrapper returned here is skipped by
            // UploadFiles and TransferringFilesSucceeded.
            var meatballFileWrapper = new FileToTransfer();

            if (!string.IsNullOrEmpty(meatballAncRev))
            {
                // The revision string is the file name inside the Meatballs folder next to the
                // assembly. On the device the file replaces /etc/config/niux, which DoWifiTest and
                // IsEAPDefinedInMeatball read.
                String PathMeatball = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Meatballs", meatballAncRev);
                meatballFileWrapper = new FileToTransfer
                {
                    LocalFullPath = PathMeatball,
                    RemotePath = "/etc/config/niux"
                };
            }
            return meatballFileWrapper;
        }

        private void StoreUrls(bool doStep)
        {
            // Only runs when security information is stored. Each URL written is recorded in
            // filesToWrite for the later content check.
            if (doStep)
            {
                ReportTestProgress("Storing URLs...", string.Empty, MessageType.Information);
                StoreUrl(EngineConfig.OTADescriptionServer, ROOT_OTA_DESCURL);
                StoreUrl(EngineConfig.OTAServer, ROOT_OTA_ACSURL);
                StoreUrl(EngineConfig.ARTESServer, ROOT_OTA_ARTESURL);
                StoreUrl(EngineConfig.CPSServer, ROOT_OTA_CPSURL);
            }
        }

        private void StoreUrl(string url, string destinationFile)
        {
            //wede consider a case where the content can be empty, server url does no necessarily have to be informed
            if (!string.IsNullOrEmpty(url))
            {
                // A failed write throws, so a partial URL set stops the run.
                ThrowIfFailed(WriteIntoFile(new[] { url }, destinationFile), "StoreUrl");
            }
        }

        private bool IsGtm3Unit()
        {
            // The product class file is read without checking the command's success, and the unit
            // counts as GTM3 when the text contains "MINOTIA_GTM3".
            return _sshClient.GetFileContents("/root/niux/product_class").Result.Contains("MINOTIA_GTM3");
        }

        private void SaveManufacturingState(bool isEmea, int mpsValue)
        {
            // Value 1 runs the full path: stop processes, write the state, verify everything and
            // optionally restart the processes. Value 3 changes EMEA units only. Values 0 and 2
            // just write the value. Any other value throws.
            switch (mpsValue)
            {
                case 1: //auto configuration
                    {
                        // Non-GTM3 units have the process monitor and the hacl process killed;
                        // GTM3 units have the hacl-interface init.d service stopped instead, and
                        // its return value is not checked.
                        bool GtmUnit = IsGtm3Unit();
                        if (!GtmUnit)
                        {
                            KillProcess("niux_process_monitor.sh");
                            KillProcess(haclProcessName);
                        }
                        else
                        {
                            StopInitdService("hacl-interface");
                        }

                        // updates custom_ap_ssid
                        if (!isEmea)
                        {
                            // WriteFileSucceeded skips custom_ap_ssid entries when the
                            // configuration is not EMEA, so this write is not checked again.
                            ThrowIfFailed(WriteIntoFile(new[] { "Air_Conditioner" }, "/root/niux/custom_ap_ssid"), "Write /root/niux/custom_ap_ssid");
                        }

                        if (isEmea && EngineConfig.MinotiaConfigurationCheck)
                        {
                            // With EMEA and the configuration check on, the mps value comes from
                            // the mpstoone script, and ExecuteMpstoone registers the expected mps,
                            // sdi and SSID values for the checks below.
                            ExecuteMpstoone();
                        }
                        else
                        {
                            // Write mps =1
                            ThrowIfFailed(WriteIntoFile(new[] { mpsValue.ToString() }, ROOT_NIUX_DIR + "/mps"), "Write mps");
                        }

                        // Writes are synced and followed by a one second pause and a cache drop
                        // before any file is read back. Then the written files, the transferred
                        // files, the recorded UCI settings and the easycwmp option are checked in
                        // that order, and the first failing check throws.
                        ThrowIfFailed(this.SyncChanges);
                        Thread.Sleep(1000);
                        ThrowIfFailed(this.Drop_Cache);
                        ThrowIfFailed(this.WriteFileSucceeded);
                        ThrowIfFailed(this.TransferringFilesSucceeded);
                        ThrowIfFailed(this.CheckUciSettings);
                        ThrowIfFailed(this.CheckEasyCwmpUciSettings);


                        // Processes are restarted only when RestartProcess is set; otherwise the
                        // unit is left with them stopped.
                        if (EngineConfig.RestartProcess) //Indicates whether the NIUX process should be monitored by the Factory Serice
                        {

                            if (GtmUnit)
                            {
                                if (!StartInitdService("hacl-interface"))
                                    throw new FactoryServiceException("hacl-interface is not running");
                            }
                            else
                            {
                                ThrowIfFailed(this.RunNiuxProcessMonitor);
                            }
                        }

                        break;
                    }
                case 3:
                    // Reached from CheckSerializationCongruence after a mismatch. Value 3 is
                    // written only when mps currently reads exactly "1", so a unit in another
                    // state keeps it. ReadFileContent gives empty text unless the file has a
                    // single line; for example "1\n" reads as "1" and leads to the write.
                    if (isEmea)
                    {
                        CommandResult result = ReadFileContent(ROOT_NIUX_DIR + "/mps", out string niuxMps);
                        ThrowIfFailed(result,"Read current mps value");

                        if (string.Compare(niuxMps, "1") == 0)
                        {
                            ThrowIfFailed(WriteIntoFile(new[] { mpsValue.ToString() }, ROOT_NIUX_DIR + "/mps"), $"Write mps {mpsValue}");
                        }
                    }
                    break;

                case 0:
                case 2:
                    {
                        // Values 0 and 2 are written without touching processes and without a
                        // verification pass.
                        ThrowIfFailed(WriteIntoFile(new[] { mpsValue.ToString() }, ROOT_NIUX_DIR + "/mps"), $"Write mps {mpsValue}");
                    }
                    break;

                default:
                    throw new FactoryServiceException(
                        $"Wrong Manufacturing Procedure States value {mpsValue}", "SaveManufacturingState");
            }
        }

        private void KillProcess(string processName)
        {
            // Processes that are not running are skipped, so killall is never asked to stop a
            // process that is absent.
            if (_sshClient.IsRunningProcess(processName))
            {
                ThrowIfFailed(_sshClient.KillAllProcess(processName), $"killall {processName}");
            }
        }

        private bool StartInitdService(string serviceName)
        {
            CommandResult result = new CommandResult();
            this.ReportTestProgress($"start {serviceName}", $"Starting {serviceName}...", MessageType.Information);

            // Only the running check decides the result: it must succeed and print something. The
            // start command's own output is only reported.
            result = _sshClient.StartInitdService(serviceName);
            this.ReportTestProgress(result.Result ?? string.Empty, $"Check if {serviceName} is running...", MessageType.Information);
            result = _sshClient.CheckProcessRunning(serviceName);

            this.ReportTestProgress($"start {serviceName}", result.Result, MessageType.Information);
            return result.Result != string.Empty && result.Success;
        }

        private bool StopInitdService(string serviceName)
        {
            // Success and failure are both reported, and the bool is returned to the caller.
            CommandResult result = _sshClient.StopInitdService(serviceName);


            if (result.Success)
                this.ReportTestProgress($"stop {serviceName}", SUCCEEDED, MessageType.Execution);
            else
                this.ReportTestProgress($"stop {serviceName}", result.Error, MessageType.Error);

            return result.Success;
        }

        private void ExecuteMpstoone()
        {
            // Finds the path of the 0x0001.txt file under /tmp/HACL4_DATABASE; the file's content
            // becomes the sdi value passed to the uploaded /tmp/mpstoone.sh.
            CommandResult result =
                _sshClient.CreateAndRunCommandNew(
                    "find /tmp/HACL4_DATABASE/ -name '0x0001.txt' | egrep '.*'",
                    10, true);
            ThrowIfFailed(result, "search for sdi");
            string fullSdiValue = GetFullSdiValue(result.Result.TrimEnd('\n'));

            // mpstoone
            CommandResult mpstooneResult = _sshClient.ExecuteScript("/tmp/mpstoone.sh", false, fullSdiValue);
            ThrowIfFailed(mpstooneResult, "/tmp/mpstoone.sh");

            ReportTestProgress("ExecuteMpstoone", mpstooneResult.Result, MessageType.Information);
            // The script's new AP SSID is taken from the last line of its output, after trailing
            // newlines are removed.
            string newApSsid = mpstooneResult.Result.TrimEnd('\n').Split('\n').Last();
            // The script's SSID, the mps value 1, the sdi value and an empty uciotadone file are
            // registered as expectations, and the checks in SaveManufacturingState case 1 verify
            // them.
            uciSettings.Add(new UciSettings() { Configuration = "alljoyn-onboarding", Section = "@onboarding[0]", Option = "apssid", ExpectedValue = newApSsid });
            uciSettings.Add(new UciSettings() { Configuration = "wireless", Section = "@wifi-iface[0]", Option = "ssid", ExpectedValue = newApSsid });

            filesToWrite.Add(new MinotiaFile() { Name = string.Format("{0}/{1}", ROOT_NIUX_DIR, "mps"), ExpectedContent = new[] { "1" } });
            filesToWrite.Add(new MinotiaFile() { Name = string.Format("{0}/{1}", ROOT_PI_DIR, "sdi"), ExpectedContent = new[] { fullSdiValue } });
            filesToWrite.Add(new MinotiaFile() { Name = "/root/ota/niux/uciotadone", ExpectedContent = new[] { string.Empty } });
        }

        private string GetFullSdiValue(string fullSdiPath)
        {
            // Reads the file at the given path and strips its trailing newlines; a failed read
            // throws.
            CommandResult result2 = _sshClient.GetFileContents(fullSdiPath);
            ThrowIfFailed(result2, "get sdi file content");
            string result = result2.Result.TrimEnd('\n');
            return result;

        }

        private bool RunNiuxProcessMonitor()
        {
            const string NIUX_PROCESS_MONITOR = "niux_process_monitor.sh";
            CommandResult result = new CommandResult();
            this.ReportTestProgress(NIUX_PROCESS_MONITOR ?? string.Empty, $"Starting {NIUX_PROCESS_MONITOR}...", MessageType.Information);

            // The monitor is started in the background with all output redirected, so the SSH
            // command returns at once.
            result = _sshClient.RunProcess(NIUX_PROCESS_MONITOR + " </dev/null &> /dev/null &");

            if (result.Success)
            {
                this.ReportTestProgress(NIUX_PROCESS_MONITOR ?? string.Empty, $"Check if {NIUX_PROCESS_MONITOR} is running...", MessageType.Information);
                result = _sshClient.CheckProcessRunning(NIUX_PROCESS_MONITOR);
                this.ReportTestProgress(NIUX_PROCESS_MONITOR ?? string.Empty, result.Result, MessageType.Information);
            }

            // True only when the process check succeeds and prints something. If the start itself
            // failed, the start command's failed result is returned.
            return result.Result != string.Empty && result.Success;
        }

        private bool DisableWiFiInterface()
        {
            bool bResult = true;
            // Only a positive exit status counts as failure. On success the expected disabled=1
            // value is recorded so that CheckUciSettings reads it back later.
            CommandResult result = _sshClient.SetUciConfiguration("wireless", "@wifi-iface[0]", "disabled", "1", true);
            if (result.ExitStatus > 0)
            {
                ReportTestProgress("DisableWiFiInterface", result.Error, MessageType.Error);
                bResult = false;
            }
            else
            {
                uciSettings.Add(new UciSettings() { Configuration = "wireless", Section = "@wifi-iface[0]", Option = "disabled", ExpectedValue = "1" });
            }
            return bResult;
        }

        private bool RestartWiFiInterface()
        {
            bool bResult = true;
            // Runs the wifi command on the device; a positive exit status is reported as an error
            // and returns false.
            CommandResult result = _sshClient.CreateAndRunCommandNew("wifi", 10, true);
            if (result.ExitStatus > 0)
            {
                ReportTestProgress("RestartWiFiInterface", result.Error, MessageType.Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Writes content into a board file
        /// </summary>
        /// <param name="content">lines to copy into the file</param>
        /// <param name="destinationFile">file</param>
        /// <param name="sync">issues linux sync command when wirte is complete</param>
        /// <param name="sleep">when true sleeps during 1sec after file copy</param>
        /// <param name="check">Flags check file creation. Interface UCI is not using it.</param>
        private CommandResult WriteIntoFile(string[] content, string destinationFile, bool sync = false, bool sleep = false, bool check = true)
        {
            // A successful write with check left on is recorded in filesToWrite, so
            // WriteFileSucceeded reads it back after the sync. Callers that pass the result to
            // ThrowIfFailed also need an empty Error.
            if (string.IsNullOrEmpty(destinationFile)) throw new FactoryServiceException("destination file is empty");
            CommandResult cmdResult = _sshClient.WriteAndCheckFileNew(content, destinationFile, sync, sleep);
            if (cmdResult.Success && check)
            {
                filesToWrite.Add(new MinotiaFile() { Name = destinationFile, ExpectedContent = content });
            }
            return cmdResult;
        }

        private bool DisableSSHAtNextBoot()
        {
            int iResult;
            // SSH is disabled at the next boot by setting enable to 0 in the dropbear UCI
            // configuration, and the setting is recorded for CheckUciSettings. The value is then
            // read straight back.
            CommandResult result = _sshClient.SetUciConfiguration("dropbear", "@dropbear[0]", "enable", "0", true);
            if (result.ExitStatus > 0)
            {
                ReportTestProgress("DisableSSH", result.Error, MessageType.Error);
                return false;
            }
            uciSettings.Add(new UciSettings() { Configuration = "dropbear", Section = "@dropbear[0]", Option = "enable", ExpectedValue = "0" });

            result = _sshClient.GetUciConfigurationOption("dropbear", "@dropbear[0]", "enable");
            if (string.IsNullOrEmpty(result.Result))
            {
                ReportTestProgress("DisableSSH", "Edit dropbear configuration failed", MessageType.Error);
                return false;
            }
            else
            {
                // The value after the last "=" is parsed as an integer; for example "x.enable=0\n"
                // gives "0\n", which trims to 0 and passes. Output that does not parse, or any
                // non-zero value, returns false.
                string[] sResult = result.Result.Split(new char[] { '=' });
                try
                {
                    iResult = int.Parse(sResult.Last().Trim('\n'));
                }
                catch
                {
                    ReportTestProgress("DisableSSH", "Can not parse dropbear.enable property from dropbear configuration", MessageType.Error);
                    return false;
                }
                if (iResult != 0)
                {
                    ReportTestProgress("DisableSSH", "Edit dropbear configuration failed, dropbear still enabled", MessageType.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Generate Password based on sensor MAC Address.
        /// </summary>
        private string GeneratePassword(bool useMACHash, string macAddr, int passLen = 32)
        {
            if (useMACHash)
            {
                // The resulting hash is double in length to the  one requested
                return SimpleHash.GetSubHash(macAddr, passLen / 2);
            }
            else
            {
                // Each random character first takes a type from 1 to 3, then a character from that
                // type's range, because NextRandom excludes its upper bound: 65 to 90 is A to Z,
                // 97 to 122 is a to z, 48 to 57 is 0 to 9. The MAC hash branch above uses integer
                // division, so a requested length of 33 passes 16.
                StringBuilder sb = new StringBuilder();
                int iCharType;

                // Generate a random password
                for (int i = 0; i < passLen; i++)
                {
                    // Select character type: Upper case, lower case, number.
                    iCharType = NextRandom(1, 4);
                    if (iCharType == 1) // Upper case character
                    {
                        // Identify a randow char into the asssigned range of characters
                        sb.Append((char)NextRandom(65, 91));
                    }
                    else if (iCharType == 2) // Lower case character
                    {
                        // Identify a randow char into the asssigned range of characters
                        sb.Append((char)NextRandom(97, 123));
                    }
                    else // Number character
                    {
                        // Identify a randow char into the asssigned range of characters
                        sb.Append((char)NextRandom(48, 58));
                    }
                }
                return sb.ToString();
            }
        }

        private int NextRandom(int minValue, int maxValue)
        {
            // Four random bytes become an unsigned integer, and its remainder modulo the span
            // selects a value in [minValue, maxValue).
            byte[] buffer = new byte[4];
            generator.GetBytes(buffer);
            uint value = BitConverter.ToUInt32(buffer, 0);
            // Example: NextRandom(1, 4) with value 10 gives 1 + 10 % 3 = 2. Equal bounds make the
            // span zero, and the modulo then throws DivideByZeroException.
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        private bool CreatePiDirectories()
        {
            string errorMsg;
            // The directories are created without parents, and the /root listing is then checked
            // to confirm both exist.
            if (!_sshClient.CreateDirectory(ROOT_NIUX_DIR, createParentDirectory: false, errString: out errorMsg))
            {
                ReportTestProgress("CreateDirectories", errorMsg, MessageType.Error);
                return false;
            }
            if (!_sshClient.CreateDirectory(ROOT_PI_DIR, createParentDirectory: false, errString: out errorMsg))
            {
                ReportTestProgress("CreateDirectories", errorMsg, MessageType.Error);
                return false;
            }
            var content = _sshClient.ListDirContent("/root");
            if (content.ExitStatus > 0)
            {
                ReportTestProgress("CreateDirectories", content.Error, MessageType.Error);
                return false;
            }
            // This is a substring test on the whole listing, so any entry whose name contains "pi"
            // or "niux" also satisfies it.
            if (!(content.Result.Contains("pi") && content.Result.Contains("niux")))
            {
                ReportTestProgress("CreateDirectories", "cannot create mandatory directories /root", MessageType.Error);
                return false;
            }
            return true;
        }

        private bool CheckFileContent(string directory, List<MinotiaFile> files, bool checkContent)
        {
            // With checkContent false, this returns true without reading anything. Otherwise it
            // reports the first mismatch and stops.
            if (checkContent)
                foreach (var file in files)
                {
                    var result = _sshClient.FileContentMatch(file.ExpectedContent, directory + "/" + file.Name, true);
                    if (!result.Success)
                    {
                        ReportTestProgress("CheckFileContent", result.Error, MessageType.Error);
                        return false;
                    }
                }
            return true;
        }

        private bool CheckFilePresence(string directory, List<MinotiaFile> files)
        {
            // The listing is split on newlines and spaces, and names must match a token exactly,
            // so a file name that contains a space is never found.
            var dirContent = _sshClient.ListDirContent(directory).Result.Split(new[] { "\n", " " }, StringSplitOptions.RemoveEmptyEntries).Where(s => !string.IsNullOrEmpty(s)); ;
            foreach (var rootFile in files)
            {
                if (!dirContent.Contains(rootFile.Name))
                {
                    ReportTestProgress("CheckFileContent", string.Format("No {0}/{1} file on the device.", directory, rootFile.Name), MessageType.Error);
                    return false;
                }
                else
                    this.ReportTestProgress("CheckFileContent", string.Format("{0}/{1} exists", directory, rootFile.Name), MessageType.Information);
            }
            return true;
        }

        private bool CheckFiles(string directory, List<MinotiaFile> files, bool checkContent)
        {
            // File contents are read only after every file has been found present.
            bool result = this.CheckFilePresence(directory, files);
            if (result)
            {
                result = this.CheckFileContent(directory, files, checkContent);
            }
            return result;
        }
        /// <summary>
        /// Reads contents from file on board
        /// </summary>
        /// <param name="fullFileName">file name</param>
        /// <param name="content">content</param>
        /// <returns>CommandResult.Result<CommandResult></returns>
        private CommandResult ReadFileContent(string fullFileName, out string content)
        {
            content = string.Empty;
            CommandResult cmdResults = _sshClient.GetFileContents(fullFileName);
            if (cmdResults.Success)
            {
                // The text is split on the characters of Environment.NewLine and empty pieces are
                // dropped, so "1\n" yields "1" while text with two lines leaves content empty. The
                // command result is returned either way, so the caller decides what a failure
                // means.
                string[] lines = cmdResults.Result.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (lines != null && lines.Length == 1)
                {
                    content = lines[0];
                }
            }
            return cmdResults;
        }

        private bool CheckSerializationCongruence(ApplianceInfo applianceInfo)
        {
            string[] dirContent = _sshClient.ListDirContent(TMP_PI_DIR).Result.Split(new[] { "\n", " " }, StringSplitOptions.RemoveEmptyEntries).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            // PNC is compared first, then serial number, then ELC for EMEA units. A failure skips
            // the rest, so the error reported comes from the first mismatch.
            var result = _sshClient.FileContentMatch(new[] { applianceInfo.Pnc }, TMP_PI_DIR + "/pnc", true);

            if (result.Success)
            {
                result = _sshClient.FileContentMatch(new[] { applianceInfo.ApplianceSerialNumber }, TMP_PI_DIR + "/sn", true);
                if (result.Success && applianceInfo.EMEA)
                {
                    result = _sshClient.FileContentMatch(new[] { applianceInfo.Elc }, TMP_PI_DIR + "/elc", true);
                }
            }
            if (!result.Success)
            {
                ReportTestProgress("CheckSerializationCongruence: mismatch detected", result.Error, MessageType.Error);
            }
            return result.Success;
        }

        private bool CheckMINOTIAConfiguration()
        {
            var Result = false;
            // The device is polled once per second for /tmp/cfgdone until it appears or the
            // timeout passes. A timeout of 5 gives about five checks, and a timeout of zero checks
            // nothing and fails.
            TimeSpan timeout = TimeSpan.FromSeconds(EngineConfig.MinotiaConfigurationCheckTimeout);
            var time_start = DateTime.Now;
            while ((DateTime.Now - time_start) < timeout && timeout != TimeSpan.Zero)
            {
                this.ReportTestProgress("CheckMINOTIAConfiguration", "Checking /tmp/cfgdone ...", MessageType.Information);
                // The assignment inside the condition keeps the last existence result, and the
                // loop ends as soon as it is true.
                if (Result = _sshClient.FileExists("/tmp/cfgdone")) break;
                Thread.Sleep(1000);
            }
            if (!Result)
                ReportTestProgress("CheckMINOTIAConfiguration", "missing /tmp/cfgdone", MessageType.Error);
            return Result;
        }

        /// <summary>
        /// Generates EMEA Wash Unit Id
        /// PNC-MINOTIA_NIUX-MacAddressWithoutColons
        /// </summary>
        /// <returns>Generated UnitId</returns>
        private string GenerateUnitID(string macAddr, string unitName = "MINOTIA_NIUX")
        {
            // The unit ID takes the first six characters of the uppercased MAC as typed,
            // separators included, then the name, then the full MAC without colons. For example,
            // "00:11:22:aa:bb:cc" gives "00:11:-MINOTIA_NIUX-001122AABBCC".
            string serial = macAddr.ToUpper().Substring(0, 6);
            return serial + "-" + unitName + "-" + macAddr.ToUpper().Replace(":", "");
        }

        private void ReportTestProgress(string testName, string testResult, MessageType type)
        {
            // An error sets resultData.Error to the test name, an information message clears it,
            // and execution messages leave it unchanged. So the error recorded for a run is the
            // last error not followed by an information message.
            if (type == MessageType.Error)
            {
                resultData.Error = testName;
                // ShowException names its reports "Exception: " and puts the literal two
                // characters backslash and r before the stack trace. The verbatim search here
                // finds that marker and appends only the message before it. A result without the
                // marker would make Substring throw.
                if (testName.Contains("Exception:"))
                    resultData.Error += testResult.Substring(0, testResult.IndexOf(@"\r", StringComparison.InvariantCulture));
            }
            else if (type == MessageType.Information)
                resultData.Error = string.Empty;

            // Every report is stored, whether or not a handler is attached; the event adds a
            // newline to the result text.
            results.AddTestResult(testName, testResult);
            if (this.TestProgress != null)
            {
                var args = new TestProgressEventArgs(testName, testResult + Environment.NewLine, this.startTime, type);
                this.TestProgress(this, args);
            }
        }

        //Over loading not performed for optional parameter interface and void unsupportedness
        private void OnReportTestProgress(string testName, string testResult, MessageType type)
        {
            // Forwards to ReportTestProgress only while a handler is attached, so WLAN manager
            // messages are neither stored nor raised otherwise.
            if (this.TestProgress != null)
            {
                ReportTestProgress(testName, testResult, type);
            }
        }

        private void PrepareSerializationDataResult()
        {
            resultData.EmeaRegion = this.UnitUnderTestInfo.EMEA;
            // PNC, ELC and serial number stay blank when serialization is off. RootPassword starts
            // as the configured password, and ExecuteSerializationAndTest replaces it when it
            // stores security information.
            resultData.PNC = EngineConfig.MinotiaSerialize ? UnitUnderTestInfo.Pnc : string.Empty;
            resultData.ELC = EngineConfig.MinotiaSerialize ? UnitUnderTestInfo.Elc : string.Empty;
            resultData.SN = EngineConfig.MinotiaSerialize? UnitUnderTestInfo.ApplianceSerialNumber: string.Empty;
            resultData.MacAddress = UnitUnderTestInfo.NiuxMacAddr;
            // The unit ID is derived from NiuxMacAddr as typed, separators included.
            resultData.UnitID = GenerateUnitID(UnitUnderTestInfo.NiuxMacAddr, "MINOTIA_NIUX");
            resultData.FactoryCode = EngineConfig.FactoryCode;
            resultData.InsertBy = EngineConfig.WorkstationName;
            resultData.RootPassword = EngineConfig.MinotiaPassword;
            resultData.ConfigurationAnc = string.Empty;
            resultData.Environment = GetEnvironment(EngineConfig.OTAServer);
        }

        private string GetEnvironment(string oTAServer)
        {
            string Result = string.Empty;
            // Checks are case-insensitive substrings, and "uat" is tested before "test", so a
            // server string containing both gives "uat". An empty string gives an empty
            // environment, and any other string gives "prod".
            if (oTAServer == string.Empty)
            {
                Result = string.Empty;
            }
            else if (oTAServer.ToLowerInvariant().Contains("uat"))
                {
                Result = "uat";
            }
            else if (oTAServer.ToLowerInvariant().Contains("test"))
            {
                Result = "test";
            }
            else
                Result = "prod";
            return Result;
        }

        private void ThrowIfFailed(Func<bool> func)
        {
            // The report uses the method's name, so passing a method group such as
            // this.SyncChanges reports under "SyncChanges".
            if (func.Invoke())
            {
                ReportTestProgress(func.Method.Name, SUCCEEDED, MessageType.Execution);
            }
            else
            {
                throw new FactoryServiceException("Error during " + func.Method.Name, func.Method.Name);
            }
        }

        private void ThrowIfFailed(CommandResult cmdResult, string command)
        {
            // Passes only when Success is true and Error is exactly the empty string; a null Error
            // counts as failure. The exception carries the command's error and output.
            if (cmdResult.Success && cmdResult.Error == string.Empty)
            {
                ReportTestProgress(command, SUCCEEDED, MessageType.Execution);
                return;
            }
            throw new FactoryServiceException("Command: " + command + " ERROR: " + cmdResult.Error + " \r\nRESULT: " + cmdResult.Result, command);
        }

        // Check SW and Anc to see if they are correct or not
        private bool CheckSwAncFiles()
        {
            // Only swanc's presence is required. The contents of both swanc and swancrev are
            // compared only when MinotiaCheckSwAnc is set; otherwise presence alone passes.
            var swAncNameFile = new MinotiaFile()
            {
                Name = "swanc",
                ExpectedContent = new[] { EngineConfig.MinotiaSwAnc }
            };
            var swAncRevisionNameFile = new MinotiaFile()
            {
                Name = "swancrev",
                ExpectedContent = new[] { EngineConfig.MinotiaSwAncRev }
            };

            var result = CheckFilePresence(ROOT_NIUX_DIR, new List<MinotiaFile>() { swAncNameFile });
            if (result)
            {
                // Only if check files are present it will check its content
                return this.CheckFileContent(ROOT_NIUX_DIR, new List<MinotiaFile>() { swAncNameFile, swAncRevisionNameFile }, this.EngineConfig.MinotiaCheckSwAnc);
            }
            return result;
        }

        private string GetOpenWrtVersion()
        {
            // The command's success is not checked; the text is reported as read, with trailing CR
            // and LF characters removed.
            string version = _sshClient.GetFileContents("/etc/openwrt_version").Result;
            this.ReportTestProgress("NIUX version: ", version, MessageType.Execution);
            return version.TrimEnd(Environment.NewLine.ToCharArray());
        }

        /// <summary>
        /// Implements all the software serialization process
        /// </summary>
        /// <returns>true if success, false if error.</returns>
        private bool ExecuteSerializationAndTest(string dutSSID, IPAddress ipAddress, ApplianceInfo applianceInformation)
        {
            // The three lists are cleared, so the checks cover only this run.
            bool bResult = false;
            filesToWrite.Clear();
            filesToTransfer.Clear();
            uciSettings.Clear();
            this.resultData.MeatballName = EngineConfig.MinotiaMeatball;
            // The flag is only cleared later, by IsCriticalOperation, when an irreversible step is
            // about to run.
            this.resultData.CanBeReprogammed = true; // It is optimistic to illustrate how it works
            this.resultData.WiFiAntennasRes = new List<WiFiAntennaTestResult>();

            try
            {
                //Start Private key processing
                if (EngineConfig.Emea && EngineConfig.StoreSecurityInformation)
                {
                    // Key generation starts before the SSH session opens, so it runs alongside the
                    // early steps.
                    this.StartPrivatePKComputation();
                }

                // SSH connection preparation
                Renci.SshNet.ConnectionInfo conn = GetConnectionInfo(ipAddress);
                // The firmware version, the process names, the PI directories and the SW ANC check
                // all run on the session opened just below.
                ReportTestProgress("SSH CONNECTION", "OPENING . . .", MessageType.Information);

                _sshClient = GetSshClient(conn);

                // Store Firmware Version of niux Unit
                applianceInformation.Firmware =
                    resultData.NiuxVersionString  = GetOpenWrtVersion();
                // Determine test process present in the board (eap|native process)
                ThrowIfFailed(this.GetNiuxProcessNames);
                // Create NIUX directories
                ThrowIfFailed(this.CreatePiDirectories);
                // Checks sw and anc
                ThrowIfFailed(this.CheckSwAncFiles);

                // The final EOL test removes the meatball, runs the UART, USB and antenna tests,
                // and then uploads the meatball again and verifies it.
                if (EngineConfig.Purpose == ApplicationPurpose.FinalEOLTest)
                {
                    DoWifiTest(dutSSID, ipAddress);
                }

                if (CancelPending)
                    return false;

                if (EngineConfig.StoreSecurityInformation)
                {
                    // The secret is generated before the root password, because SamePasswords
                    // makes the root password reuse it.
                    resultData.Secret = GenerateSecretPassword(applianceInformation.NiuxMacAddr, applianceInformation.EMEA);
                    resultData.RootPassword = GenerateRootPassword(applianceInformation.NiuxMacAddr, resultData.Secret);
                    ThrowIfFailed(WriteIntoFile(new[] { resultData.Secret }, ROOT_NIUX_DIR + "/ppsw"), "Write secret ppsw");
                    string[] additionalPasswords = GenerateAdditionalPassword(applianceInformation, EngineConfig.AdditionalPasswordCounter);

                    // Extra passwords are written to files numbered from 2; a counter of 2 writes
                    // ppsw2 and ppsw3.
                    for (int ppswIndex = 0; ppswIndex < EngineConfig.AdditionalPasswordCounter; ppswIndex++)
                    {
                        ThrowIfFailed(WriteIntoFile(new[] { additionalPasswords[ppswIndex] }, ROOT_NIUX_DIR + $"/ppsw{ppswIndex + 2}"), $"Write ppsw{ppswIndex + 2}");
                    }
                    resultData.AdditionalPpsw = additionalPasswords;
                }

                if (applianceInformation.EMEA)
                {
                    // EMEA order: read or write the ANC, collect security files (which creates the
                    // remote folders), upload, store URLs, write the PI files, check them, and run
                    // the certificate script, which needs the uploaded files in place.
                    resultData.ConfigurationAnc = this.ReadWriteNiuxAnc(applianceInformation);
                    // Transfer the following information to the DUT: Security folder(PI), Meatball(NIUX)
                    filesToTransfer.AddRange(GetLocalEMEASecurityFile(EngineConfig.StoreSecurityInformation));
                    // The meatball and the mpstoone script are added as empty wrappers when they
                    // are not configured, and UploadFiles skips them.
                    filesToTransfer.Add(GetMeatball(EngineConfig.MinotiaMeatball));
                    //Script for mpstoone in NIUX
                    filesToTransfer.Add(GetMpstooneScript(EngineConfig.MinotiaSerialize));

                    this.UploadFiles(filesToTransfer, ipAddress);
                    StoreUrls(EngineConfig.StoreSecurityInformation);
                    this.SerializeEMEAUnit(EngineConfig.MinotiaSerialize);
                    // Check file existences and its content
                    this.CheckSerializationSuccess(EngineConfig.MinotiaSerialize && EngineConfig.MinotiaConfigurationCheck);
                    this.ExecuteScript();

                }
                else // NA unit
                {
                    // NA units write PNC and serial number before the upload and send only the
                    // certsna certificates and the meatball.
                    this.SerializeNAUnit(EngineConfig.MinotiaSerialize);

                    filesToTransfer.AddRange(GetSecurityCertificates(EngineConfig.StoreSecurityInformation, false));
                    filesToTransfer.Add(GetMeatball(EngineConfig.MinotiaMeatball));
                    this.UploadFiles(filesToTransfer, ipAddress);
                    //Check file existences and its content
                    this.CheckSerializationSuccess(EngineConfig.MinotiaSerialize && EngineConfig.MinotiaConfigurationCheck);
                }

                // The remaining steps are common to NA and EMEA. IsCriticalOperation clears
                // CanBeReprogammed before each irreversible step runs, so a failed attempt also
                // leaves the unit marked as not reprogrammable.
                this.SetUARTWAkeUpCommand(EngineConfig.UARTWakeUp);
                //security. NA and EMEA share the following commands
                if (this.IsCriticalOperation(EngineConfig.StoreSecurityInformation && this.EngineConfig.MinotiaChangeRootPassword))
                    ThrowIfFailed(this.ChangeRootPassword);
                // Only EMEA units have their Wi-Fi interface disabled.
                if (this.IsCriticalOperation(this.EngineConfig.MinotiaSSHDisable))
                    ThrowIfFailed(this.DisableSSHAtNextBoot);
                if (this.IsCriticalOperation(applianceInformation.EMEA && this.EngineConfig.WiFiDisable))
                    ThrowIfFailed(this.DisableWiFiInterface);

                // Save MPS State. When autoconfiguration is present the serialization is stored
                //(*)since this is quite dangerour any unhandled error should block board to go mandatory
                if (EngineConfig.ManufacturingState >= 0)
                {
                    // Only a state value of 1 marks the unit as not reprogrammable; the return
                    // value is not used.
                    IsCriticalOperation(EngineConfig.ManufacturingState == 1);

                    SaveManufacturingState(applianceInformation.EMEA, EngineConfig.ManufacturingState);
                }
                else
                {
                    // A negative manufacturing state skips the state write and only syncs the
                    // changes.
                    ThrowIfFailed(this.SyncChanges);
                }

                bResult = true;
            }
            catch (Exception ex) when (ShowException(ex))
            {

                // The filter always returns true after reporting, so every exception is caught
                // here and the method returns false.
                bResult = false;
            }
            finally
            {
                // The sessions are closed and the temporary key deleted whatever the outcome, and
                // the antenna log is written even when no antenna test ran.
                this.CloseCommunication();
                if (!string.IsNullOrEmpty(pkFileName) && File.Exists(pkFileName))
                    File.Delete(pkFileName);
                // Logs
                if (EngineConfig.WiFiTestLog)
                    Logger.WriteAntennaTestLog(applianceInformation, this.resultData.WiFiAntennasRes, EngineConfig.WiFiTestLogFile);
            }

            return bResult;
        }

        private string[] GenerateAdditionalPassword(ApplianceInfo applianceInformation, int ppswNum)
        {
            List<string> result = new List<string>();
            // Each password is generated by its own call; a count of zero or less gives an empty
            // array.
            if (ppswNum > 0)
            {
                for (int i = 0; i < ppswNum; i++)
                {
                    result.Add(GenerateSecretPassword(applianceInformation.NiuxMacAddr, applianceInformation.EMEA));
                }
            }
            return result.ToArray();
        }

        private bool IsCriticalOperation(bool condition)
        {
            // Returns the condition unchanged, so callers can wrap it in an if. A true value
            // clears CanBeReprogammed, which is never set back to true later in the run.
            if (condition)
            {
                resultData.CanBeReprogammed = false;
            }
            return condition;
        }

        private void CloseCommunication()
        {
            // Close ssh conections
            if (_sshClient != null)
            {
                // The one second pause sits between closing the session and disposing the client.
                // Both fields are null afterwards, so a second call does nothing.
                _sshClient.CloseSession();
                Thread.Sleep(1000);
                _sshClient.Dispose();
                _sshClient = null;
            }
            if (_scpClient != null)
            {
                _scpClient.Disconnect();
                _scpClient.Dispose();
                _scpClient = null;
            }
        }

        /// <summary>
        /// Obtains the Mpstoone script file to transfer
        /// /tmp/mpstoone
        /// </summary>
        private FileToTransfer GetMpstooneScript(bool bSerialize)
        {
            var Result = new FileToTransfer();
            if (bSerialize)
            {
                // The script is extracted from the embedded resources into the assembly folder and
                // uploaded to /tmp/, where ExecuteMpstoone runs it as /tmp/mpstoone.sh.
                var localFile = ExtractResourceFile(this.GetType().Namespace + ".Script", "mpstoone.sh");
                var PathMpstooneScript = Path.Combine(localFile, "mpstoone.sh");
                Result = new FileToTransfer
                {
                    LocalFullPath = PathMpstooneScript,
                    RemotePath = "/tmp/"
                };
            }
            return Result;
        }

        private bool GetNiuxProcessNames()
        {
            bool bResult = true;

            // The process names are found by exact match in the /usr/bin listing. The EAP names
            // are chosen when the meatball declares eap, or when that lookup fails.
            CommandResult result = _sshClient.ListDirContent("/usr/bin");

            if (result.Success)
            {
                string[] aFileList = result.Result.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                if (IsEAPDefinedInMeatball())
                {
                    dllProcessName = aFileList.Where(s => (s == "eap" || s == "eap_dll")).FirstOrDefault();
                }
                else
                {
                    dllProcessName = aFileList.Where(s => (s == "srac-hacl" || s == "rac_serial2hacl")).FirstOrDefault();
                }

                // Stays null when neither hacl name is in the listing; KillProcess and the UART
                // check then pass that null on.
                haclProcessName = aFileList.Where(s => s == "niuxhaclapl" || s == "hacl-interface").FirstOrDefault();
            }
            else
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Run USB test to test USB functionality
        /// </summary>
        /// <param name="sshSession">a connected SSH session to the niux board</param>
        private byte[] RunUsbCameraTest(SshClientMinotia sshSession)
        {

            // Subscribing lets NotifyCancel reach the tester while it waits up to
            // CameraSnapshotReqTimeout.
            var usbTest = new USBTester(sshSession, ReportTestProgress);
            Subscribe(usbTest);
            byte[] snapshot = usbTest.TakeUsbCameraSnapshot(_engineConfig.CameraSnapshotReqTimeout);
            if (snapshot != null)
            {
                ReportTestProgress("USB TEST", SUCCEEDED, MessageType.Execution);
            }
            return snapshot;
        }

        /// <summary>
        /// Handles exception being thrown from PellaTix instances to inform back to user through the IOTSICTViewer.
        /// </summary>
        /// <returns>true if exception is handled</returns>
        private bool ShowException(Exception ex)
        {
            // A FactoryServiceException is reported under its operation name with its message. Any
            // other exception is reported as "Exception: " with its type, message, a literal \r\n
            // marker and the stack trace, which ReportTestProgress trims at the marker.
            Trace.WriteLine("Exception: " + ex.GetType().ToString() + " - " + ex.Message + " ");
            Trace.WriteLine("Exception: " + ex.StackTrace);

            if (ex is FactoryServiceException)
            {
                FactoryServiceException fsEx = (FactoryServiceException)ex;
                ReportTestProgress(fsEx.OperationName?.ToString() ?? string.Empty, fsEx.Message, MessageType.Error);
            }
            else
                ReportTestProgress("Exception: ", ex.GetType().ToString() + " - " + ex.Message + @"\r\n" + ex.StackTrace, MessageType.Error);

            if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
            {
                ReportTestProgress("Inner Exeception: ", ex.InnerException.GetType().ToString() + " - " + ex.InnerException.Message, MessageType.Error);
                Trace.WriteLine("Inner Exeception: " + ex.InnerException.GetType().ToString() + " - " + ex.InnerException.Message);
            }
            // Always true, so the catch filter handles every exception type.
            return true;
        }

        private string ReadWriteNiuxAnc(ApplianceInfo applianceInformation)
        {
            var niuxAnc = string.Empty;
            // The modes are checked in priority order: check the configured module ANC, else write
            // hardware ANC plus SW ANC, else read the device's ANC, else skip. In check mode an
            // invalid configured ANC skips the check, and an empty ANC is returned.
            if (EngineConfig.MinotiaCheckModuleAnc) //Checking ANC in module
            {
                if (IsValidAnc(EngineConfig.MinotiaModuleAnc))
                {
                    ThrowIfFailed(this.CheckAncFile);
                    niuxAnc = EngineConfig.MinotiaModuleAnc;
                }
            }
            else if (EngineConfig.WriteModuleAnc)
            {
                var swAnc = ReadSwAnc();
                // The written ANC is the hardware ANC, a hyphen, then swanc and swancrev joined
                // with no separator; it must pass IsValidAnc before it is written.
                niuxAnc = applianceInformation.MinotiaHardwareANC + "-" + swAnc;
                if (!IsValidAnc(niuxAnc))
                {
                    ReportTestProgress("SaveModuleAnc", "INVALID anc" + niuxAnc + FAILED, MessageType.Error);
                    throw new FactoryServiceException("Error", "SaveModuleAnc");
                }
                ThrowIfFailed(WriteIntoFile(new[] { niuxAnc }, ROOT_NIUX_DIR + "/anc"), "Write anc");
            }
            else if (EngineConfig.ReadModuleAnc)
            {
                string anc = string.Empty;
                // The file must read as a single line; two lines read as empty, which fails
                // validation and throws.
                ThrowIfFailed(ReadFileContent(ROOT_NIUX_DIR + "/anc", out anc), "ReadModuleAncFile");
                if (IsValidAnc(anc))
                {
                    ReportTestProgress("ReadModuleAncFile: ", "/root/niux/anc: " + anc + " " + SUCCEEDED, MessageType.Execution);
                    niuxAnc = anc;
                }
                else
                {
                    throw new FactoryServiceException("Invalid /root/niux/anc : " + anc, "ReadModuleAncFile");
                }
            }
            else
            {
                ReportTestProgress("ReadModuleAncFile: ", SKIPPED, MessageType.Execution);
            }
            return niuxAnc;
        }

        private bool IsValidAnc(string anc)
        {
            // A valid ANC starts with "A", eight digits, one uppercase letter and a hyphen, and is
            // longer than 11 characters. "A12345678B-" has 11 and fails, while "A12345678B-1"
            // passes.
            var hwRegex = new Regex(@"^A[0-9]{8}[A-Z]{1}-");
            var hwRegexMatch = hwRegex.Match(anc).Value;
            if (anc.Count() <= 11 || String.IsNullOrEmpty(hwRegexMatch))
            {
                return false;
            }
            return true;

        }

        //        O    1     2     3    4     5    6    7    8    9    10   11
        //ANC: A2003532P-080-XXXX0XXXX-0XXX-0XXX-0XXX-0XXX-0XXX-XXX-XX-XXX-XXX
        //------------------------------------^-------^---------^---------------
        private string ReadSwAnc()
        {
            //Read SWANC. It is concatenation of file swanc+swancrev from /root/niux folder
            var swAnc = string.Empty;
            // Each read gives empty text unless its file has exactly one line, and a failed read
            // throws.
            ThrowIfFailed(ReadFileContent("/root/niux/swanc", out string swAncNameFileContent),
                "ReadSwAnc");

            var swANCRevFileContent = string.Empty;
            ThrowIfFailed(ReadFileContent("/root/niux/swancrev", out swANCRevFileContent),
                "ReadSwAnc");
            swAnc = swAncNameFileContent + swANCRevFileContent;
            return swAnc;
        }

        private void CheckFirmwareVersion(string firmware)
        {
            // Checks that /etc/openwrt_version exists, and when MinotiaCheckFirmware is set also
            // that its content matches the given firmware; either failure throws.
            var niuxVersionFile = new MinotiaFile()
            {
                Name = "openwrt_version",
                ExpectedContent = new[] { firmware }
            };

            if (!CheckFiles("/etc", new List<MinotiaFile>() { niuxVersionFile }, this.EngineConfig.MinotiaCheckFirmware))
                throw new FactoryServiceException("Error", "CheckFirmware");
            ReportTestProgress("CheckFirmware", SUCCEEDED, MessageType.Execution);
        }

        private bool CheckAncFile()
        {
            // Unlike CheckSwAncFiles, presence and content are both always checked here.
            var rootAncNameFile = new MinotiaFile()
            {
                Name = "anc",
                ExpectedContent = new[] { EngineConfig.MinotiaModuleAnc }
            };
            // MinotiaModuleANC is a product id
            return CheckFiles(ROOT_NIUX_DIR, new List<MinotiaFile>() { rootAncNameFile }, true);
        }

        /// <summary>
        /// Extract embedded resource and returns the arbitrary path.
        /// </summary>
        /// <param name="resxLocation">Under test project</param>
        /// <param name="fileName">Folder within embedded resource</param>
        /// <returns>Path with extracted resource</returns>
        private string ExtractResourceFile(String resxLocation, String fileName)
        {
            // Returns the assembly folder, not the file path; the caller combines it with the file
            // name.
            var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        
            ResourceHelper.ExtractEmbeddedResource(exePath,resxLocation,fileName);

            return exePath;

        }

        private void CheckSerializationSuccess(bool checkMinotiaConfiguration)
        {
            //CheckSerializationSuccess
            if (checkMinotiaConfiguration)
            {
                // Waits for the device's configuration marker before comparing PI values. A
                // mismatch sets the manufacturing state to 3 before throwing.
                ThrowIfFailed(this.CheckMINOTIAConfiguration);
                if (!this.CheckSerializationCongruence(this.UnitUnderTestInfo))
                {
                    SaveManufacturingState(EngineConfig.Emea, 3);
                    throw new FactoryServiceException("Error", "CheckSerializationCongruence");
                }
                else
                    this.ReportTestProgress("CheckSerializationCongruence", SUCCEEDED, MessageType.Execution);
            }
            else
                this.ReportTestProgress("Check Serialization", SKIPPED, MessageType.Information);
        }

        private void ExecuteScript()
        {
            // Runs the uploaded certificate script from its remote folder in the foreground with
            // an empty parameter; it is skipped when either name is not configured.
            if (!string.IsNullOrEmpty(this.EngineConfig.CertProcessingScript) &&
                !string.IsNullOrEmpty(this.EngineConfig.MinotiaCertProcessingScriptFolder))
            {
                string script = this.EngineConfig.MinotiaCertProcessingScriptFolder + "/" + this.EngineConfig.CertProcessingScript;

                ReportTestProgress("Executing " + EngineConfig.CertProcessingScript + "...", string.Empty, MessageType.Information);
                ThrowIfFailed(_sshClient.ExecuteScript(script, runInBackground: false, param: ""), "Execute " + this.EngineConfig.CertProcessingScript);
            }
        }

        private List<FileToTransfer> GetSecurityCertificates(bool doOperation, bool isEmea)
        {
            var localFilesWrapper = new List<FileToTransfer>()
            {

            };
            if (doOperation)
            {
                // The cert folder is created on the device even when CertFiles lists nothing; a
                // null list counts as empty.
                String fullPathSourceSecurityFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + EngineConfig.SourceSecurityFolder;
                ReportTestProgress("Preparing Certificates...", string.Empty, MessageType.Information);

                //Create a directory to store certification files
                if (!CreateDirectory(this.EngineConfig.MinotiaCertFolder))
                    throw new FactoryServiceException("Error creating directory");

                // EMEA units take files from the certs subfolder and NA units from certsna, so
                // "ca.pem" maps to the assembly folder, SourceSecurityFolder, the subfolder and
                // then "ca.pem".
                string filePath = isEmea ? @"\certs\" : @"\certsna\";
                foreach (var fileName in EngineConfig.CertFiles ?? Enumerable.Empty<String>())
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        localFilesWrapper.Add(new FileToTransfer
                        {
                            LocalFullPath = fullPathSourceSecurityFolder + filePath + fileName,
                            RemotePath = EngineConfig.MinotiaCertFolder + "/"
                        });
                    }
                }
            }
            return localFilesWrapper;
        }

        private void SerializeEMEAUnit(bool serialize)
        {
            if (!serialize)
            {
                this.ReportTestProgress("Serialization ", SKIPPED, MessageType.Information);
            }
            else
            {
                // PNC, ELC and serial number are each written to their own file and recorded for
                // verification, and any failed write throws.
                ThrowIfFailed(WriteIntoFile(new[] { this.UnitUnderTestInfo.Pnc }, ROOT_PI_DIR + "/pnc"), "Write pnc");
                ThrowIfFailed(WriteIntoFile(new[] { this.UnitUnderTestInfo.Elc }, ROOT_PI_DIR + "/elc"), "Write elc");
                ThrowIfFailed(WriteIntoFile(new[] { this.UnitUnderTestInfo.ApplianceSerialNumber }, ROOT_PI_DIR + "/sn"), "Write sn");
            }
        }

        /// <summary>
        /// Require EMEA UnitUnderTestInfo to be initialized
        /// </summary>
        private void SerializeNAUnit(bool condition)
        {
            if (condition)
            {
                // NA units get PNC, then an empty /tmp/provisioning file, then the serial number,
                // and they have no ELC file.
                ThrowIfFailed(WriteIntoFile(new[] { this.UnitUnderTestInfo.Pnc }, ROOT_PI_DIR + "/pnc"), "Write model");
                //BEGIN: Check for uat or test. Provisioning start point for IoT (Cloud Service Provisioning)
                var provisioningDir = _sshClient.CreateAndRunCommandNew("touch /tmp/provisioning", 10, true);
                if (provisioningDir.ExitStatus > 0)
                {
                    ReportTestProgress("SerializeSN", provisioningDir.Error, MessageType.Error);
                    Console.WriteLine(provisioningDir.Error);
                    throw new FactoryServiceException("Error", "SerializeSN");
                }
                //END: Check for uat or test. Provisioning start point for IoT (Cloud Service Provisioning)
                ThrowIfFailed(WriteIntoFile(new[] { this.UnitUnderTestInfo.ApplianceSerialNumber }, ROOT_PI_DIR + "/sn"), "Write serial number");
            }
            else
            {
                this.ReportTestProgress("Serialization ", SKIPPED, MessageType.Information);
            }
        }

        private bool SyncChanges()
        {
            bool bResult = true;
            // Only a positive exit status counts as failure.
            CommandResult result = _sshClient.CreateAndRunCommandNew("sync", 10, true);
            if (result.ExitStatus > 0)
            {
                ReportTestProgress("SyncChanges", result.Error, MessageType.Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Specific method to change root password
        /// </summary>
        /// <returns></returns>
        private bool ChangeRootPassword()
        {

            // Sets the login user's password to the value GenerateRootPassword produced. A failure
            // throws here, before the caller's ThrowIfFailed sees false.
            CommandResult result = _sshClient.Passwd(this.EngineConfig.MinotiaLogin, this.resultData.RootPassword);

            ThrowIfFailed(result, "ChangeRootPassword");
            return result.Success;
        }

        private string GetSSIDPattern(string apPrefix, string macAddress)
        {
            // Plain concatenation of prefix and MAC; regex characters in either one keep their
            // special meaning where the result is used as a pattern.
            StringBuilder apSsid = new StringBuilder();
            apSsid.Append(apPrefix);
            apSsid.Append(macAddress);
            return apSsid.ToString();
        }

        /// <summary>
        /// Checks Files and Folders status are according to modification
        /// </summary>
        private bool TransferringFilesSucceeded()
        {
            // Each local file of an uploaded directory must exist at RemotePath plus its name. The
            // meatball target is compared line by line, and other files must exist at RemotePath
            // plus the local name. The first failure stops the loop.
            var result = true;
            //do not transfer empty strings
            var filesToCheck = from File in filesToTransfer where !string.IsNullOrEmpty(File.LocalFullPath) && !string.IsNullOrEmpty(File.RemotePath) select File;

            foreach (FileToTransfer File in filesToCheck)
            {
                if ((System.IO.File.GetAttributes(File.LocalFullPath) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    foreach (string file in Directory.GetFiles(File.LocalFullPath))
                        if (!_sshClient.FileExists(File.RemotePath + Path.GetFileName(file)))
                        {
                            ReportTestProgress("TransferringFilesSucceeded", File.RemotePath + " missing", MessageType.Error);
                            result = false;
                            break;
                        }
                }
                else
                {
                    // The meatball's remote path is the file itself rather than a folder, so it is
                    // checked by content instead of by name.
                    if (File.RemotePath == @"/etc/config/niux" && _sshClient.FileExists(File.RemotePath))
                    {
                        // Check meatball line by line
                        string[] expectedContent = System.IO.File.ReadAllLines(File.LocalFullPath);
                        CommandResult cmdResult =_sshClient.FileContentMatch(expectedContent, File.RemotePath);
                        if (!cmdResult.Success)
                        {
                            result = false;
                            ReportTestProgress("TransferringFilesSucceeded",
                                                cmdResult.Error,
                                                MessageType.Error);
                            break;
                        }
                        continue;
                    }

                    // Builds the same target name UploadFiles used for remote paths ending in "/".
                    var filePathRemote = File.RemotePath + Path.GetFileName(File.LocalFullPath);

                    if (!_sshClient.FileExists(filePathRemote))
                    {
                        result = false;
                        ReportTestProgress("TransferringFilesSucceeded", File.RemotePath + " missing", MessageType.Error);
                        break;
                    }
                }
            }

            // The generated private key is written as a local temp file only so it can be
            // uploaded. It is deleted here after the transfer check, whatever that check found. If
            // this check does not run, the file is deleted when the serialization ends.
            if (!string.IsNullOrEmpty(pkFileName) && File.Exists(pkFileName))
                File.Delete(pkFileName);

            return result;
        }

        /// <summary>
        /// Checks WriteFiles status
        /// </summary>
        private bool WriteFileSucceeded()
        {
            // Entries are checked in the order they were written. A mismatch is reported as an
            // execution message, so it does not set resultData.Error, and the check stops there.
            var result = true;
            foreach (MinotiaFile file in this.filesToWrite)
            {
                if (!_engineConfig.Emea && file.Name.Contains("custom_ap_ssid"))
                    continue;

                ReportTestProgress("FileContentMatch", file.Name + " Expected value: " + string.Join(",", file.ExpectedContent), MessageType.Information);
                CommandResult cmdResult =_sshClient.FileContentMatch(file.ExpectedContent, file.Name);
                if (!cmdResult.Success)
                {
                    ReportTestProgress("FileContentMatch", cmdResult.Error, MessageType.Execution);
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks UCI files
        /// </summary>
        private bool CheckUciSettings()
        {
            // An empty list of settings passes, because the starting result is marked as a
            // success.
            CommandResult cmdResult = new CommandResult() { Success = true, ExitStatus = 0 };
            foreach (var uciSetting in uciSettings)
            {
                ReportTestProgress("CheckUciSettings", uciSetting.Configuration + " " + uciSetting.Section + " " + uciSetting.Option, MessageType.Information);
                cmdResult = _sshClient.UciConfigurationMatch(uciSetting.Configuration, uciSetting.Section, uciSetting.Option, uciSetting.ExpectedValue);
                if (!cmdResult.Success)
                {
                    ReportTestProgress("uci " + uciSetting.Configuration, cmdResult.Error, MessageType.Error);
                    break;
                }
            }
            return cmdResult.Success;
        }

        /// <summary>
        /// Checks UCI files for easyCWMP configuration
        /// </summary>
        private bool CheckEasyCwmpUciSettings()
        {
            CommandResult cmdResult = new CommandResult() { Success = true, ExitStatus = 0 };

            // The expected easycwmp value is fixed here rather than recorded by an earlier write.
            var uciSetting = new UciSettings() { Configuration = "easycwmp", Section = "@X_SYTAVIO-COM[0]", Option = "AllUpdate", ExpectedValue = "1" };
            ReportTestProgress("CheckEasyCwmpUciSettings", uciSetting.Configuration + " " + uciSetting.Section + " " + uciSetting.Option, MessageType.Information);
            cmdResult =_sshClient.UciConfigurationMatch(uciSetting.Configuration, uciSetting.Section, uciSetting.Option, uciSetting.ExpectedValue);
            if (!cmdResult.Success)
            {
                ReportTestProgress("uci " + uciSetting.Configuration, cmdResult.Error, MessageType.Error);
            }

            return cmdResult.Success;
        }

        private bool Drop_Cache()
        {
            // Only the command's Success flag counts.
            CommandResult result = _sshClient.Drop_Cache();
            return result.Success;
        }

        private bool CertProcessingScriptSucceeded()
        {
            // Passes only when searching check_security.sh for "ping" prints nothing.
            var result = true;
            // it means the check_security file is not replaced so ping -c 2 of certifications is not executed
            if (_sshClient.CreateAndRunCommandNew("cat /usr/bin/check_security.sh | grep ping", 10, true)
                .Result != string.Empty)
            {
                ReportTestProgress("CheckCertProcessingScriptSuccess", EngineConfig.CertProcessingScript + " NOT EXECUTED", MessageType.Error);
                result = false;
            }
            return result;
        }

        #region UART and USB TEST
        // Method to integrate UART and USB tests in the same method
        private void DoWifiTest(string dutSSID, IPAddress ipAddress)
        {
            // The UART test runs only when enabled, and the USB test only inside it. The antenna
            // tests run whenever any antenna check is enabled.
            if(EngineConfig.UartTest)
            {
                // Before executing UART interrupt the last baud rate is obtained.
            int baudRate = DefineUARTBaudRate();
            // The protocol, like the baud rate just above, is read from the meatball, so both
            // reads must come before the meatball is removed on the next step.
            bool eapProtocol = IsEAPDefinedInMeatball();
            // Check if Minotia meatball has been used
            ThrowIfFailed(this.CheckMinotiaMeatballAbsence);
            // Processes that could hold the UART are killed before the tester opens the COM port.
            ThrowIfFailed(this.CheckIfProcessesHoldingUARTRunning);
            var uartTest = new UartTester(_sshClient, ReportTestProgress);

            // The test uses the station's COM port with the baud rate and protocol read from the
            // device.
            if (!uartTest.Run(EngineConfig.UartCOMPort, baudRate, eapProtocol, EngineConfig.UartTimeout))
                throw new FactoryServiceException("Error", "UART TEST");

                if (EngineConfig.USBTest)
                {
            var usbTest = new USBTester(_sshClient, ReportTestProgress);
                    
            if (!usbTest.Run(USBDevice.USB))
                throw new FactoryServiceException("Error", "USB TEST");
                }
        }

            // The antenna tester shares the WLAN manager and the SSID of the current device, and
            // subscribing lets NotifyCancel reach it.
            if (EngineConfig.Check2x2A12 || EngineConfig.Check1x1A1 || EngineConfig.Check1x1A2)
            {
                var wifiTest = new WiFiAntennaTester(_sshClient, EngineConfig, dutSSID, wlanManager,  ReportTestProgress);
                Subscribe(wifiTest);

                //implementation of invokine same method for 3 different cases , antenna selection is intentionaly descendent
                var tests = new Dictionary<AntennaParameter, bool>
                {
                    { new AntennaParameter{AntennaNum = AntennaMode.A1_1X1,
                                           Channel = EngineConfig.ChannelNumber,
                                           MinRssi = EngineConfig.MinRSSI_1x1A1,
                                           MaxRssi = EngineConfig.MaxRSSI_1x1A1,
                                           MinBandwidth = EngineConfig.MinBandwidth1x1A1
                                          }, EngineConfig.Check1x1A1
                    },
                    { new AntennaParameter{AntennaNum = AntennaMode.A2_1x1,
                                           Channel = EngineConfig.ChannelNumber,
                                           MinRssi = EngineConfig.MinRSSI_1x1A2,
                                           MaxRssi = EngineConfig.MaxRSSI_1x1A2,
                                           MinBandwidth = EngineConfig.MinBandwidth1x1A2
                                          }, EngineConfig.Check1x1A2
                    },
                    { new AntennaParameter{AntennaNum = AntennaMode.A12_2X2,
                                           Channel = EngineConfig.ChannelNumber,
                                           MinRssi = EngineConfig.MinRSSI_2x2A12,
                                           MaxRssi = EngineConfig.MaxRSSI_2x2A12,
                                           MinBandwidth = EngineConfig.MinBandwidth2x2A12
                                          }, EngineConfig.Check2x2A12 //<-- this is the boolean 
                    }
                };

                // Only the entries enabled in configuration are run, in the dictionary's order:
                // antenna 1, antenna 2, then both.
                var testResult = wifiTest.Run(tests.Where(a => a.Value).Select(a=>a.Key));

                resultData.WiFiAntennasRes.AddRange(testResult);
                // All results are stored before the check, so the log holds every antenna even
                // when one fails.
                if (resultData.WiFiAntennasRes.Where(r => !r.Success).Count() > 0)
                {
                    throw new FactoryServiceException("Error", typeof(WiFiAntennaTester).Name);
                }
            }

            // Copies the Meatball with UART Component configured
                filesToTransfer.Add(GetMeatball(EngineConfig.MinotiaMeatball));
                // The meatball removed before the UART test is uploaded again, then synced and
                // checked the same way as in SaveManufacturingState.
                this.UploadFiles(filesToTransfer, ipAddress);
                ThrowIfFailed(this.SyncChanges);
                Thread.Sleep(1000);
                ThrowIfFailed(this.Drop_Cache);
                ThrowIfFailed(this.WriteFileSucceeded);
                ThrowIfFailed(this.TransferringFilesSucceeded);
        }

        // Checks if EAP is defined in Meatball file
        private bool IsEAPDefinedInMeatball()
        {
            // Returns true when the grep command fails, so a device without a protocol line is
            // treated as EAP.
            bool bResult = true;
            CommandResult result = _sshClient.CreateAndRunCommandNew("cat /etc/config/niux | grep protocol", 10, true);
            if (result.Success)
            {
                bResult = result.Result.Contains("eap");
            }
            return bResult;
        }

        // Defines the current UART Baud Rate.
        private int DefineUARTBaudRate()
        {
            // The baud rate is the first 4 to 6 digit number in single quotes; "option baudrate
            // '115200'" gives 115200. A failed command gives 9600, while output without a quoted
            // number makes int.Parse throw.
            int iResult = 0;
            CommandResult result = _sshClient.CreateAndRunCommandNew("cat /etc/config/niux | grep baudrate", 10, true);
            if (result.Success)
            {
                Regex hwRegex = new Regex("\'[0-9]{4,6}\'");
                var hwRegexMatch = hwRegex.Match(result.Result).Value;
                iResult = int.Parse(hwRegexMatch.Trim('\''));
            }
            else
            {
                iResult = 9600;
            }
            return iResult;
        }

        //Remove Minotia meatball file if exists
        private bool CheckMinotiaMeatballAbsence()
        {
            // Returns true when the file is absent; otherwise the result of removing it.
            bool blResult = true;
            if (_sshClient.FileExists("/etc/config/niux"))
            {
                ReportTestProgress("RemoveMinotiaMeatball", "Removing ...", MessageType.Execution);
                CommandResult result = _sshClient.RemoveFile("/etc/config/niux");
                if (!result.Success)
                {
                    ReportTestProgress("RemoveMinotiaMeatball Error", result.Error, MessageType.Error);
                }
                blResult = result.Success;
            }
            return blResult;
        }

        //In case niux eap or niux serial2hacl is running, kill the process
        private bool CheckIfProcessesHoldingUARTRunning()
        {
            // The two killall commands are chained with &&, so the second runs only when the first
            // succeeds, and the step fails when either process is not running.
            bool bResult = true;
            if (_sshClient.IsRunningProcess(dllProcessName) || _sshClient.IsRunningProcess(haclProcessName))
            {
                ReportTestProgress("CheckIfProcessesHoldingUARTRunning", "kill " + dllProcessName + " and " + haclProcessName + " processes...", MessageType.Execution);
                CommandResult result = _sshClient.CreateAndRunCommandNew("killall " + dllProcessName + " && killall " + haclProcessName , 10, true);
                if (!result.Success)
                {
                    ReportTestProgress("CheckIfProcessesHoldingUARTRunning Error", result.Error, MessageType.Error);
                }
                bResult = result.Success;
            }
            return bResult;
        }

        #endregion UART and USB TEST
    }
}
