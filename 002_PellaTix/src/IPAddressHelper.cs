using System.Net;
using System.Net.Sockets;

namespace PellaTix
{
    static class IPAddressHelper
    {
        /// <summary>
        /// True for an IPv4 address in the private class C block 192.168.0.0/16; false for null.
        /// </summary>
        public static bool IsClassCPrivateIpAddress(IPAddress address)
        {
            if (address == null || address.AddressFamily != AddressFamily.InterNetwork)
                return false;
            byte[] bytes = address.GetAddressBytes();
            return bytes[0] == 192 && bytes[1] == 168;
        }
    }
}
