using System;
using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The metric groups a performance target collects (PerformanceCounterTarget.Metrics, a bit
    /// mask) and the metrics the performance charts show.
    /// </summary>
    [Flags]
    public enum PerformanceMetricType
    {
        [Description("SNMP ping")]
        SnmpPing = 1,
        [Description("WMI")]
        Wmi = 2,
        [Description("Port")]
        Port = 4,
        [Description("Performance")]
        Performance = 8,
        [Description("Used memory")]
        UsedMemory = 16,
        [Description("Disk usage")]
        DiskUsage = 32,
        [Description("Network activity")]
        NetworkActivity = 64,
        [Description("Packets sent")]
        PacketsSent = 128,
        [Description("Packets received")]
        PacketsReceived = 256,
        [Description("File transfers")]
        FileTransfers = 512,
        [Description("File transfers in")]
        FileTransfersIn = 1024,
        [Description("File transfers out")]
        FileTransfersOut = 2048
    }
}
