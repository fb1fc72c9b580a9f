using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// What scanning credentials are mapped to: a domain or workgroup, an IP range, a cloud
    /// scanning target, all AWS regions, a Windows computer or an IP address. The credentials page's script tells the types by their
    /// description without spaces ("WorkgrouporDomain", "IPRange").
    /// </summary>
    public enum CredentialMappingType
    {
        [Description("None")]
        NotSectionType = 0,
        [Description("Workgroup or Domain")]
        Domain = 1,
        [Description("AWS region")]
        AwsRegion = 2,
        [Description("AWS (all regions)")]
        AwsGlobal = 3,
        [Description("Azure")]
        Azure = 4,
        [Description("Office 365")]
        Office365 = 5,
        [Description("Intune")]
        Intune = 6,
        [Description("Chrome OS")]
        ChromeOs = 7,
        [Description("AirWatch")]
        AirWatch = 8,
        [Description("IP Range")]
        IpRange = 9,
        [Description("Windows Computer")]
        WindowsComputer = 10,
        [Description("IP Address")]
        IpAddress = 11,
        [Description("Sccm")]
        Sccm = 12
    }
}
