/*
 * Runs a Wi-Fi antenna test against a device reached both over SSH and through a local wireless
 * link. For each antenna mode and channel it rewrites and relaunches a radio setup script on the
 * device, drops and re-establishes the Wi-Fi link and SSH session, checks that the mode took
 * effect, then measures RSSI in both directions and, if enabled, throughput. Run puts the device's
 * current mode first, lets RunAll stop at the first failure or on cancel, and finally restores 2x2
 * mode on channel 6. Teardown must happen before reconnect, and dutIpAddress must be set by the TX
 * measurement before throughput runs. WiFiAntennaTestResult holds one semicolon-separated result
 * row.
 */
using NativeWifi;
using PellaTix.Utilities;
using Renci.SshNet;
 using System;
 using System.Collections.Generic;
 using System.Linq;
using System.Text;
using System.Threading;


namespace PellaTix
{
    /// <summary>
    /// Every method shares the mutable fields below, and the SSH session is closed and reopened
    /// partway through a run, so one instance should drive one run at a time.
    /// </summary>
    class WiFiAntennaTester:ITestObserver
    {
        private SshClientMinotia _sshClient;
        private EngineConfiguration _eConfig;
        private string _ssid;
        /// <summary>
        /// Mode read back from the device at the start of ConfigureAndMeasureRSSI; it is used only
        /// as the label in the disconnect progress messages.
        /// </summary>
        private AntennaMode actualAntennaMode;
        /// <summary>
        /// Set from the requested antenna in ConfigureAndMeasureRSSI and passed to
        /// RestartWithExpectedAntennaMode for verification after a reconfiguration.
        /// </summary>
        private AntennaMode expectedAntennaMode;
        /// <summary>
        /// Filled by Measure_TX_RSSI with the local interface's IPv4 gateway and read by the
        /// throughput test in RunAll. Throughput only runs after a passing RSSI check, which has
        /// already called Measure_TX_RSSI.
        /// </summary>
        string dutIpAddress = string.Empty;
        private WlanManager _wlanManager;

        /// <summary>
        /// Starts as a no-op so ReportProgress can be called without null checks; the setter
        /// ignores null, so passing null to the constructor keeps the no-op.
        /// </summary>
        private TestReportProgressDelegate _reportProgress = (a, e, p) => { };
        private TestReportProgressDelegate ReportProgress
        {
            get { return _reportProgress; }
            set { if (value != null) _reportProgress = value; }
        }
        /// <summary>
        /// Set by Cancel and cleared at the start of Run. It is polled only between antennas and
        /// between connect attempts, so it never interrupts a measurement already running.
        /// </summary>
        private bool CancelPending = false;


        public SshClientMinotia SSHClient
        {
            get { return _sshClient; }
        }

        public WlanManager WlanManager
        {
            get { return _wlanManager; }
            private set { _wlanManager = value; }
        }

        public EngineConfiguration EngineConfig
        {
            get { return _eConfig; }
        }

        public string DutSSID
        {
            get { return _ssid; }
        }

        /// <summary>
        /// Only stores its dependencies and opens no connection. The first thing Run does is send
        /// an SSH command through the session as it stands.
        /// </summary>
        public WiFiAntennaTester(
            SshClientMinotia cli,
            EngineConfiguration eCfg,
            string ssid,
            WlanManager wlanManager,
            TestReportProgressDelegate reportProgress)
        {
            _sshClient = cli;
            _eConfig = eCfg;
            _ssid = ssid;
            _wlanManager = wlanManager;
            ReportProgress = reportProgress;

        }

