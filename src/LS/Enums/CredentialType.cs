using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kinds of scanning credential (tsysCredentials.Credtype; 1 to 6 as the scanning
    /// service reads them). Some kinds have a second name used by older pages.
    /// </summary>
    public enum CredentialType
    {
        [Description("Windows")]
        Windows = 1,
        [Description("SNMP (v1/v2)")]
        Community = 2,
        [Description("SSH")]
        SSH = 3,
        [Description("VMware")]
        VMWare = 4,
        [Description("SNMPv3")]
        SNMPv3 = 5,
        [Description("SSH Private Key")]
        SSHCertificate = 6,
        [Description("vCenter Server")]
        Vsphere = 7,
        VCenter = Vsphere,
        [Description("Citrix")]
        Citrix = 8,
        [Description("AWS")]
        Aws = 9,
        EC2 = Aws,
        [Description("Microsoft Azure")]
        Azure = 10,
        [Description("AirWatch")]
        AirWatch = 11,
        [Description("Chrome OS")]
        ChromeOs = 12,
        ChromeOS = ChromeOs,
        [Description("Microsoft Intune")]
        Intune = 13,
        [Description("Office 365")]
        Office365 = 14,
        [Description("SCCM")]
        SCCM = 15,
        Sccm = SCCM,
        [Description("Nutanix")]
        Nutanix = 16,
        [Description("Linux (SSH)")]
        Linux = 17,
        [Description("Mac (SSH)")]
        Mac = 18,
        [Description("Unix (SSH)")]
        CommUnix = 19,
        [Description("Linux")]
        CommLinux = 20
    }
}
