/*
 * Scans for, connects to and disconnects from open Wi-Fi networks through the NativeWifi
 * WlanClient. Each step is reported through a progress delegate and Trace. Scanning and connecting
 * both go through ScanAndGetNetwork, which starts a scan and then blocks on the scanCompleted
 * event until the notification handler sets it; connecting also waits on the connected event. The
 * client, both events and the adapter description are static, so all instances share them. The
 * handlers must be attached to an interface before a scan or connect waits on it. SSID and profile
 * matching use case-insensitive regular expressions.
 */
using System.Diagnostics;
using System.Linq;
using System.Text;
using NativeWifi;
using WlanInterface = NativeWifi.WlanClient.WlanInterface;
using WlanProfileInfo = NativeWifi.Wlan.WlanProfileInfo;
using WlanAvailableNetwork = NativeWifi.Wlan.WlanAvailableNetwork;

namespace PellaTix
{
    using System;
    using System.Net.NetworkInformation;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using System.Threading;
    using System.Net;

    class WlanManager
    {
        /// <summary>
        /// One client shared by all instances; every interface lookup enumerates its Interfaces
        /// collection.
        /// </summary>
        private static WlanClient wlanClient = new WlanClient();
        /// <summary>
        /// Set by wlanIface_WlanNotification on an ACM ConnectionComplete notification.
        /// ConnectToAccessPoint resets it after calling Connect and then waits on it.
        /// </summary>
        private static ManualResetEvent connected = new ManualResetEvent(false);
        /// <summary>
        /// Set by wlanIface_WlanNotification on an ACM ScanComplete notification. Each scan resets
        /// it after calling Scan and waits up to 4 s.
        /// </summary>
        private static ManualResetEvent scanCompleted = new ManualResetEvent(false);
        /// <summary>
        /// Set once SubscribeWlanNotificationEvents has attached handlers; each call still attaches
        /// them to the given interface for this instance. It is cleared only by DisconnectWlan.
        /// </summary>
        private static bool _subscribed = false;
        /// <summary>
        /// Shared across instances. ScanNetwork clears it at the start and sets it on a match,
        /// which ends the polling loop and also skips the loops for any remaining interfaces.
        /// </summary>
        private static bool isSsidToScanAvailable = false;
        /// <summary>
        /// Decides whether ConnectToAccessPoint takes the access point address from DHCP or uses
        /// the fixed 192.168.0.1.
        /// </summary>
        private static bool _useDynamicIP;
        /// <summary>
        /// Holds the SSID pattern from the latest ConnectToAccessPoint call.
        /// </summary>
        private string _currentProfile = string.Empty;
        /// <summary>
        /// Because this field is static, the most recent constructor call decides the adapter
        /// filter for every instance. An empty value means all interfaces are used.
        /// </summary>
        private static string _wiFiAdapterDescription = string.Empty;
        /// <summary>
        /// Starts as a do-nothing delegate. The constructor assigns whatever it receives, null
        /// included; OnReportTestProgress invokes it with ?., so a null only skips the callback and
        /// Trace output still happens.
        /// </summary>
        private TestReportProgressDelegate _reportProgress = (a, b, c) => { };
        /// <summary>
        /// The adapter description and the DHCP flag go into static fields and so affect every
        /// instance; only the progress callback belongs to this instance.
        /// </summary>
        public WlanManager(string wifiAdapterDesc, bool useDynamicIP, TestReportProgressDelegate reportProgress)
        {
            _wiFiAdapterDescription = wifiAdapterDesc;
            _useDynamicIP = useDynamicIP;
            _reportProgress = reportProgress;
        }


        /// <summary>
        /// Raised from wlanIface_WlanNotification: Disconnected on an ACM Disconnected
        /// notification, Connected on an MSM Connected notification.
        /// </summary>
        public event EventHandler<WifiStatusEventArgs> ConnectionStatusChanged;
        /// <summary>
        /// Unlike the constructor, this setter ignores null and keeps the current delegate.
        /// </summary>
        private TestReportProgressDelegate ReportTestProgress
        {
            get
            {
                return _reportProgress;
            }
            set
            {
                if (value != null)
                    _reportProgress = value;
            }
        }   