        public List<WiFiAntennaTestResult> Run(IEnumerable<AntennaParameter> antennas)
        {
            // Cleared so that a cancel left over from an earlier run does not abort this one.
            CancelPending = false;
            AntennaMode currentAntennaMode = GetActualAntennaConfiguration();

            // Moves entries whose mode equals the current one to the front and keeps the relative
            // order of the rest. Example: device in A2_1x1 and input [A12_2X2 ch6, A1_1X1 ch1,
            // A2_1x1 ch11] gives [A2_1x1 ch11, A12_2X2 ch6, A1_1X1 ch1]. The first test can then
            // skip reconfiguring if its channel also matches.
            IEnumerable<AntennaParameter> antennaDary = antennas.Where(a => a.AntennaNum == currentAntennaMode).Concat(antennas.Where(a => !(a.AntennaNum == currentAntennaMode)));
            
            List<WiFiAntennaTestResult> results = RunAll(antennaDary);
            // Restores 2x2 on channel 6 unless the device already reports 2x2; the channel is not
            // compared here. This also runs after a cancel or failure, because RunAll returns
            // normally then, but it is skipped if RunAll throws.
            if (GetActualAntennaConfiguration() != AntennaMode.A12_2X2)
            {
                ReportProgress("default antenna mode 2x2", "Configuring...", MessageType.Information);
                ConfigureAntennaAndRestartAll(new AntennaParameter { AntennaNum = AntennaMode.A12_2X2, Channel = 6 });
                RestartWithExpectedAntennaMode(AntennaMode.A12_2X2);
            }

            return results.ToList();
        }

        /// <summary>
        /// Records both RSSI values before checking either, so a failed result still carries the
        /// measurements. TX is checked first, so an RX problem is reported only when TX is in
        /// range. Success is true only when both values pass. Exceptions set Error and are
        /// rethrown, so the caller gets the exception, not the result.
        /// </summary>
        public WiFiAntennaTestResult ConfigureAndMeasureRSSI(AntennaParameter antenna)
        {
            int txRssi;
            int rxRssi;

            var result = new WiFiAntennaTestResult();

            try
            {
                //we use this variables for Disconnect
                expectedAntennaMode = antenna.AntennaNum;
                actualAntennaMode = GetActualAntennaConfiguration();
                int actualChannel = GetActualChannelNumber();

                // GetActualChannelNumber returns 0 when it cannot read the channel, so an
                // unreadable channel forces a reconfiguration for any nonzero requested channel.
                if (actualAntennaMode != antenna.AntennaNum || actualChannel != antenna.Channel)
                {
                    // Teardown comes first and reconnection second. A mismatch found during
                    // verification throws and lands in the catch below.
                    ConfigureAntennaAndRestartAll(antenna);
                    RestartWithExpectedAntennaMode(expectedAntennaMode);
                }

                txRssi = Measure_TX_RSSI();
                SignalQualityLog(txRssi, "NIUX Signal", antenna.AntennaNum);

                rxRssi = Measure_RX_RSSI();
                SignalQualityLog(rxRssi, "Test Station Signal", antenna.AntennaNum);

                result.Channel = antenna.Channel;
                result.AntennaMode = antenna.AntennaNum;
                result.RssiDUT = txRssi;
                result.RssiTestStation = rxRssi;
                string messageError = "The RSSI value is out of range (measured: {0} , expected range [{1},{2}])\n";
                result.MinRssi = antenna.MinRssi;
                result.MaxRssi = antenna.MaxRssi;
                // Example: with a range of -70 to -30 and a measured TX of -75, Error becomes "TX
                // RSSI" and the method returns with Success still false.
                if (txRssi.IsBetween(antenna.MinRssi, antenna.MaxRssi) == false)
                {
                    result.Error = "TX RSSI";
                    ReportProgress("TX RSSI", string.Format(messageError, txRssi, antenna.MinRssi, antenna.MaxRssi), MessageType.Error);
                    return result;
                }

                
                if (rxRssi.IsBetween(antenna.MinRssi, antenna.MaxRssi) == false)
                {
                    result.Error = "RX RSSI";
                    ReportProgress("RX RSSI", string.Format(messageError, rxRssi, antenna.MinRssi, antenna.MaxRssi), MessageType.Error);
                    return result;
                }
                result.Success = true;
            }
            catch (Exception error)
            {
                result.Error = error.Message;
                result.Success = false;
                throw error;
            }
            return result;
        }

