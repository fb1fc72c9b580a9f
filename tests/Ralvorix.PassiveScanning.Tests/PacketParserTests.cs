using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using PacketDotNet;
using Xunit;

namespace Ralvorix.PassiveScanning.Tests
{
    public class PacketParserTests
    {
        private static readonly PhysicalAddress ClientMac = PhysicalAddress.Parse("020000000001");

        /// <summary>
        /// Builds an Ethernet frame around a UDP datagram, then parses it back as a capture would.
        /// </summary>
        private static UdpPacket Capture(IPPacket ipPacket, ushort sourcePort, ushort destinationPort, byte[] payload)
        {
            var udp = new UdpPacket(sourcePort, destinationPort) { PayloadData = payload };
            ipPacket.PayloadPacket = udp;
            var type = ipPacket is IPv4Packet ? EthernetType.IPv4 : EthernetType.IPv6;
            var frame = new EthernetPacket(ClientMac, PhysicalAddress.Parse("FFFFFFFFFFFF"), type) { PayloadPacket = ipPacket };
            udp.UpdateCalculatedValues();
            ipPacket.UpdateCalculatedValues();
            return Packet.ParsePacket(LinkLayers.Ethernet, frame.Bytes).Extract<UdpPacket>();
        }

        private static byte[] Option(byte code, byte[] data)
        {
            return new[] { code, (byte)data.Length }.Concat(data).ToArray();
        }

        [Fact]
        public void Dhcpv4RequestYieldsHostNameVendorAndRequestedParameters()
        {
            var bootp = new byte[236];
            bootp[0] = 1;
            bootp[1] = 1;
            bootp[2] = 6;
            ClientMac.GetAddressBytes().CopyTo(bootp, 28);
            byte[] payload = bootp.Concat(new byte[] { 99, 130, 83, 99 })
                .Concat(Option(53, new byte[] { 1 }))
                .Concat(Option(55, new byte[] { 1, 3, 6 }))
                .Concat(Option(60, Encoding.ASCII.GetBytes("MSFT 5.0")))
                .Concat(Option(12, Encoding.ASCII.GetBytes("pc-01")))
                .Concat(new byte[] { 255 }).ToArray();

            DhcpPacketInfo info = PacketParser.ParseDhcpv4Packet(Capture(new IPv4Packet(IPAddress.Any, IPAddress.Broadcast), 68, 67, payload));

            Assert.Equal(4, info.GetIpVersion());
            Assert.Equal(1, info.GetMessageType());
            Assert.Equal("pc-01", info.GetDhcpHostName());
            Assert.Equal("MSFT 5.0", info.GetDhcpVendor());
            Assert.Equal(string.Join(StringDecryptor.Decrypt(-264973919), new[] { 1, 3, 6 }), info.GetDhcpParameters());

            // Without the end option the reader runs off the options and the packet is dropped.
            Assert.Null(PacketParser.ParseDhcpv4Packet(Capture(new IPv4Packet(IPAddress.Any, IPAddress.Broadcast), 68, 67, payload.Take(payload.Length - 1).ToArray())));
        }

        [Fact]
        public void Dhcpv6SolicitYieldsDuidRequestedOptionsAndEnterpriseNumber()
        {
            byte[] payload =
            {
                1, 0x12, 0x34, 0x56,
                0, 1, 0, 10, 0, 3, 0, 1, 0x02, 0, 0, 0, 0, 0x01,
                0, 6, 0, 6, 0, 23, 0, 24, 0, 39,
                0, 16, 0, 14, 0, 0, 0x01, 0x37, 0, 8, (byte)'M', (byte)'S', (byte)'F', (byte)'T', (byte)' ', (byte)'5', (byte)'.', (byte)'0'
            };

            DhcpPacketInfo info = PacketParser.ParseDhcpv6Packet(Capture(new IPv6Packet(IPAddress.Parse("fe80::1"), IPAddress.Parse("ff02::1:2")), 546, 547, payload));

            Assert.Equal(6, info.GetIpVersion());
            Assert.Equal(1, info.GetMessageType());
            Assert.Equal("00030001020000000001", info.GetDuid());
            Assert.Equal(new List<short> { 23, 24, 39 }, info.GetOptionRequestList());
            Assert.Equal(311, info.GetEnterpriseNumber());
        }
    }
}