        /// <summary>
        /// Matches profile names exactly and case-sensitively, unlike the regex match in
        /// DeleteWlanProfile.
        /// </summary>
        public void RemoveAPProfile(string SSID)
        {
            // Stops at the first interface that has such a profile, so at most one profile is
            // removed.
            foreach (var wlanIface in wlanClient.Interfaces)
            {
                var profile = wlanIface.GetProfiles().Where((WlanProfileInfo s) => s.profileName.Equals(SSID)).FirstOrDefault();
                // A missing, empty or whitespace profile name from FirstOrDefault counts as no
                // match.
                if (!string.IsNullOrWhiteSpace(profile.profileName))
                {
                    wlanIface.DeleteProfile(profile.profileName);
                    OnReportTestProgress("RemoveAPProfile", "Removed profile " + profile.profileName, MessageType.Information);
                    break;
                }
            }
        }

        /// <summary>
        /// checks for the wlan network available acrross all network interfaces
        /// </summary>
        /// <param name="ssidPattern"> pattern that need to match for maching SSIDs</param>
        /// <param name="timeout">timeout for repeating the scanning</param>
        /// <returns></returns>
        public string ScanNetwork(string ssidPattern, int timeout)
        {
            // Clearing the shared flag first lets the polling loop run even after an earlier scan
            // succeeded.
            isSsidToScanAvailable = false;
            string ssid = string.Empty;           
            // Limited to the configured adapter when a description is set.
            var wlanIfaces = GetWlanInterfaceToScan();
            Stopwatch repoSW = new Stopwatch();
            repoSW.Start();
            foreach (WlanInterface wlanIface in wlanIfaces)
            {
                // Attaches the handlers first, so that the scan wait inside ScanAndGetNetwork can
                // be released.
                SubscribeWlanNotificationEvents(wlanIface);
                // Each pass is a full scan with a wait of up to 4 s, so the timeout is only
                // checked between scans. A timeout of 0 or less ends the loop after one
                // unsuccessful scan.
                while (!isSsidToScanAvailable)
                {
                    OnReportTestProgress("ScanNetwork", "Scanning SSID ...", MessageType.Information);
                    WlanAvailableNetwork wlanNetwork = ScanAndGetNetwork(ssidPattern, wlanIface);

                    // The not-found result from ScanAndGetNetwork has SSIDLength 0.
                    if (wlanNetwork.dot11Ssid.SSIDLength > 0)
                    {
                        isSsidToScanAvailable = true;
                        ssid = GetNetworkNameFromDot11Ssid(wlanNetwork.dot11Ssid);
                        OnReportTestProgress("ScanNetwork", ssid, MessageType.Information);
                        
                        break;
                    } else if (repoSW.Elapsed.TotalSeconds > timeout) { break; }
                    
                }
                repoSW.Stop();
                // The timeout error is reported only for a positive timeout. With a zero timeout,
                // a failed single scan leaves only the "network not available!" message from
                // ScanAndGetNetwork.
                if(!isSsidToScanAvailable && timeout > 0) OnReportTestProgress("ScanNetwork", "Timeout", MessageType.Error);
            }
            // An empty string when no interface produced a match.
            return ssid;
        }