        /// <summary>
        /// A configuration error is only reported, not thrown; a wrong mode is caught later by
        /// CheckAntennaConfiguration. The SSH disconnect sits in finally so the session is closed
        /// even when configuration fails, and the Wi-Fi link is dropped afterwards.
        /// </summary>
        private void ConfigureAntennaAndRestartAll(AntennaParameter antenna)
        {

            try
            {
                ConfigureAntennas(antenna.AntennaNum, antenna.Channel);
            }
            catch (Exception error)
            {
                ReportProgress("configure antenna", error.Message, MessageType.Error);
            }
            finally
            {
                DisconnectSSHSession();
            }
            DisconnectWifi();
        }

        /// <summary>
        /// Return DUT transmit TX RSSI value indicates how strong the signal ,
        /// </summary>
        /// <returns>The RSSI for the most recently received PPDU, in dBm.</returns>
        public int Measure_TX_RSSI()
        {
            // Uses the first connected local interface and requires its profile name to equal the
            // device SSID. Otherwise it throws rather than returning a value.
            NativeWifi.WlanClient.WlanInterface intface = GetWlanInterfaceConnected();
            int rssi = 0;
            if (intface != null && intface.CurrentConnection.profileName.Equals(_ssid))
            {
                ReportProgress("TX RSSI: RSSI VALUE OF NIUX measured by test station", "MEASURING  . . . ", MessageType.Information);

                // The signal is read from the test station's own interface, so it reflects the
                // device's transmission as received locally.
                rssi = intface.RSSI;

                // The local interface's gateway address is taken to be the device's IP address,
                // which the throughput test later connects to.
                dutIpAddress = GetIPAddressWlanInterface(intface);

                if (string.IsNullOrEmpty(dutIpAddress))
                {
                    throw new FactoryServiceException("Cannot detect Wi-Fi parameters in the test station.", "Measure_TX_RSSI");
                }
            }
            else
            {
                throw new FactoryServiceException("wlan profile is not connected", "Measure_TX_RSSI");
            }
            return rssi;
        }

        /// <summary>
        /// Return TEST STATION receive RX RSSI value indicates how strong the signal,
        /// </summary>
        /// <returns>The RSSI for the most recently received PPDU, in dBm.</returns>
        public int Measure_RX_RSSI()
        {
            int rssi = 0;

            ReportProgress("RX RSSI: VALUE OF TEST STATION  measured by NIUX", "MEASURING  . . . ", MessageType.Information);
            // Runs on the device, so this is the test station's signal as the device receives it.
            CommandResult result = _sshClient.CreateAndRunCommandNew("iw dev wlan0 station dump | grep 'signal avg'", 10, true);

            if (!result.Success)
            {
                ReportProgress("RSSI VALUE OF TEST STATION  measured by  NIUX", "Get the RSSI value of test station - Cannot execute the iw command:" + result.Error, MessageType.Error);
            }
            else
            {
                try
                {
                    // Example: "signal avg:  -52 [-55, -54] dBm" splits at the first colon into "
                    // -52 [-55, -54] dBm", is trimmed, then split on spaces to "-52", which parses
                    // to -52. With several stations only the first line's value is used.
                    rssi = int.Parse(result.Result.Split(':')[1].TrimStart().TrimEnd().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries)[0]);
                }
                catch (Exception e)
                {
                    ReportProgress("RX RSSI: VALUE OF TEST STATION measured by NIUX", "Get RSSI value of test station - Cannot parse the result of iw command(" + e.Message + ")", MessageType.Error);
                }
            }
            // If the command fails or parsing fails, the error is reported and 0 is returned
            // instead of throwing, so the range check in ConfigureAndMeasureRSSI judges the 0.
            return rssi;
        }

