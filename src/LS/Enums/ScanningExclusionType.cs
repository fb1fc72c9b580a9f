using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kind of a row of the scanning exclusions list (its Type, CF.ScanningExclusions): IP
    /// addresses and ranges (tsysIPExclude) are 1, domain and workgroup names (tsysDomainExclude)
    /// 2; asset types (3) have no name of their own here.
    /// </summary>
    public enum ScanningExclusionType
    {
        [Description("IP Address")]
        IP = 0,
        [Description("IP Range")]
        IPRange = 1,
        [Description("Workgroup or Domain")]
        Name = 2,
        [Description("Host Range")]
        HostRange = 4,
        [Description("MAI")]
        MAI = 5
    }
}
