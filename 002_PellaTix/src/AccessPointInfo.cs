/*
 * Holds one access point's IP address, SSID and configured flag.
 */
using System.Net;

namespace PellaTix
{
    public class AccessPointInfo
    {
        public IPAddress Address { get; set; }
        public string SSID { get; set; }
        public bool IsConfigured { get; set; }
    }
}