        /// <summary>
        /// connects to wifi Access point by populating access point information
        /// </summary>
        /// <param name="patternSSID">plant code or its pattern to connect to</param>
        /// <param name="delayAfterConnectMs">wait time to check for li atency after connection</param>
        /// <returns>access point info</returns>
        public AccessPointInfo ConnectToAccessPoint(string patternSSID, int delayAfterConnectMs)
        {
            _currentProfile = patternSSID;
            // A null Address marks failure on the error paths below.
            AccessPointInfo accessPoint = new AccessPointInfo();
            try
            {
                // Tries each candidate interface in turn. The loop ends at the first interface
                // where a private address check passes.
                foreach (WlanInterface wlanIface in GetWlanInterfaceToScan())
                {
                    // The connect wait below depends on these handlers setting the connected
                    // event.
                    SubscribeWlanNotificationEvents(wlanIface);
                    // Removes the first stored profile whose name matches the pattern, before a
                    // new profile is written.
                    DeleteWlanProfile(patternSSID, wlanIface);
                    Stopwatch reportingtimer = new Stopwatch();
                    WlanAvailableNetwork wlanNetwork;
                    IPAddress stationipaddress = null;
                    // Scans once; if nothing matches, this interface is skipped without any
                    // further attempt.
                    wlanNetwork = ScanAndGetNetwork(patternSSID, wlanIface);

                    if (wlanNetwork.dot11Ssid.SSIDLength != 0)
                    {
                        // Builds a manual-mode ESS profile. {0} is used as both the profile name
                        // and the SSID, and {1} and {2} hold authentication and encryption, filled
                        // below as open and none.
                        string profileXml = @"<?xml version=""1.0""?>";
                        profileXml += @"<WLANProfile xmlns=""http://www.microsoft.com/networking/WLAN/profile/v1"">";
                        profileXml += @"<name>{0}</name>";
                        profileXml += @"<SSIDConfig><SSID><name>{0}</name></SSID></SSIDConfig>";
                        profileXml += @"<connectionType>ESS</connectionType>";
                        profileXml += @"<connectionMode>manual</connectionMode>";
                        profileXml += @"<MSM><security><authEncryption><authentication>{1}</authentication><encryption>{2}</encryption></authEncryption></security></MSM>";
                        profileXml += @"</WLANProfile>";
                        // Trims any NUL characters from both ends of the decoded SSID.
                        string name = GetNetworkNameFromDot11Ssid(wlanNetwork.dot11Ssid).Trim('\0');
                        string auth = "open";
                        string enc = "none";
                        // Example: the name "Lab1" puts <name>Lab1</name> in both places, plus
                        // <authentication>open</authentication><encryption>none</encryption>.
                        var profileXmlFinal = string.Format(profileXml, name, auth, enc);
                        OnReportTestProgress("ConnectToAccessPoint", "Connecting to : " + name, MessageType.Information);
                        // Stores the profile for all users, so Connect below can refer to it by
                        // name.
                        wlanIface.SetProfile(Wlan.WlanProfileFlags.AllUser, profileXmlFinal, true);
                        reportingtimer.Reset();
                        reportingtimer.Start();
                        // Connects by profile name. Here that name equals the SSID, because the
                        // profile was named after it.
                        wlanIface.Connect(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Any, name);
                        connected.Reset();
                        // wait for connection with timeout 30 seconds
                        if (connected.WaitOne(30000) && wlanIface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                        {
                            // If the interface is not up or has no DHCP server, one more scan is
                            // started and its completion is awaited for up to 4 s before the
                            // status is checked again.
                            var wlanIP = wlanIface.NetworkInterface.GetIPProperties();
                            if ((wlanIface.NetworkInterface.OperationalStatus != OperationalStatus.Up) || (wlanIP.DhcpServerAddresses.Count == 0))
                            {
                                OnReportTestProgress("Scan Network Information", "Scanning ...", MessageType.Information);                            
                                wlanIface.Scan();
                                scanCompleted.Reset();
                                scanCompleted.WaitOne(4000);
                            }

                            if (wlanIface.NetworkInterface.OperationalStatus == OperationalStatus.Up)
                            {
                                accessPoint.SSID = name;
                                accessPoint.Address = _useDynamicIP ? GetDhcpServerIPAddress(wlanIface) : IPAddress.Parse("192.168.0.1");
                                // The first IPv4 unicast address of the station adapter, or null
                                // if it has none.
                                stationipaddress = GetUnicastIPAddress(wlanIface);
                                OnReportTestProgress("MINOTIA IP ADDRESS:", accessPoint.Address?.ToString(), MessageType.Information);
                                OnReportTestProgress("STATION IP ADDRESS:", stationipaddress?.ToString(), MessageType.Information);
                                // Success is reported only when an access point address exists.
                                // The time printed is Elapsed.Seconds, the seconds part of the
                                // TimeSpan, so 65 s elapsed prints 5.
                                if (accessPoint.Address != null)
                                {
                                    reportingtimer.Stop();
                                    OnReportTestProgress("ConnectToAccessPoint", "Connected to : " + accessPoint.SSID 
                                        + "\r\nTime(s): " + reportingtimer.Elapsed.Seconds
                                        + "\r\nWifiAdapter: " + wlanIface.InterfaceDescription + "\r\nRSSI value (dB)=" 
                                        + wlanIface.RSSI + "\r\nSTATION IP ADDRESS: " + stationipaddress?.ToString()
                                        + "\r\nNIUX IP ADDRESS: " + accessPoint.Address?.ToString(), MessageType.Execution);
                                }
                                else { OnReportTestProgress("MINOTIA IP ADDRESS:", accessPoint.Address?.ToString(), MessageType.Error);}
                            }
                            else
                            {
                                // Reports why the interface is not up; the address check below
                                // still runs.
                                OnReportTestProgress("State of the wi-fi newtwork interface:", GetFriendlyAdapterStatusDescription(wlanIface.NetworkInterface.OperationalStatus), MessageType.Information);
                            }

                            // If IPAddressHelper accepts either address as class C private, the
                            // interface loop ends and the result is kept. Otherwise the error
                            // below clears Address and the next interface is tried.
                            if (IPAddressHelper.IsClassCPrivateIpAddress(accessPoint.Address) || IPAddressHelper.IsClassCPrivateIpAddress(stationipaddress))
                            {
                                break;
                            }

                            OnReportTestProgress("ConnectToAccessPoint", "DUT or Station IP address are not in range 192.168.0.0/16", MessageType.Error);
                            // Cleared so that, unless a later interface succeeds, the caller
                            // receives no address.
                            accessPoint.Address = null;
                        }
                    }
                } // wlan interface loop
            } // try block
            catch (Exception ex)
            {
                // Any exception, including a FactoryServiceException from ScanAndGetNetwork, ends
                // all interface attempts and returns with Address set to null.
                accessPoint.Address = null;
                
                OnReportTestProgress("ConnectToAccessPoint", "Failed to connect " + ex.Message, MessageType.Error);
            }
            return accessPoint;
        }

        /// <summary>
        /// friendly status descpription for network inetrface
        /// </summary>
        /// <param name="operationalStatus"></param>
        /// <returns></returns>
        private string GetFriendlyAdapterStatusDescription(OperationalStatus operationalStatus)
        {
            // Every OperationalStatus member has a case below; only a value outside the enum
            // leaves this empty.
            string result = string.Empty;

            switch (operationalStatus)
            {
                case OperationalStatus.Dormant:
                    result = "Dormant: The network interface is waiting for an external event before it becomes available.";
                    break;
                case OperationalStatus.Down:
                    result = "Down: The network card is currently unavailable.";
                    break;
                case OperationalStatus.LowerLayerDown:
                    result = "LowerLayerDown: The network interface is reliant upon one or more other interfaces and at least one of those dependencies is unavailable.";
                    break;
                case OperationalStatus.NotPresent:
                    result = "NotPresent: The network interface is not present. ";
                    break;
                case OperationalStatus.Testing:
                    result = "Testing: The network interface is unavailable as it is performing tests.";
                    break;
                case OperationalStatus.Unknown:
                    result = "Unknown: The status of the network interface cannot be determined.";
                    break;
                case OperationalStatus.Up:
                    result = "Up: The network interface is available for use.";
                    break;
            }
            return result;
        }

        /// <summary>
        /// disconnects from wireless network
        /// </summary>
        /// <param name="ssid"></param>
        public WlanInterface DisconnectWlan(string ssid)
        {
            // Stays null when no connected interface uses a profile with exactly this name.
            WlanInterface result = null;

            foreach (WlanInterface wlanIface in wlanClient.Interfaces)
            {
                // Compares against the current connection's profile name. For profiles created by
                // ConnectToAccessPoint, that name is the SSID.
                if (wlanIface.InterfaceState == Wlan.WlanInterfaceState.Connected
                    && wlanIface.CurrentConnection.profileName.Equals(ssid))
                {
                    result = wlanIface;
                    wlanIface.Disconnect();
                    // Detaches this instance's handlers from this interface only, then clears the
                    // shared _subscribed flag.
                    wlanIface.WlanNotification -= wlanIface_WlanNotification;
                    wlanIface.WlanReasonNotification -= wlanIface_WlanReasonNotification;
                    wlanIface.WlanConnectionNotification -= wlanIface_WlanConnectionNotification;
                    _subscribed = false;
                    break;
                }
            }            
            return result;
        }

        /// <summary>
        /// disconnects all wireless connections
        /// </summary>
        public void DisconnectAllWlanInterfaces()
        {
            // Disconnects every connected interface, or only those matching the configured
            // description when one is set. Notification handlers stay attached.
            foreach (WlanInterface wlanIface in wlanClient.Interfaces)
            {
                if (string.IsNullOrEmpty(_wiFiAdapterDescription) || wlanIface.InterfaceDescription == _wiFiAdapterDescription)
                {
                    if (wlanIface.InterfaceState == Wlan.WlanInterfaceState.Connected)
                    {
                        wlanIface.Disconnect();
                    }
                }
            }           
        }

        private void OnConnectionStatusChanged(WifiStatus newStatus)
        {
            // Does nothing when no handler is subscribed.
            ConnectionStatusChanged?.Invoke(this, new WifiStatusEventArgs(newStatus));
        }
       
        /// <summary>
        /// send response to test sequence
        /// </summary>
        /// <param name="testName"></param>
        /// <param name="testResult"></param>
        /// <param name="type"></param>
        private void OnReportTestProgress(string testName, string testResult, MessageType type)
        {        
            // Sends the message to the callback first. Then it writes a Trace line: a 12-hour
            // timestamp with milliseconds and AM/PM, the test name, the message and the message
            // type.
            _reportProgress?.Invoke(testName, testResult, type);
            Trace.WriteLine($"{DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt")} - { testName}: {testResult} {type.ToString()}");
        }

