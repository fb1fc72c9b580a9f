using System.Runtime.InteropServices;

/// <summary>
/// A route of the IPv4 routing table (MIB_IPFORWARDROW), as GetBestRoute fills it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct IpForwardRow
{
    public uint dwForwardDest;
    public uint dwForwardMask;
    public uint dwForwardPolicy;
    public uint dwForwardNextHop;
    public uint dwForwardIfIndex;
    public uint dwForwardType;
    public uint dwForwardProto;
    public uint dwForwardAge;
    public uint dwForwardNextHopAS;
    public uint dwForwardMetric1;
    public uint dwForwardMetric2;
    public uint dwForwardMetric3;
    public uint dwForwardMetric4;
    public uint dwForwardMetric5;
}
