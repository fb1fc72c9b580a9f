namespace PrineMex.SA
{
    /// <summary>
    /// The WMI classes the performance counter scan reads.
    /// </summary>
    public enum WmiClasses
    {
        Win32_OperatingSystem,
        Win32_Processor,
        Win32_Volume,
        Win32_PerfFormattedData_PerfOS_Processor,
        Win32_PerfFormattedData_PerfOS_Memory,
        Win32_PerfFormattedData_PerfDisk_PhysicalDisk,
        Win32_PerfFormattedData_Tcpip_NetworkInterface
    }
}
