using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// What scanning credentials are mapped to: a domain, a cloud scanning target, or all AWS
    /// regions.
    /// </summary>
    public enum CredentialMappingType
    {
        [Description("None")]
        NotSectionType = 0,
        [Description("Domain")]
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
        AirWatch = 8
    }
}
