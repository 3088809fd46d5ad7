// Stand-in part of NativeWifi: the System.Net view of the simulated Wi-Fi interface. It is up
// while the interface is connected, and its addresses are those of the joined network: the AP
// address as DHCP server and gateway, the station address as its unicast address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace NativeWifi
{
    internal class SimulatedNetworkInterface : NetworkInterface
    {
        private readonly WlanClient.WlanInterface owner;

        public SimulatedNetworkInterface(WlanClient.WlanInterface owner) { this.owner = owner; }

        public override string Name => "wlan-sim";
        public override string Description => owner.InterfaceDescription;
        public override NetworkInterfaceType NetworkInterfaceType => NetworkInterfaceType.Wireless80211;
        public override OperationalStatus OperationalStatus => owner.Current != null ? OperationalStatus.Up : OperationalStatus.Down;
        public override IPInterfaceProperties GetIPProperties() => new Properties(owner.Current);

        private class Properties : IPInterfaceProperties
        {
            private readonly WlanClient.AirNetwork net;
            public Properties(WlanClient.AirNetwork net) { this.net = net; }

            private static IEnumerable<IPAddress> Some(IPAddress a) => a == null ? Enumerable.Empty<IPAddress>() : new[] { a };

            public override IPAddressCollection DhcpServerAddresses => new Addresses(Some(net?.ApAddress));
            public override GatewayIPAddressInformationCollection GatewayAddresses => new Gateways(Some(net?.ApAddress));
            public override UnicastIPAddressInformationCollection UnicastAddresses => new Unicasts(Some(net?.StationAddress));
            public override IPAddressCollection DnsAddresses => new Addresses(Enumerable.Empty<IPAddress>());
            public override IPAddressCollection WinsServersAddresses => new Addresses(Enumerable.Empty<IPAddress>());
            public override string DnsSuffix => string.Empty;
            public override bool IsDnsEnabled => false;
            public override bool IsDynamicDnsEnabled => false;
            /// <summary>
            /// These four throw here, whereas the system's own implementation returns the adapter's
            /// anycast and multicast addresses and its IPv4 and IPv6 properties.
            /// </summary>
            public override IPAddressInformationCollection AnycastAddresses => throw new NotSupportedException();
            public override MulticastIPAddressInformationCollection MulticastAddresses => throw new NotSupportedException();
            public override IPv4InterfaceProperties GetIPv4Properties() => throw new NotSupportedException();
            public override IPv6InterfaceProperties GetIPv6Properties() => throw new NotSupportedException();
        }

        private class Addresses : IPAddressCollection
        {
            private readonly List<IPAddress> items;
            public Addresses(IEnumerable<IPAddress> items) { this.items = items.ToList(); }
            public override int Count => items.Count;
            public override IPAddress this[int index] => items[index];
            public override bool Contains(IPAddress address) => items.Contains(address);
            public override IEnumerator<IPAddress> GetEnumerator() => items.GetEnumerator();
        }

        private class Gateway : GatewayIPAddressInformation
        {
            private readonly IPAddress address;
            public Gateway(IPAddress address) { this.address = address; }
            public override IPAddress Address => address;
        }

        private class Gateways : GatewayIPAddressInformationCollection
        {
            private readonly List<GatewayIPAddressInformation> items;
            public Gateways(IEnumerable<IPAddress> items) { this.items = items.Select(a => (GatewayIPAddressInformation)new Gateway(a)).ToList(); }
            public override int Count => items.Count;
            public override GatewayIPAddressInformation this[int index] => items[index];
            public override IEnumerator<GatewayIPAddressInformation> GetEnumerator() => items.GetEnumerator();
        }

        private class Unicast : UnicastIPAddressInformation
        {
            private readonly IPAddress address;
            public Unicast(IPAddress address) { this.address = address; }
            public override IPAddress Address => address;
            public override IPAddress IPv4Mask => IPAddress.Parse("255.255.255.0");
            public override long AddressPreferredLifetime => long.MaxValue;
            public override long AddressValidLifetime => long.MaxValue;
            public override long DhcpLeaseLifetime => long.MaxValue;
            public override DuplicateAddressDetectionState DuplicateAddressDetectionState => DuplicateAddressDetectionState.Preferred;
            public override PrefixOrigin PrefixOrigin => PrefixOrigin.Dhcp;
            public override SuffixOrigin SuffixOrigin => SuffixOrigin.OriginDhcp;
            public override bool IsDnsEligible => true;
            public override bool IsTransient => false;
        }

        private class Unicasts : UnicastIPAddressInformationCollection
        {
            private readonly List<UnicastIPAddressInformation> items;
            public Unicasts(IEnumerable<IPAddress> items) { this.items = items.Select(a => (UnicastIPAddressInformation)new Unicast(a)).ToList(); }
            public override int Count => items.Count;
            public override UnicastIPAddressInformation this[int index] => items[index];
            public override IEnumerator<UnicastIPAddressInformation> GetEnumerator() => items.GetEnumerator();
        }
    }
}
