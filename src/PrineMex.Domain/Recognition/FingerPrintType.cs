namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// What a stored finger print holds, as read from its protocol (and, for HTTP, its message type).
    /// </summary>
    public enum FingerPrintType
    {
        Unknown,
        NetbiosData,
        HttpUserAgent,
        HttpServers,
        Dhcpv4Info,
        Dhcpv6Info,
        Upnp,
        BonjourServices,
        Snmp,
        Ftp,
        Ssh,
        Telnet,
        OpenPorts,
        Smb
    }
}