        /// <summary>
        /// Called before every scan or connect on an interface.
        /// </summary>
        private void SubscribeWlanNotificationEvents(WlanInterface wlanIface)
        {
            // Removing first keeps each handler attached once per interface and instance.
            wlanIface.WlanNotification -= wlanIface_WlanNotification;
            wlanIface.WlanConnectionNotification -= wlanIface_WlanConnectionNotification;
            wlanIface.WlanReasonNotification -= wlanIface_WlanReasonNotification;
            wlanIface.WlanNotification += wlanIface_WlanNotification;
            wlanIface.WlanConnectionNotification += wlanIface_WlanConnectionNotification;
            wlanIface.WlanReasonNotification += wlanIface_WlanReasonNotification;
            _subscribed = true;
        }

        private IEnumerable<WlanInterface> GetWlanInterfaceToScan()
        {
            // Both checks below only report errors. An empty sequence is still returned, and the
            // loops in ScanNetwork and ConnectToAccessPoint then run zero times.
            IEnumerable<WlanInterface> result = wlanClient.Interfaces;
            if (result.Count() == 0)
            {
                OnReportTestProgress("GetWlanInterfaceToScan", "Any Network adapter available!", MessageType.Error);
            }

            if (!string.IsNullOrEmpty(_wiFiAdapterDescription))
            {
                // The description must match exactly. Because Where is lazy, both Count() and the
                // caller's foreach enumerate wlanClient.Interfaces again.
                result = wlanClient.Interfaces.Where(iface => iface.InterfaceDescription == _wiFiAdapterDescription);
                if (result.Count() == 0)
                {
                    OnReportTestProgress("GetWlanInterfaceToScan", string.Format("Wifi adapter {0} not detected", _wiFiAdapterDescription), MessageType.Error);
                }
            }

            return result;
        }