        /// <summary>
        /// Tests antennas in the given order and stops at the first failed result. The returned
        /// list can therefore be shorter than the input, and it has no entries for antennas after a
        /// failure or cancel.
        /// </summary>
        private List<WiFiAntennaTestResult> RunAll(IEnumerable<AntennaParameter> antennas)
        {
            var resultAntennas = new List<WiFiAntennaTestResult>();
            foreach (var antenna in antennas)
            {
                string testName = antenna.AntennaNum.GetDescription() + " TEST - Wi-Fi Channel: " + antenna.Channel;

               
                if (CancelPending)
                {
                    ReportProgress(testName , " CANCELED BY USER...", MessageType.Error);
                    break;
                }

                ReportProgress(testName + " TEST RUNNING ", ". . .", MessageType.Information);


               
                // The RSSI step is wrapped in RetryHelper.Retry with a 1-second interval and the
                // configured repetition count.
                WiFiAntennaTestResult resultTest = RetryHelper.Retry<WiFiAntennaTestResult>(()=> ConfigureAndMeasureRSSI(antenna), TimeSpan.FromSeconds(1), _eConfig.RSSIAndThroughputRepetitionTestNum);
                if (_eConfig.ThroughputTest && resultTest.Success)
                {
                    // A new throughput tester is built for each antenna on the same SSH session.
                    // It gets the raw delegate field, which is never null.
                    WiFiThroughputTester wifiThroughputTester = new WiFiThroughputTester(_sshClient, _eConfig, _reportProgress);

                    WiFiThroughputResult resultThroughput = RetryHelper.Retry<WiFiThroughputResult>(() => wifiThroughputTester.Run(antenna, dutIpAddress, _eConfig.ThroughputTestTCPPort, _eConfig.ThroughputTestDuration, _eConfig.ThroughputTestServerTOutmSec), TimeSpan.FromSeconds(10), _eConfig.RSSIAndThroughputRepetitionTestNum);
                    resultTest.ThroughputResult = resultThroughput;
                    // With &=, a result counts as passing only if both the RSSI and throughput
                    // checks passed.
                    resultTest.Success &= resultThroughput.Success;
                }
                resultAntennas.Add(resultTest);

                if (resultTest.Success)
                    ReportProgress(testName, "SUCCESS", MessageType.Execution);
                else
                    ReportProgress(testName, "FAILED", MessageType.Error);
                if (resultTest.Success == false)
                    break;
            }
            return resultAntennas;
        }

        /// <summary>
        /// RSSI describes the intensity of the radio signal of the Wi-Fi wireless network, For example, if the wireless router is off or out of range, the RSSI value will be very low. About -92 dBm is the RSSI value of no signal from the network. 
        /// </summary>
        /// <param name="rssiValue"></param>
        private void SignalQualityLog(int rssiValue, string signalSource, AntennaMode antennaNum)
        {
            // Thresholds are checked from best to worst. Example: -65 fails >= -45 and >= -60 but
            // meets >= -70, so it logs " is GOOD". Any value below -87, such as -90, keeps " is
            // NONE".
            string message = " is NONE";
            if (rssiValue >= -45)
                message = " is EXCELLENT";
            else if (rssiValue >= -60)
                message = " is VERY GOOD";
            else if (rssiValue >= -70)
                message = " is GOOD";
            else if (rssiValue >= -80)
                message = " is POOR";
            else if (rssiValue >= -87)
                message = " is VERY POOR";


            ReportProgress(antennaNum.GetDescription() + " " + signalSource, message + "(" + rssiValue.ToString() + "dBm).", MessageType.Information);
        }

        /// <summary>
        /// Reports the error first, then throws. This turns a failed command result into an
        /// exception so the later steps in ConfigureAntennas do not run.
        /// </summary>
        private void ThrowIfNotSuccess(string command, CommandResult res)
        {
            if (!res.Success)
            {
                ReportProgress(command, "ERROR:" + res.Error, MessageType.Error);
                throw new FactoryServiceException("ERROR:" + command + "\n" + res.Error, command);
            }
        }

