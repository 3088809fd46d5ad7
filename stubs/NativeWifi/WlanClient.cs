// Stand-in for NativeWifi.WlanClient (Managed Wifi API over wlanapi.dll). There is no Wi-Fi
// adapter here: every WlanClient shows the same single simulated interface. The networks in its
// air are read at each Scan() from the environment variable NATIVEWIFI_NETWORKS, entries
// "ssid,apAddress[,stationAddress[,rssi]]" separated by ';' (apAddress is the DHCP server and
// gateway the joined network gives, stationAddress the lease it gives this station). Profiles,
// connection state and notifications follow the calls; notifications arrive on a pool thread,
// shortly after the call, as the native API delivers them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace NativeWifi
{
    public class WlanClient
    {
        public const string NetworksVariable = "NATIVEWIFI_NETWORKS";
        private static readonly WlanInterface simulated = new WlanInterface();

        public WlanInterface[] Interfaces => new[] { simulated };

        /// <summary>A network in the simulated air.</summary>
        internal class AirNetwork
        {
            public string Ssid;
            public IPAddress ApAddress;
            public IPAddress StationAddress;
            public int Rssi = -50;
        }

        public class WlanInterface
        {
            public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);
            public delegate void WlanConnectionNotificationEventHandler(Wlan.WlanNotificationData notifyData, Wlan.WlanConnectionNotificationData connNotifyData);
            public delegate void WlanReasonNotificationEventHandler(Wlan.WlanNotificationData notifyData, Wlan.WlanReasonCode reasonCode);

            public event WlanNotificationEventHandler WlanNotification;
            public event WlanConnectionNotificationEventHandler WlanConnectionNotification;
            public event WlanReasonNotificationEventHandler WlanReasonNotification;

            private const int NotifyDelayMs = 100;
            private readonly object sync = new object();
            private readonly Dictionary<string, string> profiles = new Dictionary<string, string>(); // name -> SSID
            private List<AirNetwork> visible = new List<AirNetwork>();
            private AirNetwork current;
            private string currentProfile;

            internal WlanInterface()
            {
                NetworkInterface = new SimulatedNetworkInterface(this);
            }

            public string InterfaceDescription => "Simulated Wi-Fi adapter (NativeWifi stand-in)";

            public System.Net.NetworkInformation.NetworkInterface NetworkInterface { get; }

            public Wlan.WlanInterfaceState InterfaceState
            {
                get { lock (sync) return current != null ? Wlan.WlanInterfaceState.Connected : Wlan.WlanInterfaceState.Disconnected; }
            }

            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    lock (sync)
                    {
                        if (current == null) throw new InvalidOperationException("The interface is not connected.");
                        return new Wlan.WlanConnectionAttributes { isState = Wlan.WlanInterfaceState.Connected, profileName = currentProfile };
                    }
                }
            }

            public int RSSI
            {
                get { lock (sync) return current?.Rssi ?? 0; }
            }

            internal AirNetwork Current { get { lock (sync) return current; } }

            public void Scan()
            {
                List<AirNetwork> air = ReadAir();
                Notify(() =>
                {
                    lock (sync) visible = air;
                    Raise(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.ScanComplete);
                });
            }

            /// <summary>
            /// The flags argument is ignored here; the Managed Wifi API passes it to the native
            /// call, where it decides whether ad hoc and hidden network profiles are listed.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                lock (sync)
                {
                    return visible.Select(n => new Wlan.WlanAvailableNetwork
                    {
                        profileName = profiles.FirstOrDefault(p => p.Value == n.Ssid).Key ?? string.Empty,
                        dot11Ssid = ToDot11Ssid(n.Ssid),
                        wlanSignalQuality = (uint)Math.Max(0, Math.Min(100, 2 * (n.Rssi + 100)))
                    }).ToArray();
                }
            }

            public Wlan.WlanProfileInfo[] GetProfiles()
            {
                lock (sync) return profiles.Keys.Select(k => new Wlan.WlanProfileInfo { profileName = k }).ToArray();
            }

            /// <summary>
            /// The flags argument is ignored here; the native API stores the profile for all users
            /// or only the current user according to it.
            /// </summary>
            public Wlan.WlanReasonCode SetProfile(Wlan.WlanProfileFlags flags, string profileXml, bool overwrite)
            {
                XElement root = XElement.Parse(profileXml);
                XNamespace ns = root.Name.Namespace;
                string name = (string)root.Element(ns + "name");
                string ssid = (string)root.Element(ns + "SSIDConfig")?.Element(ns + "SSID")?.Element(ns + "name") ?? name;
                lock (sync)
                {
                    if (profiles.ContainsKey(name) && !overwrite)
                        throw new InvalidOperationException("The profile " + name + " already exists.");
                    profiles[name] = ssid;
                }
                return Wlan.WlanReasonCode.Success;
            }

            public void DeleteProfile(string profileName)
            {
                lock (sync)
                {
                    if (!profiles.Remove(profileName))
                        throw new InvalidOperationException("The profile " + profileName + " does not exist.");
                }
            }

            /// <summary>
            /// The bssType argument is ignored here, unlike the native connect call, which uses it
            /// to choose between infrastructure and ad hoc networks.
            /// </summary>
            public void Connect(Wlan.WlanConnectionMode connectionMode, Wlan.Dot11BssType bssType, string profile)
            {
                Notify(() =>
                {
                    AirNetwork target = null;
                    lock (sync)
                    {
                        if (profiles.TryGetValue(profile, out string ssid))
                            target = visible.FirstOrDefault(n => n.Ssid == ssid);
                        current = target;
                        currentProfile = target != null ? profile : null;
                    }
                    var connData = new Wlan.WlanConnectionNotificationData { wlanConnectionMode = connectionMode, profileName = profile };
                    if (target == null)
                    {
                        connData.wlanReasonCode = profiles.ContainsKey(profile) ? Wlan.WlanReasonCode.NetworkNotAvailable : Wlan.WlanReasonCode.ProfileNotFound;
                        var fail = Raise(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.ConnectionAttemptFail);
                        WlanReasonNotification?.Invoke(fail, connData.wlanReasonCode);
                    }
                    else
                    {
                        connData.dot11Ssid = ToDot11Ssid(target.Ssid);
                        Raise(Wlan.WlanNotificationSource.MSM, (int)Wlan.WlanNotificationCodeMsm.Connected);
                    }
                    var complete = Raise(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.ConnectionComplete);
                    WlanConnectionNotification?.Invoke(complete, connData);
                });
            }

            public void Disconnect()
            {
                string profile;
                lock (sync)
                {
                    profile = currentProfile;
                    current = null;
                    currentProfile = null;
                }
                Notify(() =>
                {
                    var data = Raise(Wlan.WlanNotificationSource.ACM, (int)Wlan.WlanNotificationCodeAcm.Disconnected);
                    WlanConnectionNotification?.Invoke(data, new Wlan.WlanConnectionNotificationData { profileName = profile });
                });
            }

            private Wlan.WlanNotificationData Raise(Wlan.WlanNotificationSource source, int code)
            {
                var data = new Wlan.WlanNotificationData { notificationSource = source, notificationCode = code };
                WlanNotification?.Invoke(data);
                return data;
            }

            private static void Notify(Action action)
            {
                ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(NotifyDelayMs); action(); });
            }

            private static Wlan.Dot11Ssid ToDot11Ssid(string ssid)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(ssid);
                var result = new Wlan.Dot11Ssid { SSID = new byte[32], SSIDLength = (uint)bytes.Length };
                Array.Copy(bytes, result.SSID, bytes.Length);
                return result;
            }

            private static List<AirNetwork> ReadAir()
            {
                var result = new List<AirNetwork>();
                string air = Environment.GetEnvironmentVariable(NetworksVariable) ?? string.Empty;
                foreach (string entry in air.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = entry.Split(',').Select(s => s.Trim()).ToArray();
                    var network = new AirNetwork { Ssid = f[0] };
                    if (f.Length > 1 && f[1].Length > 0) network.ApAddress = IPAddress.Parse(f[1]);
                    if (f.Length > 2 && f[2].Length > 0) network.StationAddress = IPAddress.Parse(f[2]);
                    if (f.Length > 3) network.Rssi = int.Parse(f[3]);
                    result.Add(network);
                }
                return result;
            }
        }
    }
}
