// Stand-in for the NativeWifi (Managed Wifi API) types that PellaTix calls: the enums and
// structs of the native WLAN API, written from their callers. No real adapter is used.
using System;

namespace NativeWifi
{
    public static class Wlan
    {
        public enum WlanInterfaceState { NotReady = 0, Connected = 1, AdHocNetworkFormed = 2, Disconnecting = 3, Disconnected = 4, Associating = 5, Discovering = 6, Authenticating = 7 }

        public enum Dot11BssType { Infrastructure = 1, Independent = 2, Any = 3 }

        public enum WlanConnectionMode { Profile = 0, TemporaryProfile, DiscoverySecure, DiscoveryUnsecure, Auto, Invalid }

        [Flags]
        public enum WlanProfileFlags { AllUser = 0, GroupPolicy = 1, User = 2 }

        public enum WlanNotificationSource { None = 0, OneX = 4, ACM = 8, MSM = 0x10, Security = 0x20, IHV = 0x40 }

        public enum WlanNotificationCodeAcm { ConnectionStart = 9, ConnectionComplete = 10, ConnectionAttemptFail = 11, Disconnecting = 20, Disconnected = 21, ScanComplete = 7, ScanFail = 8 }

        public enum WlanNotificationCodeMsm { Associating = 1, Associated = 2, Authenticating = 3, Connected = 4, Disconnected = 9 }

        public enum WlanReasonCode { Success = 0, NetworkNotAvailable = 0x00028001, ProfileNotFound = 0x00028008 }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanProfileInfo
        {
            public string profileName;
            public WlanProfileFlags profileFlags;
        }

        public struct WlanAvailableNetwork
        {
            public string profileName;
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
        }

        public struct WlanConnectionAttributes
        {
            public WlanInterfaceState isState;
            public string profileName;
        }

        public struct WlanNotificationData
        {
            public WlanNotificationSource notificationSource;
            public int notificationCode;

            /// <summary>The code as the enum of its source (ACM or MSM), else the plain number.</summary>
            public object NotificationCode
            {
                get
                {
                    if (notificationSource == WlanNotificationSource.ACM) return (WlanNotificationCodeAcm)notificationCode;
                    if (notificationSource == WlanNotificationSource.MSM) return (WlanNotificationCodeMsm)notificationCode;
                    return notificationCode;
                }
            }
        }

        public struct WlanConnectionNotificationData
        {
            public WlanConnectionMode wlanConnectionMode;
            public string profileName;
            public Dot11Ssid dot11Ssid;
            public WlanReasonCode wlanReasonCode;
        }
    }
}