        /// <summary>
        /// Writes the script, makes it executable, then starts it in the background with a trailing
        /// &amp;. The background start lets the SSH command return before the script's network
        /// restart cuts the link.
        /// </summary>
        private void ConfigureAntennas(AntennaMode antennaNum, int channelNum)
        {
            ThrowIfNotSuccess(antennaNum.GetDescription() + " netcheck.sh creation for configuring antennas ", CreateBashFileForConfiguringAntennas(antennaNum, channelNum));
            ThrowIfNotSuccess(antennaNum.GetDescription() + " Make netcheck.sh file executable ", _sshClient.CreateAndRunCommandNew("chmod a+x /tmp/netcheck.sh", 10, true));
            ThrowIfNotSuccess(antennaNum.GetDescription() + " netcheck.sh ", _sshClient.CreateAndRunCommandNew("/tmp/netcheck.sh &", 10, true));
        }
        /// <summary>
        /// Makes up to APConnectAttempts attempts, and none if that value is 0 or less. When every
        /// attempt fails, or a cancel is seen, it returns without opening SSH and without throwing,
        /// so the error shows up in later steps.
        /// </summary>
        private void RestartWithExpectedAntennaMode(AntennaMode expectedAntenna)
        {
         
            for (int i = 0; i < _eConfig.APConnectAttempts; i++)
            {
                ReportProgress(expectedAntenna.GetDescription()+ " WIFI", "CONNECTING. . . ", MessageType.Information);
                 
                if (CancelPending)
                {
                    break;
                }
                // A non-null Address on the returned connection is taken as a successful
                // association.
                var con = _wlanManager.ConnectToAccessPoint(_ssid, _eConfig.DelayAfterWiFiConnect);
                if (con.Address != null)
                {
                    ReportProgress(expectedAntenna.GetDescription() + " SSH SESSION", "OPENING . . . ", MessageType.Information);
                    // The session was closed during teardown, so it has to be reopened before the
                    // mode can be read back over SSH.
                    _sshClient.OpenSession();
                    CheckAntennaConfiguration(expectedAntenna);
                    return;
                }
                // Waits half a second between failed attempts.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Reads the mode back through the newly opened session and throws on a mismatch. A failed
        /// query reads as NONE, which never matches a requested mode unless NONE was requested.
        /// </summary>
        private void CheckAntennaConfiguration(AntennaMode expectedAntennaNum)
        {
            
            AntennaMode actualAntennaNum = GetActualAntennaConfiguration();
            if (expectedAntennaNum != actualAntennaNum)
            {
                ReportProgress(expectedAntennaNum.GetDescription() + " configuration", "Unexpected antenna configuration: " + actualAntennaNum.GetDescription() + ".\n", MessageType.Error);
                throw new FactoryServiceException("Unexpected antenna configuration.\n", "ANTENNA CONFIGURATION");
            }
            ReportProgress(expectedAntennaNum.GetDescription() + " configuration", "SUCCESS", MessageType.Information);

        }

        /// <summary>
        /// Exceptions from the disconnect call are caught and appended to the DISCONNECTED message,
        /// so a link that is already down does not stop teardown.
        /// </summary>
        private void DisconnectWifi()
        {
            string resultMessage=string.Empty;
            try
            {
                ReportProgress(actualAntennaMode.GetDescription() + " WIFI", "DISCONNECTING. . . ", MessageType.Information);
                _wlanManager.DisconnectWlan(_ssid);
            }
            catch (Exception error)
            {
                resultMessage=" "+ error.Message;
        
            }
            finally
            {
                ReportProgress(actualAntennaMode.GetDescription() + " WIFI", string.Format("DISCONNECTED {0}",resultMessage), MessageType.Information);
            }
        }

        /// <summary>
        /// Same pattern as DisconnectWifi: a disconnect error is only reported, so the Wi-Fi
        /// teardown that follows still runs.
        /// </summary>
        private void DisconnectSSHSession()
        {
            string resultMessage=string.Empty;
            try
            {
                ReportProgress(actualAntennaMode.GetDescription() + " SSH SESSION", "DISCONNECTING. . . ", MessageType.Information);
                _sshClient.Disconnect();
            }
            catch (Exception error)
            {
                resultMessage = " " + error.Message;

            }
            finally
            {
                ReportProgress(actualAntennaMode.GetDescription() + " SSH SESSION", string.Format("DISCONNECTED {0}",resultMessage), MessageType.Information);
            }
        }

        /// <summary>
        /// The script disables the radio and reloads Wi-Fi, waits one second, and sets the antenna
        /// mask. The mask is "all" for 2x2, otherwise the enum's integer value for both TX and RX.
        /// It then sets the channel and re-enables the radio with a network restart. iw errors go
        /// to /tmp/netcheck.out.
        /// </summary>
        private CommandResult CreateBashFileForConfiguringAntennas(AntennaMode antennaNum, int channelNum)
        {

            string[] command = null;
            if (antennaNum == AntennaMode.A12_2X2)
            {
                command = new[] {
                                "uci set wireless.radio0.disabled=1 && wifi",
                                "sleep 1",
                                "iw phy phy0 set antenna all 2>/tmp/netcheck.out",
                                string.Format("uci set wireless.radio0.channel={0}", channelNum),
                                "uci set wireless.radio0.disabled=0 && /etc/init.d/network restart",
                                "echo Antenna mode configuration end" };


            }
            else
            {
                command = new[] {
                                "uci set wireless.radio0.disabled=1 && wifi",
                                "sleep 1",
                                string.Format("iw phy phy0 set antenna {0} {0} 2>/tmp/netcheck.out", (int)antennaNum),
                                string.Format("uci set wireless.radio0.channel={0}", channelNum),
                                "uci set wireless.radio0.disabled=0 && /etc/init.d/network restart",
                                "echo Antenna mode configuration end" };

            }
            return _sshClient.WriteAndCheckFileNew(command, "/tmp/netcheck.sh", false, false);
        }

        /// <summary>
        /// Maps the device's configured TX/RX masks 0x1, 0x2 and 0x3 to A1_1X1, A2_1x1 and A12_2X2.
        /// It returns NONE if the command fails or no pattern matches.
        /// </summary>
        private AntennaMode GetActualAntennaConfiguration()
        {
            AntennaMode actualAntennaNum = AntennaMode.NONE;
            CommandResult result = _sshClient.CreateAndRunCommandNew("iw phy phy0 info | grep 'Configured Antennas'", 10, true);
            if (result.Success)
            {
                if (result.Result.Contains("Configured Antennas: TX 0x1 RX 0x1"))
                    actualAntennaNum = AntennaMode.A1_1X1;
                else if (result.Result.Contains("Configured Antennas: TX 0x2 RX 0x2"))
                    actualAntennaNum = AntennaMode.A2_1x1;
                else if (result.Result.Contains("Configured Antennas: TX 0x3 RX 0x3"))
                    actualAntennaNum = AntennaMode.A12_2X2;
            }
            return actualAntennaNum;
        }

        /// <summary>
        /// Example: output "wireless.radio0.channel=11" gives 11, since int.Parse tolerates a
        /// trailing newline. A failed command or a different prefix gives 0, while a non-numeric
        /// value after the prefix makes int.Parse throw.
        /// </summary>
        private int GetActualChannelNumber()
        {
            int actualNumChannel = 0;
         
            CommandResult result = _sshClient.CreateAndRunCommandNew("uci show wireless.radio0.channel", 10, true);
            if (result.Success)
            {
                if (result.Result.StartsWith("wireless.radio0.channel="))
                    actualNumChannel = int.Parse(result.Result.Substring("wireless.radio0.channel=".Length));
            }
            return actualNumChannel;
        }

        private WlanClient.WlanInterface GetWlanInterfaceConnected()
        {
          // A new WlanClient is created on each call. It returns the first interface in Connected
          // state, or null if none is connected.
          return new WlanClient().Interfaces.Where(wIface => wIface.InterfaceState == Wlan.WlanInterfaceState.Connected).FirstOrDefault();
            
        }

        private string GetIPAddressWlanInterface(WlanClient.WlanInterface wlanIface)
        {
            string ipAddress = string.Empty;
            // Goes through every gateway, so the last IPv4 one wins. It returns an empty string
            // when there is no IPv4 gateway, which Measure_TX_RSSI treats as an error.
            var gatewaylist = wlanIface.NetworkInterface.GetIPProperties().GatewayAddresses;
            foreach (var gw in gatewaylist)
            {
                if (gw.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    ipAddress = gw.Address.ToString();
            }
            return ipAddress;
        }

        /// <summary>
        /// Only sets the flag. The run stops at the next check in RunAll or
        /// RestartWithExpectedAntennaMode, not at once.
        /// </summary>
        public void Cancel(bool cancelPending)
        {
            CancelPending = cancelPending;
        }

    }

    /// <summary>
    /// One row per tested antenna. Fields not reached by a failed or skipped step keep their
    /// constructor defaults.
    /// </summary>
    public class WiFiAntennaTestResult
    {
        /// <summary>
        /// The column order matches the field order written by ToString.
        /// </summary>
        public const string HeaderResult = "ChannelNumber" + ";"
                                                         + "AntennaMode" + ";"
                                                         + "Success" + ";"
                                                         + "MinRssi[dBm]" + ";"
                                                         + "MaxRssi[dBm]" + ";"
                                                         + "RssiDUT[dBm]" + ";"
                                                         + "RssiTestStation[dBm]" + ";"
                                                         + "MinThroughput[Mbits/s]" + ";"
                                                         + "ThroughputDUTDetected[Mbits/s]" + ";"
                                                         + "ThroughputTestStationDetected[Mbits/s]";

        public AntennaMode AntennaMode { get; set; }
        public int Channel { get; set; }
        public bool Success { get; set; }
        public int MinRssi { get; set; }
        public int MaxRssi { get; set; }
        public int RssiDUT { get; set; }
        public int RssiTestStation { get; set; }
        public WiFiThroughputResult ThroughputResult { get; set; }
        public string Error { get; set; }=String.Empty;

        public WiFiAntennaTestResult()
        {
            Success = false;
            Channel = 6;
            MinRssi=0;
            MaxRssi=0;
            RssiDUT = 0;
            RssiTestStation=0;
            // A non-null throughput result with zero values lets ToString read its fields even
            // when no throughput test ran.
            ThroughputResult = new WiFiThroughputResult
                        {
                            MinThroughput=0,
                            ThroughputDUTDetected=0,
                            ThroughputTestStationDetected=0
                        };
        }

        /// <summary>
        /// Example with default throughput: "6;A12_2X2;True;-70;-30;-52;-55;0;0;0". The enum is
        /// written by name and the bool as True or False.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendFormat("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}"
                                                                            , this.Channel
                                                                            , this.AntennaMode
                                                                            , this.Success
                                                                            , this.MinRssi
                                                                            , this.MaxRssi
                                                                            , this.RssiDUT
                                                                            , this.RssiTestStation
                                                                            , this.ThroughputResult.MinThroughput
                                                                            , this.ThroughputResult.ThroughputDUTDetected
                                                                            , this.ThroughputResult.ThroughputTestStationDetected);
            return stringBuilder.ToString();

        }
    }


    /// <summary>
    /// Carries the new Wi-Fi status. The internal constructor means only this assembly can create
    /// it.
    /// </summary>
    public class WifiStatusEventArgs : EventArgs
    {
        public WifiStatus NewStatus { get; private set; }
        internal WifiStatusEventArgs(WifiStatus status)
        {
            NewStatus = status;
        }

    }
}
