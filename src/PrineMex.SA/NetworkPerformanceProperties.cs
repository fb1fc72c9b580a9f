namespace PrineMex.SA
{
    /// <summary>
    /// The properties of Win32_PerfFormattedData_Tcpip_NetworkInterface that the scan reads (WMI
    /// property names ignore case).
    /// </summary>
    public enum NetworkPerformanceProperties
    {
        Name,
        BytesTotalPerSec,
        BytesReceivedPerSec,
        BytesSentPerSec
    }
}
