using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kind of a row of the scanning exclusions list (its Type, CF.ScanningExclusions), numbered as
    /// the exclusion dialogs' ExclusionType that the list's links pass them: IP addresses and ranges
    /// (tsysIPExclude) 4, workgroups and domains (tsysDomainExclude) 2, Windows computers
    /// (TsysDonotscan) 1, asset types 3 and Windows events 5, which apply to all servers (the list
    /// offers no change of their servers).
    /// </summary>
    public enum ScanningExclusionType
    {
        [Description("Windows Computer")]
        IP = 1,
        [Description("IP Range")]
        IPRange = 4,
        [Description("Workgroup or Domain")]
        Name = 2,
        [Description("Windows Event")]
        HostRange = 5,
        [Description("Asset Type")]
        MAI = 3
    }
}