        private IPAddress GetDhcpServerIPAddress(WlanInterface wlanIface)
        {
            IPAddress result = null;
            OnReportTestProgress("NIUX IP ADDRESS: ", "Dhcp Server IP address retrieving...", MessageType.Information);
 
            Stopwatch reportingtimer = new Stopwatch();
            reportingtimer.Start();

            // Polls the interface properties until a DHCP server address appears or 15 s have
            // passed. The first listed server is copied into a new IPAddress.
            while (result == null)
            {
                IPInterfaceProperties wlanIP = wlanIface.NetworkInterface.GetIPProperties();
                if (wlanIP != null)
                {
                    var dhcpServers = wlanIP.DhcpServerAddresses;
                    if (dhcpServers.Any())
                    {
                        result = new IPAddress(dhcpServers.First().GetAddressBytes());
                        break;
                    }
                }
                // Checked after each poll, so at least one attempt always runs; past 15 s the
                // result stays null.
                if (reportingtimer.Elapsed.TotalSeconds > 15) break;
            }
            return result;
        }

        private static IPAddress GetUnicastIPAddress(WlanInterface wlanIface)
        {
            IPAddress result = null;

            IPInterfaceProperties wlanIP = wlanIface.NetworkInterface.GetIPProperties();
            if (wlanIP != null)
            {
                // Keeps IPv4 addresses only; when there are several, the first listed wins.
                var unicastAddrs = wlanIP.UnicastAddresses.Where(add => add.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                if (unicastAddrs.Any())
                {
                    result = unicastAddrs.First().Address;
                }
            }
            return result;
        }

        private WlanAvailableNetwork ScanAndGetNetwork(string patternSSID, WlanInterface wlanIface)
        {
            // This default value, with SSIDLength 0, is the not-found result that the callers test
            // for.
            WlanAvailableNetwork result = new WlanAvailableNetwork();
            try
            {
                bool stopScaning = false;
                wlanIface.Scan();

                scanCompleted.Reset();
                // If the scan does not complete within 4 s, not-found is returned without reading
                // the list or reporting an error.
                if (!scanCompleted.WaitOne(4000))
                {
                    return result;
                }

                // The first available network whose decoded SSID matches the pattern is returned.
                foreach (WlanAvailableNetwork avlNtwk in wlanIface.GetAvailableNetworkList(0))
                {
                    // Example: the pattern "^lab" matches "LAB-07", because the match ignores
                    // case.
                    if (IsMatch(GetNetworkNameFromDot11Ssid(avlNtwk.dot11Ssid), patternSSID))
                    {
                        result = avlNtwk;                         
                        stopScaning = true;
                        break;
                    }
                }
                if (!stopScaning)
                {
                    OnReportTestProgress("ScanAndGetNetwork", "network not available!", MessageType.Error);
                }
            }
            catch (Exception ex)
            {
                OnReportTestProgress("ScanAndGetNetwork", ex.Message, MessageType.Error);
                // Any failure is reported with its message and then surfaced as a
                // FactoryServiceException.
                throw new FactoryServiceException();
               
            }
            return result;

        }

        private bool IsMatch(string ssid, string pattern)
        {
            // This is a regex search, not equality. The pattern "AB" also matches "XABY", and
            // characters such as "." in the pattern act as regex syntax.
            return Regex.IsMatch(ssid, pattern, RegexOptions.IgnoreCase);
        }

        private void DeleteWlanProfile(string patternSSID, WlanInterface wlanIface)
        {
            // Only the first profile whose name matches the pattern is deleted.
            var profile = wlanIface.GetProfiles().Where(s => IsMatch(s.profileName, patternSSID)).FirstOrDefault();
            if (!string.IsNullOrWhiteSpace(profile.profileName))
            {
                wlanIface.DeleteProfile(profile.profileName);
            }
        }

        private static string GetNetworkNameFromDot11Ssid(Wlan.Dot11Ssid dot11Ssid)
        {
            // Decodes only the first SSIDLength bytes as ASCII, so any non-ASCII byte becomes '?'.
            return Encoding.ASCII.GetString(dot11Ssid.SSID, 0, (int)dot11Ssid.SSIDLength);
        }

        private static String GetWlanNotificationCode(Wlan.WlanNotificationData notifyData)
        {
            var result = "";
            // ACM and MSM codes map to their enum names. Any other source gives an empty string,
            // and a code with no enum member gives null.
            if (notifyData.notificationSource == Wlan.WlanNotificationSource.ACM)
            {
                result = Enum.GetName(typeof(Wlan.WlanNotificationCodeAcm), notifyData.notificationCode);
            }
            else
            {
                if (notifyData.notificationSource == Wlan.WlanNotificationSource.MSM)
                {
                    result = Enum.GetName(typeof(Wlan.WlanNotificationCodeMsm), notifyData.notificationCode);
                }
            }

            return result;
        }

        private void wlanIface_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            var notificationCode = GetWlanNotificationCode(notifyData);
            // ACM ConnectionComplete releases the connect wait in ConnectToAccessPoint.
            if (notifyData.notificationSource == Wlan.WlanNotificationSource.ACM
                && notifyData.notificationCode == (int)Wlan.WlanNotificationCodeAcm.ConnectionComplete)
            {
                connected.Set();
            }
            // ACM ScanComplete releases the 4 s scan waits.
            if (notifyData.notificationSource == Wlan.WlanNotificationSource.ACM
                && notifyData.notificationCode == (int)Wlan.WlanNotificationCodeAcm.ScanComplete)
            {
                scanCompleted.Set();
            }

            // Returns early after raising Disconnected, so the MSM check below is skipped.
            if (notifyData.notificationSource == Wlan.WlanNotificationSource.ACM && (Wlan.WlanNotificationCodeAcm)notifyData.NotificationCode == Wlan.WlanNotificationCodeAcm.Disconnected)
            {
                OnConnectionStatusChanged(WifiStatus.Disconnected);
                return;
            }
            if (notifyData.notificationSource == Wlan.WlanNotificationSource.MSM && (Wlan.WlanNotificationCodeMsm)notifyData.NotificationCode == Wlan.WlanNotificationCodeMsm.Connected)
            {
                OnConnectionStatusChanged(WifiStatus.Connected);
            }

        }

        void wlanIface_WlanConnectionNotification(Wlan.WlanNotificationData notifyData, Wlan.WlanConnectionNotificationData connNotifyData)
        {
            var notificationCode = GetWlanNotificationCode(notifyData);
            // Every connection notification is reported as information, with the profile name, the
            // code name and the source.
            OnReportTestProgress("WlanConnectionNotification", connNotifyData.profileName + "  " + notificationCode + " source:"
                + Enum.GetName(typeof(Wlan.WlanNotificationSource), notifyData.notificationSource) + " ", MessageType.Information);
        }

        private void wlanIface_WlanReasonNotification(Wlan.WlanNotificationData notifyData, Wlan.WlanReasonCode reasonCode)
        {
            var notificationCode = GetWlanNotificationCode(notifyData);
             // Reason notifications are reported as errors, with the reason text taken from
             // GetDescription on the reason code.
             OnReportTestProgress("WLAN Fail ", "code:" + notificationCode + " source:" + Enum.GetName(typeof(Wlan.WlanNotificationSource), 
                 notifyData.notificationSource) + " reason_code:"+ reasonCode.GetDescription() , MessageType.Error);
        }
    }

}
