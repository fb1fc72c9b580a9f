using System;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Protocols a device was seen or scanned with. A device record combines them with |, so each
    /// member is its own bit.
    /// </summary>
    [Flags]
    public enum CaptureProtocol
    {
        None = 0,
        Arp = 1,
        Udp = 2,
        UdPv6 = 4,
        Dhcp = 8,
        Dhcpv6 = 16,
        Http = 32,
        Smb = 64,
        Netbios = 128,
        Snmp = 256,
        Ssh = 512,
        Telnet = 1024,
        DnsSd = 2048,
        Upnp = 4096,
        Ports = 8192,
        Ftp = 16384
    }
}
